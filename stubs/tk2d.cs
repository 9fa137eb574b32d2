// A small working replacement of the 2D Toolkit (tk2d) plug-in, written for this project from the
// calls that its scripts make. Sprites are names in one placeholder collection; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData
{
	internal static tk2dSpriteCollectionData placeholder = new tk2dSpriteCollectionData ();
	internal List<string> names = new List<string> ();

	/// <summary>Each sprite name gets an id of its own.</summary>
	public int GetSpriteIdByName (string name)
	{
		if (!names.Contains (name))
			names.Add (name);
		return names.IndexOf (name);
	}
}

public class tk2dSprite : Behaviour
{
	public Color color = new Color (1, 1, 1, 1);
	public int spriteId = -1;

	public tk2dSpriteCollectionData Collection
	{
		get { return tk2dSpriteCollectionData.placeholder; }
	}

	/// <summary>The sorting order of the sprite's renderer.</summary>
	public int SortingOrder
	{
		get { return GetComponent<Renderer> ().sortingOrder; }
		set { GetComponent<Renderer> ().sortingOrder = value; }
	}

	public void SetSprite (int newSpriteId)
	{
		spriteId = newSpriteId;
	}
}

public class tk2dTiledSprite : Behaviour
{
	public Vector2 dimensions;
}

public class tk2dSpriteAnimator : Behaviour
{
	public void Play ()
	{
		Engine.Say (name + " animation plays");
	}
}

/// <summary>A tap while enabled sends messageName to targetObject; the player host delivers taps.</summary>
public class tk2dButton : Behaviour
{
	public GameObject targetObject;
	public string messageName;
}

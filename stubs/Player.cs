// The player host: stands in for the part of the Unity player that loads this game's levels, runs
// their frames and turns a player's typed taps and drags into input. Each level is a placeholder
// scene of blank objects under the names that its scripts look for; Unity's scenes are not here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Player
{
	/// <summary>
	/// The build list: the level script, then its objects. "parent/name" is a child, "name1-4" four
	/// objects; a trailing * starts it at scale 0, ~ transparent, ! makes it a button that sends its
	/// name to the level script; @x,y is its local position.
	/// </summary>
	static readonly Dictionary<int, string> levels = new Dictionary<int, string>
	{
		{ 0, "mainmenu bg_sound LogoObject* MainMenu@0,10 title Fireworks play*! rate*!" },
		{ 2, "s2_pouring trolley1-3 honey stars honeyb voice1-5 spoon spoon/spoon_handle mix dough~ doughp mix1-3* next! final_stars final_sound" },
		{ 4, "s4_filling dough1-5 box1-4 valve1-4! wheel1-4 Arrow1-4~ p1-4 mix1-4* stars voice1-5 next! final_stars final_sound" },
		{ 5, "s5_oven box1-4 wheel1-4 oven stars voice1-5 next! final_stars final_sound" },
		{ 6, "s6_pack Arrow1-2~ handle1-2! stars voice1-5 bread off wheel1-4 next! final_stars final_sound" },
		{ 7, "s7_final box box/front objs objs/bread1 objs/bread2@-3,0 objs/bread3@-8,0 objs/bread4@-12,0 wheel1-4 voice1-5 stars van van/door!@0.5,0 van/tire1-2 Arrow1~ next! final_stars final_sound" },
		{ 8, "s8_store van van/tire1-2 tk2dCamera home! replay! rate! final_stars final_sound" },
	};

	public static void Main (string[] args)
	{
		Run (args.Length > 0 ? int.Parse (args[0]) : 0, Console.In);
	}

	/// <summary>Loads the level, then plays the commands to their end.</summary>
	public static void Run (int level, TextReader commands)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Application.LoadLevel (level);
		Engine.Frame ();
		for (string line; (line = commands.ReadLine ()) != null;)
			Do (line);
	}

	public static void Do (string line)
	{
		string[] words = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		Console.WriteLine ("> " + string.Join (" ", words));
		string why = Command (words);
		if (why != null)
			Console.WriteLine ("  " + why);
	}

	/// <summary>Carries out one command; returns why it can't be done, or null.</summary>
	static string Command (string[] words)
	{
		GameObject item = words.Length > 1 ? GameObject.Find (words[1]) : null;
		GameObject onto = words.Length > 2 ? GameObject.Find (words[2]) : null;
		if (words.Length > 1 && words[0] != "wait" && words[0] != "load" && item == null)
			return "there is no " + words[1] + " in this level";
		// Each case is a command with its number of words.
		switch (words[0] + words.Length)
		{
		case "wait2":
			if (!float.TryParse (words[1], out float seconds))
				break;
			for (long i = (long)Math.Round (seconds / Engine.step); i > 0; i--)
				Engine.Frame ();
			return null;
		case "load2":
			if (!int.TryParse (words[1], out int level))
				break;
			Application.LoadLevel (level);
			Engine.Frame ();
			return null;
		case "tap2":
			tk2dButton button = item.GetComponent<tk2dButton> ();
			if (button == null)
				return words[1] + " is not a button";
			string refused = null;
			Engine.Frame (() =>
			{
				if (button.enabled)
					button.targetObject.SendMessage (button.messageName);
				else
					refused = words[1] + " does not respond now";
			});
			return refused;
		case "drag3":
			if (onto == null)
				return "there is no " + words[2] + " in this level";
			if (item.GetComponent<s2_drag> () == null)
				return words[1] + " can't be dragged now";
			Engine.Frame (() => item.SendMessage ("OnMouseDown"));
			Input.mousePosition = onto.transform.position;
			Engine.Frame (() => item.SendMessage ("OnMouseDrag"));
			Engine.Frame (() => item.SendMessage ("OnMouseUp"));
			return null;
		case "show2":
			Transform t = item.transform;
			string shown = string.Format ("{0} at ({1:0.00}, {2:0.00}) scale ({3:0.00}, {4:0.00}) turn {5:0.##}",
				item.name, t.position.x, t.position.y, t.localScale.x, t.localScale.y, t.localEulerAngles.z);
			tk2dSprite sprite = item.GetComponent<tk2dSprite> ();
			if (sprite != null)
				shown += string.Format (" sprite {0} colour ({1:0.##}, {2:0.##}, {3:0.##}, {4:0.##}) order {5}",
					sprite.spriteId < 0 ? "-" : sprite.Collection.names[sprite.spriteId], sprite.color.r, sprite.color.g, sprite.color.b, sprite.color.a, sprite.SortingOrder);
			tk2dTiledSprite tiled = item.GetComponent<tk2dTiledSprite> ();
			if (tiled != null && (tiled.dimensions.x != 0 || tiled.dimensions.y != 0))
				shown += string.Format (" size ({0:0.##}, {1:0.##})", tiled.dimensions.x, tiled.dimensions.y);
			Console.WriteLine ("  " + shown);
			return null;
		}
		return "commands: tap NAME, drag NAME ONTO, wait SECONDS, load LEVEL, show NAME";
	}

	/// <summary>Called by the engine when a level load takes effect.</summary>
	internal static void Build (int level)
	{
		if (!levels.TryGetValue (level, out string spec))
		{
			Engine.Say ("level " + level + " is not in this project: the level is empty");
			return;
		}
		string[] names = spec.Split (' ');
		GameObject script = new GameObject (names[0]);
		script.AddComponent (Type.GetType (names[0]));
		for (int i = 1; i < names.Length; i++)
			Place (names[i], script);
		if (level == 0)
			GameObject.Find ("LogoObject").AddComponent<Logo> ();
		Engine.Say ("level " + level + " loaded");
	}

	static void Place (string token, GameObject script)
	{
		string[] at = token.Split ('@');
		string path = at[0].TrimEnd ('*', '~', '!');
		string marks = at[0].Substring (path.Length);
		Match range = Regex.Match (path, @"^(.*\D)(\d+)-(\d+)$");
		if (range.Success)
		{
			for (int n = int.Parse (range.Groups[2].Value); n <= int.Parse (range.Groups[3].Value); n++)
				Place (range.Groups[1].Value + n + token.Substring (path.Length), script);
			return;
		}
		string[] parts = path.Split ('/');
		GameObject g = new GameObject (parts[parts.Length - 1]);
		if (parts.Length > 1)
			g.transform.parent = GameObject.Find (parts[0]).transform;
		if (at.Length > 1)
		{
			string[] xy = at[1].Split (',');
			g.transform.localPosition = new Vector3 (float.Parse (xy[0]), float.Parse (xy[1]));
		}
		g.AddComponent<Renderer> ();
		g.AddComponent<tk2dSprite> ();
		g.AddComponent<tk2dTiledSprite> ();
		g.AddComponent<tk2dSpriteAnimator> ();
		g.AddComponent<AudioSource> ();
		g.AddComponent<ParticleSystem> ();
		g.AddComponent<BoxCollider> ();
		if (marks.Contains ("*"))
			g.transform.localScale = new Vector3 (0, 0, 0);
		if (marks.Contains ("~"))
			g.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 0);
		if (marks.Contains ("!"))
		{
			tk2dButton button = g.AddComponent<tk2dButton> ();
			button.targetObject = script;
			button.messageName = g.name == "door" ? "open_door" : g.name;
		}
	}
}

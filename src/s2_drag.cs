using UnityEngine;

/// <summary>
/// Drag for the pouring scene, and the base of s5_drag and s7_drag: the item follows the pointer;
/// released within reach of a target it is handed to the level script, anywhere else it goes back
/// to where it was picked up.
/// </summary>
public class s2_drag : MonoBehaviour {

	/// <summary>
	/// How near a target's position the item must be released for the drop to count.
	/// </summary>
	const float reach = 1.5f;

	Vector3 picked_up;

	void OnMouseDown ()
	{
		picked_up = transform.position;
		pressed ();
	}

	void OnMouseDrag ()
	{
		Vector3 pointer = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		transform.position = new Vector3 (pointer.x, pointer.y, transform.position.z);
	}

	void OnMouseUp ()
	{
		if (!dropped ())
			transform.position = picked_up;
	}

	protected virtual void pressed ()
	{
	}

	/// <summary>
	/// Hands the item to the level script and returns true, or returns false when no target took it.
	/// </summary>
	protected virtual bool dropped ()
	{
		s2_pouring level = FindObjectOfType<s2_pouring> ();
		GameObject trolley = near ("trolley1", "trolley2", "trolley3");
		// drag_honey, drag_spoon and fill add a new drag for the next step, so this one goes first.
		if (name == "honey" && trolley != null)
		{
			take ();
			level.drop1 (trolley.name);
			return true;
		}
		if (name == "spoon" && GameManager.Instance.spoon_check1 && !GameManager.Instance.spoon_check2 && near ("mix") != null)
		{
			take ();
			GameManager.Instance.spoon_check1 = false;
			level.drop2 ();
			return true;
		}
		if (name == "spoon" && GameManager.Instance.spoon_check2 && trolley != null)
		{
			take ();
			GameManager.Instance.spoon_check2 = false;
			level.drop3 (trolley.name);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Removes this drag and the pulse added with it.
	/// </summary>
	protected void take ()
	{
		Destroy (GetComponent<ScaleBtnEffect> ());
		Destroy (this);
	}

	/// <summary>
	/// The nearest of the named objects within reach of the item, or null.
	/// </summary>
	protected GameObject near (params string[] targets)
	{
		GameObject nearest = null;
		float best = reach;
		foreach (string target in targets)
		{
			GameObject candidate = GameObject.Find (target);
			float distance = Vector3.Distance (candidate.transform.position, transform.position);
			if (distance <= best)
			{
				nearest = candidate;
				best = distance;
			}
		}
		return nearest;
	}
}

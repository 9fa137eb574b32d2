using UnityEngine;

/// <summary>
/// Drag for the boxing scene: a loaf released at the box goes into it and the conveyor brings the
/// next; the box released at the van goes into the van.
/// </summary>
public class s7_drag : s2_drag {

	protected override bool dropped ()
	{
		if (name != "box" && near ("box") != null)
		{
			transform.parent = GameObject.Find ("box").transform;
			take ();
			FindObjectOfType<s7_final> ().move_bread ();
			return true;
		}
		if (name == "box" && near ("van") != null)
		{
			take ();
			FindObjectOfType<s7_final> ().drop ();
			return true;
		}
		return false;
	}
}

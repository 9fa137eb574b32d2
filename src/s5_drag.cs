using UnityEngine;

/// <summary>
/// Drag for the oven scene: pressing a tin holds the tins still, and a tin released at the oven
/// goes to s5_oven.drop, which removes the drags itself.
/// </summary>
public class s5_drag : s2_drag {

	protected override void pressed ()
	{
		FindObjectOfType<s5_oven> ().pause ();
	}

	protected override bool dropped ()
	{
		if (near ("oven") == null)
			return false;
		FindObjectOfType<s5_oven> ().drop (name);
		return true;
	}
}

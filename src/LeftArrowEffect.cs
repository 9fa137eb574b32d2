using UnityEngine;

/// <summary>
/// Slides the object a little to the left and back, over and over.
/// </summary>
public class LeftArrowEffect : MonoBehaviour {

	void Start ()
	{
		iTween.MoveTo (gameObject, iTween.Hash ("x", transform.localPosition.x - 0.3f, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
	}
}

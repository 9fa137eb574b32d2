using UnityEngine;

/// <summary>
/// Bobs the object a little down and back, over and over.
/// </summary>
public class DownArrowEffect : MonoBehaviour {

	void Start ()
	{
		iTween.MoveTo (gameObject, iTween.Hash ("y", transform.localPosition.y - 0.2f, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
	}
}

using UnityEngine;

/// <summary>
/// Makes a button pulse for as long as the tween runs.
/// </summary>
public class ButtonEffect : MonoBehaviour {

	void Start ()
	{
		iTween.ScaleTo (gameObject, iTween.Hash ("x", 1.1f, "y", 1.1f, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
	}
}

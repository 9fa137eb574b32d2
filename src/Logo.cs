using UnityEngine;

/// <summary>
/// The logo shown on the first visit to the menu; when it has played the menu comes in, as on a
/// later visit.
/// </summary>
public class Logo : MonoBehaviour {

	public void StartLogo ()
	{
		iTween.ScaleTo (gameObject, iTween.Hash ("x", 1f, "y", 1f, "time", 2f, "easetype", iTween.EaseType.easeOutElastic, "oncomplete", "logo_done", "oncompletetarget", gameObject));
	}

	void logo_done ()
	{
		GameObject.Find ("MainMenu").transform.position = new Vector2 (0, 0);
		FindObjectOfType<mainmenu> ().StartMenuObjects ();
	}
}

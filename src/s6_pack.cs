/*
 * Runs a packing step: two handles must both be used, then a bread sprite shuttles across a
 * conveyor four times. handle1 and handle2 each add one to count; Update waits for count 2, then
 * starts the wheels and moves the bread in. From there pack and re_pos call each other through
 * iTween oncomplete, with GameManager.Instance.bread_count deciding when the cycle ends.
 */
using UnityEngine;

public class s6_pack : MonoBehaviour {

	/// <summary>
	/// Handles used so far; each handle disables its own button so it adds at most one.
	/// </summary>
	private int count;
	/// <summary>
	/// Latch so Update starts the conveyor only once after both handles are used.
	/// </summary>
	private bool btn_check;
	void Start ()
	{
		for (int i=1; i<=2; i++) {
			GameObject.Find ("Arrow"+i).AddComponent<LeftArrowEffect>();
			GameObject.Find ("Arrow"+i).GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,1f);
			
		}
		count = 0;
		GameManager.Instance.bread_count = 0;
	}
	void handle1()
	{
		count = count + 1;
		// Button off and arrow hidden (alpha 0) so a second press cannot count twice.
		GameObject.Find ("handle1").GetComponent<tk2dButton>().enabled = false;
		GameObject.Find ("Arrow1").GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0f);
		iTween.RotateTo (GameObject.Find ("handle1"), iTween.Hash ("z", -180f,"islocal",true,"time", 1f,"easetype", iTween.EaseType.easeOutBounce,"oncomplete","re_pos1","oncompletetarget",this.gameObject));
	}
	void handle2()
	{
		count = count + 1;
		GameObject.Find ("handle2").GetComponent<tk2dButton>().enabled = false;
		GameObject.Find ("Arrow2").GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0f);
		GameObject.Find ("handle2").GetComponent<tk2dSprite>().SetSprite (GameObject.Find ("handle2").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName ("on"));

	}
	void pack()
	{
		GameObject.Find ("stars").GetComponent<ParticleSystem>().Play ();
		GameObject.Find ("voice"+Random.Range(1,6)).GetComponent<AudioSource>().Play ();
		// Swaps to the packed sprite before it leaves on the right; re_pos swaps it back.
		GameObject.Find ("bread").GetComponent<tk2dSprite>().SetSprite (GameObject.Find ("bread").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName ("packed"));
		iTween.MoveTo (GameObject.Find ("bread"), iTween.Hash ("x", 6.45f, "y", -1.69f,"islocal",true,"time", 2f,"easetype", iTween.EaseType.linear,"oncomplete","re_pos",
		                                                       "oncompletetarget",this.gameObject));
		// Counted as the bread leaves, so re_pos sees 1 after the first pass.
		GameManager.Instance.bread_count = GameManager.Instance.bread_count + 1;
	}
	void re_pos()
	{
		// Trace: passes 1 to 3 leave bread_count at 1, 2 and 3 and send the bread back to the left
		// for another pack; the fourth pass makes it 4 and shows the next button.
		if (GameManager.Instance.bread_count >= 4) {
			Debug.Log ("done");

			for (int i=1; i<=4; i++) {
				iTween.Pause(GameObject.Find ("wheel"+i));
			}
			iTween.MoveTo (GameObject.Find ("next"), iTween.Hash ("x", 3.97f, "y", -1.85f,"islocal",true,"time", 0.8f,"easetype", iTween.EaseType.easeInOutBounce,
			                                                      "oncomplete","effect","oncompletetarget",this.gameObject));
			GameObject.Find ("final_stars").GetComponent<ParticleSystem>().Play ();
			GameObject.Find ("final_sound").GetComponent<AudioSource>().Play ();
		}
		else
		{
			// Jumps back to the left edge without a tween, then moves to the center after a 0.3s
			// delay.
			GameObject.Find ("bread").transform.localPosition = new Vector3(-6.49f,-1.84f);
			GameObject.Find ("bread").GetComponent<tk2dSprite>().SetSprite (GameObject.Find ("bread").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName ("bread"));
			iTween.MoveTo (GameObject.Find ("bread"), iTween.Hash ("x", 0.18f, "y", -1.69f,"islocal",true,"delay",0.3f,"time", 2f,"easetype", iTween.EaseType.linear,"oncomplete","pack",
			                                                       "oncompletetarget",this.gameObject));
		}
	}
	void effect()
	{
		GameObject.Find ("next").AddComponent<LeftArrowEffect> ();
	}
	void next()
	{
		Application.LoadLevel (7);
	}
	void Update () 
	{
		if (count == 2 && !btn_check) {
			GameObject.Find ("off").GetComponent<tk2dSprite>().SetSprite (GameObject.Find ("off").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName ("light_on"));
			for (int i=1; i<=4; i++) {
				iTween.RotateTo (GameObject.Find ("wheel"+i), iTween.Hash ("z", -1080f,"islocal",true,"time", 0.8f,"easetype", iTween.EaseType.linear,"looptype", iTween.LoopType.loop));
			}
			iTween.MoveTo (GameObject.Find ("bread"), iTween.Hash ("x", 0.18f, "y", -1.69f,"islocal",true,"delay",0.3f,"time", 2f,"easetype", iTween.EaseType.linear,"oncomplete","pack",
			                                                       "oncompletetarget",this.gameObject));
			btn_check = true;
		}
	}
}

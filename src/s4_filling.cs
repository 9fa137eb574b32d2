/*
 * Runs a dough-filling step: four boxes slide in, a strip of dough (dough1) grows across the top,
 * and then each of four valves, once pressed, grows its own dough column into a box. Progress
 * flows through iTween oncomplete callbacks and coroutines. box1's arrival calls dough_in, which
 * runs fill. Each valveN ends in openN, which runs the fill coroutine for the next dough index and
 * finishes in re_posN. The four GameManager box flags are the shared state: re_posN sets them, and
 * Update polls them to send the boxes out and, after box1 leaves, to show the next button.
 */
using UnityEngine;
using System.Collections;

public class s4_filling : MonoBehaviour {

	/// <summary>
	/// Latch set once the exit sequence starts, so Update, which runs every frame, starts the exit
	/// tweens only once.
	/// </summary>
	private bool all_boxes;
	void Start ()
	{
		// Start dough1 at zero width and the four columns at zero height; fill and fill2 to fill5
		// grow them from these values, keeping the other axis fixed.
		GameObject.Find ("dough1").GetComponent<tk2dTiledSprite>().dimensions = new Vector2(0f,24.65f);
		GameObject.Find ("dough2").GetComponent<tk2dTiledSprite>().dimensions = new Vector2(18.59f,0f);
		GameObject.Find ("dough3").GetComponent<tk2dTiledSprite>().dimensions = new Vector2(18.59f,0f);
		GameObject.Find ("dough4").GetComponent<tk2dTiledSprite>().dimensions = new Vector2(18.59f,0f);
		GameObject.Find ("dough5").GetComponent<tk2dTiledSprite>().dimensions = new Vector2(18.59f,0f);

		// Delays stagger the boxes by 0.2s. box1 starts last (0.7s) and arrives at 2.7s, so its
		// oncomplete, dough_in, fires only after every box is in place.
		iTween.MoveTo (GameObject.Find ("box4"), iTween.Hash ("x", 2.43f, "y", -1.73f,"islocal",true,"delay",0.1f,"time", 2f,"easetype", iTween.EaseType.linear));
		iTween.MoveTo (GameObject.Find ("box3"), iTween.Hash ("x", 0.7f, "y", -1.73f,"islocal",true,"delay",0.3f,"time", 2f,"easetype", iTween.EaseType.linear));
		iTween.MoveTo (GameObject.Find ("box2"), iTween.Hash ("x", -0.99f, "y", -1.73f,"islocal",true,"delay",0.5f,"time", 2f,"easetype", iTween.EaseType.linear));
		iTween.MoveTo (GameObject.Find ("box1"), iTween.Hash ("x", -2.72f, "y", -1.73f,"islocal",true,"delay",0.7f,"time", 2f,"easetype", iTween.EaseType.linear,"oncomplete","dough_in","oncompletetarget",this.gameObject));
		
		// Valves stay disabled until fill finishes, so a press can't start a column before the top
		// strip is done.
		for(int i=1;i<=4;i++){
			GameObject.Find ("valve"+i).GetComponent<tk2dButton>().enabled = false;
			iTween.RotateTo (GameObject.Find ("wheel"+i), iTween.Hash ("z", -1080f,"islocal",true,"time", 3f,"easetype", iTween.EaseType.linear));

		}
		all_boxes = false;
		// Cleared here so Update does not see flags left set before this scene started and skip
		// straight to the exit sequence.
		GameManager.Instance.box1_check = false;
		GameManager.Instance.box2_check = false;
		GameManager.Instance.box3_check = false;
		GameManager.Instance.box4_check = false;
	}
	/// <summary>
	/// The wheels were given 3s to turn, but box1 lands at 2.7s, so pausing here stops them
	/// together with the boxes.
	/// </summary>
	void dough_in()
	{
		for (int i=1; i<=4; i++) {
			iTween.Pause(GameObject.Find ("wheel"+i));
		}
		StartCoroutine (fill());
	}
	IEnumerator fill()
	{
		yield return new WaitForSeconds(0.1f);
		// Grows dough1 by 5 per step while its width is at most 694.33. From 0 that is 0, 5, ...,
		// 690, 695, so 139 steps, and the tiny wait makes each step last about one frame.
		while (GameObject.Find ("dough1").GetComponent<tk2dTiledSprite>().dimensions.x<=694.33f) {
			GameObject.Find ("dough1").GetComponent<tk2dTiledSprite>().dimensions= new Vector2(GameObject.Find ("dough1").GetComponent<tk2dTiledSprite>().dimensions.x+5f,24.65f);
			yield return new WaitForSeconds (0.001f);
		}
		// Only now are the valves pressable, each with a bouncing arrow made visible by setting
		// alpha to 1.
		for(int i=1;i<=4;i++){
			GameObject.Find ("valve"+i).GetComponent<tk2dButton>().enabled = true;
			GameObject.Find ("Arrow"+i).AddComponent<DownArrowEffect>();
			GameObject.Find ("Arrow"+i).GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,1f);
		}
	}
	/// <summary>
	/// Disables its own button and hides the arrow so the valve turns only once. Note the index
	/// shift: valve1 leads through open1 to fill2, which grows dough2 and reports as box1.
	/// </summary>
	void valve1()
	{
		GameObject.Find ("valve1").GetComponent<tk2dButton>().enabled = false;
		GameObject.Find ("Arrow1").GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0f);
		iTween.RotateTo (GameObject.Find ("valve1"), iTween.Hash ("z", 1080f,"islocal",true,"time", 0.8f,"easetype", iTween.EaseType.easeOutBounce,"oncomplete","open1","oncompletetarget",this.gameObject));
	}
	void valve2()
	{
		GameObject.Find ("valve2").GetComponent<tk2dButton>().enabled = false;
		GameObject.Find ("Arrow2").GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0f);
		iTween.RotateTo (GameObject.Find ("valve2"), iTween.Hash ("z", 1080f,"islocal",true,"time", 0.8f,"easetype", iTween.EaseType.easeOutBounce,"oncomplete","open2","oncompletetarget",this.gameObject));
	}
	void valve3()
	{
		GameObject.Find ("valve3").GetComponent<tk2dButton>().enabled = false;
		GameObject.Find ("Arrow3").GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0f);
		iTween.RotateTo (GameObject.Find ("valve3"), iTween.Hash ("z", 1080f,"islocal",true,"time", 0.8f,"easetype", iTween.EaseType.easeOutBounce,"oncomplete","open3","oncompletetarget",this.gameObject));
	}
	void valve4()
	{
		GameObject.Find ("valve4").GetComponent<tk2dButton>().enabled = false;
		GameObject.Find ("Arrow4").GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0f);
		iTween.RotateTo (GameObject.Find ("valve4"), iTween.Hash ("z", 1080f,"islocal",true,"time", 0.8f,"easetype", iTween.EaseType.easeOutBounce,"oncomplete","open4","oncompletetarget",this.gameObject));
	}
	/// <summary>
	/// Each openN starts the coroutine for dough index N+1, because dough1 is the top strip filled
	/// in fill.
	/// </summary>
	void open1()
	{
		StartCoroutine (fill2());
	}
	void open2()
	{
		StartCoroutine (fill3());
	}
	void open3()
	{
		StartCoroutine (fill4());
	}
	void open4()
	{
		StartCoroutine (fill5());
	}
	IEnumerator fill2()
	{
		yield return new WaitForSeconds(0.2f);
		// Same growth pattern as fill but on height, 3 per step while height is at most 141.82: 0
		// up to 141, then 144, so 48 steps.
		while (GameObject.Find ("dough2").GetComponent<tk2dTiledSprite>().dimensions.y<=141.82f) {
			GameObject.Find ("dough2").GetComponent<tk2dTiledSprite>().dimensions= new Vector2(18.59f,GameObject.Find ("dough2").GetComponent<tk2dTiledSprite>().dimensions.y+3f);
			yield return new WaitForSeconds (0.0002f);
		}
		// Particles start when the column is full; mix1 scales up after a 1s delay over 1s, and
		// re_pos1 then stops them.
		GameObject.Find ("p1").GetComponent<ParticleSystem>().Play ();
		iTween.ScaleTo (GameObject.Find ("mix1"), iTween.Hash ("x", 1f, "y", 1f,"islocal",true,"delay",1f,"time", 1f,"easetype", iTween.EaseType.easeOutBounce,"oncomplete","re_pos1","oncompletetarget",this.gameObject));
	}
	IEnumerator fill3()
	{
		yield return new WaitForSeconds(0.2f);
		while (GameObject.Find ("dough3").GetComponent<tk2dTiledSprite>().dimensions.y<=141.82f) {
			GameObject.Find ("dough3").GetComponent<tk2dTiledSprite>().dimensions= new Vector2(18.59f,GameObject.Find ("dough3").GetComponent<tk2dTiledSprite>().dimensions.y+3f);
			yield return new WaitForSeconds (0.0002f);
		}
		GameObject.Find ("p2").GetComponent<ParticleSystem>().Play ();
		iTween.ScaleTo (GameObject.Find ("mix2"), iTween.Hash ("x", 1f, "y", 1f,"islocal",true,"delay",1f,"time", 1f,"easetype", iTween.EaseType.easeOutBounce,"oncomplete","re_pos2","oncompletetarget",this.gameObject));
	}
	IEnumerator fill4()
	{
		yield return new WaitForSeconds(0.2f);
		while (GameObject.Find ("dough4").GetComponent<tk2dTiledSprite>().dimensions.y<=141.82f) {
			GameObject.Find ("dough4").GetComponent<tk2dTiledSprite>().dimensions= new Vector2(18.59f,GameObject.Find ("dough4").GetComponent<tk2dTiledSprite>().dimensions.y+3f);
			yield return new WaitForSeconds (0.0002f);
		}
		GameObject.Find ("p3").GetComponent<ParticleSystem>().Play ();
		iTween.ScaleTo (GameObject.Find ("mix3"), iTween.Hash ("x", 1f, "y", 1f,"islocal",true,"delay",1f,"time", 1f,"easetype", iTween.EaseType.easeOutBounce,"oncomplete","re_pos3","oncompletetarget",this.gameObject));
	}
	IEnumerator fill5()
	{
		yield return new WaitForSeconds(0.2f);
		while (GameObject.Find ("dough5").GetComponent<tk2dTiledSprite>().dimensions.y<=141.82f) {
			GameObject.Find ("dough5").GetComponent<tk2dTiledSprite>().dimensions= new Vector2(18.59f,GameObject.Find ("dough5").GetComponent<tk2dTiledSprite>().dimensions.y+3f);
			yield return new WaitForSeconds (0.0002f);
		}
		GameObject.Find ("p4").GetComponent<ParticleSystem>().Play ();
		iTween.ScaleTo (GameObject.Find ("mix4"), iTween.Hash ("x", 1f, "y", 1f,"islocal",true,"delay",1f,"time", 1f,"easetype", iTween.EaseType.easeOutBounce,"oncomplete","re_pos4","oncompletetarget",this.gameObject));
	}
	void re_pos1()
	{
		GameObject.Find ("p1").GetComponent<ParticleSystem>().Stop ();
		GameObject.Find ("stars").GetComponent<ParticleSystem>().Play ();
		// Random.Range with int arguments excludes the upper bound, so one of voice1 to voice5
		// plays.
		GameObject.Find ("voice"+Random.Range(1,6)).GetComponent<AudioSource>().Play ();
		// Marks box1 done; Update waits until all four flags are set.
		GameManager.Instance.box1_check = true;
	}
	void re_pos2()
	{
		GameObject.Find ("p2").GetComponent<ParticleSystem>().Stop ();
		GameObject.Find ("stars").GetComponent<ParticleSystem>().Play ();
		GameObject.Find ("voice"+Random.Range(1,6)).GetComponent<AudioSource>().Play ();
		GameManager.Instance.box2_check = true;
	}
	void re_pos3()
	{
		GameObject.Find ("p3").GetComponent<ParticleSystem>().Stop ();
		GameObject.Find ("stars").GetComponent<ParticleSystem>().Play ();
		GameObject.Find ("voice"+Random.Range(1,6)).GetComponent<AudioSource>().Play ();
		GameManager.Instance.box3_check = true;
	}
	void re_pos4()
	{
		GameObject.Find ("p4").GetComponent<ParticleSystem>().Stop ();
		GameObject.Find ("stars").GetComponent<ParticleSystem>().Play ();
		GameObject.Find ("voice"+Random.Range(1,6)).GetComponent<AudioSource>().Play ();
		GameManager.Instance.box4_check = true;
	}
	/// <summary>
	/// Reached when box1, the last box to leave, arrives off to the right.
	/// </summary>
	void shw_next()
	{
		for (int i=1; i<=4; i++) {
			// Stop rather than Pause, so the looping rotation started in Update ends for good.
			iTween.Stop(GameObject.Find ("wheel"+i));
		}
		iTween.MoveTo (GameObject.Find ("next"), iTween.Hash ("x", 3.88f, "y", -0.75f,"islocal",true,"time", 0.8f,"easetype", iTween.EaseType.easeInOutBounce,
		                                                      "oncomplete","effect","oncompletetarget",this.gameObject));
		GameObject.Find ("final_stars").GetComponent<ParticleSystem>().Play ();
		GameObject.Find ("final_sound").GetComponent<AudioSource>().Play ();
		TsAdsManager.ShowUnityAd ();

	}
	void effect()
	{
		GameObject.Find ("next").AddComponent<LeftArrowEffect> ();
	}
	void next()
	{
		Application.LoadLevel (5);
	}
	void Update () 
	{
		// Polled every frame. The four flags plus the all_boxes latch make the exit block run once
		// after the last column finishes.
		if (GameManager.Instance.box1_check && GameManager.Instance.box2_check && GameManager.Instance.box3_check && GameManager.Instance.box4_check && !all_boxes) {
			Debug.Log ("end");
			for (int i=1; i<=4; i++) {
				iTween.RotateTo (GameObject.Find ("wheel"+i), iTween.Hash ("z", -1440f,"islocal",true,"time", 2f,"easetype", iTween.EaseType.linear,"looptype", iTween.LoopType.loop));
			}
			
			
			// Exit delays stagger the boxes by 0.2s with box1 last; it arrives at 1.7+3=4.7s and
			// calls shw_next.
			iTween.MoveTo (GameObject.Find ("box4"), iTween.Hash ("x", 11.95f, "y", -1.73f,"islocal",true,"delay",1.1f,"time", 3f,"easetype", iTween.EaseType.linear));
			iTween.MoveTo (GameObject.Find ("box3"), iTween.Hash ("x", 10.22f, "y", -1.73f,"islocal",true,"delay",1.3f,"time", 3f,"easetype", iTween.EaseType.linear));
			iTween.MoveTo (GameObject.Find ("box2"), iTween.Hash ("x", 8.53f, "y", -1.73f,"islocal",true,"delay",1.5f,"time", 3f,"easetype", iTween.EaseType.linear));
			iTween.MoveTo (GameObject.Find ("box1"), iTween.Hash ("x", 6.8f, "y", -1.73f,"islocal",true,"delay",1.7f,"time", 3f,"easetype", iTween.EaseType.linear,"oncomplete","shw_next","oncompletetarget",this.gameObject));
			all_boxes = true;
		}
	}
}

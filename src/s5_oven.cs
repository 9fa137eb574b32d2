/*
 * Runs an oven-loading step where four boxes roll in and the player drags each one into a slot.
 * Box names still to place live in items. drag_boxes gives each of them drag and scale components,
 * and drop removes the placed one, strips those components from all boxes, bumps
 * GameManager.Instance.counter and tweens the box to a slot. For the first three drops the tween's
 * oncomplete calls drag_boxes again, so dragging resumes only after the box settles; the fourth
 * ends in shw_next.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class s5_oven : MonoBehaviour {


	/// <summary>
	/// Name of the box most recently passed to drop.
	/// </summary>
	private string Box_Name;
	/// <summary>
	/// Names of boxes not yet dropped; drag_boxes looks each one up by name every time it runs.
	/// </summary>
	public ArrayList items = new ArrayList();
	
	void Start ()
	{
		iTween.MoveTo (GameObject.Find ("box4"), iTween.Hash ("x", 3.5f, "y", -1.73f,"islocal",true,"delay",0.1f,"time", 1f,"easetype", iTween.EaseType.linear));
		iTween.MoveTo (GameObject.Find ("box3"), iTween.Hash ("x", 1.19f, "y", -1.73f,"islocal",true,"delay",0.3f,"time", 1f,"easetype", iTween.EaseType.linear));
		iTween.MoveTo (GameObject.Find ("box2"), iTween.Hash ("x", -1.23f, "y", -1.73f,"islocal",true,"delay",0.5f,"time", 1f,"easetype", iTween.EaseType.linear));
		// box1 starts last and lands at 0.7+1=1.7s, so drag_boxes waits for all four.
		iTween.MoveTo (GameObject.Find ("box1"), iTween.Hash ("x", -3.5f, "y", -1.73f,"islocal",true,"delay",0.7f,"time", 1f,"easetype", iTween.EaseType.linear,"oncomplete","drag_boxes","oncompletetarget",this.gameObject));

		for (int i=1; i<=4; i++) {
			iTween.RotateTo (GameObject.Find ("wheel"+i), iTween.Hash ("z", -1080f,"islocal",true,"time", 0.8f,"easetype", iTween.EaseType.linear,"looptype", iTween.LoopType.loop));
		}

		for (int i=1; i<=4	; i++) {
			items.Add ("box"+i);
		
		}

		// Counts drops in this scene; zeroed so drop's slot choice starts at the first slot.
		GameManager.Instance.counter = 0;
	}
	void drag_boxes()
	{
		for (int i=1; i<=4; i++) {
			iTween.Pause(GameObject.Find ("wheel"+i));
		}

		for (int i=0; i<items.Count; i++) {
			// Undoes any iTween.Pause that pause() put on the boxes still to place.
			iTween.Resume(GameObject.Find (items[i].ToString()));

			GameObject.Find (items[i].ToString()).AddComponent<s5_drag>();
			GameObject.Find (items[i].ToString()).AddComponent<ScaleBtnEffect>();
		}
	}
	public void drop(string Box)
	{
		
		Box_Name = Box;
		items.Remove (Box_Name);
		// Drag parts come off every box, not just this one, so nothing can be dragged while the
		// box bounces into place.
		removeDrag ();
		GameManager.Instance.counter++;
		
		// Counter 4 is the last box: it goes to its slot, and then shw_next runs instead of
		// drag_boxes.
		if (GameManager.Instance.counter >= 4) {
			iTween.MoveTo (GameObject.Find (Box_Name), iTween.Hash ("x", -0.83f, "y", 1.02f,"islocal",true,"delay",0.3f,"time", 0.5f,"easetype", iTween.EaseType.easeOutBounce,
			                                                        "oncomplete","shw_next","oncompletetarget",this.gameObject));
			Debug.Log ("end");
		}
		else
		{
			if (GameManager.Instance.counter == 1) {
				// Sorting orders 9, 10 and 11 rise with each drop so later boxes draw over earlier
				// ones.
				GameObject.Find (Box_Name).GetComponent<tk2dSprite>().SortingOrder =9;
				GameObject.Find ("stars").GetComponent<ParticleSystem>().Play ();
				GameObject.Find ("voice"+Random.Range(1,6)).GetComponent<AudioSource>().Play ();
				iTween.MoveTo (GameObject.Find (Box_Name), iTween.Hash ("x", -1.18f, "y", 0.22f,"islocal",true,"delay",0.3f,"time", 0.5f,"easetype", iTween.EaseType.easeOutBounce,"oncomplete","drag_boxes",
				                                                        "oncompletetarget",this.gameObject));
			}
			if (GameManager.Instance.counter == 2) {
				GameObject.Find ("stars").GetComponent<ParticleSystem>().Play ();
				GameObject.Find ("voice"+Random.Range(1,6)).GetComponent<AudioSource>().Play ();
				GameObject.Find (Box_Name).GetComponent<tk2dSprite>().SortingOrder =10;
				iTween.MoveTo (GameObject.Find (Box_Name), iTween.Hash ("x", 1.74f, "y", 0.24f,"islocal",true,"delay",0.3f,"time", 0.5f,"easetype", iTween.EaseType.easeOutBounce,"oncomplete","drag_boxes","oncompletetarget",this.gameObject));
			}
			if (GameManager.Instance.counter == 3) {
				GameObject.Find ("stars").GetComponent<ParticleSystem>().Play ();
				GameObject.Find ("voice"+Random.Range(1,6)).GetComponent<AudioSource>().Play ();
				GameObject.Find (Box_Name).GetComponent<tk2dSprite>().SortingOrder =11;
				iTween.MoveTo (GameObject.Find (Box_Name), iTween.Hash ("x", 1.29f, "y", 1.02f,"islocal",true,"delay",0.3f,"time", 0.5f,"easetype", iTween.EaseType.easeOutBounce,"oncomplete","drag_boxes","oncompletetarget",this.gameObject));
			}

		}
	
		
	}

	void removeDrag()
	{
		for (int i=1; i<=4; i++) {
			Destroy (GameObject.Find("box"+i).GetComponent<s5_drag>());
			Destroy (GameObject.Find("box"+i).GetComponent<ScaleBtnEffect>());
		}
	}
	void shw_next()
	{
		iTween.MoveTo (GameObject.Find ("next"), iTween.Hash ("x", 3.97f, "y", -1.85f,"islocal",true,"time", 0.8f,"easetype", iTween.EaseType.easeInOutBounce,
		                                                      "oncomplete","effect","oncompletetarget",this.gameObject));
		GameObject.Find ("final_stars").GetComponent<ParticleSystem>().Play ();
		GameObject.Find ("final_sound").GetComponent<AudioSource>().Play ();
		
	}
	void effect()
	{
		GameObject.Find ("next").AddComponent<LeftArrowEffect> ();
	}
	public void pause()
	{
		for (int i=1; i<=4; i++) {
			iTween.Pause(GameObject.Find ("box"+i));
		}
	}
	void next()
	{
		Application.LoadLevel (6);
	}
	void Update () 
	{
	
	}
}

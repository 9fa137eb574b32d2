/*
 * Runs a two-stage pouring scene as a chain of iTween completion callbacks. Three trolleys slide
 * in, then a honey jar is dragged and tipped at three slots, then a spoon carries dough to the
 * same three places, and finally a next button appears. Each stage has its own counter, count for
 * honey and Spoon_Count for the spoon, which drop1 and drop3 raise. The callbacks check these
 * counters to loop back for another round or to move on once they reach 3. Dragging is switched on
 * by adding s2_drag and ScaleBtnEffect and off by destroying them, progress goes into
 * GameManager.Instance fields, and every object is looked up by name.
 */
using UnityEngine;

public class s2_pouring : MonoBehaviour {

	string Pos;
	int count;

	string Spoon_pos;
	int Spoon_Count;

	/// <summary>
	/// Amount taken off both x and y of the mix scale on each fill; set to 0.1 in Start and to 0 in
	/// next.
	/// </summary>
	float decrease;



	// Use this for initialization
	void Start () {
		
		TsAdsManager.InitializeAdmobInterstitial();
		
		// Counters and GameManager flags are reset here so every round check below starts from
		// zero.
		count = 0;
		Spoon_Count = 0;

		GameManager.Instance.Arrow_Pos = 0;
		GameManager.Instance.Arrow_indicator = 0;
		decrease = 0.1f;

		GameManager.Instance.spoon_check1 = false;
		GameManager.Instance.spoon_check2 = false;

		// Trolleys start after 0.1, 0.3 and 0.5 s and each moves for 0.8 s. Only trolley1, which
		// ends last at 1.3 s, has an oncomplete, so the honey enters after all three have landed.
		iTween.MoveTo (GameObject.Find ("trolley3"), iTween.Hash ("x", 3.52f, "y", -2.14f, "islocal", true, "delay", 0.1f, "time", 0.8f, "easetype", iTween.EaseType.easeInOutBounce));
		iTween.MoveTo (GameObject.Find ("trolley2"), iTween.Hash ("x", 3.86f, "y", -1.34f, "islocal", true, "delay", 0.3f, "time", 0.8f, "easetype", iTween.EaseType.easeInOutBounce));
		iTween.MoveTo (GameObject.Find ("trolley1"), iTween.Hash ("x", 4.43f, "y", -0.54f, "islocal", true, "delay", 0.5f, "time", 0.8f, "easetype", iTween.EaseType.easeInOutBounce, "oncomplete", "honey_in", "oncompletetarget", gameObject));



	
	}

	void honey_in()
	{
		// Reached from the trolley arrival and again after each pour below three, so every honey
		// round starts by moving the jar in here.
		iTween.MoveTo (GameObject.Find ("honey"), iTween.Hash ("x", -3.72f, "y", -2.19f, "islocal", true, "time", 0.8f, "easetype", iTween.EaseType.easeInOutBounce, "oncomplete", "drag_honey", "oncompletetarget", gameObject));
	}

	void drag_honey()
	{
		// With three pours done the jar is made inert by removing its drag, collider and scale
		// effect and pausing its tweens. Otherwise dragging is added back and the arrow position
		// advances one step.
		if (count >= 3) 
		{
			Destroy(GameObject.Find("honey").GetComponent<s2_drag>());
			Destroy(GameObject.Find("honey").GetComponent<BoxCollider>());
			Destroy(GameObject.Find("honey").GetComponent<ScaleBtnEffect>());
			iTween.Pause (GameObject.Find("honey"));
			
		} 
		else 
		{
			iTween.Resume (GameObject.Find("honey"));
			GameObject.Find("honey").AddComponent<s2_drag>();
			GameObject.Find("honey").AddComponent<ScaleBtnEffect>();
			GameManager.Instance.Arrow_Pos++;
		}
	}

	/// <summary>
	/// count is raised before the checks, so the first drop takes the count == 1 branch. Each
	/// branch snaps the jar and the star burst to that slot and tips the jar to 283 degrees, and
	/// drop_honey then pours.
	/// </summary>
	public void drop1(string Name)
	{
		Pos = Name;

		count++;

		if (count == 1)
		{
			GameObject.Find("honey").transform.localPosition = new Vector3(3.14f,0.29f);
			GameObject.Find("stars").transform.localPosition = new Vector3(2f,-3f);
			// The stream stays one sorting order above the jar, and each later slot raises both by
			// 3 (11/10, 14/13, 17/16).
			GameObject.Find("honeyb").GetComponent<Renderer>().sortingOrder = 11;
			GameObject.Find("honey").GetComponent<tk2dSprite>().SortingOrder = 10;

			iTween.RotateTo (GameObject.Find ("honey"), iTween.Hash ("z", 283f, "islocal", true, "delay", 0.2f, "time", 0.8f, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "drop_honey", "oncompletetarget", gameObject));

		}

		if (count == 2)
		{
			GameObject.Find("honey").transform.localPosition = new Vector3(2.39f,-0.66f);
			GameObject.Find("stars").transform.localPosition = new Vector3(1.45f,-3.78f);
			GameObject.Find("honeyb").GetComponent<Renderer>().sortingOrder = 14;
			GameObject.Find("honey").GetComponent<tk2dSprite>().SortingOrder = 13;


			iTween.RotateTo (GameObject.Find ("honey"), iTween.Hash ("z", 283f, "islocal", true, "delay", 0.2f, "time", 0.8f, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "drop_honey", "oncompletetarget", gameObject));

		}

		if (count == 3)
		{
			GameObject.Find("honey").transform.localPosition = new Vector3(2.53f,-1.39f);
			GameObject.Find("stars").transform.localPosition = new Vector3(1.06f,-4.6f);
			GameObject.Find("honeyb").GetComponent<Renderer>().sortingOrder = 17;
			GameObject.Find("honey").GetComponent<tk2dSprite>().SortingOrder = 16;


			iTween.RotateTo (GameObject.Find ("honey"), iTween.Hash ("z", 283f, "islocal", true, "delay", 0.2f, "time", 0.8f, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "drop_honey", "oncompletetarget", gameObject));


		}

	}

	void drop_honey()
	{
		GameObject.Find ("honeyb").GetComponent<ParticleSystem> ().Play ();
		// Each pour runs for 1 s before stop_honey ends it.
		Invoke ("stop_honey", 1f);
	}


	void stop_honey()
	{

		// After the third pour the jar tips back and leaves through honey_out. Before that it tips
		// back into honey_in for another round, with stars and a voice as reward.
		if (count >= 3) 
		{
			Debug.Log("end");


			GameObject.Find ("honeyb").GetComponent<ParticleSystem> ().Stop ();
			
			iTween.RotateTo (GameObject.Find ("honey"), iTween.Hash ("z", 0f, "islocal", true, "delay", 0.2f, "time", 0.8f, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "honey_out", "oncompletetarget", gameObject));
		}
		else
		{
			GameObject.Find ("honeyb").GetComponent<ParticleSystem> ().Stop ();
			
			iTween.RotateTo (GameObject.Find ("honey"), iTween.Hash ("z", 0f, "islocal", true, "delay", 0.2f, "time", 0.8f, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "honey_in", "oncompletetarget", gameObject));

			GameObject.Find ("stars").GetComponent<ParticleSystem> ().Play ();

			// Random.Range with ints excludes the upper bound, so this plays one of voice1 to
			// voice5.
			GameObject.Find ("voice"+ Random.Range(1,6)).GetComponent<AudioSource>().Play();
		}
		
	}

	void honey_out()
	{
		// Moving the jar off screen hands control to the spoon stage through spoon_in.
		iTween.MoveTo (GameObject.Find ("honey"), iTween.Hash ("x", -6.52f, "y", -1.39f, "islocal", true, "time", 0.8f, "easetype", iTween.EaseType.easeInOutBounce, "oncomplete", "spoon_in", "oncompletetarget", gameObject));
	}

	void spoon_in()
	{

		// Resets the spoon to its sprite named 10 each time it enters, since it re-enters after
		// every dough drop through re_call.
		GameObject.Find ("spoon").GetComponent<tk2dSprite> ().SetSprite (GameObject.Find ("spoon").GetComponent<tk2dSprite> ().Collection.GetSpriteIdByName ("10"));

		iTween.MoveTo (GameObject.Find ("spoon"), iTween.Hash ("x", -4.92f, "y", -2.2f, "islocal", true, "time", 0.8f, "easetype", iTween.EaseType.easeInOutBounce, "oncomplete", "drag_spoon", "oncompletetarget", gameObject));
	}


	void drag_spoon()
	{
	
		// Same gate as drag_honey but on Spoon_Count; below three it also sets spoon_check1 and
		// advances Arrow_indicator.
		if (Spoon_Count >= 3) 
		{
		
			Destroy(GameObject.Find("spoon").GetComponent<s2_drag>());
			Destroy(GameObject.Find("spoon").GetComponent<BoxCollider>());
			Destroy(GameObject.Find("spoon").GetComponent<ScaleBtnEffect>());
			iTween.Pause (GameObject.Find("spoon"));
		
		} 
		else 
		{
		
			iTween.Resume (GameObject.Find("spoon"));

			GameObject.Find("spoon").AddComponent<s2_drag>();
			GameObject.Find("spoon").AddComponent<ScaleBtnEffect>();
			GameManager.Instance.Arrow_indicator++;
			GameManager.Instance.spoon_check1 = true;
		}
	}


	/// <summary>
	/// Plays the spoon animation, and half a second later fill loads the dough.
	/// </summary>
	public void drop2()
	{

		GameObject.Find ("spoon").GetComponent<tk2dSpriteAnimator> ().Play ();

		Invoke ("fill", 0.5f);
	}

	void fill()
	{

		// The target is read from the current scale, so with decrease at 0.1 a mix at scale 1 goes
		// to 0.9, then 0.8 on the next fill.
		iTween.ScaleTo (GameObject.Find ("mix"), iTween.Hash ("x", GameObject.Find ("mix").transform.localScale.x - decrease, "y", GameObject.Find ("mix").transform.localScale.y - decrease, "islocal", true, "time", 0.8f, "easetype", iTween.EaseType.easeOutBounce));
		GameObject.Find ("dough").GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 1f);
		GameObject.Find ("dough").transform.localScale = new Vector3 (1f, 1f, 1f);
		// Parenting the dough to the spoon makes it travel with the spoon while the spoon is
		// dragged to a slot.
		GameObject.Find ("dough").transform.parent = GameObject.Find ("spoon").transform;
		GameObject.Find ("spoon").AddComponent<s2_drag>();
		iTween.Resume (GameObject.Find("spoon"));
		// spoon_check2 marks that the spoon now holds dough.
		GameManager.Instance.spoon_check2 = true;
	}

	/// <summary>
	/// Works like drop1 for the spoon. Spoon_Count is raised before the checks, the spoon and stars
	/// snap to the slot, and the spoon tilts to 331 degrees over 1 s before drop_dough.
	/// </summary>
	public void drop3(string nam)
	{
		Spoon_pos = nam;

		Spoon_Count++;

		if (Spoon_Count == 1)
		{
			GameObject.Find("spoon").transform.localPosition = new Vector3(1.73f,1.27f);
			GameObject.Find("stars").transform.localPosition = new Vector3(2f,-3f);
			GameObject.Find("doughp").GetComponent<Renderer>().sortingOrder = 11;
			GameObject.Find("spoon").GetComponent<tk2dSprite>().SortingOrder = 10;

			iTween.RotateTo (GameObject.Find ("spoon"), iTween.Hash ("z", 331f, "islocal", true, "delay", 0.2f, "time", 1f, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "drop_dough", "oncompletetarget", gameObject));

		}
		
		if (Spoon_Count == 2)
		{
			GameObject.Find("spoon").transform.localPosition = new Vector3(1.05f,0.48f);
			GameObject.Find("stars").transform.localPosition = new Vector3(1.45f,-3.78f);
			GameObject.Find("doughp").GetComponent<Renderer>().sortingOrder = 14;
			GameObject.Find("spoon").GetComponent<tk2dSprite>().SortingOrder = 13;
			
			iTween.RotateTo (GameObject.Find ("spoon"), iTween.Hash ("z", 331f, "islocal", true, "delay", 0.2f, "time", 1f, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "drop_dough", "oncompletetarget", gameObject));

		}
		
		if (Spoon_Count == 3)
		{
			GameObject.Find("spoon").transform.localPosition = new Vector3(0.8f,-0.22f);
			GameObject.Find("stars").transform.localPosition = new Vector3(1.06f,-4.6f);
			GameObject.Find("doughp").GetComponent<Renderer>().sortingOrder = 17;
			GameObject.Find("spoon").GetComponent<tk2dSprite>().SortingOrder = 16;

			
			iTween.RotateTo (GameObject.Find ("spoon"), iTween.Hash ("z", 331f, "islocal", true, "delay", 0.2f, "time", 1f, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "drop_dough", "oncompletetarget", gameObject));

		}

	
	}

	void drop_dough()
	{
		GameObject.Find("doughp").GetComponent<ParticleSystem>().Play();
		// The dough on the spoon shrinks to zero starting at 0.8 s. The matching mix1, mix2 or
		// mix3 grows to full size starting at 1 s, and the end of that growth calls re_rotate.
		iTween.ScaleTo (GameObject.Find ("dough"), iTween.Hash ("x", 0f, "y", 0f, "islocal", true, "delay", 0.8f, "time", 1f, "easetype", iTween.EaseType.linear));

		if (Spoon_Count == 1)
		{

			iTween.ScaleTo (GameObject.Find ("mix1"), iTween.Hash ("x", 1f, "y", 1f, "islocal", true, "delay", 1f, "time", 1f, "easetype", iTween.EaseType.easeOutBounce,"oncomplete","re_rotate","oncompletetarget",gameObject));
		}
		
		if (Spoon_Count == 2)
		{
			
			iTween.ScaleTo (GameObject.Find ("mix2"), iTween.Hash ("x", 1f, "y", 1f, "islocal", true, "delay", 1f, "time", 1f, "easetype", iTween.EaseType.easeOutBounce,"oncomplete","re_rotate","oncompletetarget",gameObject));
		}
		
		if (Spoon_Count == 3)
		{
			
			iTween.ScaleTo (GameObject.Find ("mix3"), iTween.Hash ("x", 1f, "y", 1f, "islocal", true, "delay", 1f, "time", 1f, "easetype", iTween.EaseType.easeOutBounce,"oncomplete","re_rotate","oncompletetarget",gameObject));
		}
	}


	void re_rotate()
	{
		// The spoon and its second child are raised above the slot orders, which reach 17, before
		// it rotates back.
		GameObject.Find ("spoon").GetComponent<tk2dSprite> ().SortingOrder = 20;
		GameObject.Find ("spoon").transform.GetChild (1).GetComponent<tk2dSprite> ().SortingOrder = 21;
		// After the third drop the spoon heads to spoon_out. Earlier rounds go through re_call
		// back to spoon_in for the next load.
		if (Spoon_Count >= 3) 
		{
			Debug.Log("A");
			GameObject.Find ("doughp").GetComponent<ParticleSystem> ().Stop ();
			
			iTween.RotateTo (GameObject.Find ("spoon"), iTween.Hash ("z", 0f, "islocal", true,  "time", 0.5f, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "spoon_out", "oncompletetarget", gameObject));
		} 
		else 
		{
			GameObject.Find ("doughp").GetComponent<ParticleSystem> ().Stop ();

			iTween.RotateTo (GameObject.Find ("spoon"), iTween.Hash ("z", 0f, "islocal", true,  "time", 0.5f, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "re_call", "oncompletetarget", gameObject));

			GameObject.Find ("stars").GetComponent<ParticleSystem> ().Play ();
			
			GameObject.Find ("voice"+ Random.Range(1,6)).GetComponent<AudioSource>().Play();
		}
	
	}


	/// <summary>
	/// iTween calls oncomplete by name on the target object, and this forwards that call to
	/// spoon_in.
	/// </summary>
	void re_call()
	{
	
		spoon_in ();
	}

	void spoon_out()
	{
		iTween.MoveTo (GameObject.Find ("spoon"), iTween.Hash ("x", -8f, "y", -2.2f, "islocal", true, "time", 0.8f, "easetype", iTween.EaseType.easeInOutBounce, "oncomplete", "shw_next", "oncompletetarget", gameObject));
	}

	void shw_next()
	{
		// Stops any tween still on the spoon before the next button slides in with the final stars
		// and sound.
		iTween.Stop (GameObject.Find("spoon"));

		iTween.MoveTo (GameObject.Find ("next"), iTween.Hash ("x", 3.84f, "y", 0.03f, "islocal", true, "time", 0.8f, "easetype", iTween.EaseType.easeInOutElastic, "oncomplete", "effect", "oncompletetarget", gameObject));

		GameObject.Find ("final_stars").GetComponent<ParticleSystem> ().Play ();

		GameObject.Find ("final_sound").GetComponent<AudioSource> ().Play ();
	
	}

	void effect()
	{
		// The arrow effect is added only after the next button has finished moving in.
		GameObject.Find ("next").AddComponent<LeftArrowEffect>();
	}


	/// <summary>
	/// Zeroes decrease and then loads the scene at build index 3.
	/// </summary>
	void next()
	{
		decrease = 0;

		Application.LoadLevel (3);
	}
	// Update is called once per frame
	void Update () {
	
	
	
	}
	



}

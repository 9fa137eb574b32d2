/*
 * Runs a scripted delivery scene with iTween. Each tween names the method on this object to call
 * when it finishes, so the scene is a chain of callbacks. A box drops in, then a row of objects
 * slides in stages with four spinning wheels, and at each stop one bread becomes draggable. When
 * the box holds five children, Update closes it and a van drives in. The door button opens the
 * van, the box becomes draggable, and drop sends it inside. The van leaves with the box, and a
 * next button appears that loads scene 8.
 */
using UnityEngine;

public class s7_final : MonoBehaviour {
/// <summary>
/// Number of stops the row has made; it selects which bread drag_bread unlocks.
/// </summary>
private int count;
/// <summary>
/// Offset added to the row's target x on the next move_bread; after the first stop it is 3, so the
/// row moves to x = 1.
/// </summary>
private float move;
/// <summary>
/// Latch that makes the box-full check in Update schedule close only once.
/// </summary>
private bool all;
	// Use this for initialization
    void Start () {
        count=0;
        move=0;
        all=false;
        // The door cannot be tapped until the van has arrived and door re-enables it.
        GameObject.Find("door").GetComponent<tk2dButton>().enabled=false;
        // Callback names passed as oncomplete are sent to this object by name, so renaming a
        // method breaks the chain.
        iTween.MoveTo(GameObject.Find("box"),iTween.Hash("x", 1.04f, "y", -2.18f, "islocal",true,"time", 0.5f,"easetype", iTween.EaseType.easeOutCirc, "oncomplete", "move_bread", "oncompletetarget",gameObject));
	}
    /// <summary>
    /// Resumes the four wheel spins paused at the previous stop and slides the row to x = -2 +
    /// move; across four calls the targets are -2, 1, 6 and 10.
    /// </summary>
    public void move_bread()
    {
        for (int i = 1; i <= 4; i++)
        {
            iTween.Resume(GameObject.Find("wheel"+i));
            iTween.RotateTo(GameObject.Find("wheel" + i), iTween.Hash("z", -1080, "islocal", true, "time", 0.8f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
        }
            iTween.MoveTo(GameObject.Find("objs"), iTween.Hash("x", -2+move, "y", -1.78f, "islocal", true, "time", 1f, "easetype", iTween.EaseType.linear, "oncomplete", "drag_bread", "oncompletetarget", gameObject));
    }
    /// <summary>
    /// Runs when the row reaches a stop: it pauses the wheels and gives that stop's bread drag and
    /// scale effects.
    /// </summary>
    void drag_bread()
    {
        count++;
        for (int i = 1; i <= 4; i++)
        {
            iTween.Pause(GameObject.Find("wheel" + i));
        }
        if(count==1)
        {
            GameObject.Find("bread1").AddComponent<s7_drag>();
            GameObject.Find("bread1").AddComponent<ScaleBtnEffect>();
            // Sets the next target to x = -2 + 3 = 1 for the following move_bread.
            move = 3;
        }
        if (count == 2)
        {
            GameObject.Find("bread2").AddComponent<s7_drag>();
            GameObject.Find("bread2").AddComponent<ScaleBtnEffect>();
            move = 8;
        }
        if (count == 3)
        {
            GameObject.Find("bread3").AddComponent<s7_drag>();
            GameObject.Find("bread3").AddComponent<ScaleBtnEffect>();
            move = 12;
        }
        // The fourth stop sets no new offset.
        if (count == 4)
        {
            GameObject.Find("bread4").AddComponent<s7_drag>();
            GameObject.Find("bread4").AddComponent<ScaleBtnEffect>();
        }
        
    }
    /// <summary>
    /// Closes the full box: it swaps the sprite, hides the front, plays a sound and stars, and
    /// drives the van in with tires spinning until door stops them.
    /// </summary>
    void close()
    {
        // door_close later sets the door to 21, one above the box, so the door is drawn over it.
        GameObject.Find("box").GetComponent<tk2dSprite>().SortingOrder = 20;
        GameObject.Find("box").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("box").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("close_box"));
        GameObject.Find("front").GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
        // Random.Range with ints excludes the upper bound, so one of voice1 to voice5 plays.
        GameObject.Find("voice" + Random.Range(1, 6)).GetComponent<AudioSource>().Play();
        GameObject.Find("stars").GetComponent<ParticleSystem>().Play();
        iTween.MoveTo(GameObject.Find("van"), iTween.Hash("x", 3.17f, "y", -0.32f, "islocal", true, "time", 2f, "easetype", iTween.EaseType.linear, "oncomplete", "door", "oncompletetarget", gameObject));
        for (int i = 1; i <=2; i++)
        {
            iTween.RotateTo(GameObject.Find("tire" + i), iTween.Hash("z", 1080, "islocal", true, "time", 3f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
        }
    }
    /// <summary>
    /// Runs when the van arrives: the tires stop, and the door button and a left-arrow hint become
    /// active.
    /// </summary>
    void door()
    {
        for (int i = 1; i <= 2; i++)
        {
            iTween.Stop(GameObject.Find("tire"+i));
        }
        GameObject.Find("door").GetComponent<tk2dButton>().enabled = true;
        GameObject.Find("Arrow1").AddComponent<LeftArrowEffect>();
        GameObject.Find("Arrow1").GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
    }
    void open_door()
    {
        GameObject.Find("door").GetComponent<tk2dButton>().enabled = false;
        GameObject.Find("Arrow1").GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
            iTween.MoveTo(GameObject.Find("door"),iTween.Hash("x",-1.62f, "y", 0,"islocal",true,"time",0.8f,"easetype", iTween.EaseType.easeOutExpo,"oncomplete","drag_box","oncompletetarget", gameObject));
    }
    void drag_box()
    {
        GameObject.Find("box").AddComponent<s7_drag>();
        GameObject.Find("box").AddComponent<ScaleBtnEffect>();
    }
    /// <summary>
    /// Public entry that moves the box into the van after a 0.2 s delay and then closes the door.
    /// </summary>
    public void drop()
    {
        iTween.MoveTo(GameObject.Find("box"), iTween.Hash("x", 3.71f, "y", -0.93f, "islocal", true, "delay", 0.2f, "time", 0.5f, "easetype", iTween.EaseType.easeOutExpo, "oncomplete", "door_close", "oncompletetarget", gameObject));
    }
    void door_close()
    {
        // Raising the door to 21 draws it over the box, which close set to 20.
        GameObject.Find("door").GetComponent<tk2dSprite>().SortingOrder = 21;    
            iTween.MoveTo(GameObject.Find("door"),iTween.Hash("x",0.5f, "y", 0,"islocal",true,"time",0.8f,"easetype", iTween.EaseType.easeOutExpo,"oncomplete","van_out","oncompletetarget", gameObject));
    }
    void van_out()
    {
        // Parenting the box to the van makes it travel with the van's move.
        GameObject.Find("box").transform.parent = GameObject.Find("van").transform;     
            iTween.MoveTo(GameObject.Find("van"), iTween.Hash("x",9.69f, "y", -0.32f, "islocal", true, "time", 2f, "easetype",iTween.EaseType.linear, "oncomplete", "shw_btns", "oncompletetarget", gameObject));
            for (int i = 1; i <=2; i++)
            {
                // The tires turn toward -1080 here, the opposite direction from the arrival spin
                // in close.
                iTween.RotateTo(GameObject.Find("tire" + i), iTween.Hash("z", -1080, "islocal", true, "time", 3f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
            }    
       
    }
    void shw_btns()
    {
        for (int i = 1; i <= 2; i++)
        {
            iTween.Stop(GameObject.Find("tire" + i));
        }
        iTween.MoveTo(GameObject.Find("next"), iTween.Hash("x", 3.97f, "y", -1.85f, "islocal", true, "time", 0.8f, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "effect", "oncompletetarget", gameObject));
        GameObject.Find("final_stars").GetComponent<ParticleSystem>().Play();
        GameObject.Find("final_sound").GetComponent<AudioSource>().Play();
        
    }
    /// <summary>
    /// The arrow effect on next starts only after the button's slide-in finishes.
    /// </summary>
    void effect()
    {
        GameObject.Find("next").AddComponent<LeftArrowEffect>();
    }
    void next()
    {
        Application.LoadLevel(8);
    }
	// Update is called once per frame
	void Update () {
        // Checked every frame: five children in the box starts closing. The wheels stop at once,
        // and close follows 0.5 s later.
        if (GameObject.Find("box").transform.childCount == 5 && all == false)
        {
            for (int i = 1; i <= 4; i++)
            {
                iTween.Stop(GameObject.Find("wheel" + i));
            }
            Invoke("close", 0.5f);
            // Set right away so later frames that still see five children don't schedule close
            // again.
            all = true;
        }
	}
}

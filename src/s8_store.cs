/*
 * Plays the closing store scene as an iTween callback chain. The van drives in with spinning
 * tires, the camera pans right, then home, replay and rate buttons slide in one after another and
 * a Chartboost interstitial is shown. Button effects are added only after the last button lands.
 * The three actions load scene 0, load scene 1 or open the store page.
 */
using UnityEngine;

public class s8_store : MonoBehaviour {
	// Use this for initialization
	void Start () {
        iTween.MoveTo(GameObject.Find("van"), iTween.Hash("x", -0.97f, "y", -0.78f, "islocal", true, "time", 2f, "easetype", iTween.EaseType.linear, "oncomplete", "cam", "oncompletetarget", gameObject));
        // The tires keep looping through both the van move and the camera pan, until shw_btns
        // stops them.
        for (int i = 1; i <= 2; i++)
        {
            iTween.RotateTo(GameObject.Find("tire" + i), iTween.Hash("z", -1080, "islocal", true, "time", 3f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
        }
	}
    void cam()
    {
        iTween.MoveTo(GameObject.Find("tk2dCamera"), iTween.Hash("x", 9.6f, "y", 0,"islocal",true,"time",2,"easetype",iTween.EaseType.linear,"oncomplete","shw_btns","oncompletetarget",gameObject));
    }
    void shw_btns()
    {
        for (int i = 1; i <= 2; i++)
        {
            iTween.Stop(GameObject.Find("tire" + i));
        }
        // Delays of 0.1, 0.3 and 0.5 s stagger the three one-second slides, so rate lands last at
        // 1.5 s and is the one that carries the btns callback.
        iTween.MoveTo(GameObject.Find("home"), iTween.Hash("x", 13.25f, "y", 0.53f, "islocal", true, "delay", 0.1f, "time", 1f, "easetype", iTween.EaseType.easeOutBack));
        iTween.MoveTo(GameObject.Find("replay"), iTween.Hash("x", 13.25f, "y", -0.77f, "islocal", true, "delay", 0.3f, "time", 1f, "easetype", iTween.EaseType.easeOutBack));
        iTween.MoveTo(GameObject.Find("rate"), iTween.Hash("x", 13.25f, "y", -2.06f, "islocal", true,"delay",0.5f, "time", 1f, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "btns", "oncompletetarget", gameObject));
        GameObject.Find("final_stars").GetComponent<ParticleSystem>().Play();
        GameObject.Find("final_sound").GetComponent<AudioSource>().Play();
        // The interstitial is requested at the default location while the buttons are still
        // sliding in.
        TsAdsManager.ShowChartboost();
    }
    /// <summary>
    /// Effects are added only once all three buttons have landed.
    /// </summary>
    void btns()
    {
        GameObject.Find("home").AddComponent<ButtonEffect>();
        GameObject.Find("replay").AddComponent<ButtonEffect>();
        GameObject.Find("rate").AddComponent<ButtonEffect>();
    }
    void home()
    {
        Application.LoadLevel(0);
    }
    void replay()
    {
        Application.LoadLevel(1);
    }
    void rate()
    {
        TsAdsManager.RateUs();
    }
	// Update is called once per frame
	void Update () {
	
	}
}

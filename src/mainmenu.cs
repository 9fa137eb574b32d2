/*
 * Runs the main menu: on start it keeps the background music playing, then either starts the logo
 * on the first visit or shows the menu at once. The title animation chains through iTween
 * callbacks into the button scale-ins and then the button effects.
 */
using UnityEngine;


public class mainmenu : MonoBehaviour
{	
	void Start ()
	{			

		Screen.fullScreen = false;
		
		// The track only starts if it is not already playing, so coming back to the menu does not
		// restart it.
		if(!GameObject.Find("bg_sound").GetComponent<AudioSource>().isPlaying)
		{
			GameObject.Find("bg_sound").GetComponent<AudioSource>().Play();
		}
	
		if(!GameManager.Instance.b_LogoPlayed)
		{
			// The flag is set before the logo starts, so later visits take the else branch while
			// the flag stays true.
			GameManager.Instance.b_LogoPlayed = true;

			GameObject.Find("LogoObject").GetComponent<Logo>().StartLogo();
		}
		else
		{
			GameObject.Find("MainMenu").transform.position = new Vector2(0,0);

			StartMenuObjects();
		}
	}

	public void StartMenuObjects()
	{
		// When the one-second move ends, iTween calls btns on this object.
		iTween.MoveTo(GameObject.Find("title"),iTween.Hash("x",0.07f,"y",0.76f,"islocal",true,"time",1f,"easetype",iTween.EaseType.easeInOutBounce,"oncomplete","btns","oncompletetarget",gameObject));
		GameObject.Find("Fireworks").GetComponent<ParticleSystem>().Play();
	}
	
	void btns()
	{												
		iTween.ScaleTo(GameObject.Find("play"), iTween.Hash("x",1f,"y",1f,"islocal",true,"delay",0.1f,"time",0.6f,"easetype",iTween.EaseType.easeInOutBounce));
		// Only this tween has the callback: 0.3 + 0.6 = 0.9s, which ends after play's 0.1 + 0.6 =
		// 0.7s.
		iTween.ScaleTo(GameObject.Find("rate"), iTween.Hash("x",1f,"y",1f,"islocal",true,"delay",0.3f,"time",0.6f,"easetype",iTween.EaseType.easeInOutBounce,"oncomplete","btn_effects","oncompletetarget",gameObject));      
		iTween.ScaleTo(GameObject.Find("title"), iTween.Hash("x",1f,"y",0.95f,"time",0.5f,"easetype",iTween.EaseType.easeOutElastic,"loopType",iTween.LoopType.pingPong));
	}
	
	void btn_effects()
	{
		GameObject.Find("play").AddComponent<ButtonEffect>();
		GameObject.Find("rate").AddComponent<ButtonEffect>();
	}
				
	void play()
	{
		Application.LoadLevel(1);		
	}
	
	void rate()
	{
		TsAdsManager.RateUs();		
	}

	// Update is called once per frame
	void Update ()
	{
		// The orientation is set again every frame.
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}
	
}

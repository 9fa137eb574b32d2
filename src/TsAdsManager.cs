using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using ChartboostSDK;

/// <summary>
/// The game's calls into the ad SDKs and the store page.
/// </summary>
public class TsAdsManager : MonoBehaviour
{
	/// <summary>
	/// No ad unit id is set in this project.
	/// </summary>
	public static string admobInterstitialId = "";

	static InterstitialAd interstitial;

	public static void InitializeAdmobInterstitial()
	{
		interstitial = new InterstitialAd(admobInterstitialId);
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	public static void ShowUnityAd()
	{
		Advertisement.Show();
	}

	public static void ShowChartboost()
	{
		Chartboost.showInterstitial(CBLocation.Default);
	}

	public static void RateUs()
	{
		Application.OpenURL("market://details?id=" + Application.identifier);
	}
}

public enum AccountName
{
	JalvaNex,
	GarleTec,
	BrameFen,
	TalriZa,
	BrataLio,
    SelvaLin,
    RenbeBex  
};

public enum GameType
{
	Game3D,
	Game2D	
};
/// <summary>
/// Ads can be placed only on the top or the bottom edge.
/// </summary>
public enum AMPosition
{
	Top,
	Bottom
};

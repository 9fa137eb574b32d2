// Plain stand-ins of the ad SDKs (Google Mobile Ads, Unity Ads, Chartboost): only the types and
// calls that the game uses. Each prints the request; none fills or shows an ad.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build ()
			{
				return new AdRequest ();
			}
		}
	}

	public class AdSize
	{
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
	}

	public class CustomNativeEventArgs : EventArgs
	{
	}

	public class InterstitialAd
	{
		string adUnitId;

		public InterstitialAd (string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd (AdRequest request)
		{
			Engine.Say ("AdMob stand-in: interstitial load requested for unit '" + adUnitId + "'; no ad is filled");
		}
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static void Show ()
		{
			Engine.Say ("Unity Ads stand-in: ad show requested; no ad is filled");
		}
	}
}

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation ();
	}

	public static class Chartboost
	{
		public static void showInterstitial (CBLocation location)
		{
			Engine.Say ("Chartboost stand-in: interstitial show requested; no ad is filled");
		}
	}
}

// Stand-in for the ad networks (AdMob, Unity Ads, Heyzap, AppLovin) and the ad manager over them:
// no ad can load here, so nothing is shown; each request is recorded and printed.
using System;
using System.Collections.Generic;

/// <summary>
/// One shared AdsManager.Instance keeps every request across scene loads until its list is cleared.
/// </summary>
public class AdsManager {
	public static AdsManager Instance = new AdsManager ();
	public static bool BannerAtLeft;
	public readonly List<string> requests = new List<string> ();

	public void record (string request) {
		requests.Add (request);
		Console.WriteLine ("[ads] " + request);
	}

	public void initAdmobBanner (string id) { record ("banner set up " + id); }

	public void initAdmobInterstitial (string id) { record ("interstitial set up " + id); }

	public void InitUnityadd (string id) { record ("Unity ads set up " + id); }

	public void InitHeyzap (string id) { record ("Heyzap set up " + id); }

	public void LoadAppLovin () { record ("AppLovin set up"); }

	public void LoadApLovinRewardedVideo () { record ("AppLovin rewarded video set up"); }

	public void showBanner () { record ("banner shown" + (BannerAtLeft ? " at left" : "")); }

	public void hideBanner () { record ("banner hidden"); }

	public void ShowInterstitail () { record ("interstitial shown"); }

	public void HideAdmobInterstitial () { record ("interstitial hidden"); }

	public void ShowRewardBasedVideo () { record ("rewarded video shown"); }

	public void ShowUnityADS () { record ("Unity ad shown"); }

	public void heyzapShow () { record ("Heyzap ad shown"); }

	public void showTestSuite () { record ("test suite shown"); }
}

namespace UnityEngine.Advertisements {

	public static class Advertisement {
		/// <summary>
		/// Always false here; Unity Ads gives true once an ad is ready.
		/// </summary>
		public static bool IsReady () { return false; }

		public static void Show () { AdsManager.Instance.record ("Unity ad shown"); }
	}
}

namespace GoogleMobileAds.Api {

	public enum AdPosition { Top, Bottom }
}

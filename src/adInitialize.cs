/*
 * Runs on the loading screen: it restores normal time scale, sets up each ad network once per app
 * session, and after three seconds loads the MainMenu scene. The static initializeOnce survives
 * scene reloads, so coming back here later skips the setup but still schedules the scene load. The
 * remaining public methods forward to AdsManager for use by UI events.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class adInitialize : MonoBehaviour {

	// some private variables
	[SerializeField] 
	private string BannerId;
	[SerializeField]
	private string InterstitialId;
	[SerializeField] 
	private string unityid;
	[SerializeField] 
	private string heyzappid;
	public static bool initializeOnce = true;


	public AdPosition smallNativePosition;
	public AdPosition mediumNativePosition;
	public AdPosition largeNativePosition;



	void Awake(){
		Time.timeScale = 1;

		if (initializeOnce) {
			initializeOnce = false;
            AdsManager.BannerAtLeft = true;
            AdsManager.Instance.initAdmobBanner(BannerId);
			AdsManager.Instance.initAdmobInterstitial (InterstitialId);
			AdsManager.Instance.InitUnityadd(unityid);
			AdsManager.Instance.InitHeyzap (heyzappid);
            AdsManager.Instance.LoadAppLovin();
            AdsManager.Instance.LoadApLovinRewardedVideo();
            // A REMOVEADS value of 0, which is also what an unsaved key returns, means the banner
            // is shown.
            if (PlayerPrefs.GetInt("REMOVEADS") == 0)
            {
                AdsManager.Instance.showBanner();
                // Only show banner by default if user didnot purachased NO ADS 
            }
        }

		// Scheduled on every Awake, not just the first.
		Invoke("loadNextScene",3f);
	}


	void loadNextScene(){
		Application.LoadLevel("MainMenu"); 
}

	public void hideInterstitial()
	{
		AdsManager.Instance.HideAdmobInterstitial();

	}

	public void requestAdmobRewarded(){

	}
	// Show the ad. 
	public void showAdmobRewarded()
	{
		 AdsManager.Instance.ShowRewardBasedVideo();
	}
    
	public void showAdmobBanner(){
		AdsManager.Instance.showBanner ();
	
	}

	 
	public void hideAdmobBanner(){
		AdsManager.Instance.hideBanner ();
	
	}

	public void showAdmobInterstitial(){
		
		AdsManager.Instance.ShowInterstitail ();
	}

	public void showUnityAD(){
		
		AdsManager.Instance.ShowUnityADS ();
	}


	public void showHeyzap(){
		AdsManager.Instance.heyzapShow ();
	}
    public void showTestSuite()
    {
        AdsManager.Instance.showTestSuite();
    }
}

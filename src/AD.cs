/*
 * Keeps one ad object alive across scenes. Outside the editor it shows a bottom banner and a
 * full-screen interstitial through the Google Mobile Ads API, and calls a static Android plugin
 * method with the current Unity activity. Start loads both ads, hides the banner until BannerShow
 * is called, then activates the plugin. The same activation runs again whenever the app resumes.
 * Every entry point returns early in the editor, so no ad or Java call runs there.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AD : SingletonMonoBehaviour<AD> {
	BannerView bannerView;
	InterstitialAd interstitial;

	AndroidJavaClass plugin;
	AndroidJavaClass unityPlayer;
	AndroidJavaObject activity;

	void Awake ()
	{
		// A copy that is not the instance Instance returns destroys its own object, so only one
		// survives scene loads.
		if (this != Instance) {
			Destroy (this.gameObject);
			return;
		}
		DontDestroyOnLoad (this.gameObject);
	}

	void OnDestroy ()
	{
		if (Application.isEditor) {
			return;
		}
		if (bannerView != null) {
			bannerView.Destroy ();
		}
		if (interstitial != null) {
			interstitial.Destroy();
		}
	}

	void Start ()
	{
		if (Application.isEditor) {
			return;
		}
		RequestBanner ();
		RequestInterstitial ();
		// The banner keeps loading while hidden.
		BannerHide ();
		GFinit ();
	}

	void OnApplicationPause (bool pauseStatus)
	{
		if (Application.isEditor) {
			return;
		}
		// A false pauseStatus means the app is resuming.
		if (!pauseStatus) {
			GFpause ();
		}
	}

	public void ShowOffarWall ()
	{
		if (Application.isEditor) {
			return;
		}
		GFshowOfferWall ();
	}

	public void InterstitialShow() {
		if (Application.isEditor) {
			return;
		}
		// If the ad has not finished loading, Show is skipped and the call does nothing.
		if (interstitial.IsLoaded()) {
			interstitial.Show();
		}
	}

	public void BannerShow ()
	{
		if (Application.isEditor) {
			return;
		}
		// bannerView is only created in Start, so these calls need Start to have run first.
		bannerView.Show ();
	}

	public void BannerHide ()
	{
		if (Application.isEditor) {
			return;
		}
		bannerView.Hide ();
	}

	void RequestBanner ()
	{
		string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
		bannerView = new BannerView (adUnitId, AdSize.Banner, AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder ().Build ();
		bannerView.LoadAd (request);
	}

	void RequestInterstitial() {
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		interstitial = new InterstitialAd(adUnitId);
		interstitial.AdClosed += interstitial_AdClosed;
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}

	/// <summary>
	/// The handler is attached to each new interstitial in RequestInterstitial. When the closed ad
	/// no longer reports loaded, it is disposed and replaced, so a later InterstitialShow has an ad
	/// to show.
	/// </summary>
	void interstitial_AdClosed (object sender, System.EventArgs e)
	{
		if (!interstitial.IsLoaded()) {
			interstitial.Destroy();
			RequestInterstitial();
		}
	}

	void GFinit ()
	{
		unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		plugin = new AndroidJavaClass ("jp.basicinc.gamefeat.android.unity.GameFeatUnityPlugin");
		// The three false flags are passed as they stand.
		plugin.CallStatic ("activateGF", activity, false, false, false);
	}

	void GFshowOfferWall ()
	{
		// The controller and activity are looked up fresh on each call, without using the cached
		// fields.
		AndroidJavaObject controller = new AndroidJavaObject("jp.basicinc.gamefeat.android.sdk.controller.GameFeatAppController");
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		controller.Call("show", activity);
	}

	void GFpause ()
	{
		unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		plugin = new AndroidJavaClass ("jp.basicinc.gamefeat.android.unity.GameFeatUnityPlugin");
		plugin.CallStatic ("activateGF", activity, false, false, false);
	}
}

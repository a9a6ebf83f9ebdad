/*
 * Wraps Google Mobile Ads as a scene singleton that owns one smart banner and one interstitial.
 * Awake publishes the instance and builds both ad objects, and OnEnable then attaches the
 * interstitial load callbacks. The interstitial runs as a small state machine: RequestFullBanner
 * starts a single load, the AdLoaded callback raises isAdsReady, and ShowFullBanner shows the ad
 * and clears both flags so another request can start. A failed load clears only the request flag.
 * GetAdsHeight asks the Android configuration on every call whether the device is extra-large, and
 * answers with 90 or 50.
 */
using UnityEngine;

using GoogleMobileAds.Api;
using System;

public class GoogleMobileAdsManager : MonoBehaviour {
	
	/**
	 * ADMOB Banner Management
	 **/
	private BannerView bannerView;
	private InterstitialAd interstitial;

	// ADS 재노출까지의 적정 시간초 Check
	private float bannerTime;	 

	// 배너 생성 플래그
	public bool createBanner;

	/// <summary>
	/// True while an interstitial load is pending or loaded but not yet shown, so repeated
	/// RequestFullBanner calls start at most one load.
	/// </summary>
	private bool requestAds;
	/// <summary>
	/// Raised only by the AdLoaded callback; ShowFullBanner ignores calls until it is true.
	/// </summary>
	private bool isAdsReady;

	// ANDROID ADS ID
	public string bannerAdsId_Android = "INSERT_ANDROID_BANNER_AD_UNIT_ID_HERE"; // BannerID
	public string interstitalAdsId_Android = "INSERT_ANDROID_INTERSTITIAL_AD_UNIT_ID_HERE"; // interstitalAdsId

	// IPHONE IOS ADS ID
	public string bannerAdsId_iOS = "INSERT_IOS_BANNER_AD_UNIT_ID_HERE"; // BannerID
	public string interstitalAdsId_iOS = "INSERT_IOS_INTERSTITIAL_AD_UNIT_ID_HERE"; // interstitalAdsId

	// 테스트 단말 갤럭시 노트2 + 쓰리 추가
	public string testDeviceID_gals2 = string.Empty;
	public string testDeviceID_gals3 = string.Empty;

	/// <summary>
	/// Stays 90 until GetAdsHeight runs the device check.
	/// </summary>
	private float useHeight = 90;

	private static GoogleMobileAdsManager _instance = null;

	public static GoogleMobileAdsManager instance{
		
		get{ return _instance; }
	}

	void Awake(){
		
		// Each Awake overwrites the static reference, so the most recently awakened manager is the
		// one callers reach.
		_instance = this;
		
		InitAdmob ();
		
	}

	void InitAdmob(){
		
		// Both ad objects are built from the Android unit ID fields; the iOS fields are not read
		// here.
		string admobId = interstitalAdsId_Android;

		
		// interstitial 초기설정
		interstitial = new InterstitialAd(admobId);
		
		// banner GameScreen_Down
		admobId =  bannerAdsId_Android;
		bannerView = new BannerView(admobId, AdSize.SmartBanner, AdPosition.Bottom);
		
		// 재노출 시간 체크 초기값
		bannerTime = Time.time;

		
	}

	public void RequestFullBanner(){

		if (requestAds == false) {

			requestAds = true;

			AdRequest request = 
				new AdRequest.Builder()
					.AddTestDevice(testDeviceID_gals2)
					.AddTestDevice(testDeviceID_gals3)
					.Build();
			
			// The outcome arrives later through the AdLoaded or AdFailedToLoad callbacks, not as a
			// return value.
			interstitial.LoadAd(request);
		}

	}

	public void ShowFullBanner(){

		if (isAdsReady) {

			// Records the time of the last show attempt.
			bannerTime = Time.time;

			// Loaded state is checked again right before showing, and the flags below are reset
			// whether or not Show ran.
			if( interstitial.IsLoaded() ) 
			{
				interstitial.Show();
			}
		
			requestAds = false;
			isAdsReady = false;
		}
			

	}

	// 배너 출력
	public void RequestSmartBanner(){

		AdRequest request = 
			new AdRequest.Builder()
				.AddTestDevice(testDeviceID_gals2)
				.AddTestDevice(testDeviceID_gals3)
				.Build();
		bannerView.LoadAd(request);
	}
	
	public void ShowSmartBanner(){

		// 배너 생성
		if (createBanner == false) {
		
			// The first call only requests the banner and marks it created; each later call uses
			// Show on the existing view.
			RequestSmartBanner ();
			createBanner = true;

		} else {
			bannerView.Show();
		}

		
	}

	// 베너 Hide
	public void HideSmartBanner(){
		bannerView.Hide ();
	}

	bool IsTablet(int screenLayout) {
		
		int SCREENLAYOUT_SIZE_XLARGE = 4;
		
		// The size field is tested as a bit: a screenLayout of 4 gives 4 & 4 = 4 (tablet), while 3
		// gives 3 & 4 = 0 (not a tablet).
		return (screenLayout & SCREENLAYOUT_SIZE_XLARGE) == SCREENLAYOUT_SIZE_XLARGE;
	}
	

	void OnEnable()
	{
		// Unity runs Awake before OnEnable, so the interstitial built in InitAdmob exists when the
		// handlers are first attached.
		if (interstitial != null) {
			interstitial.AdLoaded += this.interstitialReceivedAdEvent;
			interstitial.AdFailedToLoad += this.interstitialFailedToReceiveAdEvent;
		}

	}
	
	void OnDisable()
	{
		if (interstitial != null) {
			interstitial.AdLoaded -= this.interstitialReceivedAdEvent;
			interstitial.AdFailedToLoad -= this.interstitialFailedToReceiveAdEvent;
		}
	}

	void OnDestroy()
	{
		bannerView.Destroy();
		interstitial.Destroy();
	}

	void interstitialReceivedAdEvent (object sender, System.EventArgs args) {

		isAdsReady = interstitial.IsLoaded();
	}
	
	void interstitialFailedToReceiveAdEvent (object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs args) {

		// Clearing the flag lets the next RequestFullBanner try a fresh load.
		requestAds = false;
	}

	public bool IsReady(){
		
		return interstitial.IsLoaded ();
	}

	public float GetAdsHeight()
	{
		// The device is queried again on every call rather than cached.
		CheckDeviceForAdsHeight ();
		return this.useHeight;
	}

	private void CheckDeviceForAdsHeight()
	{

		// Reads the current Android activity's Configuration through JNI, so this path works only
		// on Android.
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject resources = activity.Call<AndroidJavaObject>("getResources");
		AndroidJavaObject configuration = resources.Call<AndroidJavaObject>("getConfiguration");
		bool isTablet = IsTablet(configuration.Get<int>("screenLayout"));
		// The Java wrapper objects are disposed as soon as screenLayout has been read.
		configuration.Dispose();
		resources.Dispose();
		activity.Dispose();
		UnityPlayer.Dispose();
		 
		if (isTablet)
			this.useHeight = 90;
		else
			this.useHeight = 50;
	}
	
}

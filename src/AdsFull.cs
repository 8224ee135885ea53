/*
 * Keeps one interstitial ad object across scene loads, and later instances destroy their own
 * GameObject. The first instance builds a per-platform description with the inspector unit IDs,
 * creates the ad and starts caching it. Creation results and ad events are only logged, with
 * failures and error messages sent to the error log. ShowAd displays the ad.
 */
using Reign;

public class AdsFull : UnityEngine.MonoBehaviour 
{
	public static AdsFull Singleton;
	public string androidAdMobFullId;
	public string iosAdMobFullId;
	public bool isTesting;
	
	InterstitialAd ad;
	
	void Awake()
	{
		init ();
	}	
	
	void init ()
	{
		if (Singleton != null) {
						Destroy (gameObject);
						return;
				}
		Singleton = this;
		DontDestroyOnLoad(gameObject);
		
		InterstitialAdDesc adDesc = new InterstitialAdDesc();
		adDesc.Testing = isTesting;
		adDesc.EventCallback = eventCallback;
		adDesc.WP8_AdAPI = InterstitialAdAPIs.AdMob; // https://www.google.com/ads/admob/
		adDesc.WP8_AdMob_UnitID = "";
		adDesc.iOS_AdAPI = InterstitialAdAPIs.AdMob; // https://www.google.com/ads/admob/
		adDesc.iOS_AdMob_UnitID = iosAdMobFullId;
		adDesc.Android_AdAPI = InterstitialAdAPIs.AdMob; // https://www.google.com/ads/admob/
		adDesc.Android_AdMob_UnitID = androidAdMobFullId;
		adDesc.Android_Amazon_ApplicationKey = "";
		// Cache runs on the ad returned here, so LoadAd must follow this assignment.
		ad = InterstitialAdManager.CreateAd(adDesc, createdCallback);		
		LoadAd();
	}
	
	void createdCallback(bool success)
	{
		UnityEngine.Debug.Log(success);
		if (!success)
			UnityEngine.Debug.LogError("Failed to create InterstitialAd!");
	}
	
	void eventCallback(InterstitialAdEvents adEvent, string eventMessage)
	{
		UnityEngine.Debug.Log(adEvent);
		if (adEvent == InterstitialAdEvents.Error)
			UnityEngine.Debug.LogError(eventMessage);
	}
	
	void LoadAd()
	{
		ad.Cache();
	}
	
	void ShowAd()
	{
		ad.Show();
	}
}

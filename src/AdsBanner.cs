/*
 * Creates one banner ad that survives scene loads and lets other scenes show it in a corner or
 * hide it. The first instance fills a per-platform description, mostly with bottom-center
 * placement and the inspector unit IDs for two platforms. It then creates the ad and loads it
 * hidden at once, while any later instance destroys its own GameObject. Library callbacks only
 * update a status string. Other objects reach DrawAd by message, and DrawAd or DrawMenuAd moves
 * the banner to the top-left or top-right corner before making it visible.
 */
using Reign;

public class AdsBanner : UnityEngine.MonoBehaviour 
{
	/// <summary>
	/// Set by the first instance only; a later AdsBanner finds it non-null and removes itself, so
	/// the ad is created once.
	/// </summary>
	public static AdsBanner Singleton;
	
	public string androidAdMobBannerId;
	public string iosAdMobBannerId;
	public bool isTesting;
	
	/// <summary>
	/// Latest callback outcome as text, e.g. "Error: " followed by the library's message.
	/// </summary>
	string adStatus;
	Reign.Ad ad;
	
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
		
		adStatus = "none";
		AdDesc adDesc = new AdDesc();
		adDesc.Testing = isTesting;
		adDesc.Visible = true;
		adDesc.EventCallback = eventCallback;
		adDesc.Editor_AdAPI = Reign.AdAPIs.EditorTestAd;
		adDesc.Editor_AdGravity = Reign.AdGravity.BottomCenter;
		adDesc.Editor_AdWidth = 256; // OPTIONAL
		adDesc.Editor_AdHeight = 32; // OPTIONAL
		adDesc.Editor_MillennialMediaAdvertising_APID = ""; // http://www.millennialmedia.com
		adDesc.Editor_MillennialMediaAdvertising_AdGravity = Reign.AdGravity.BottomCenter; // OPTIONAL
		adDesc.Editor_GuiAdScale = 1f; // OPTIONAL
		adDesc.WinRT_AdAPI = Reign.AdAPIs.MicrosoftAdvertising;
		adDesc.WinRT_MicrosoftAdvertising_ApplicationID = "";
		adDesc.WinRT_MicrosoftAdvertising_UnitID = "";
		adDesc.WinRT_MicrosoftAdvertising_AdGravity = Reign.AdGravity.BottomCenter;
		adDesc.WinRT_MicrosoftAdvertising_AdSize = Reign.WinRT_MicrosoftAdvertising_AdSize.SmartBanner;
		adDesc.WP8_AdAPI = Reign.AdAPIs.MicrosoftAdvertising; // http://pubcenter.microsoft.com/
		adDesc.WP8_MicrosoftAdvertising_ApplicationID = "";
		adDesc.WP8_MicrosoftAdvertising_UnitID = "";
		adDesc.WP8_MicrosoftAdvertising_AdGravity = Reign.AdGravity.BottomCenter;
		adDesc.WP8_MicrosoftAdvertising_AdSize = Reign.WP8_MicrosoftAdvertising_AdSize.IAB_MRECT;
		adDesc.WP8_AdMob_UnitID = "";
		adDesc.WP8_AdMob_AdGravity = Reign.AdGravity.BottomCenter;
		adDesc.WP8_AdMob_AdSize = Reign.WP8_AdMob_AdSize.Banner;
		adDesc.BB10_AdAPI = Reign.AdAPIs.BlackBerryAdvertising;
		adDesc.BB10_BlackBerryAdvertising_ZoneID = "";
		adDesc.BB10_BlackBerryAdvertising_AdGravity = Reign.AdGravity.BottomCenter;
		adDesc.BB10_BlackBerryAdvertising_AdSize = Reign.BB10_BlackBerryAdvertising_AdSize.Banner;
		adDesc.BB10_MillennialMediaAdvertising_APID = "";
		adDesc.BB10_MillennialMediaAdvertising_AdGravity = Reign.AdGravity.BottomCenter;
		adDesc.BB10_GuiAdScale = 2f;
		adDesc.iOS_AdAPI = Reign.AdAPIs.iAd;
		adDesc.iOS_iAd_AdGravity = Reign.AdGravity.BottomCenter;
		adDesc.iOS_AdMob_AdGravity = Reign.AdGravity.BottomCenter;
		adDesc.iOS_AdMob_UnitID = iosAdMobBannerId;
		adDesc.iOS_AdMob_AdSize = Reign.iOS_AdMob_AdSize.Default;
		adDesc.Android_AdAPI = Reign.AdAPIs.AdMob; // https://www.google.com/ads/admob/
		adDesc.Android_AdMob_UnitID = androidAdMobBannerId;
		adDesc.Android_AdMob_AdGravity = Reign.AdGravity.BottomCenter;
		adDesc.Android_AdMob_AdSize = Reign.Android_AdMob_AdSize.Default;
		adDesc.Android_AmazonAds_ApplicationKey = "";
		adDesc.Android_AmazonAds_AdSize = Reign.Android_AmazonAds_AdSize.MediumRectangle;
		adDesc.Android_AmazonAds_AdGravity = Reign.AdGravity.BottomCenter;
		// LoadAd reads the returned ad, so it has to run after this assignment.
		ad = AdManager.CreateAd(adDesc, adCreatedCallback);
		
		LoadAd();
	}
	
	void adCreatedCallback(bool succeeded)
	{
		// Records only whether creation succeeded; later ad events overwrite this status.
		adStatus = succeeded ? "Ads Succeded" : "Ads Failed";
	}
	
	void eventCallback(AdEvents adEvent, string eventMessage)
	{
		switch (adEvent)
		{
		case AdEvents.Refreshed:
		
			adStatus = "Refreshed";
			break;
			
		case AdEvents.Error:
			adStatus = "Error: " + eventMessage;
			break;
			
		case AdEvents.Clicked:
			adStatus = "Clicked";
			break;
		}
	}
	
	void LoadAd()
	{
		// Drawing once and then hiding prepares the banner without showing it until ShowAd runs.
		ad.Draw();
		ad.Visible = false;
	}
	
	void DrawAd()
	{
		// Replaces the bottom-center gravity from the description each time the banner is shown
		// through this path.
		ad.SetGravity(Reign.AdGravity.TopLeft);
		ShowAd();
	}
	
	void DrawMenuAd()
	{
		ad.SetGravity(Reign.AdGravity.TopRight);
		ShowAd();
	}
	
	void ShowAd()
	{
		ad.Visible = true;
	}
	
	void HideAd()
	{
		ad.Visible = false;
	}
}

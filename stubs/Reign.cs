// Stand-in for the Reign ad service (namespace Reign): the descriptions' fields that the scripts set,
// ads that are always created, and one printed line where a device would show or hide an ad.
using System;
using UnityEngine;

namespace Reign
{
    public enum AdAPIs { None, EditorTestAd, MicrosoftAdvertising, BlackBerryAdvertising, iAd, AdMob }
    public enum AdGravity { BottomLeft, BottomRight, BottomCenter, TopLeft, TopRight, TopCenter, CenterScreen }
    public enum AdEvents { Refreshed, Clicked, Error }
    public enum WinRT_MicrosoftAdvertising_AdSize { SmartBanner }
    public enum WP8_MicrosoftAdvertising_AdSize { IAB_MRECT }
    public enum WP8_AdMob_AdSize { Banner }
    public enum BB10_BlackBerryAdvertising_AdSize { Banner }
    public enum iOS_AdMob_AdSize { Default }
    public enum Android_AdMob_AdSize { Default }
    public enum Android_AmazonAds_AdSize { MediumRectangle }
    public enum InterstitialAdAPIs { None, AdMob }
    public enum InterstitialAdEvents { Cached, Shown, Clicked, Canceled, Error }

    public class AdDesc
    {
        public bool Testing, Visible;
        public Action<AdEvents, string> EventCallback;
        public AdAPIs Editor_AdAPI, WinRT_AdAPI, WP8_AdAPI, BB10_AdAPI, iOS_AdAPI, Android_AdAPI;
        public AdGravity Editor_AdGravity, Editor_MillennialMediaAdvertising_AdGravity, WinRT_MicrosoftAdvertising_AdGravity,
            WP8_MicrosoftAdvertising_AdGravity, WP8_AdMob_AdGravity, BB10_BlackBerryAdvertising_AdGravity,
            BB10_MillennialMediaAdvertising_AdGravity, iOS_iAd_AdGravity, iOS_AdMob_AdGravity, Android_AdMob_AdGravity,
            Android_AmazonAds_AdGravity;
        public int Editor_AdWidth, Editor_AdHeight;
        public float Editor_GuiAdScale, BB10_GuiAdScale;
        public string Editor_MillennialMediaAdvertising_APID, WinRT_MicrosoftAdvertising_ApplicationID, WinRT_MicrosoftAdvertising_UnitID,
            WP8_MicrosoftAdvertising_ApplicationID, WP8_MicrosoftAdvertising_UnitID, WP8_AdMob_UnitID, BB10_BlackBerryAdvertising_ZoneID,
            BB10_MillennialMediaAdvertising_APID, iOS_AdMob_UnitID, Android_AdMob_UnitID, Android_AmazonAds_ApplicationKey;
        public WinRT_MicrosoftAdvertising_AdSize WinRT_MicrosoftAdvertising_AdSize;
        public WP8_MicrosoftAdvertising_AdSize WP8_MicrosoftAdvertising_AdSize;
        public WP8_AdMob_AdSize WP8_AdMob_AdSize;
        public BB10_BlackBerryAdvertising_AdSize BB10_BlackBerryAdvertising_AdSize;
        public iOS_AdMob_AdSize iOS_AdMob_AdSize;
        public Android_AdMob_AdSize Android_AdMob_AdSize;
        public Android_AmazonAds_AdSize Android_AmazonAds_AdSize;
    }

    public class InterstitialAdDesc
    {
        public bool Testing;
        public Action<InterstitialAdEvents, string> EventCallback;
        public InterstitialAdAPIs WP8_AdAPI, iOS_AdAPI, Android_AdAPI;
        public string WP8_AdMob_UnitID, iOS_AdMob_UnitID, Android_AdMob_UnitID, Android_Amazon_ApplicationKey;
    }

    /// <summary>A banner, placed by its gravity; each change of Visible prints it shown or hidden.</summary>
    public class Ad
    {
        AdGravity gravity;
        bool visible;

        internal Ad(AdGravity gravity) { this.gravity = gravity; }

        public bool Visible
        {
            get => visible;
            set
            {
                visible = value;
                Host.Print((value ? "banner shown " : "banner hidden ") + gravity);
            }
        }

        public void Draw() { }
        public void SetGravity(AdGravity gravity) => this.gravity = gravity;
    }

    public static class AdManager
    {
        public static Ad CreateAd(AdDesc desc, Action<bool> createdCallback)
        {
            var ad = new Ad(desc.Android_AdMob_AdGravity) { Visible = desc.Visible };
            createdCallback(true);
            return ad;
        }
    }

    public class InterstitialAd
    {
        public void Cache() { }
        public void Show() => Host.Print("interstitial shown");
    }

    public static class InterstitialAdManager
    {
        public static InterstitialAd CreateAd(InterstitialAdDesc desc, Action<bool> createdCallback)
        {
            createdCallback(true);
            return new InterstitialAd();
        }
    }
}

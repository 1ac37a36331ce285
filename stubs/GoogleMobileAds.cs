// Stands in for the Google Mobile Ads (AdMob) Unity plug-in, namespace GoogleMobileAds.Api:
// BannerView as AdsManager uses it (keeps loaded/shown state, prints a "banner: ..." line per call), AdRequest,
// AdSize, and the empty types that the interface files under src/GoogleMobileAds name.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(50);
        public static readonly AdSize SmartBanner = new AdSize(50);

        AdSize(int height) { Height = height; }

        public int Height { get; }
    }

    public class AdRequest
    {
        AdRequest() { }

        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        bool m_loaded;
        bool m_shown = true;   // a new banner shows itself once loaded

        public BannerView(string adUnitId, AdSize adSize, int x, int y) { }

        public void LoadAd(AdRequest request)
        {
            m_loaded = true;
            UnityEngine.Engine.Print(m_shown ? "banner: loaded" : "banner: loaded (hidden)");
        }

        public void Show()
        {
            m_shown = true;
            UnityEngine.Engine.Print(m_loaded ? "banner: shown" : "banner: shown (not loaded)");
        }

        public void Hide()
        {
            m_shown = false;
            UnityEngine.Engine.Print(m_loaded ? "banner: hidden" : "banner: hidden (not loaded)");
        }
    }

    // Named by src/GoogleMobileAds/Common interfaces only.
    public enum AdPosition { }
    public class AdFailedToLoadEventArgs { }
    public class CustomNativeEventArgs { }
}

// Stand-in for Google Mobile Ads (AdMob): banners and interstitials load, show, hide and are destroyed as told; a shown interstitial prints one line and is closed at once.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Bottom }
	public class AdSize { public static readonly AdSize SmartBanner = new AdSize(); }
	public class AdRequest { public class Builder { public AdRequest Build() => new AdRequest(); } }

	public class BannerView
	{
		public bool loaded, visible;
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
		public void LoadAd(AdRequest request) { loaded = visible = true; }
		public void Show() { visible = loaded; }
		public void Hide() { visible = false; }
		public void Destroy() { loaded = visible = false; }
	}

	public class InterstitialAd
	{
		public bool loaded;
		public event EventHandler<EventArgs> OnAdClosed;
		public InterstitialAd(string adUnitId) { }
		public void LoadAd(AdRequest request) { loaded = true; }
		public bool IsLoaded() => loaded;
		public void Show() { loaded = false; UnityEngine.Debug.Log("AdMob: interstitial shown and closed"); OnAdClosed?.Invoke(this, EventArgs.Empty); }
		public void Destroy() { loaded = false; }
	}
}

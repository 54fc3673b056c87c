// Plain stand-in for the Google Mobile Ads plug-in's banner API: no network and no ad; LoadAd raises
// AdLoaded at once, and Show and Hide set a visible flag that the host can read.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string deviceId) { return this; }
			public Builder AddKeyword(string keyword) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		public static BannerView last; // host: the banner made last
		public bool visible; // host
		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		public BannerView(string adUnitId, AdSize size, AdPosition position) { last = this; }
		public void LoadAd(AdRequest request) { if (AdLoaded != null) AdLoaded(this, EventArgs.Empty); }
		public void Show() { visible = true; }
		public void Hide() { visible = false; }
		public void Destroy() { visible = false; }
	}
}

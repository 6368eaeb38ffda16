// Stand-in for the Google Mobile Ads SDK: no network; a banner loads blank at once and says what it is told.
using System;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition { Top }

	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";

		public class Builder
		{
			public Builder AddTestDevice(string deviceId) => this;
			public AdRequest Build() => new AdRequest();
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class BannerView
	{
		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		public BannerView(string adUnitId, AdSize size, AdPosition position) { }

		public void LoadAd(AdRequest request) => AdLoaded?.Invoke(this, EventArgs.Empty);
		public void Show() => Console.WriteLine("ad: shown");
		public void Hide() => Console.WriteLine("ad: hidden");
		public void Destroy() => Console.WriteLine("ad: destroyed");
	}
}

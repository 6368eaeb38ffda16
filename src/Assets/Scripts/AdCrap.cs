/*
 * Requests one top-of-screen banner ad on Start and lets other scripts hide or show it. Loading is
 * asynchronous, so hideAd and showAd only record the wanted state in visible until HandleAdLoaded
 * sets loaded. After that they act on the banner directly.
 */
using UnityEngine;

using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AdCrap : MonoBehaviour 
{
	private BannerView bannerView;

	private bool loaded;
	private bool visible;

	// Use this for initialization
	private void Start() 
	{
		RequestBanner();
	}

	private void RequestBanner() {
		string adUnitId = "ca-app-pub-0000000000000000/0000000000";

		// Create a 320x50 banner at the top of the screen.
		bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);
		// Register for ad events.
		bannerView.AdLoaded += HandleAdLoaded;
		bannerView.AdFailedToLoad += HandleAdFailedToLoad;
		
		// Load a banner ad.
		AdRequest request = new AdRequest.Builder().AddTestDevice(AdRequest.TestDeviceSimulator).Build();
		bannerView.LoadAd(request);
	}

	public void hideAd() {
		if(loaded) {
			bannerView.Hide();
		}

		visible = false;
	}

	public void showAd() {
		if(loaded) {
			bannerView.Show();
		}

		visible = true;
	}

	public void Destroy() {
		bannerView.Destroy();
	}

	public void HandleAdLoaded(object sender, System.EventArgs args)
	{
		print("HandleAdLoaded event received.");

		// visible starts false, so a freshly loaded banner is hidden unless showAd was called
		// while it was still loading.
		if(!visible) {
			bannerView.Hide();
		}

		loaded = true;

	}
	
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("Interstitial Failed to load: " + args.Message);
	}

	private void Update() {
	
	}
}

// Stand-in for Google Mobile Ads: every request fills; what a user would see is printed, and an
// interstitial is closed as soon as it is shown.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {
	public enum AdSize { Banner }

	public enum AdPosition { Bottom }

	public class AdRequest {
		public class Builder {
			public AdRequest Build ()
			{
				return new AdRequest ();
			}
		}
	}

	public class BannerView {
		public BannerView (string adUnitId, AdSize size, AdPosition position)
		{
		}

		public void LoadAd (AdRequest request) { Debug.Log ("ad: banner loaded"); }
		public void Show () { Debug.Log ("ad: banner shown"); }
		public void Hide () { Debug.Log ("ad: banner hidden"); }
		public void Destroy () { Debug.Log ("ad: banner destroyed"); }
	}

	public class InterstitialAd {
		bool loaded;
		public event EventHandler<EventArgs> AdClosed;

		public InterstitialAd (string adUnitId)
		{
		}

		public void LoadAd (AdRequest request)
		{
			loaded = true;
			Debug.Log ("ad: interstitial loaded");
		}

		public bool IsLoaded ()
		{
			return loaded;
		}

		public void Show ()
		{
			Debug.Log ("ad: interstitial shown and closed");
			loaded = false;
			AdClosed?.Invoke (this, EventArgs.Empty);
		}

		public void Destroy ()
		{
			Debug.Log ("ad: interstitial destroyed");
		}
	}
}

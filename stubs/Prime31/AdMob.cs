// Stand-in for Prime31's AdMob plugin: no ad network here; a test says when an interstitial is loaded.
using System;

namespace Prime31
{
	public enum AdMobBanner
	{
		SmartBanner
	}

	public enum AdMobLocation
	{
		BottomCenter
	}

	public static class AdMob
	{
		public static Action receivedAdEvent;
		public static Action<string> failedToReceiveAdEvent;

		// What the network holds (set by a test) and what the game asked of it.
		public static bool interstitialReady;
		public static int interstitialRequests;
		public static int interstitialsDisplayed;
		public static bool bannerShown;

		public static void requestInterstital (string androidAdUnitId, string iOSAdUnitId)
		{
			interstitialRequests++;
		}

		public static bool isInterstitalReady ()
		{
			return interstitialReady;
		}

		public static void displayInterstital ()
		{
			if (interstitialReady)
				interstitialsDisplayed++;
			interstitialReady = false;
		}

		public static void createBanner (string iosAdUnitId, string androidAdUnitId, AdMobBanner type, AdMobLocation placement)
		{
			bannerShown = true;
		}

		public static void destroyBanner ()
		{
			bannerShown = false;
		}
	}
}

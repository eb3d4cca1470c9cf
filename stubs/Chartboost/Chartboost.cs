// Stand-in for the Chartboost SDK (ChartboostSDK): no ad network here; a test raises its events as the SDK would.
using System;

namespace ChartboostSDK
{
	public class CBLocation
	{
		readonly string name;

		CBLocation (string name)
		{
			this.name = name;
		}

		public static readonly CBLocation MainMenu = new CBLocation ("Main Menu");

		public static CBLocation locationFromName (string name)
		{
			return new CBLocation (name);
		}

		public override string ToString ()
		{
			return name;
		}
	}

	/// <summary>
	/// This stub's enum has no members, unlike the SDK's, which names the reasons a load can fail.
	/// </summary>
	public enum CBImpressionError
	{
	}

	public static class Chartboost
	{
		public static Action<CBLocation> didCacheInterstitial;
		public static Action<CBLocation> didCloseInterstitial;
		public static Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
		public static Action<CBLocation> didDismissInterstitial;
		public static Action<CBLocation> didDisplayInterstitial;
		public static Action<CBLocation, int> didCompleteRewardedVideo;
		public static Action<CBLocation> didCacheRewardedVideo;
		public static Action<CBLocation> didDismissRewardedVideo;
		public static Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
		public static Action<CBLocation> didClickRewardedVideo;

		// What the game asked of the network.
		public static int interstitialCaches;
		public static int interstitialsShown;
		public static int moreAppsShown;
		public static int rewardedVideosShown;

		public static void cacheInterstitial (CBLocation location)
		{
			interstitialCaches++;
		}

		public static void showInterstitial (CBLocation location)
		{
			interstitialsShown++;
		}

		/// <summary>
		/// This is empty and uncounted here, as is cacheRewardedVideo, unlike the SDK, which starts
		/// loading the content to show later.
		/// </summary>
		public static void cacheMoreApps (CBLocation location)
		{
		}

		public static void showMoreApps (CBLocation location)
		{
			moreAppsShown++;
		}

		public static void cacheRewardedVideo (CBLocation location)
		{
		}

		public static void showRewardedVideo (CBLocation location)
		{
			rewardedVideosShown++;
		}
	}
}

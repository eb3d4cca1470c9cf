// Stand-in for the Supersonic SDK (rewarded video and offerwall): no network here; a test raises SupersonicEvents as the SDK would.
using System;
using System.Collections.Generic;

public class SupersonicPlacement
{
}

public class Supersonic
{
	public static readonly Supersonic Agent = new Supersonic ();

	// What the network holds (set by a test) and what the game asked of it.
	public bool offerwallAvailable;
	public int offerwallInits;
	public int offerwallsShown;
	public int creditRequests;
	public int rewardedVideosShown;

	public void start ()
	{
	}

	public void initRewardedVideo (string appKey, string userId)
	{
	}

	public void showRewardedVideo ()
	{
		rewardedVideosShown++;
	}

	public void initOfferwall (string appKey, string userId)
	{
		offerwallInits++;
	}

	public bool isOfferwallAvailable ()
	{
		return offerwallAvailable;
	}

	public void showOfferwall ()
	{
		offerwallsShown++;
	}

	public void getOfferwallCredits ()
	{
		creditRequests++;
	}
}

public static class SupersonicEvents
{
	public static Action<bool> onVideoAvailabilityChangedEvent;
	public static Action<SupersonicPlacement> onRewardedVideoAdRewardedEvent;
	public static Action onRewardedVideoAdClosedEvent;
	public static Action onVideoEndEvent;
	public static Action<Dictionary<string, object>> onOfferwallAdCreditedEvent;
}

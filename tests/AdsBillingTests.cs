using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ChartboostSDK;
using Prime31;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>A scene object that hears the messages the store, the popups and the offerwall send.</summary>
public class HeardMessages : MonoBehaviour
{
	/// <summary>
	/// One entry per message, in arrival order. BuildList joins its array with '|', so a product
	/// row is compared as a single string such as "BuildList doz_1|Small|10000|1|\n".
	/// </summary>
	public readonly List<string> heard = new List<string>();
	void BuildList (string[] e) { heard.Add("BuildList " + string.Join("|", e)); }
	void purchaseSuccessfulJc (string id) { heard.Add("paid " + id); }
	void purchaseFailedJc (string id) { heard.Add("failed " + id); }
	void UpdateMoney () { heard.Add("UpdateMoney"); }
	void PlayManuClick () { heard.Add("click"); }
}

public class AdsBillingTests : IDisposable
{
	/// <summary>
	/// Every Chartboost callback in these tests is raised for this one location.
	/// </summary>
	static readonly CBLocation Menu = CBLocation.MainMenu;

	static void Reset ()
	{
		TestScene.Reset();
		ClearSdks();
	}

	/// <summary>After each test too, so no handler of these tests' objects stays on the SDK events.</summary>
	public void Dispose () { ClearSdks(); }

	/// <summary>The SDK stand-ins' static state: events, what a test said, what was asked.</summary>
	static void ClearSdks ()
	{
		// Each public static field that is not readonly gets a new value. A value type is set to
		// its default (AdMob.interstitialRequests becomes 0, AdMob.bannerShown becomes false), and
		// a type whose name starts with "List" gets a new empty list (IAP.products). Anything
		// else, such as an event or Advertisement.shownOptions, becomes null.
		foreach (Type t in new[] { typeof(IAP), typeof(AdMob), typeof(Chartboost), typeof(SupersonicEvents), typeof(Advertisement) })
			foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => !f.IsInitOnly))
				f.SetValue(null, f.FieldType.IsValueType || f.FieldType.Name.StartsWith("List") ? Activator.CreateInstance(f.FieldType) : null);
		// The Supersonic agent is one shared instance, so its public fields are replaced with
		// Activator-built values: counters go back to 0 and offerwallAvailable to false. Each
		// field's type therefore needs a parameterless constructor or must be a value type.
		foreach (FieldInfo f in typeof(Supersonic).GetFields(BindingFlags.Public | BindingFlags.Instance))
			f.SetValue(Supersonic.Agent, Activator.CreateInstance(f.FieldType));
		// These static menu flags would otherwise carry an open menu over into the next test.
		NewGuiPopUp.IsMenuActive = 0;
		FreePotionMenu.IsMenuActive = false;
	}

	static void Set (object target, string field, object value)
	{
		// Writes a public or private instance field by name. A misspelled name makes GetField
		// return null, and the test then fails with a NullReferenceException.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	static string TextOf (NewGuiPopUp pop, string field)
	{
		// Reads the popup's private Text field so a test can check the string that was put on
		// screen.
		return ((Text)typeof(NewGuiPopUp).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(pop)).text;
	}

	static CommercialController Ads ()
	{
		CommercialController ads = TestScene.Add<CommercialController>("CommercialController");
		// One frame runs, so whatever the controller does on its first frame has already happened
		// when the test starts calling it.
		PlayerLoop.Frame();
		return ads;
	}

	/// <summary>The popup prefab as the scene holds it: an inactive canvas with a title and a text child.</summary>
	static NewGuiPopUp PopUpPrefab ()
	{
		GameObject go = new GameObject("PopUp");
		go.SetActive(false);
		go.AddComponent<Canvas>();
		NewGuiPopUp pop = go.AddComponent<NewGuiPopUp>();
		foreach (string field in new[] { "titleText", "descrText" })
		{
			GameObject child = new GameObject(field);
			child.transform.parent = go.transform;
			Set(pop, field, child.AddComponent<Text>());
		}
		return pop;
	}

	static NewGuiPopUp ShownPopUp ()
	{
		// Single fails the test unless exactly one popup is found, so a test that shows a second
		// popup without closing the first one breaks here.
		return UnityEngine.Object.FindObjectsOfType<NewGuiPopUp>().Single();
	}

	static void Escape ()
	{
		// The key goes down and up before one frame runs, and this is the only Escape a test ever
		// gives.
		Input.SetKey(KeyCode.Escape, true);
		Input.SetKey(KeyCode.Escape, false);
		PlayerLoop.Frame();
	}

	[Fact]
	public void InterstitialShowsTheFirstReadyNetworkInTheCodesOrder ()
	{
		// With nothing ready, 30 frames produce a single AdMob request and no display. Once AdMob
		// and Chartboost are both ready, AdMob's ad is the one shown. The second call then takes
		// Chartboost's cached ad, and the game is paused (time scale 0) until Chartboost reports
		// the ad closed.
		Reset();
		CommercialController ads = Ads();
		ads.ShowUpInterstitial();
		PlayerLoop.Run(30);
		Assert.Equal(1, AdMob.interstitialRequests);
		Assert.Equal(0, AdMob.interstitialsDisplayed + Chartboost.interstitialsShown);

		AdMob.interstitialReady = true;
		Chartboost.didCacheInterstitial(Menu);
		PlayerLoop.Run(10);
		Assert.Equal(1, AdMob.interstitialsDisplayed);
		Assert.Equal(0, Chartboost.interstitialsShown);

		// AdMob's is used up, Chartboost's cached one is next; a loaded Chartboost ad asks AdMob for nothing.
		ads.ShowUpInterstitial();
		PlayerLoop.Run(2);
		Assert.Equal(1, AdMob.interstitialRequests);
		Assert.Equal(1, Chartboost.interstitialsShown);
		Assert.Equal(0f, Time.timeScale);
		Chartboost.didCloseInterstitial(Menu);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void BannerIsCreatedAndDestroyedAndEndingAllAdsStopsTheWaitingInterstitial ()
	{
		// After EndUpAllCommercial, the interstitial that was waiting is dropped: AdMob becoming
		// ready during the next 30 frames still shows nothing.
		Reset();
		CommercialController ads = Ads();
		ads.ShowBanner();
		Assert.True(AdMob.bannerShown);
		ads.HideBanner();
		Assert.False(AdMob.bannerShown);

		ads.ShowBanner();
		ads.ShowUpInterstitial();
		PlayerLoop.Run(5);
		ads.EndUpAllCommercial();
		Assert.False(AdMob.bannerShown);
		AdMob.interstitialReady = true;
		PlayerLoop.Run(30);
		Assert.Equal(0, AdMob.interstitialsDisplayed);
	}

	[Fact]
	public void RewardedVideoCallbackHearsWhetherTheVideoWasWatched ()
	{
		// The callback gets true only when completion is reported before the dismissal. The second
		// video is dismissed without completing, so it gets false. isChartBostOnScreen stays true
		// from the show until the dismissal.
		Reset();
		CommercialController ads = Ads();
		Chartboost.didCacheRewardedVideo(Menu);
		List<bool> heard = new List<bool>();
		Assert.True(ads.ShowRewardVideo(w => heard.Add(w)));
		Assert.True(ads.isChartBostOnScreen);
		Chartboost.didCompleteRewardedVideo(Menu, 0);
		Chartboost.didDismissRewardedVideo(Menu);
		Assert.False(ads.isChartBostOnScreen);

		ads.ShowRewardVideo(w => heard.Add(w));
		Chartboost.didDismissRewardedVideo(Menu);
		Assert.Equal(new[] { true, false }, heard);
		Assert.Equal(2, Chartboost.rewardedVideosShown);

		// Shown without a callback, the end of the video passes quietly.
		Assert.True(ads.ShowRewardVideo());
		Chartboost.didCompleteRewardedVideo(Menu, 0);
		Chartboost.didDismissRewardedVideo(Menu);
		Assert.False(ads.isChartBostOnScreen);
		Assert.Equal(2, heard.Count);
	}

	[Fact]
	public void RewardedVideoFallsBackToUnityAdsThenSupersonic ()
	{
		// With no network ready, both calls return false and Unity Ads is never asked
		// (shownOptions stays null). When Unity Ads is ready, ShowRewardVideo still returns false
		// but shows through it. A Skipped result then reports false and a Finished one true, which
		// gives heard = false, true before Supersonic adds its single true.
		Reset();
		CommercialController ads = Ads();
		List<bool> heard = new List<bool>();
		Assert.False(ads.IsRewardVideoAwailable());
		Assert.False(ads.ShowRewardVideo(w => heard.Add(w)));
		Assert.Null(Advertisement.shownOptions);

		// Unity Ads rewards a finished view only.
		Advertisement.ready = true;
		Assert.False(ads.ShowRewardVideo(w => heard.Add(w)));
		Advertisement.shownOptions.resultCallback(ShowResult.Skipped);
		Advertisement.shownOptions.resultCallback(ShowResult.Finished);

		// Supersonic reports once: the closed event after the reward is not heard again.
		Advertisement.ready = false;
		SupersonicEvents.onVideoAvailabilityChangedEvent(true);
		ads.ShowRewardVideo(w => heard.Add(w));
		SupersonicEvents.onRewardedVideoAdRewardedEvent(new SupersonicPlacement());
		SupersonicEvents.onRewardedVideoAdClosedEvent();
		Assert.Equal(1, Supersonic.Agent.rewardedVideosShown);
		Assert.Equal(new[] { false, true, true }, heard);
		Assert.Equal(0, Chartboost.rewardedVideosShown);
	}

	[Fact]
	public void OfferwallCreditsAboveTheSavedTotalAreAddedOnceWithAPopUp ()
	{
		// Worked numbers: the saved offerwall total is 10, so a report of 30 adds 20 potions (100
		// becomes 120) and saves 30 as the new total. Repeating 30 adds nothing, and 25 is below
		// the total and is ignored. That leaves one UpdateMoney message and one popup. The
		// destroyed popup then compares false through Unity's object-to-bool conversion.
		Reset();
		PlayerPrefs.SetInt("Cpu_Serial", 100);
		PlayerPrefs.SetInt("SS Gems", 10);
		HeardMessages stats = TestScene.Add<HeardMessages>("StatsDisplay");
		MySupersonicEventsHandler handler = TestScene.Add<MySupersonicEventsHandler>("SupersonicEvents");
		Set(handler, "rewardedPopUpPrefab", PopUpPrefab());
		PlayerLoop.Run(121);
		Assert.Equal(2, Supersonic.Agent.offerwallInits);
		Assert.Equal(1, Supersonic.Agent.creditRequests);

		SupersonicEvents.onOfferwallAdCreditedEvent(new Dictionary<string, object> { { "totalCredits", 30 } });
		SupersonicEvents.onOfferwallAdCreditedEvent(new Dictionary<string, object> { { "totalCredits", 30 } });
		SupersonicEvents.onOfferwallAdCreditedEvent(new Dictionary<string, object> { { "totalCredits", 25 } });
		Assert.Equal(120, PlayerPrefs.GetInt("Cpu_Serial"));
		Assert.Equal(30, PlayerPrefs.GetInt("SS Gems"));
		Assert.Equal(new[] { "UpdateMoney" }, stats.heard);
		NewGuiPopUp pop = ShownPopUp();
		Assert.Equal("you received bonus\n+20 potion", TextOf(pop, "descrText"));
		pop.OnOkPress();
		PlayerLoop.Frame();
		Assert.False(pop);
	}

	[Fact]
	public void FreePotionMenuRewardsAWatchedVideoAndOpensTheOfferwallOnlyWhenAvailable ()
	{
		// The rewarded button is enabled because Chartboost has a video cached, and the offerwall
		// button stays disabled until the agent reports the offerwall available. A completed and
		// dismissed video adds 500 potions to an empty balance and shows the reward popup.
		// Choosing the offerwall, pressing Escape and pressing Close each hide the menu.
		Reset();
		TestScene.Add<CharactersHolder>("CharactersHolder");
		Ads();
		Chartboost.didCacheRewardedVideo(Menu);
		GameObject go = new GameObject("FreePotionMenu");
		go.SetActive(false);
		FreePotionMenu menu = go.AddComponent<FreePotionMenu>();
		Set(menu, "rewardedPopUpPrefab", PopUpPrefab());
		menu.CloseBtn = new GameObject("Close", typeof(Button), typeof(Image)).GetComponent<Button>();
		menu.OferwallBtn = new GameObject("Offerwall", typeof(Button), typeof(Image)).GetComponent<Button>();
		menu.RewardedBtn = new GameObject("Rewarded", typeof(Button), typeof(Image)).GetComponent<Button>();
		menu.CloseBtn.onClick.AddListener(menu.OnCloseBtn);
		menu.OferwallBtn.onClick.AddListener(menu.OnOferwallClick);
		menu.RewardedBtn.onClick.AddListener(menu.OnRewardedClick);

		menu.ShowMe();
		Assert.True(FreePotionMenu.IsMenuActive);
		Assert.True(menu.RewardedBtn.interactable);
		Assert.False(menu.OferwallBtn.interactable);
		menu.RewardedBtn.onClick.Invoke();
		Assert.False(go.activeSelf);
		Assert.False(FreePotionMenu.IsMenuActive);
		Chartboost.didCompleteRewardedVideo(Menu, 0);
		Chartboost.didDismissRewardedVideo(Menu);
		Assert.Equal(500, PlayerPrefs.GetInt("Cpu_Serial"));
		Assert.Equal("<color=#fcd44f>500</color> potion\nwere received!", TextOf(ShownPopUp(), "descrText"));

		Supersonic.Agent.offerwallAvailable = true;
		menu.ShowMe();
		Assert.True(menu.OferwallBtn.interactable);
		menu.OferwallBtn.onClick.Invoke();
		Assert.Equal(1, Supersonic.Agent.offerwallsShown);
		Assert.False(go.activeSelf);

		menu.ShowMe();
		Escape();
		Assert.False(go.activeSelf);
		menu.ShowMe();
		menu.CloseBtn.onClick.Invoke();
		Assert.False(go.activeSelf);
	}

	[Fact]
	public void StoreSendsTheAskedProductsAndReportsPurchasesAsTheStoreAnswers ()
	{
		// Of the three store products, only doz_1 and doz_2 are sent, in that order and with "
		// (Zombie Run HD)" cut from the title. Distinct is used because the list can be sent more
		// than once. A purchase the store does not mark as paid reports failure, and the dialog
		// callback gets false for it and true for the paid one.
		Reset();
		HeardMessages listener = TestScene.Add<HeardMessages>("StoreKitEventListener");
		IAP.products.Add(new IAPProduct { productId = "doz_2", title = "Big (Zombie Run HD)", description = "40000", price = "2", currencyCode = "USD" });
		IAP.products.Add(new IAPProduct { productId = "doz_1", title = "Small (Zombie Run HD)", description = "10000", price = "1", currencyCode = "USD" });
		IAP.products.Add(new IAPProduct { productId = "other", title = "Other", description = "", price = "9", currencyCode = "USD" });
		InApp inApp = TestScene.Add<InApp>("InApp");
		List<bool> dialog = new List<bool>();
		inApp.InitInApp(ok => dialog.Add(ok));
		PlayerLoop.Frame();

		Singleton<InApp>.Instance.ReCall();
		Assert.Equal(new[] { "BuildList doz_1|Small|10000|1|\n", "BuildList doz_2|Big|40000|2|\n" }, listener.heard.Distinct());

		listener.heard.Clear();
		inApp.PurchaceConsumable("doz_1");
		IAP.paidProductIds.Add("doz_2");
		inApp.PurchaceConsumable("doz_2");
		Assert.Equal(new[] { "failed doz_1", "paid doz_2" }, listener.heard);
		Assert.Equal(new[] { false, true }, dialog);
	}

	[Fact]
	public void RestoreReportsOwnedItemsAndFailsWhenNothingIsOwned ()
	{
		// A restore with nothing owned sends no message and gives the dialog false. Once doz_3 is
		// owned, the same call reports it as paid and gives true.
		Reset();
		HeardMessages listener = TestScene.Add<HeardMessages>("StoreKitEventListener");
		InApp inApp = TestScene.Add<InApp>("InApp");
		List<bool> dialog = new List<bool>();
		inApp.InitInApp(ok => dialog.Add(ok));
		inApp.ReCall();
		inApp.Restore();
		IAP.androidPurchasedItems.Add(new GooglePurchase { productId = "doz_3" });
		inApp.Restore();
		Assert.Equal(new[] { "paid doz_3" }, listener.heard);
		Assert.Equal(new[] { false, true }, dialog);
	}

	[Fact]
	public void PartnerAppCountsAsInstalledOnlyOnceItsKeyIsSaved ()
	{
		// The app counts as installed only when a PlayerPrefs key named after it exists. Checking
		// an installed app also writes Ch_17 and Ch_18 as 1, and a check that finds nothing leaves
		// both unset.
		Reset();
		TestScene.Add<Notification>("Notification");
		Assert.False(Notification.Instance.IsAppInstaled("partner.app"));
		Assert.Equal(0, PlayerPrefs.GetInt("Ch_17") + PlayerPrefs.GetInt("Ch_18"));

		PlayerPrefs.SetInt("partner.app", 1);
		Assert.True(Notification.Instance.IsAppInstaled("partner.app"));
		Assert.Equal(1, PlayerPrefs.GetInt("Ch_17"));
		Assert.Equal(1, PlayerPrefs.GetInt("Ch_18"));
	}

	[Fact]
	public void SingletonFindsTheLiveObjectAndKeepsRegisteredOnesAcrossSceneLoads ()
	{
		// The holder outlives a scene load, but TestScene.Reset removes it, after which the
		// singleton lookup gives null.
		Reset();
		CharactersHolder holder = TestScene.Add<CharactersHolder>("CharactersHolder");
		CommercialController ads = TestScene.Add<CommercialController>("CommercialController");
		Assert.Same(holder, CharactersHolder.Instance);
		Assert.Same(ads, Singleton<CommercialController>.Instance);
		Application.LoadLevel("mainMenu");
		PlayerLoop.Frame();
		Assert.Same(holder, Singleton<CharactersHolder>.Instance);

		Reset();
		Assert.Null(Singleton<CharactersHolder>.Instance);
	}

	[Fact]
	public void PopUpShowsItsTextsAndEachButtonOrEscapeClosesItWithItsCallback ()
	{
		// The sorting order is read before ShowMe and must equal the canvas order afterwards.
		// IsMenuActive counts open popups, 1 while shown and 0 after OK. OK, Cancel and Escape
		// each close the popup and fire only their own callback, in that order, and three messages
		// reach the Sound object over the three rounds.
		Reset();
		HeardMessages sound = TestScene.Add<HeardMessages>("Sound");
		NewGuiPopUp pop = (NewGuiPopUp)UnityEngine.Object.Instantiate(PopUpPrefab());
		List<string> heard = new List<string>();
		pop.popOkCallback = () => heard.Add("ok");
		pop.popCancellCallback = () => heard.Add("cancel");
		pop.popCloseCallback = () => heard.Add("close");

		int order = NewGuiPopUp.showOrderShare;
		pop.ShowMe("Title", "Text");
		Assert.Equal("Title", TextOf(pop, "titleText"));
		Assert.Equal("Text", TextOf(pop, "descrText"));
		Assert.Equal(order, pop.GetComponent<Canvas>().sortingOrder);
		Assert.Equal(1, NewGuiPopUp.IsMenuActive);
		pop.OnOkPress();
		Assert.Equal(0, NewGuiPopUp.IsMenuActive);
		pop.ShowMe("Title", "Text");
		pop.OnCancellPress();
		pop.ShowMe("Title", "Text");
		Escape();
		Assert.False(pop.gameObject.activeSelf);
		Assert.Equal(0, NewGuiPopUp.IsMenuActive);
		Assert.Equal(new[] { "ok", "cancel", "close" }, heard);
		Assert.Equal(3, sound.heard.Count);
	}
}

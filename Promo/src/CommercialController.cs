/*
 * Runs the game's advertising: Awake subscribes to Chartboost, Supersonic and AdMob events and
 * starts Supersonic, and AfterInitInstance initializes Unity Ads. The class then serves
 * interstitials, banners, cross-promotion and rewarded videos on request, and rebuilds local
 * notifications whenever the app pauses or resumes. Network callbacks only flip readiness flags
 * such as isChartintersLoaded or supersonicRewarded. ShowUpInterstitial and ShowRewardVideo read
 * those flags to pick a network at call time. Interstitials come from a polling loop that retries
 * every 0.05 s until a network is ready or EndUpAllCommercial stops it. Rewarded results reach the
 * caller through one stored RewardReturn delegate that the Chartboost and Supersonic handlers
 * share.
 */
using UnityEngine;
using Prime31;
using ChartboostSDK;
using UnityEngine.Advertisements;

public class CommercialController : Singleton<CommercialController>
{
    /// <summary>
    /// Interstitial unit IDs that StartLoadInterstitial passes to AdMob.requestInterstital, Android
    /// first.
    /// </summary>
    public string adMobAndroidSID = "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID";
    public string adMobIOSID = "YOUR_ADMOB_IOS_INTERSTITIAL_ID";

    /// <summary>
    /// Banner unit IDs for ShowBanner; createBanner takes them in the opposite order, iOS first.
    /// </summary>
    public string adMobAndroidBannerSID = "YOUR_ADMOB_ANDROID_BANNER_ID";
    public string adMobIOSBannerSID = "YOUR_ADMOB_IOS_BANNER_ID";

    /// <summary>
    /// AdColony settings; the shown code reads only the Android zone IDs, in
    /// OnAdAvailabilityChange, to tell interstitial readiness from reward readiness.
    /// </summary>
    public string adColonyIOSAppVer = "";
    public string adColonyIOSAppID = "";
    public string adColonyIOSinterctID = "";
    public string adColonyIOSRewardID = "";

    public string adColonyAndroidAppVer = "";
    public string adColonyAndroidAppID = "";
    public string adColonyAndroidinterctID = "";
    public string adColonyAndroidRewardID = "";

    /// <summary>
    /// Unity Ads game IDs; AfterInitInstance initializes with the Android one.
    /// </summary>
    public string unityAdsAndroidID = "YOUR_UNITY_ADS_ANDROID_GAME_ID";
    public string unityAdsIOSID = "YOUR_UNITY_ADS_IOS_GAME_ID";

    public string kindleAdsAppID = "YOUR_AMAZON_ADS_APP_ID";
    /// <summary>
    /// Supersonic app keys; Awake starts rewarded video with the Android key.
    /// </summary>
    public string supersonicAndroidRewardedID = "YOUR_SUPERSONIC_ANDROID_APP_KEY";
    public string supersonicIOSRewardedID = "YOUR_SUPERSONIC_IOS_APP_KEY";

    /// <summary>
    /// Chartboost location name used for every interstitial cache and show call, so caching and
    /// showing refer to the same placement.
    /// </summary>
    string chartboostArea = "Menu";

    /// <summary>
    /// Set by didCacheInterstitial and cleared by RunChart once the cached ad is spent;
    /// RunCommercial reads it to choose Chartboost, and StartLoadInterstitial reads it to decide
    /// whether to request AdMob.
    /// </summary>
    bool isChartintersLoaded = false;

    bool isCommercialSkip = false;
    /// <summary>
    /// Stop flag for the interstitial polling chain: EndUpAllCommercial sets it, TryToRunCommercial
    /// then stops rescheduling, and ShowUpInterstitial clears it.
    /// </summary>
    bool isEndUpCommercial = false;

    /// <summary>
    /// True while a Chartboost interstitial or rewarded video is up: set on display or when a
    /// rewarded show starts, and cleared by the close and dismiss handlers.
    /// </summary>
    public bool isChartBostOnScreen { get; private set; }

    bool isCharRewardLoaded = false;
    /// <summary>
    /// Whether the current Chartboost rewarded video was watched to the end: reset in
    /// ShowRewardVideo, set by didCompliteRewardVideo and handed to the caller by
    /// didDismissRewardedVideo.
    /// </summary>
    bool isCharRewardComplited = false;

    /// <summary>
    /// Polling period in seconds for TryToRunCommercial, and also the step by which timeInters
    /// counts down on each poll.
    /// </summary>
    private static float repeatCheckInters = 0.05f;
	private static float delayInters = 0.0f;

    /// <summary>
    /// Countdown used as the Invoke delay for the chosen network; it starts at delayInters and
    /// drops by 0.05 per poll, never below 0, so with delayInters at 0 the runner is invoked with
    /// no delay.
    /// </summary>
    private float timeInters = delayInters;
    /// <summary>
    /// Opened by AdcolonyAllowed 3.5 s after each ShowUpInterstitial, so the AdColony branch is
    /// closed during that first window.
    /// </summary>
    private bool canShowAdColony = false;

    bool isAdColonyInterReady = false;
    bool isAdColonyRewardReady = false;

    private static float delayToShowAdColony = 3.5f;

    /// <summary>
    /// Mirrors Supersonic's last availability report; ShowRewardVideo and IsRewardVideoAwailable
    /// read it.
    /// </summary>
    private bool supersonicRewarded = false;

    /// <summary>
    /// Pending reward callback shared by the Chartboost and Supersonic paths; the Supersonic
    /// handlers clear it after calling it, so it fires at most once per assignment, while the
    /// Chartboost dismiss handler leaves it set.
    /// </summary>
    protected RewardReturn _rewardReturn;

    /// <summary>
    /// Lines of the ChallangesData text resource, loaded on the first MakeNotify and reused after
    /// that.
    /// </summary>
    private string[] ChallangeDatabaseLines;

    /// <summary>
    /// Clears the on-screen flag and, where the platform supports Unity Ads, initializes it with
    /// test mode off.
    /// </summary>
    public override void AfterInitInstance()
    {
        isChartBostOnScreen = false;
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(unityAdsAndroidID, false);
        }
    }

    void Awake()
    {
        // The singleton hook runs before any callback is subscribed, so the on-screen flag is
        // already false when an ad can first report in.
        AfterInitInstance();

		//приписываем каллбеки на чарт
		Chartboost.didCacheInterstitial += didCacheInterstitial;
		// Called when the user closes the interstitial
		Chartboost.didCloseInterstitial += didCloseInterstitial;
		// Called when an interstitial failed to load
		Chartboost.didFailToLoadInterstitial += didFailedInterstitial;
		// Called when the user clicks the close button of the interstitial
		Chartboost.didDismissInterstitial += didCloseInterstitial;
		// Called when an interstitial has been displayed to the user
		Chartboost.didDisplayInterstitial += didDisplayInterstitial;

        //Called when the user has finished watching a rewarded video
        Chartboost.didCompleteRewardedVideo += didCompliteRewardVideo;
        Chartboost.didCacheRewardedVideo += didCacheRewardVideo;
        Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
        Chartboost.didFailToLoadRewardedVideo += didFailedToLoadRewardVideo;
        Chartboost.didClickRewardedVideo += didClickRewardVideo;

        // Prefetches an interstitial at startup so one can be cached before the first
        // ShowUpInterstitial.
        Chartboost.cacheInterstitial(CBLocation.locationFromName(chartboostArea));

        Chartboost.cacheMoreApps(CBLocation.locationFromName("Menu"));

        //Supersonic Video
        
        Supersonic.Agent.start();
        // The device's unique identifier serves as the Supersonic user ID for rewarded video.
        Supersonic.Agent.initRewardedVideo(supersonicAndroidRewardedID, SystemInfo.deviceUniqueIdentifier);

        SupersonicEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        SupersonicEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        SupersonicEvents.onVideoEndEvent += VideoEndEvent;

        // This subscription is the only place supersonicRewarded gets updated.
        SupersonicEvents.onVideoAvailabilityChangedEvent += VideoAvailabilityChangedEvent;

        //AdMob Banner
        AdMob.receivedAdEvent += SuccessAdMobBanner;
        AdMob.failedToReceiveAdEvent += FailedAdMobBanner;
    }

    void Start()
    {
        // Requests the first Chartboost rewarded video; ShowRewardVideo requests each later one.
        CacheRewardVideo();
    }

    /// <summary>
    /// Pool of texts for the 3-day and 6-day reminders; each reminder picks one at random.
    /// </summary>
    string[] mess = { "All your zombies are belong to us!", "Now!", "Zombies are awesome?" };

    /// <summary>
    /// Builds the reminder schedule from the current daily challenge. It reads the day from
    /// ChallengesProgression, the challenge line and target from ChallengesTypeDay&lt;n&gt; and
    /// ChallengesValueDay&lt;n&gt;, and the player's count from &lt;key&gt;Day, where key is the
    /// line's second comma field. Example: target 50, count 50 and first field 'Kill zombies' give
    /// the name 'Kill 50 zombies' and the 'waits for you' text; a count of 30 picks 'almost
    /// expired'.
    /// </summary>
    public void MakeNotify()
    {
        int bootCount = PlayerPrefs.GetInt("bootCount");
        // Notification permission is requested only from the second boot on, going by the
        // bootCount pref.
        if (bootCount >= 2)
            Notification.Instance.RequestForLocalNotify();
        if (ChallangeDatabaseLines == null)
        {
            TextAsset textAsset = Resources.Load<TextAsset>("ChallangesData");
            // Each line of the resource is one challenge; the lineNumber read from prefs below
            // indexes this array and must be in range.
            ChallangeDatabaseLines = textAsset.text.Split("\n"[0]);
        }
        Notification.Instance.ClearNotification();

        int progress = PlayerPrefs.GetInt("ChallengesProgression");

        int lineNumber = PlayerPrefs.GetInt("ChallengesTypeDay" + progress.ToString());
        int value = PlayerPrefs.GetInt("ChallengesValueDay" + progress.ToString());
        // Splits on newline or comma; field 0 needs at least two space-separated words and field 1
        // must exist, or the indexing below throws.
        string[] typeArr = ChallangeDatabaseLines[lineNumber].Split("\n"[0], ","[0]);
        int currValue = PlayerPrefs.GetInt(typeArr[1] + "Day");
        string progressStr = currValue.ToString() + "/" + value.ToString();
        string[] nameArr = typeArr[0].Split(" "[0]);
        string name = nameArr[0] + " " + value + " " + nameArr[1];
        string percent = string.Empty + (((float)currValue / (float)value) * 100f);

        // A count at or above the target schedules the 'waits for you' message; otherwise 'almost
        // expired' is scheduled with 3600 * 1000 * 18 = 64,800,000.
        if (currValue >= value)
            Notification.Instance.MakeNotification("" + "Zombie Run Day " + progress + ": ",
                                        "" + "Zombie Run Day " + progress + ": ",
                                        "" + "'" + name + "'" + "waits for you!",
                                        103680008, 1);
        else
            Notification.Instance.MakeNotification("Zombie Run Day " + progress + ": ",
                                        "" + "Zombie Run Day " + progress + ": ",
                                        "has almost expired. Play now!",
                                        3600 * 1000 * 18, 1);


        //3 days
        Notification.Instance.MakeNotification("Zombie Run",
                                    "Zombie Run",
                                    mess[Random.Range(0, mess.Length)], 
                                    3600 * 1000 * 24 * 3, 
                                    2);

        //6 days
        Notification.Instance.MakeNotification("Zombie Run",
                                    "Zombie Run",
                                    mess[Random.Range(0, mess.Length)],
                                    3600 * 1000 * 24 * 6, 
                                    3);
    }

    /// <summary>
    /// Unity calls this on both pause and resume, and pauseStatus is ignored, so the schedule is
    /// rebuilt on both transitions.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        MakeNotify();
    }

    //MY CALLBACKS
    public void OnAdAvailabilityChange(bool availability, string zoneId)
    {
        // Ready flags are only ever set here, never cleared; a report of no availability leaves a
        // flag as it was.
        if (availability && zoneId == adColonyAndroidinterctID)
        {
            isAdColonyInterReady = true;
            Debug.Log("AdColony: isAdColonyInterReady=" + isAdColonyInterReady);
        }
        else if (availability && zoneId == adColonyAndroidRewardID)
        {
            isAdColonyRewardReady = true;
            Debug.Log("AdColony: isAdColonyRewardReady=" + isAdColonyRewardReady);
        }
    }

    public void SuccessAdMobBanner()
    { //Для Banner Request
        Debug.Log("SuccessAdMobBanner: OK");
    }

    public void FailedAdMobBanner(string str)
    { //Для Banner Request
        Debug.Log("FailedAdMobBanner: " + str);
    }

	/// <summary>
	/// Passes a view-for-reward result to the pending callback without clearing it.
	/// </summary>
	void OnV4VCResult(bool success, string name, int amount)
	{
		if (success)
		{
			Debug.Log("V4VC SUCCESS: name = " + name + ", amount = " + amount);
			if (_rewardReturn != null)
			{
				_rewardReturn(true);
			}
		}
		else
		{
			Debug.LogWarning("V4VC FAILED!");

			if (_rewardReturn != null)
			{
				_rewardReturn(false);
			}
		}
	}


    //ChartBoost Callback для Reward Video

    void didClickRewardVideo(CBLocation location)
    {
        Debug.Log("didClickRewardVideo");
    }

    /// <summary>
    /// A failed load clears the cached flag, so ShowRewardVideo and IsRewardVideoAwailable stop
    /// offering Chartboost.
    /// </summary>
    void didFailedToLoadRewardVideo(CBLocation location, CBImpressionError error)
    {
        isCharRewardLoaded = false;
    }

    void didFailedRewardVideo(CBLocation location)
    {
        isCharRewardComplited = false;
        if (_rewardReturn != null)
        {
            _rewardReturn(isCharRewardComplited);
        }
    }

    /// <summary>
    /// Final step of a Chartboost rewarded show: the caller receives isCharRewardComplited, which
    /// is true only if didCompliteRewardVideo fired after this show started.
    /// </summary>
    void didDismissRewardedVideo(CBLocation location)
    {
        Debug.Log("didDismissRewardedVideo: " + location);

        isChartBostOnScreen = false;

        if (_rewardReturn != null)
        {
            _rewardReturn(isCharRewardComplited);
        }
    }

    void didCompliteRewardVideo(CBLocation location, int coin)
    {
        Debug.Log("didCompliteRewardVideo: " + location + " reward=" + coin);

        isCharRewardComplited = true;
    }

    void didCacheRewardVideo(CBLocation location)
    {
        isCharRewardLoaded = true;
    }

    void VideoAvailabilityChangedEvent(bool available)
    {
        supersonicRewarded = available;
    }

    /// <summary>
    /// Whichever of this and RewardedVideoAdClosedEvent fires first reports true and clears the
    /// callback; the other one then finds null and does nothing.
    /// </summary>
    void RewardedVideoAdRewardedEvent(SupersonicPlacement placement)
    {
        if (_rewardReturn != null)
        {
            _rewardReturn(true);
        }
        _rewardReturn = null;
    }

    void RewardedVideoAdClosedEvent()
    {
        Debug.Log("RewardedVideoAdClosedEvent");
        if (_rewardReturn != null)
        {
            _rewardReturn(true);
        }
        _rewardReturn = null;
    }

    void VideoEndEvent()
    {
        Debug.Log("VideoEndEvent");
    }

    //ChartBoos Callback для Интерстишл видео

    void didCloseInterstitial(CBLocation location)
    {
        Debug.Log("didCloseInterstitial: " + location);
        // Wired to both close and dismiss; the reset is idempotent, so both firing for one ad is
        // harmless. It undoes RunChart's pause: timeScale goes back to 1 and fixedDeltaTime to
        // 0.02 * 1 = 0.02 s.
        isChartBostOnScreen = false;
        Time.timeScale = 1f;
        Time.fixedDeltaTime = (0.02f * Time.timeScale);
    }

    void didCacheInterstitial(CBLocation location)
    {
        Debug.Log("didCacheInterstitial: " + location);
        isChartintersLoaded = true;
    }

    void didFailedInterstitial(CBLocation location, CBImpressionError error)
    {
        Debug.Log("didFailedInterstitial: " + error);
    }

    // Start Loading Interstitial
    public void StartLoadInterstitial()
    {
        // AdMob is requested only when no Chartboost interstitial is cached; the Chartboost cache
        // request is sent either way.
        if (!isCommercialSkip)
        {
            if (!isChartintersLoaded)
                AdMob.requestInterstital(adMobAndroidSID, adMobIOSID);

            Chartboost.cacheInterstitial(CBLocation.locationFromName(chartboostArea));
        }
    }

    //Show Banners
    public void ShowBanner()
    {
        if (!isCommercialSkip)
            AdMob.createBanner(adMobIOSBannerSID, adMobAndroidBannerSID, AdMobBanner.SmartBanner, AdMobLocation.BottomCenter);
    }

    public void EndUpAllCommercial()
    {
        Debug.Log("EndUpAllCommercial");
        // Any running interstitial poll stops at its next tick; the next ShowUpInterstitial clears
        // the flag again.
        isEndUpCommercial = true;
        HideBanner();
    }

    //Hide Banners
    public void HideBanner()
    {
        AdMob.destroyBanner();
    }

    void RunChart()
    {
        // Game time stays frozen while the interstitial shows; didCloseInterstitial restores it.
        Time.timeScale = 0f;
        Chartboost.showInterstitial(CBLocation.locationFromName(chartboostArea));
        // The cached ad is spent once shown, so RunCommercial won't pick Chartboost again until
        // didCacheInterstitial fires.
        isChartintersLoaded = false;
    }

    void didDisplayInterstitial(CBLocation location)
    {
        isChartBostOnScreen = true;
        Debug.Log("didDisplayInterstitial = " + location);
    }

    void RunAdMob()
    {
        AdMob.displayInterstital();
    }

    void RunAdColony()
    {
    }

    void RunAmazon()
    {
    }
   
    //New Interstitial
    private void TryToRunCommercial()
    {
        // Counts the start delay down by one poll period, clamped at 0; for example, 0.12 becomes
        // 0.07, then 0.02, then 0.
        timeInters -= repeatCheckInters;
        if (timeInters < 0f) timeInters = 0f;
        
        if (!isEndUpCommercial)
            RunCommercial();
    }

    /// <summary>
    /// Picks a network in priority order, AdMob if ready and then a cached Chartboost ad, and
    /// invokes its runner after timeInters seconds. If neither is ready it schedules
    /// TryToRunCommercial again in 0.05 s, so polling continues until a network is found or the
    /// stop flag is set.
    /// </summary>
    private void RunCommercial()
    {
        bool isAmazon = false;
        bool isAdMobReady = AdMob.isInterstitalReady();
       
        bool isAdColonyCanShowed = false;

        if (isAmazon)
        {
            Debug.Log("RunAmazon");
            Invoke("RunAmazon", timeInters);
        }

        else if (isAdMobReady)
        {
            Debug.Log("RunAdMob");
            Invoke("RunAdMob", timeInters);
        }

        else if (isChartintersLoaded)
        {
            Debug.Log("RunChart");
            Invoke("RunChart", timeInters);
        }

        else if (timeInters == 0f && canShowAdColony && isAdColonyCanShowed)
        {
            Debug.Log("RunAdColony");
            Invoke("RunAdColony", timeInters);
        }
        else
            Invoke("TryToRunCommercial", repeatCheckInters);
    }

    //Recomented Directory Interstitial Methode
    public void ShowUpInterstitial()
    {   
        Debug.Log("ShowUpInterstitial");
        // Loading is requested before polling begins, so a network can become ready while the loop
        // is still polling.
        StartLoadInterstitial();

        if (!isCommercialSkip)
        {
            isEndUpCommercial = false;
            timeInters = delayInters; //Инициация первой попытки показать рекламу в секундах.
            canShowAdColony = false;
            Invoke("AdcolonyAllowed", delayToShowAdColony);
            // Polling left from an earlier call is stopped, so one chain waits for a ready network.
            CancelInvoke("TryToRunCommercial");
            //Начинаем показывать контент, сравнивая "успешность" кеша между разными источниками
            RunCommercial();
        }
    }
    
    //Start Cross Promotion
    public void ShowMoreApps()
    {
        ShowMoreApps("Default", true);
    }

    public void ShowMoreApps(string location, bool IsForceChartBoost = true)
    {
        // Caches and shows at the same location back to back.
        Chartboost.cacheMoreApps(CBLocation.locationFromName(location));
        Chartboost.showMoreApps(CBLocation.locationFromName(location));
    }

    public delegate void RewardReturn(bool isWatched);

    /// <summary>
    /// True when any of the three networks that ShowRewardVideo can use reports ready.
    /// </summary>
    public bool IsRewardVideoAwailable()
    {
        return isCharRewardLoaded || supersonicRewarded || Advertisement.IsReady();
    }

    public void CacheRewardVideo()
    {
        Chartboost.cacheRewardedVideo(CBLocation.MainMenu);
    }

    /// <summary>
    /// Tries Chartboost first, then Unity Ads, then Supersonic, and shows at most one of them.
    /// Chartboost and Supersonic deliver the result later through _rewardReturn. Unity Ads instead
    /// calls the captured rewardReturn, passing true only for ShowResult.Finished, so a skipped or
    /// failed view reports false.
    /// </summary>
    public bool ShowRewardVideo(RewardReturn rewardReturn = null)
	{
        if (rewardReturn == null)
        {
            // The default callback ignores the result, so callers that need one should pass their own.
            rewardReturn = DefaultRewardCallBack;    
        }
        bool isShowed = false;
		if(isCharRewardLoaded) 
		{
            // Cleared before showing so that a completion from an earlier show can't count for
            // this one.
            isCharRewardComplited = false;
            isChartBostOnScreen = true;
            _rewardReturn = rewardReturn;
            Chartboost.showRewardedVideo(CBLocation.MainMenu);
            isShowed = true;
		}
        else if (Advertisement.IsReady())
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = result =>
            {
                Debug.Log(result.ToString());
                rewardReturn(result == ShowResult.Finished);
            };

           Advertisement.Show(null, options);
       } else if (supersonicRewarded)
        {
            _rewardReturn = rewardReturn;
            Supersonic.Agent.showRewardedVideo();
        }
        // A new Chartboost rewarded video is requested after every attempt, whether or not
        // anything was shown.
        CacheRewardVideo();
        if (!isShowed)
        {
            Debug.Log("NoRewardVideoCached");
            return false ;
        }
        else
        {
            Debug.Log("ShowRewardVideoCached");
            return true;
        }
	}

    public void DefaultRewardCallBack(bool isOk)
    {
    }

    public void ShowOfferWall()
    {
        Supersonic.Agent.showOfferwall();
    }

    /// <summary>
    /// ShowUpInterstitial invokes this by name after delayToShowAdColony seconds.
    /// </summary>
    private void AdcolonyAllowed()
    {
        canShowAdColony = true;
    }
}

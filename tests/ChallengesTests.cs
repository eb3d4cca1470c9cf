/*
 * Tests the daily and weekly challenges: drawing targets on first start, renewing them once enough
 * time has passed, paying for completed days and weeks, the challenges screen and its badge, and
 * the reminders scheduled when the game pauses. Time is simulated by writing past timestamps into
 * PlayerPrefs with Ago and checking written ones with AssertAgo. Each Updater call adds a fresh
 * DailyUpdaterSc and runs one frame, so its Start reads the stored state again. The objects the
 * screen scripts look up by name are built by hand, and notifications are read from the
 * AndroidJavaObject call log.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ChallengesTests
{
	// The scene holders the challenge scripts reach: reminders go through them.
	static CommercialController Scene ()
	{
		TestScene.Reset();
		TestScene.Add<Notification>("Notification");
		return TestScene.Add<CommercialController>("CommercialController");
	}

	// A scene with the updater starts: its Start runs on the first frame.
	static DailyUpdaterSc Updater ()
	{
		DailyUpdaterSc updater = TestScene.Add<DailyUpdaterSc>("ObjectiveHolder");
		PlayerLoop.Run(1);
		return updater;
	}

	/// <summary>
	/// Uses DateTime's default string form, which is what AssertAgo parses back with
	/// DateTime.Parse, so the game's stored times are expected in the same current-culture format.
	/// </summary>
	static string Ago (double hours) { return (DateTime.Now - TimeSpan.FromHours(hours)).ToString(); }

	static void AssertAgo (double hours, string key)
	{
		// The tolerance of 0.01 hours is 36 seconds either side.
		Assert.InRange((DateTime.Now - DateTime.Parse(PlayerPrefs.GetString(key))).TotalHours, hours - 0.01, hours + 0.01);
	}

	// A drawn target is scale × base, less scale × spread half the time.
	static void AssertDrawn (string prefix, int slot, int scale)
	{
		// The type must pick a row after the first, and two neighbouring slots never share a type.
		// Column 2 is the base and column 3 the spread. For example, a base of 100 and a spread of
		// 20 in day slot 3 allow only 300 or 240.
		string[] rows = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "ChallangesData.txt"));
		int type = PlayerPrefs.GetInt("ChallengesType" + prefix + slot);
		Assert.InRange(type, 1, rows.Length - 1);
		if (slot > 1)
			Assert.NotEqual(PlayerPrefs.GetInt("ChallengesType" + prefix + (slot - 1)), type);
		string[] f = rows[type].Split(',');
		Assert.Contains(PlayerPrefs.GetInt("ChallengesValue" + prefix + slot), new[] { scale * int.Parse(f[2]), scale * (int.Parse(f[2]) - int.Parse(f[3])) });
	}

	static Transform Child (Transform parent, string name)
	{
		Transform t = new GameObject(name).transform;
		t.parent = parent;
		return t;
	}

	static TextMesh Text (Transform parent, string name) { return Child(parent, name).gameObject.AddComponent<TextMesh>(); }

	/// <summary>
	/// A day or week icon as the screen expects it: a renderer whose texture can be set, and a "Day
	/// Text" child that it finds by name.
	/// </summary>
	static Transform Icon (string name)
	{
		Transform t = Child(null, name);
		t.gameObject.AddComponent<MeshRenderer>();
		Text(t, "Day Text");
		return t;
	}

	static GueIndicatorSc Gauge (Transform parent)
	{
		GueIndicatorSc g = Child(parent, "GueIndicator").gameObject.AddComponent<GueIndicatorSc>();
		// With a Length of 10, a full gauge's Gue scale is 1.6 + 10 × 0.411 = 5.71, which is the
		// end point the screen test uses with Mathf.Lerp.
		g.Length = 10;
		g.GueCap = Child(g.transform, "Cap");
		g.GueCap.gameObject.AddComponent<MeshRenderer>();
		g.MiddleSecthion = Child(g.transform, "Middle");
		g.RightSection = Child(g.transform, "Right");
		g.Gue = Child(g.transform, "Gue");
		g.GueCapPoint = Child(g.transform, "CapPoint");
		g.Bubble = Child(null, "Bubble");
		return g;
	}

	static void Tap (Vector3 press, Vector3 release)
	{
		// Press and release each get one frame of their own. The badge test uses this to tell a
		// tap that stays on the button from one released elsewhere.
		Input.mousePosition = press;
		Input.SetButton("Fire1", true);
		PlayerLoop.Run(1);
		Input.mousePosition = release;
		Input.SetButton("Fire1", false);
		PlayerLoop.Run(1);
	}

	[Fact]
	public void FirstStartDrawsTheSetsThenTheChainAndTheWeekRenewOnTime ()
	{
		// Day slot d is drawn at scale d and weekly slot w at scale 5 × w. A day stamped 30 hours
		// ago keeps its progress and pool, but one stamped 37 hours ago restarts at day 1 and
		// clears the day pool. A week stamped 168 hours ago clears the weekly completions and pool
		// and is re-stamped as now.
		Scene();
		Updater();
		for (int day = 1; day <= 5; day++)
			AssertDrawn("Day", day, day);
		for (int week = 1; week <= 3; week++)
			AssertDrawn("Weekly", week, 5 * week);
		Assert.Equal(1, PlayerPrefs.GetInt("ChallengesProgression"));
		AssertAgo(12, "ChallengesLastTime");
		AssertAgo(0, "ChallengesLastTimeWeek");
		Assert.Contains(AndroidJavaObject.calls, c => c.Contains("SheduleNotification(Zombie Run Day 1: "));

		PlayerPrefs.SetInt("ChallengesProgression", 3);
		PlayerPrefs.SetString("ChallengesLastTime", Ago(30));
		PlayerPrefs.SetInt("Chal_PoolCoinsDay", 9);
		Updater();
		Assert.Equal(3, PlayerPrefs.GetInt("ChallengesProgression"));
		Assert.Equal(9, PlayerPrefs.GetInt("Chal_PoolCoinsDay"));

		PlayerPrefs.SetString("ChallengesLastTime", Ago(37));
		PlayerPrefs.SetString("ChallengesLastTimeWeek", Ago(168));
		PlayerPrefs.SetInt("ChallengesCompleteWeekly1", 1);
		PlayerPrefs.SetInt("Chal_PoolScoreWeek", 9);
		Updater();
		Assert.Equal(1, PlayerPrefs.GetInt("ChallengesProgression"));
		Assert.Equal(0, PlayerPrefs.GetInt("Chal_PoolCoinsDay"));
		AssertAgo(12, "ChallengesLastTime");
		Assert.Equal(0, PlayerPrefs.GetInt("ChallengesCompleteWeekly1"));
		Assert.Equal(0, PlayerPrefs.GetInt("Chal_PoolScoreWeek"));
		AssertAgo(0, "ChallengesLastTimeWeek");
	}

	[Fact]
	public void CompletedDaysPayCoinsAndDayFiveGivesTheFirstCharacterNotOwned ()
	{
		// With Ch_1 and Ch_2 owned, the day-5 reward is character 3. Days 1 to 4 pay 250 × day, so
		// 100 + 2500 = 2600. Day 5 gives Ch_3 and no coins, restarts the set and moves the reward
		// on to 4, and the new day 1 pays 250, giving 2850. The three weeklies then pay 1500, 2500
		// and 6000.
		Scene();
		PlayerPrefs.SetInt("Ch_1", 1);
		PlayerPrefs.SetInt("Ch_2", 1);
		PlayerPrefs.SetInt("Cpu_Serial", 100);
		DailyUpdaterSc updater = Updater();
		Assert.Equal(3, PlayerPrefs.GetInt("ChallengesDay5Reward"));
		for (int day = 1; day <= 4; day++)
		{
			PlayerPrefs.SetInt("Chal_PoolFishDay", 7);
			updater.DailyColplete();
			Assert.Equal(day + 1, PlayerPrefs.GetInt("ChallengesProgression"));
			Assert.Equal(0, PlayerPrefs.GetInt("Chal_PoolFishDay"));
			AssertAgo(0, "ChallengesLastTime");
		}
		Assert.Equal(100 + 250 * (1 + 2 + 3 + 4), PlayerPrefs.GetInt("Cpu_Serial"));

		updater.DailyColplete();
		Assert.Equal(1, PlayerPrefs.GetInt("Ch_3"));
		Assert.Equal(2600, PlayerPrefs.GetInt("Cpu_Serial"));
		Assert.Equal(1, PlayerPrefs.GetInt("ChallengesProgression"));
		Assert.Equal(4, PlayerPrefs.GetInt("ChallengesDay5Reward"));
		// The new set starts again at day 1.
		updater.DailyColplete();
		Assert.Equal(2850, PlayerPrefs.GetInt("Cpu_Serial"));
		Assert.Equal(2, PlayerPrefs.GetInt("ChallengesProgression"));

		for (int n = 1; n <= 3; n++)
			updater.WeeklyComplete(n);
		Assert.Equal(2850 + 1500 + 2500 + 6000, PlayerPrefs.GetInt("Cpu_Serial"));
		Assert.All(new[] { 1, 2, 3 }, n => Assert.Equal(1, PlayerPrefs.GetInt("ChallengesCompleteWeekly" + n)));
	}

	[Fact]
	public void DayFiveRewardSkipsABoughtCharacterAndIsCoinsOnceAllAreOwned ()
	{
		// Ownership moves the day-5 reward to the first character not yet owned: 1, then 2 once
		// Ch_1 is set. The loop marks Ch_1 through Ch_14, after which the reward is 0 and day 5
		// pays 1250 coins from an empty balance.
		Scene();
		Updater();
		Assert.Equal(1, PlayerPrefs.GetInt("ChallengesDay5Reward"));
		PlayerPrefs.SetInt("Ch_1", 1);
		Updater();
		Assert.Equal(2, PlayerPrefs.GetInt("ChallengesDay5Reward"));

		for (int i = 1; i < 15; i++)
			PlayerPrefs.SetInt("Ch_" + i, 1);
		PlayerPrefs.SetInt("ChallengesProgression", 5);
		DailyUpdaterSc updater = Updater();
		Assert.Equal(0, PlayerPrefs.GetInt("ChallengesDay5Reward"));
		updater.DailyColplete();
		Assert.Equal(1250, PlayerPrefs.GetInt("Cpu_Serial"));
	}

	[Fact]
	public void ChallengesScreenShowsDoneDaysGaugesAndTimeLeftThenTheOpenDailyTask ()
	{
		// Progression 3 means two days done, hence three Check clones. A day stamped 11 hours ago
		// shows just under an hour left, and a week stamped 53 hours ago shows 5 days. The weekly
		// score pool of 2500 against 10000 fills 25% of the gauge, and the completed week 2 reads
		// "Completed!". When the day stamp moves to 13 hours ago, 61 frames let the screen
		// refresh: the daily task opens with 150 of 300 coins (50%) and the time display goes
		// negative. CameFromObjMenu puts the camera at x 200.
		Scene();
		PlayerPrefs.SetInt("ChallengesProgression", 3);
		PlayerPrefs.SetString("ChallengesLastTime", Ago(11));
		PlayerPrefs.SetString("ChallengesLastTimeWeek", Ago(53));
		PlayerPrefs.SetInt("ChallengesDay5Reward", 6);
		PlayerPrefs.SetInt("ChallengesTypeDay3", 3);
		PlayerPrefs.SetInt("ChallengesValueDay3", 300);
		PlayerPrefs.SetInt("Chal_PoolCoinsDay", 150);
		int[] weekTypes = { 1, 4, 2 }, weekValues = { 10000, 30, 7500 };
		for (int w = 1; w <= 3; w++)
		{
			PlayerPrefs.SetInt("ChallengesTypeWeekly" + w, weekTypes[w - 1]);
			PlayerPrefs.SetInt("ChallengesValueWeekly" + w, weekValues[w - 1]);
		}
		PlayerPrefs.SetInt("ChallengesCompleteWeekly2", 1);
		PlayerPrefs.SetInt("Chal_PoolScoreWeek", 2500);
		PlayerPrefs.SetInt("CameFromObjMenu", 1);

		Camera cam = TestScene.Add<Camera>("ChallengesCamera");
		cam.tag = "MainCamera";
		DailyDisplaySc screen = cam.gameObject.AddComponent<DailyDisplaySc>();
		screen.Left_Anchor = Child(null, "Left_Anchor");
		TextMesh available = Text(screen.Left_Anchor, "Text_ChallangeBoolean");
		foreach (string n in new[] { "Text_SysTime", "Text_LastSysTime", "Text_LeftTime" })
			Text(screen.Left_Anchor, n);
		TextMesh dayLeft = Text(null, "DayTime"), weekLeft = Text(null, "WeekTime");
		screen.TimeDisplay = dayLeft.transform;
		screen.TimeDisplayWeek = weekLeft.transform;
		screen.CheckMesh = Child(null, "Check");
		screen.DayIcons = Enumerable.Range(1, 5).Select(d => Icon("Day" + d)).ToArray();
		Texture dayThree = new Texture2D();
		screen.DayIcons[2].renderer.material.SetTexture("_MainTex", dayThree);
		Transform rewardText = Child(screen.DayIcons[4], "Reward Text");
		screen.WeekIcons = Enumerable.Range(1, 3).Select(w => Icon("Week" + w)).ToArray();
		GueIndicatorSc[] weekGauges = screen.WeekIcons.Select(Gauge).ToArray();
		screen.TimeModTr = Enumerable.Range(1, 5).Select(i => Child(null, "Mod" + i)).ToArray();
		foreach (Transform t in screen.TimeModTr)
			t.gameObject.AddComponent<MeshRenderer>().enabled = false;
		screen.DailyStatusDisp = Child(null, "DailyStatus");
		TextMesh progress = Text(screen.DailyStatusDisp, "ValueProgress"), task = Text(screen.DailyStatusDisp, "TypeandValuetext");
		GueIndicatorSc dayGauge = Gauge(screen.DailyStatusDisp);
		screen.DailyStatusDisp.gameObject.SetActive(false);

		PlayerLoop.Run(2);
		Assert.Equal(new[] { "Day 1", "Day 2", "Day 3", "Day 4", "Day 5" }, screen.DayIcons.Select(d => d.FindChild("Day Text").GetComponent<TextMesh>().text));
		Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == "Check(Clone)"));
		Assert.Equal("store-icon-tinymess-1", screen.DayIcons[4].renderer.material.GetTexture("_MainTex").name);
		Assert.False(rewardText.gameObject.activeSelf);
		Assert.Equal(new[] { "Score\n10000 points", "Completed!", "Run\n7500 meters" }, screen.WeekIcons.Select(w => w.FindChild("Day Text").GetComponent<TextMesh>().text));
		Assert.Equal(new[] { 25f, 0f, 0f }, weekGauges.Select(g => g.Percentage));
		Assert.Equal(Mathf.Lerp(0, 1.6f + 10 * .411f, .25f), weekGauges[0].Gue.localScale.x, 3);
		Assert.StartsWith("00:59:5", dayLeft.text);
		Assert.Equal("5 Days", weekLeft.text);
		Assert.Equal("Challange: false", available.text);
		Assert.All(screen.TimeModTr, t => Assert.True(t.renderer.enabled));
		Assert.Same(dayThree, screen.TimeModTr[4].renderer.material.GetTexture("_MainTex"));
		Assert.False(screen.DailyStatusDisp.gameObject.activeSelf);
		Assert.Equal(200, cam.transform.position.x);

		PlayerPrefs.SetString("ChallengesLastTime", Ago(13));
		PlayerLoop.Run(61);
		Assert.Equal("Challange: true", available.text);
		Assert.StartsWith("-01:00:0", dayLeft.text);
		Assert.True(screen.DailyStatusDisp.gameObject.activeSelf);
		Assert.All(screen.TimeModTr, t => Assert.False(t.renderer.enabled));
		Assert.Equal("150/300", progress.text);
		Assert.Equal("Collect 300 coins", task.text);
		Assert.Equal(50f, dayGauge.Percentage);
		Assert.Equal(Mathf.Lerp(0, 1.6f + 10 * .411f, .5f), dayGauge.Gue.localScale.x, 3);
	}

	[Fact]
	public void ChallengesBadgeCountsOpenChallengesAndItsTapsMoveTheCameraOrLeave ()
	{
		// With the day open and weekly 2 done, a badge of type 3 shows 3. A tap released off the
		// button does nothing. A tap on it moves the menu camera to x 200 and plays the click. A
		// type 4 badge instead asks for the ObjTrans scene, clears CameFromObjMenu and plays a
		// second click.
		TestScene.Reset();
		PlayerPrefs.SetInt("SoundOn", 1);
		PlayerPrefs.SetString("ChallengesLastTime", Ago(13));
		PlayerPrefs.SetInt("ChallengesCompleteWeekly2", 1);
		PlayerPrefs.SetInt("CameFromObjMenu", 1);
		Camera menuCam = TestScene.Add<Camera>("Main Camera");
		menuCam.tag = "MainCamera";
		AudioSource audio = menuCam.gameObject.AddComponent<AudioSource>();
		SoundSc sound = menuCam.gameObject.AddComponent<SoundSc>();
		sound.ManuClick = new AudioClip();
		TestScene.Add<Camera>("DeathStatsCamera");
		ChalangesButtnSc badge = TestScene.Add<ChalangesButtnSc>("ChallengesBtn");
		badge.gameObject.AddComponent<MeshRenderer>();
		badge.gameObject.AddComponent<BoxCollider>();
		badge.transform.position = new Vector3(0, 0, 10);
		TextMesh count = Text(badge.transform, "ChalText");
		badge.MyType = 3;
		PlayerLoop.Run(1);
		Assert.Equal("3", count.text);

		Vector3 on = new Vector3(Screen.width / 2f, Screen.height / 2f), off = Vector3.zero;
		Tap(on, off);
		Assert.Equal(0, menuCam.transform.position.x);
		Assert.Empty(audio.played);

		Tap(on, on);
		Assert.Equal(200, menuCam.transform.position.x);
		Assert.Equal(new[] { sound.ManuClick }, audio.played);

		badge.MyType = 4;
		Tap(on, on);
		Assert.Equal("ObjTrans", PlayerLoop.RequestedScene);
		Assert.Equal(0, PlayerPrefs.GetInt("CameFromObjMenu"));
		Assert.Equal(2, audio.played.Count);
	}

	[Fact]
	public void LeavingTheGameSchedulesTheDaysReminderAndTheThreeAndSixDayOnes ()
	{
		// A pause clears the pending notifications and then schedules three: the day reminder
		// after 64800000 ms (18 hours) with id 1, and general reminders after 3 days (259200000
		// ms) with id 2 and 6 days (518400000 ms) with id 3. After the resume, the sixth call is
		// the day reminder again, now naming the open task.
		CommercialController ads = Scene();
		PlayerPrefs.SetInt("bootCount", 2);
		Updater();
		PlayerPrefs.SetInt("ChallengesProgression", 2);
		PlayerPrefs.SetInt("ChallengesTypeDay2", 3);
		PlayerPrefs.SetInt("ChallengesValueDay2", 200);
		PlayerPrefs.SetInt("Chal_PoolCoinsDay", 50);
		AndroidJavaObject.calls.Clear();
		ads.gameObject.SendMessage("OnApplicationPause", true);
		string bridge = "com.zalreno.localnotify.Notification.";
		Assert.Equal(4, AndroidJavaObject.calls.Count);
		Assert.Equal(bridge + "ClearNotification()", AndroidJavaObject.calls[0]);
		Assert.Equal(bridge + "SheduleNotification(Zombie Run Day 2: , Zombie Run Day 2: , has almost expired. Play now!, 64800000, 1)", AndroidJavaObject.calls[1]);
		Assert.StartsWith(bridge + "SheduleNotification(Zombie Run, Zombie Run, ", AndroidJavaObject.calls[2]);
		Assert.EndsWith(", 259200000, 2)", AndroidJavaObject.calls[2]);
		Assert.EndsWith(", 518400000, 3)", AndroidJavaObject.calls[3]);

		PlayerPrefs.SetInt("Chal_PoolCoinsDay", 200);
		ads.gameObject.SendMessage("OnApplicationPause", false);
		Assert.Equal(bridge + "SheduleNotification(Zombie Run Day 2: , Zombie Run Day 2: , 'Collect 200 coins'waits for you!, 103680008, 1)", AndroidJavaObject.calls[5]);
	}
}

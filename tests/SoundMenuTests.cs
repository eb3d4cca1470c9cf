/*
 * Tests menu sound, music, collider buttons, seasonal hats, the menu intro and the bird by
 * building scene objects in code and stepping frames. Each test starts with TestScene.Reset to
 * clear prefs and the player loop, then adds objects through TestScene.Add and the helpers here.
 * It drives time with PlayerLoop.Frame or Run. It then asserts on the clips each AudioSource
 * recorded, on PlayerPrefs values and on object state. The hat tests branch on DateTime.Now.Month,
 * so their expectations follow the calendar month the tests run in.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SoundMenuTests
{
	/// <summary>
	/// Names of the nineteen effect fields on SoundSc, in the order the first test sends "Play"
	/// plus each name; a name with no public field makes GetField in Sound return null and SetValue
	/// throw.
	/// </summary>
	static readonly string[] Effects = { "ManuClick", "Chall", "BrainMT", "FullBrain", "Daily", "Turn", "Hit", "ResUsed", "Res", "Land", "potPik", "Fish", "Bonus", "Jump", "Fall", "DoorBash", "Bird", "Multy", "Twee" };

	/// <summary>A sound holder as the scene has it: an AudioSource and a SoundSc with a clip named after each effect.</summary>
	static SoundSc Sound (string name)
	{
		// The AudioSource goes on first so SoundSc shares its GameObject, and the clips it plays
		// are recorded where Played reads them.
		SoundSc sound = TestScene.Add<AudioSource>(name).gameObject.AddComponent<SoundSc>();
		foreach (string e in Effects)
			typeof(SoundSc).GetField(e).SetValue(sound, new AudioClip { name = e });
		return sound;
	}

	/// <summary>
	/// Clip names recorded on the component's audio, in play order; tests compare counts or whole
	/// sequences of these.
	/// </summary>
	static string[] Played (Component c) { return c.audio.played.Select(clip => clip.name).ToArray(); }

	static void Set (object target, string field, object value)
	{
		// Public and non-public instance fields are both searched, so private references such as
		// musicBtn or loop1 can be filled; a misspelt name gives null from GetField and the call
		// throws NullReferenceException.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	static Camera GuiCam () { return TestScene.Add<Camera>("GuiCam"); }

	/// <summary>A collider button 5 units in front of the camera under the given screen point.</summary>
	static Menu_BtnSc Button (string name, Camera cam, Vector3 screen)
	{
		Menu_BtnSc btn = TestScene.Add<BoxCollider>(name).gameObject.AddComponent<Menu_BtnSc>();
		// The point 5 units along the ray through the screen point puts the collider under that
		// pixel, so a tap at the same point hits it.
		btn.transform.position = cam.ScreenPointToRay(screen).GetPoint(5);
		btn.GuiCam = cam;
		return btn;
	}

	/// <summary>The player's finger: down at one point, up at another, one frame each.</summary>
	static void Tap (Vector3 down, Vector3 up)
	{
		// Press and release fall on separate frames with their own positions, which lets the
		// button tell a tap from a drag.
		Input.mousePosition = down;
		Input.SetButton("Fire1", true);
		PlayerLoop.Frame();
		Input.mousePosition = up;
		Input.SetButton("Fire1", false);
		PlayerLoop.Frame();
	}

	/// <summary>
	/// Screen point used both to place the button and to tap it in the button tests.
	/// </summary>
	static readonly Vector3 Centre = new Vector3(320, 480, 0);

	[Fact]
	public void EffectsPlayWhileSoundIsOnAndTheMenuSoundToggleSwitchesThem ()
	{
		TestScene.Reset();
		PlayerPrefs.SetInt("SoundOn", 1);
		SoundSc sound = Sound("Sound");
		TestScene.Add<CharactersHolder>("CharactersHolder");
		TestScene.Add<AudioSource>("Music").gameObject.AddComponent<MusicControlSc>();
		GameObject ui = new GameObject("MainMenuGUI");
		// The menu object stays inactive until both private button fields are set, so it is only
		// enabled once it holds them.
		ui.SetActive(false);
		MainMenuGUI46 menu = ui.AddComponent<MainMenuGUI46>();
		Set(menu, "musicBtn", TestScene.Add<Image>("MusicBtn").gameObject.AddComponent<Button>());
		Set(menu, "soundBtn", TestScene.Add<Image>("SoundBtn").gameObject.AddComponent<Button>());
		ui.SetActive(true);
		PlayerLoop.Frame();
		Assert.True(sound.SoundActive);

		foreach (string e in Effects)
			sound.SendMessage("Play" + e);
		// While SoundOn is 1, all nineteen messages play once each, in the order sent.
		Assert.Equal(Effects, Played(sound));

		menu.OnSound();
		Assert.Equal(0, PlayerPrefs.GetInt("SoundOn"));
		Assert.False(sound.SoundActive);
		foreach (string e in Effects)
			sound.SendMessage("Play" + e);
		// Exactly one play is added across the toggle and the nineteen messages sent while sound
		// is off.
		Assert.Equal(Effects.Length + 1, Played(sound).Length);

		menu.OnSound();
		Assert.Equal(1, PlayerPrefs.GetInt("SoundOn"));
		sound.PlayJump();
		Assert.Equal("Jump", Played(sound).Last());
	}

	[Fact]
	public void MusicQueuesTheLoopsInOrderAndRepeatsFromTheTwelfthUntilSwitchedOff ()
	{
		TestScene.Reset();
		MusicControlSc music = TestScene.Add<AudioSource>("Music").gameObject.AddComponent<MusicControlSc>();
		for (int i = 1; i <= 5; i++)
			Set(music, "loop" + i, new AudioClip { name = "loop" + i, samples = 2205 });
		// Twenty-three entries: eleven 1s, then 2 to 5 three times.
		music.LoopOrder = new[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 2, 3, 4, 5, 2, 3, 4, 5, 2, 3, 4, 5 };
		music.SendMessage("SetSoundActive", true);
		// Each clip lasts 3 frames: the next starts as the current reaches its last 215 samples.
		PlayerLoop.Run(73);
		// Expected plays are indices 0 to 22, then 11 and 12, 25 in all, because the order
		// restarts at index 11 (loop2) once the last entry has played.
		int[] order = Enumerable.Range(0, 23).Concat(new[] { 11, 12 }).ToArray();
		Assert.Equal(order.Select(i => "loop" + music.LoopOrder[i]), Played(music));

		music.SendMessage("SetSoundActive", false);
		PlayerLoop.Run(30);
		// Once switched off, thirty more frames add no clip.
		Assert.Equal(order.Length, Played(music).Length);
	}

	[Fact]
	public void ColliderButtonIsActiveForOneFrameOnATapOrBackKeyAndClicks ()
	{
		TestScene.Reset();
		PlayerPrefs.SetInt("SoundOn", 1);
		SoundSc sound = Sound("Main Camera");
		Menu_BtnSc btn = Button("PlayBtn", GuiCam(), Centre);
		// One frame lets the button and the sound holder start before the first tap.
		PlayerLoop.Frame();

		Tap(Centre, Centre);
		// Active holds on the frame of release and the click plays once; the next frame clears it.
		Assert.True(btn.Active);
		Assert.Equal(new[] { "ManuClick" }, Played(sound));
		PlayerLoop.Frame();
		Assert.False(btn.Active);

		// With ActiveByQuitBtn set, Escape activates the button and clicks like a tap; the next
		// test covers it unset.
		btn.ActiveByQuitBtn = true;
		Input.SetKey(KeyCode.Escape, true);
		PlayerLoop.Frame();
		Assert.True(btn.Active);
		Assert.Equal(2, Played(sound).Length);
	}

	[Fact]
	public void TapsBesideTheButtonDragsAndTheBackKeyWithoutQuitFlagDoNothing ()
	{
		TestScene.Reset();
		PlayerPrefs.SetInt("SoundOn", 1);
		SoundSc sound = Sound("Main Camera");
		Menu_BtnSc btn = Button("PlayBtn", GuiCam(), Centre);
		PlayerLoop.Frame();

		// (40, 40) is far from Centre, so the ray misses the collider.
		Tap(new Vector3(40, 40, 0), new Vector3(40, 40, 0));
		Assert.False(btn.Active);
		// More than about 70 pixels between press and release is a drag, even back over the button.
		Tap(Centre, Centre + new Vector3(100, 0, 0));
		Assert.False(btn.Active);
		Input.SetKey(KeyCode.Escape, true);
		PlayerLoop.Frame();
		Assert.False(btn.Active);
		Assert.Empty(Played(sound));
	}

	[Fact]
	public void ObjectivesBackButtonAsksForObjTrans ()
	{
		TestScene.Reset();
		PlayerPrefs.SetInt("CameFromObjMenu", 1);
		Camera cam = TestScene.Add<Camera>("DeathStatsCamera");
		Menu_BtnSc btn = Button("BackBtn", cam, Centre);
		btn.GuiCam = null;
		TestScene.Add<ObjFix>("ObjFix").myBtn = btn;
		// Two frames let ObjFix and the button start; the scene request and the cleared pref are
		// checked one frame after the tap.
		PlayerLoop.Run(2);

		Tap(Centre, Centre);
		PlayerLoop.Frame();
		Assert.Equal("ObjTrans", PlayerLoop.RequestedScene);
		Assert.Equal(0, PlayerPrefs.GetInt("CameFromObjMenu"));
	}

	[Fact]
	public void MonthPicksTheHatToggleAndATapFlipsItsSettingAndMark ()
	{
		TestScene.Reset();
		Camera cam = GuiCam();
		// Two toggles on one row, 320 pixels apart.
		Vector3[] at = { new Vector3(160, 800, 0), new Vector3(480, 800, 0) };
		Menu_BtnSc[] btns = { Button("XmasBtn", cam, at[0]), Button("HalloweenBtn", cam, at[1]) };
		GameObject[] marks = { new GameObject("XmasOn"), new GameObject("HalloweenOn") };
		Menu_HatselectorSc selector = TestScene.Add<Menu_HatselectorSc>("HatSelector");
		selector.BtnsSc = btns;
		selector.BtnsGo = marks;
		selector.TrgCam = cam;
		PlayerLoop.Run(10);

		int month = DateTime.Now.Month;
		// Season rule the code is expected to follow: November to January is Christmas, October is
		// Halloween.
		bool xmas = month >= 11 || month <= 1, halloween = month == 10;
		// February to September neither branch runs: both toggles keep their scene state.
		Assert.Equal(!halloween, btns[0].gameObject.activeSelf);
		Assert.Equal(!xmas, btns[1].gameObject.activeSelf);
		// No mark object is active before a tap.
		Assert.False(marks[0].activeSelf || marks[1].activeSelf);

		// In October the Halloween toggle is tapped; in every other month the Christmas one, which
		// stays visible from February to September too.
		int shown = halloween ? 1 : 0;
		string key = shown == 0 ? "ChristmasHat" : "HelloweenHat";
		Tap(at[shown], at[shown]);
		Assert.Equal(1, PlayerPrefs.GetInt(key));
		Assert.True(marks[shown].activeSelf);
		Assert.False(marks[1 - shown].activeSelf);
		// A second tap flips the pref back to 0 and hides the mark.
		Tap(at[shown], at[shown]);
		Assert.Equal(0, PlayerPrefs.GetInt(key));
		Assert.False(marks[shown].activeSelf);
	}

	[Fact]
	public void RunPutsTheChosenHatOnTheHeadOnlyInItsSeason ()
	{
		TestScene.Reset();
		PlayerPrefs.SetInt("ChristmasHat", 1);
		PlayerPrefs.SetInt("HelloweenHat", 1);
		PlayerPrefs.SetInt("ActiveChar", 1);
		// The hat clone is expected as child 0 of this object.
		Transform head = new GameObject("Base HumanHead").transform;
		HatControlSc hats = TestScene.Add<HatControlSc>("Char");
		hats.hats = new[] { new GameObject("XmasHat").transform, new GameObject("HalloweenHat").transform };
		PlayerLoop.Frame();
		// The request comes after one frame, so start-up has run first.
		hats.SendMessage("HatRequest");

		int month = DateTime.Now.Month;
		// Outside both seasons no hat is added, even though both prefs are 1.
		if (month >= 11 || month <= 1)
		{
			Assert.Equal("XmasHat(Clone)", head.GetChild(0).name);
			Assert.Equal(new Vector3(-0.13f, -0.04f, 0f), head.GetChild(0).localPosition);
		}
		else if (month == 10)
		{
			Assert.Equal("HalloweenHat(Clone)", head.GetChild(0).name);
			Assert.Equal(new Vector3(0.1287404f, -0.02074069f, 0f), head.GetChild(0).localPosition);
		}
		else
			Assert.Equal(0, head.childCount);

		// A hat switched off stays off in its season too.
		int before = head.childCount;
		PlayerPrefs.SetInt("ChristmasHat", 0);
		PlayerPrefs.SetInt("HelloweenHat", 0);
		hats.SendMessage("HatRequest");
		// With both prefs at 0, a second request leaves the child count unchanged in every month.
		Assert.Equal(before, head.childCount);
	}

	[Fact]
	public void MenuIntroBashesTheDoorsAndRunsHeroAndVillagerAtTheControllersSpeed ()
	{
		TestScene.Reset();
		PlayerPrefs.SetInt("SoundOn", 1);
		PlayerPrefs.SetInt("ActiveChar", 6);
		SoundSc sound = Sound("Sound");
		TestScene.Add<CharactersHolder>("CharactersHolder");
		// The prefab name joins ActiveChar 6 with "_Hero"; the hero is later expected to hold
		// "6_Hero(Clone)".
		Resources.AddPrefab("6_Hero").AddComponent<Animation>();
		ActorControllerSc control = TestScene.Add<ActorControllerSc>("ActorControl");
		control.door1 = new GameObject("Door1").transform;
		control.door2 = new GameObject("Door2").transform;
		ActorSc hero = TestScene.Add<ActorSc>("Hero");
		hero.ActorControl = control.transform;
		hero.MainChar = true;
		ActorSc villager = TestScene.Add<ActorSc>("Villager");
		villager.ActorControl = control.transform;
		villager.VillageMesh = TestScene.Add<Animation>("VillageMesh").transform;
		ActorSc villager2 = TestScene.Add<ActorSc>("Villager2");
		villager2.ActorControl = control.transform;
		// Both villagers share one VillageMesh source, which the later asserts check is left
		// untouched.
		villager2.VillageMesh = villager.VillageMesh;

		// For the first 55 frames nothing plays and the hero stays at x near 0; the door bash
		// comes within the next 20.
		PlayerLoop.Run(55);
		Assert.Empty(Played(sound));
		Assert.InRange(hero.transform.position.x, 0f, 0.01f);
		PlayerLoop.Run(20);
		Assert.Equal(new[] { "DoorBash" }, Played(sound));
		// Adding 360 and taking the remainder brings a negative angle into 0 to 360 before
		// comparing to one decimal, e.g. -77 becomes 283.
		Assert.Equal(283f, (control.door2.localEulerAngles.y + 360) % 360, 1);
		Assert.Equal(255f, (control.door1.localEulerAngles.y + 360) % 360, 1);

		Animation heroMesh = hero.transform.Find("6_Hero(Clone)").GetComponent<Animation>();
		Animation villagerMesh = villager.transform.Find("VillageMesh(Clone)").GetComponent<Animation>();
		// Lerp clamps TimeSpeed to 0..1 and gives 1.3 times it, so a TimeSpeed of 0.5 expects a
		// run speed of 0.65.
		Assert.Equal(Mathf.Lerp(0, 1.3f, control.TimeSpeed), heroMesh["Run"].speed);
		Assert.Equal(Mathf.Lerp(0, 1.3f, control.TimeSpeed), villagerMesh["RunVilla"].speed);
		// Each villager cloned from the one mesh starts its run at its own time and leaves the mesh's own clip as it was.
		Animation villager2Mesh = villager2.transform.Find("VillageMesh(Clone)").GetComponent<Animation>();
		Assert.InRange(villagerMesh["RunVilla"].time, 0.2f, 0.6f);
		Assert.InRange(villager2Mesh["RunVilla"].time, 0.2f, 0.6f);
		Assert.NotEqual(villagerMesh["RunVilla"].time, villager2Mesh["RunVilla"].time);
		// The source mesh's own clip keeps speed 1 and time 0.
		Assert.Equal((1f, 0f), (villager.VillageMesh.animation["RunVilla"].speed, villager.VillageMesh.animation["RunVilla"].time));
		Assert.True(hero.transform.position.x > 2f);
		// Hero and villager move together, matching to four decimal places.
		Assert.Equal(hero.transform.position.x, villager.transform.position.x, 4);
	}

	[Fact]
	public void BirdFliesOffWithItsCryWhenTheRunnerEntersItsTrigger ()
	{
		TestScene.Reset();
		PlayerPrefs.SetInt("SoundOn", 1);
		SoundSc sound = Sound("Main Camera");
		BirdSc bird = TestScene.Add<Rigidbody>("Bird").gameObject.AddComponent<Animation>().gameObject.AddComponent<BirdSc>();
		PlayerLoop.Frame();

		// A collider named "Char" counts as the runner entering.
		bird.SendMessage("OnTriggerEnter", TestScene.Add<BoxCollider>("Char"));
		PlayerLoop.Frame();
		Assert.Equal(new[] { "Bird" }, Played(sound));
		Assert.Equal("Fly", bird.animation.playing);
		PlayerLoop.Run(180);
		// Unity's == treats a destroyed object as null, so the bird must be gone within 180
		// frames.
		Assert.True(bird == null);
	}

	[Fact]
	public void OtherCollidersLeaveTheBirdAndAStartupBirdFliesSilently ()
	{
		TestScene.Reset();
		PlayerPrefs.SetInt("SoundOn", 1);
		SoundSc sound = Sound("Main Camera");
		BirdSc bird = TestScene.Add<Animation>("Bird").gameObject.AddComponent<BirdSc>();
		bird.gameObject.AddComponent<Rigidbody>();
		PlayerLoop.Frame();

		// A collider with any other name, here "Rock", leaves the bird present and idle for 200
		// frames.
		bird.SendMessage("OnTriggerEnter", TestScene.Add<BoxCollider>("Rock"));
		PlayerLoop.Run(200);
		Assert.True(bird != null);
		Assert.Equal("idle", bird.animation.playing);

		// With StartapBird set the bird still flies on the runner's entry, but its cry is not
		// played.
		bird.StartapBird = true;
		bird.SendMessage("OnTriggerEnter", TestScene.Add<BoxCollider>("Char"));
		PlayerLoop.Frame();
		Assert.Equal("Fly", bird.animation.playing);
		Assert.Empty(Played(sound));
	}
}

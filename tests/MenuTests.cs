using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Issue 8: the input hub, the menu dispatcher, the menu camera, list scrolling and the loading screens.</summary>
public class MenuTests
{
	// ---- scene helpers: the objects the scripts find, as the scene files hold them ----

	static GameObject Obj (string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		return go;
	}

	static Transform Cam (string name, bool on = true)
	{
		Camera c = TestScene.Add<Camera>(name);
		c.enabled = on;
		return c.transform;
	}

	static Transform Audio (string name) { return TestScene.Add<AudioSource>(name).transform; }

	static WhiteBodySc Fade (string name) { return Obj(name).AddComponent<GUITexture>().gameObject.AddComponent<WhiteBodySc>(); }

	// A prefab: an asset outside the scene that Instantiate copies in.
	static Transform Prefab (string name) { return (Transform)Resources.Load(name, typeof(Transform)); }

	static void Touch (TouchPhase phase, Vector2 position, Vector2 delta = default(Vector2))
	{
		Input.touches = new[] { new Touch { phase = phase, position = position, deltaPosition = delta } };
	}

	static void Lift () { Input.touches = new Touch[0]; }

	static void Tap (Vector2 position)
	{
		Touch(TouchPhase.Began, position);
		PlayerLoop.Frame();
		Touch(TouchPhase.Ended, position);
		PlayerLoop.Frame();
		Lift();
	}

	static void RunSeconds (float seconds) { PlayerLoop.Run((int)(seconds * 60)); }

	/// <summary>The run scene's menu dispatcher with the sounds, cameras and fades it drives; the runner stays still.</summary>
	static MainMenuSc Dispatcher (Transform parent)
	{
		TestScene.Add<CharacterControlerSc>("MainZombie").enabled = false;
		Transform main = Cam("Main Camera");
		Cam("PauseCamera", false);
		Cam("ObjCamera", false);
		Cam("DeathStatsCamera", false);
		Fade("WhiteBody");
		MainMenuSc menu = Obj("MainMenuGroup", parent).AddComponent<MainMenuSc>();
		menu.MusicSlot = Audio("Music");
		menu.SoundMain = Audio("Sound");
		menu.Soundfoot = Audio("Footsteps");
		menu.SoundMagnet = Audio("MagnetSound");
		menu.SoundSlide = Audio("Slide");
		menu.SoundWind = Audio("Wind");
		menu.PousePref = Prefab("PauseP");
		menu.iniPrefForObjectives = Prefab("ObjectivesList");
		menu.CurrentCamera = main;
		return menu;
	}

	static TouchControllerSc Hub (int type)
	{
		Obj("CharactersHolder").AddComponent<CharactersHolder>();
		TouchControllerSc hub = TestScene.Add<TouchControllerSc>("TouchControl");
		hub.TouchControlType = type;
		return hub;
	}

	static readonly Vector2 Centre = new Vector2(320, 480);

	/// <summary>A collider button straight ahead of "Main Camera", where a tap on the screen's centre lands.</summary>
	static BottonSc Button (int type)
	{
		GameObject go = Obj("Btn");
		go.tag = "Botton";
		go.transform.position = new Vector3(0, 0, 5);
		go.AddComponent<BoxCollider>();
		go.AddComponent<MeshRenderer>();
		BottonSc b = go.AddComponent<BottonSc>();
		b.Type = type;
		b.MainTexture = new Texture2D();
		b.PushTexture = new Texture2D();
		return b;
	}

	/// <summary>The main menu: the input hub over "Main Camera", with the fades, music and sound it reaches.</summary>
	static TouchControllerSc MainMenuScene ()
	{
		Application.loadedLevelName = "mainMenu";
		Cam("Main Camera");
		Cam("GUI Camera");
		Cam("StatsCamera", false);
		foreach (string fade in new[] { "WhiteBody", "BlackBody", "GraficsBody", "loading-separate02" })
			Fade(fade);
		MusicControlSc music = Audio("Music").gameObject.AddComponent<MusicControlSc>();
		music.LoopOrder = Enumerable.Repeat(1, 23).ToArray();
		music.loop1 = new AudioClip { samples = 44100 };
		Audio("Sound").gameObject.AddComponent<SoundSc>();
		Obj("CommercialController").AddComponent<CommercialController>();
		return Hub(2);
	}

	static Texture Tex (BottonSc b) { return b.renderer.material.GetTexture("_MainTex"); }

	// ---- Menu buttons ----

	[Theory]
	[InlineData(1, "Main")]
	[InlineData(2, "ShopTransScene")]
	[InlineData(13, "mainMenu")]
	[InlineData(21, "StoreKitTestScene33")]
	[InlineData(22, "TransScene")]
	[InlineData(23, "ObjTrans")]
	[InlineData(31, "Main")]
	public void SceneButtonsAskForTheirScenesOnce (int type, string scene)
	{
		TestScene.Reset();
		TouchControllerSc hub = MainMenuScene();
		Button(type);
		PlayerLoop.Frame();

		Tap(Centre);
		RunSeconds(1);
		Assert.Equal(scene, PlayerLoop.RequestedScene);
		Assert.Equal(type == 2 ? 1 : 0, PlayerPrefs.GetInt("CameFromStat"));
		Assert.Equal(type == 23 ? 1 : 0, PlayerPrefs.GetInt("CameFromObjMenu"));
	}

	[Fact]
	public void MusicAndSoundButtonsFlipTheirSettingAndTextureAndADragCancelsThePress ()
	{
		TestScene.Reset();
		TouchControllerSc hub = MainMenuScene();
		PlayerPrefs.SetInt("MusicOn", 1);
		BottonSc music = Button(51);
		music.ThisIsMusic = true;
		PlayerLoop.Frame();
		Assert.Same(music.MainTexture, Tex(music));

		Tap(Centre);
		Assert.Equal(0, PlayerPrefs.GetInt("MusicOn"));
		Assert.Same(music.PushTexture, Tex(music));
		Assert.False(GameObject.Find("Music").audio.enabled);
		Tap(Centre);
		Assert.Equal(1, PlayerPrefs.GetInt("MusicOn"));
		Assert.Same(music.MainTexture, Tex(music));
		Assert.True(GameObject.Find("Music").GetComponent<MusicControlSc>().Active);

		music.Type = 52;
		Tap(Centre);
		Assert.Equal(1, PlayerPrefs.GetInt("SoundOn"));
		Assert.True(GameObject.Find("Sound").GetComponent<SoundSc>().SoundActive);
		Tap(Centre);
		Assert.Equal(0, PlayerPrefs.GetInt("SoundOn"));
		Assert.False(GameObject.Find("Sound").audio.enabled);

		music.Type = 1;
		Touch(TouchPhase.Began, Centre);
		PlayerLoop.Frame();
		Assert.Same(music.PushTexture, Tex(music));
		Touch(TouchPhase.Moved, Centre, new Vector2(30, 20));
		PlayerLoop.Frame();
		Touch(TouchPhase.Ended, Centre);
		PlayerLoop.Frame();
		Assert.Same(music.MainTexture, Tex(music));
		Assert.Null(PlayerLoop.RequestedScene);
	}

	[Fact]
	public void StatsOpenAndCloseLeaderboardAndRateOpenAndQuitAsksFirst ()
	{
		TestScene.Reset();
		TouchControllerSc hub = MainMenuScene();
		Obj("MainMenuPrefabHolder").AddComponent<PrefabHolderSc>().StatsPrefab = Prefab("StatsScreen");
		GameObject popUp = Obj("SocialpopUp");
		popUp.AddComponent<MeshRenderer>();
		popUp.transform.position = new Vector3(0, 0, -5);
		foreach (string part in new[] { "SocOk", "SocNo", "PopUpText", "Stars" })
			Obj(part, popUp.transform).AddComponent<BoxCollider>().gameObject.AddComponent<MeshRenderer>();
		BottonSc button = Button(25);
		PlayerLoop.Frame();

		Tap(Centre);
		Assert.Same(GameObject.Find("StatsCamera").transform, GameObject.Find("Stats").transform.parent);
		Assert.False(GameObject.Find("Main Camera").camera.enabled);
		Assert.Equal(2, hub.TouchControlType);
		hub.StatCamera = GameObject.Find("Main Camera").transform;
		button.Type = 26;
		Tap(Centre);
		Assert.Null(GameObject.Find("Stats"));
		Assert.True(GameObject.Find("Main Camera").camera.enabled);
		Assert.Equal(5, hub.TouchControlType);

		hub.TouchControlType = 2;
		button.Type = 9;
		Tap(Centre);
		Assert.Equal(1, Social.leaderboardsShown);
		button.Type = 55;
		Tap(Centre);
		Assert.Equal(new[] { CharactersHolder.rateLink }, Application.openedURLs);
		Assert.Equal(1, PlayerPrefs.GetInt("Rated"));
		Assert.False(popUp.renderer.enabled);

		NewGuiPopUp quit = Obj("QuitPopUp").AddComponent<Canvas>().gameObject.AddComponent<NewGuiPopUp>();
		SetField(quit, "titleText", quit.gameObject.AddComponent<UnityEngine.UI.Text>());
		SetField(quit, "descrText", Obj("Descr").AddComponent<UnityEngine.UI.Text>());
		quit.gameObject.SetActive(false);
		hub.quitGamePopUp = quit;
		NewGuiPopUp.IsMenuActive = 0;
		FreePotionMenu.IsMenuActive = false;
		Obj("BackButton").AddComponent<BackButtonStore>().sendMethodname = "FromMainMenu";
		Input.SetKey(KeyCode.Escape, true);
		PlayerLoop.Frame();
		Input.SetKey(KeyCode.Escape, false);
		PlayerLoop.Frame();
		Assert.True(quit.gameObject.activeSelf);
		Assert.False(Application.quitRequested);
		quit.OnOkPress();
		Assert.True(Application.quitRequested);
	}

	static void SetField (object target, string name, object value)
	{
		target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
	}

	// ---- Main menu camera ----

	/// <summary>One visit to the main menu: its camera with the objects it places and starts, for 2 s; then the scene is left.</summary>
	static (bool ad, bool rate) MenuVisit (bool fromSubMenu)
	{
		CharactersHolder.Instance.isFromSubMenu = fromSubMenu;
		MainmenuCamera menuCam = TestScene.Add<Camera>("MenuCamera").gameObject.AddComponent<MainmenuCamera>();
		menuCam.Guicam = Cam("GUI Camera").camera;
		menuCam.ZRLogoHolder = Obj("Logo").transform;
		menuCam.MenuHolder = Obj("Menu").transform;
		menuCam.SoundHolder = Obj("SoundButtons").transform;
		menuCam.CamFocus = Obj("Focus").transform;
		menuCam.MenuMesh = Obj("MenuMesh").transform;
		menuCam.SocialpopUp = Obj("SocialpopUp");
		menuCam.SocialpopUp.SetActive(false);
		Obj("GraficsBody").AddComponent<GUITexture>();
		Audio("Music").audio.enabled = false;
		Audio("Sound").audio.enabled = false;
		GameObject.Find("Sound").AddComponent<SoundSc>();
		TestScene.Add<TouchControllerSc>("TouchControl");
		int asked = Prime31.AdMob.interstitialRequests;
		RunSeconds(2);
		Assert.Equal(menuCam.SocialpopUp.activeSelf, GameObject.Find("TouchControl").GetComponent<TouchControllerSc>().LevelLoad);
		Assert.Equal(PlayerPrefs.GetInt("MusicOn") == 1, GameObject.Find("Music").audio.enabled);
		Assert.Equal(PlayerPrefs.GetInt("SoundOn") == 1, GameObject.Find("Sound").GetComponent<SoundSc>().SoundActive);
		Assert.False(CharactersHolder.Instance.isFromSubMenu);
		(bool, bool) seen = (Prime31.AdMob.interstitialRequests > asked, menuCam.SocialpopUp.activeSelf);
		Application.LoadLevel("mainMenu");
		PlayerLoop.Frame();
		return seen;
	}

	[Fact]
	public void MenuCameraStartsMusicFromSettingsAsksForAnAdEverySecondVisitAndShowsTheRatePrompt ()
	{
		TestScene.Reset();
		MainmenuCamera.commercialCounter = 0;
		GameObject services = Obj("Services");
		services.AddComponent<CharactersHolder>();
		services.AddComponent<CommercialController>();
		PlayerPrefs.SetInt("MusicOn", 1);
		PlayerPrefs.SetInt("bootCount", 2);
		PlayerPrefs.SetInt("RatePopUpCall", 4);

		Assert.Equal((false, false), MenuVisit(false));
		Assert.Equal((true, true), MenuVisit(false));
		Assert.Equal((false, true), MenuVisit(false));
		PlayerPrefs.SetInt("Rated", 1);
		PlayerPrefs.SetInt("MusicOn", 0);
		Assert.Equal((false, false), MenuVisit(true));
		Assert.Equal(4, PlayerPrefs.GetInt("commercialCounter"));
	}

	// ---- List scrolling ----

	/// <summary>A list row under "Main Camera" (tagged, so Camera.current finds it): one touchable cell straight ahead.</summary>
	static Transform List (string name, string cellName)
	{
		Transform main = Cam("Main Camera");
		main.tag = "MainCamera";
		Transform list = Obj(name).transform;
		GameObject cell = Obj(cellName, list);
		cell.tag = "MenuScrolebl";
		cell.transform.localPosition = new Vector3(0, 0, 5);
		cell.AddComponent<BoxCollider>().size = new Vector3(20, 40, 1);
		return list;
	}

	static float[] Drag (Transform list, Func<Transform, float> axis, Vector2 delta, int glideFrames)
	{
		Touch(TouchPhase.Began, Centre);
		PlayerLoop.Frame();
		for (int i = 0; i < 3; i++)
		{
			Touch(TouchPhase.Moved, Centre, delta);
			PlayerLoop.Frame();
		}
		Touch(TouchPhase.Ended, Centre, delta);
		PlayerLoop.Frame();
		Lift();
		float[] track = new float[glideFrames + 1];
		track[0] = axis(list);
		for (int i = 1; i <= glideFrames; i++)
		{
			PlayerLoop.Frame();
			track[i] = axis(list);
		}
		return track;
	}

	static void AssertGlidesAndStops (float[] track, float dragged)
	{
		Assert.Equal(dragged, track[0], 3);
		float first = Mathf.Abs(track[2] - track[1]), late = Mathf.Abs(track[30] - track[29]);
		Assert.True(first > 0 && late < first);
		Assert.Equal(track[track.Length - 2], track[track.Length - 1]);
	}

	[Fact]
	public void ShopListsDragFlingAndTapSelectACell ()
	{
		TestScene.Reset();
		TouchControllerSc hub = Hub(3);
		Transform abilities = List("AbilityStatsMassive", "StatsCell");
		Obj("CharactersMassive");
		Obj("InAppShopMassive");
		StatDisplaySc shop = TestScene.Add<StatDisplaySc>("StatsDisplay");
		shop.enabled = false;
		shop.ControlActive = true;
		PlayerLoop.Frame();

		float[] track = Drag(abilities, t => t.localPosition.x, new Vector2(-4, 0), 120);
		AssertGlidesAndStops(track, -0.15f);
		Tap(Centre);
		Assert.Same(abilities.GetChild(0), shop.SelectedCell);
		Assert.Equal(track[120], abilities.localPosition.x);
	}

	[Fact]
	public void ObjectivesAndMenuListsScrollUpAndATapSelects ()
	{
		TestScene.Reset();
		TouchControllerSc hub = Hub(4);
		Transform objectives = List("ObjMassiveHolder", "ObjCell");
		objectives.localPosition = new Vector3(0, 2, 0);
		hub.StatCamera = GameObject.Find("Main Camera").transform;
		PlayerLoop.Frame();
		AssertGlidesAndStops(Drag(objectives, t => t.localPosition.y, new Vector2(0, 10), 120), 2.18f);

		TestScene.Reset();
		Transform menu = List("MenuList", "MenuSelector");
		menu.GetChild(0).gameObject.AddComponent<MeshRenderer>();
		SelectorSc selector = menu.GetChild(0).gameObject.AddComponent<SelectorSc>();
		TestScene.Add<TouchMenuSc>("MenuScroll").target = menu;
		PlayerLoop.Frame();
		AssertGlidesAndStops(Drag(menu, t => t.localPosition.y, new Vector2(0, 10), 120), 0.9f);
		Tap(Centre);
		Assert.True(selector.selected);
		Assert.Equal(Color.yellow, selector.renderer.material.GetColor("_Main"));
	}

	// ---- Loading screens ----

	static Texture LoadingScreen (bool objectives)
	{
		GameObject cam = Obj("LoadingCamera");
		cam.AddComponent<Camera>();
		GUITexture shown = Obj("Picture").AddComponent<GUITexture>();
		Transform picture = shown.transform, dots = Obj("Dots").transform;
		if (objectives)
		{
			dots.gameObject.AddComponent<GUIText>();
			ObjTransSc screen = cam.AddComponent<ObjTransSc>();
			screen.TextHolder = picture;
			screen.LoadingHolder = dots;
		}
		else
		{
			dots.gameObject.AddComponent<TextMesh>();
			TransSceneSc screen = cam.AddComponent<TransSceneSc>();
			screen.TextHolder = picture;
			screen.LoadingHolder = dots;
			screen.Tut = new Texture2D { name = "tut" };
			screen.Load = new Texture2D { name = "load" };
		}
		PlayerLoop.Frame();
		Assert.Equal(new Rect(160, 320, 320, 320), shown.pixelInset);
		return shown.texture;
	}

	[Fact]
	public void LoadingScreensShowTheTutorialThriceThenMostlyLoadingWithTheBannerAndAskForTheNextScene ()
	{
		TestScene.Reset();
		GameObject services = Obj("Services");
		services.AddComponent<CharactersHolder>();
		services.AddComponent<CommercialController>();
		string[] shown = new string[12];
		for (int i = 0; i < shown.Length; i++)
		{
			Prime31.AdMob.bannerShown = false;
			shown[i] = LoadingScreen(false).name;
			Assert.Equal("Main", PlayerLoop.RequestedScene);
			Assert.True(Prime31.AdMob.bannerShown);
			Assert.Equal(ThreadPriority.Low, Application.backgroundLoadingPriority);
		}
		Assert.Equal(new[] { "tut", "tut", "tut" }, shown.Take(3));
		Assert.Contains("load", shown.Skip(3));
		Assert.True(shown.Skip(3).Count(n => n == "load") > shown.Skip(3).Count(n => n == "tut"));
		Assert.Equal(3, PlayerPrefs.GetInt("tutLoad"));

		LoadingScreen(true);
		Assert.Equal("ObjectivesEpScene", PlayerLoop.RequestedScene);
	}

	// ---- Menu dispatcher ----

	[Fact]
	public void PlayRaisesShopLevelsByChanceRedrawsAndAsksForTheRunScene ()
	{
		TestScene.Reset();
		Hub(1).enabled = false;
		MainMenuSc menu = Dispatcher(null);
		Obj("MainMenu");
		TestScene.Add<MeshRenderer>("Border").enabled = false;
		GameObject.Find("Border").AddComponent<BorderScript>();
		StatCellSc cell = TestScene.Add<MeshRenderer>("txxx").gameObject.AddComponent<StatCellSc>();
		cell.enabled = false;
		cell.MyKey = "My_Level1";
		cell.TexBought = new Texture2D();
		cell.TexNotBought = new Texture2D();
		cell.My_LevelBar = TestScene.Add<MeshRenderer>("Bar").transform;
		SimStatSc sim = TestScene.Add<SimStatSc>("SimStat");
		sim.CoinCount = 40;
		TestScene.Add<DeathStatSc>("DeathStat");
		GameObject hint = Obj("Hint1");
		TestScene.Add<NewGuiControlsSc>("GuiCamera").TutMassages = new[] { Obj("Hint0"), hint };
		TestScene.Add<Tutorial>("TutorialMessageHolder");
		Tutorial.TheFirstIni = 3;
		for (int i = 1; i < 10; i++)
			PlayerPrefs.SetInt("My_Level" + i, i == 9 ? 3 : i == 8 ? 2 : 0);
		PlayerLoop.Frame();

		menu.menuSelection = 1;
		PlayerLoop.Run(45);
		Assert.Equal(0, menu.menuSelection);
		Assert.True(GameObject.Find("Border").renderer.enabled);
		Assert.Null(GameObject.Find("MainMenu"));
		Assert.Equal(0, sim.CoinCount);
		Assert.True(Time.timeScale < 0.01f);
		Assert.Equal(0f, menu.MusicSlot.audio.pitch, 2);
		int[] levels = Enumerable.Range(1, 9).Select(i => PlayerPrefs.GetInt("My_Level" + i)).ToArray();
		Assert.Contains(1, levels.Take(7));
		Assert.All(levels.Take(7), l => Assert.InRange(l, 0, 1));
		Assert.InRange(levels[7], 2, 3);
		Assert.Equal(3, levels[8]);
		Assert.Same(levels[0] == 1 ? cell.TexBought : cell.TexNotBought, cell.renderer.material.GetTexture("_Main"));
		Assert.Null(PlayerLoop.RequestedScene);

		RunSeconds(3);
		Assert.Equal("SampleScene", PlayerLoop.RequestedScene);
		Assert.Equal(4, Tutorial.TheFirstIni);
		Assert.True(hint.activeSelf);
	}
	[Fact]
	public void PauseEasesTimeAndPitchDownThenBuildsThePauseScreenAndResumeEasesThemBack ()
	{
		TestScene.Reset();
		TouchControllerSc hub = Hub(1);
		hub.enabled = false;
		MainMenuSc menu = Dispatcher(null);
		PlayerLoop.Frame();

		menu.menuSelection = 7;
		PlayerLoop.Run(20);
		Assert.Equal(2, hub.TouchControlType);
		Assert.True(Time.timeScale < 0.001f);
		Assert.True(menu.SoundMain.audio.pitch < 0.5f);
		Assert.Null(GameObject.Find("PauseP(Clone)"));
		PlayerLoop.Run(12);
		Transform pause = GameObject.Find("PauseCamera").transform;
		Assert.Same(pause, GameObject.Find("PauseP(Clone)").transform.parent);
		Assert.NotNull(pause.Find("pause_backplate(Clone)"));
		Assert.True(pause.camera.enabled);
		Assert.False(GameObject.Find("Main Camera").camera.enabled);
		Assert.Same(pause, hub.StatCamera);

		menu.menuSelection = 8;
		RunSeconds(1);
		Assert.Equal(1, hub.TouchControlType);
		Assert.True(GameObject.Find("Main Camera").camera.enabled);
		Assert.Null(GameObject.Find("PauseP(Clone)"));
		Assert.Equal(0, pause.childCount);
		Assert.InRange(Time.timeScale, 0.2f, 0.9f);
		RunSeconds(3.5f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1f, menu.SoundMain.audio.pitch);
		Assert.Equal(1f, menu.SoundWind.audio.pitch);
		Assert.InRange(menu.MusicSlot.audio.pitch, 0.99f, 1f);
	}

	[Fact]
	public void ShopAsksForTheStoreSceneAndObjectivesOpenTheirCameraAndList ()
	{
		TestScene.Reset();
		TouchControllerSc hub = Hub(1);
		hub.enabled = false;
		MainMenuSc menu = Dispatcher(null);
		Obj("DeathStatsHolder");
		PlayerLoop.Frame();

		menu.menuSelection = 6;
		PlayerLoop.Run(2);
		Transform obj = GameObject.Find("ObjCamera").transform;
		Assert.Null(GameObject.Find("DeathStatsHolder"));
		Assert.True(obj.camera.enabled);
		Assert.False(GameObject.Find("Main Camera").camera.enabled);
		Assert.Equal("ObjectivesList(Clone)", obj.GetChild(0).name);
		Assert.Equal(4, hub.TouchControlType);
		Assert.Same(obj, hub.StatCamera);

		menu.menuSelection = 2;
		PlayerLoop.Frame();
		Assert.Equal("StoreKitTestScene33", PlayerLoop.RequestedScene);
	}
}

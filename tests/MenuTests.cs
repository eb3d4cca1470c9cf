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
		go.transform.parent = parent;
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

/*
 * Drives the run scene through death, revival and the screens around them, then checks what the
 * scripts leave in objects, in PlayerPrefs and in the requested scene. Build assembles the scene
 * from plain GameObjects and wires the inspector fields by hand. The tests step frames with
 * PlayerLoop, feed input through Input, and fire collisions and triggers with SendMessage.
 * FinalDeath chains Build, a run, a bonus brain, a fall and a tap on the skip button, so several
 * tests start from an open results screen. Each test first calls TestScene.Reset; the PlayerPrefs
 * and static counters it sets are what the scripts read afterwards.
 */
using System;
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>Death and revival, the results screen, the score HUD, the pause and stats screens, played in the run scene.</summary>
public class DeathTests
{
	// ObjectiveHolderSc awards by these indices, so the inspector array holds the keys in this order.
	static readonly string[] Keys = "LR_1 LP_1 LS_1 LR_2 LA_1 LP_2 LS_2 LB_1 LB_2 LP_3 LB_3 LB_4 LB_5 LB_6 LB_7 LB_8 LB_9 LR_3 LS_3 LA_2 LB_11 LS_4 LP_4 LB_10 LR_4 GC_1 GR_1 LS_5 GC_2 LS_6 LS_7".Split(' ');

	/// <summary>
	/// Handles to the scripts a test drives or inspects. MenuTests.RunScene builds on this class
	/// too, which is why it and Build are internal.
	/// </summary>
	internal class Scene
	{
		public CharacterControlerSc Zombie;
		public SecondCharControlerSc Char;
		public ObjectiveHolderSc Objectives;
		public GuiBrainControlSc Brain;
		public NewRessurectionSc Revive;
		public Menu_BtnSc Skull, RV, Skip;
		public DeathStatSc Results;
		public NewDeathObjectiveSc DeathObj;
		public TouchControllerSc Touch;
		public GameObject Santa;
	}

	/// <summary>
	/// Creates a named GameObject with the given components and parents it; a null parent leaves it
	/// at the scene root. It returns the transform so callers can chain GetComponent.
	/// </summary>
	static Transform Go (string name, Transform parent, params Type[] types)
	{
		Transform t = new GameObject(name, types).transform;
		t.parent = parent;
		return t;
	}

	/// <summary>
	/// Builds a collider tagged for the runner's trigger handlers, placed at y -50. The name
	/// defaults to the tag, so GameObject.Find can reach it by that name.
	/// </summary>
	static Collider Tagged (string tag, string name = null)
	{
		Transform t = Go(name ?? tag, null, typeof(BoxCollider));
		t.position = new Vector3(0, -50, 0);
		t.tag = tag;
		return t.GetComponent<Collider>();
	}

	// The run scene ("Main") with the objects the scripts find by name and the fields its inspector sets.
	internal static Scene Build ()
	{
		Scene s = new Scene();
		// Seeds the challenge dates and the three weekly flags only when the stored date string is
		// empty. A test that writes its own challenge state before calling Build therefore keeps
		// it.
		if (PlayerPrefs.GetString("ChallengesLastTime") == "")
		{
			PlayerPrefs.SetString("ChallengesLastTime", DateTime.Now.ToString());
			PlayerPrefs.SetString("ChallengesLastTimeWeek", DateTime.Now.ToString());
			for (int w = 1; w < 4; w++)
				PlayerPrefs.SetInt("ChallengesCompleteWeekly" + w, 1);
		}
		// Prefabs are assets, not in the scene: nothing on them runs until they are instantiated.
		Transform prefabs = Resources.Load<Transform>("Prefabs");
		// The chosen character, which the characters' holder finds among the resources.
		PlayerPrefs.SetInt("ActiveChar", 6);
		// The model is added under the name that goes with ActiveChar 6, and gets an Animation and
		// the Render and Base HumanHead children.
		Transform model = Resources.AddPrefab("6_Zombie").transform;
		model.gameObject.AddComponent<Animation>();
		Go("Render", model, typeof(MeshRenderer));
		Go("Base HumanHead", model);
		Go("CharactersHolder", null, typeof(CharactersHolder));
		Go("CommercialController", null, typeof(CommercialController));
		Go("Notification", null, typeof(Notification));
		// This camera carries SoundSc and CameraFollow. The same transform is later handed to the
		// runner as three separate camera fields.
		Transform cam = Go("Main Camera", null, typeof(Camera), typeof(AudioSource), typeof(SoundSc), typeof(CameraFollow));
		Go("WhiteBody", null, typeof(GUITexture), typeof(WhiteBodySc));
		s.Touch = Go("TouchControl", null, typeof(TouchControllerSc)).GetComponent<TouchControllerSc>();
		s.Objectives = Go("ObjectiveHolder", null, typeof(ObjectiveHolderSc)).GetComponent<ObjectiveHolderSc>();
		// Creates one ObjectiveSc child per key, in Keys order, each named "Name " plus its key.
		// Listed and the pause test compare against these names.
		s.Objectives.ObjectiveArray = Keys.Select(k =>
		{
			Transform o = Go(k, s.Objectives.transform, typeof(ObjectiveSc));
			o.GetComponent<ObjectiveSc>().ObjectiveKey = k;
			o.GetComponent<ObjectiveSc>().ObjectiveName = "Name " + k;
			return o;
		}).ToArray();
		s.Objectives.ScoreGui = Go("GUI_Score", null, typeof(TextMesh)).GetComponent<TextMesh>();

		// In the brain HUD every part gets both a MeshRenderer and a TextMesh, so renderer checks
		// and text checks both find a component.
		Transform b = Go("BrainHolder", null, typeof(GuiBrainControlSc));
		s.Brain = b.GetComponent<GuiBrainControlSc>();
		Transform Part (string n) { return Go(n, b, typeof(MeshRenderer), typeof(TextMesh)); }
		s.Brain.GuiCam = Go("GuiCam", b, typeof(Camera)).GetComponent<Camera>();
		s.Brain.DistenceHolder = Part("DistenceHolder");
		s.Brain.DistenceText = Part("DistenceText");
		s.Brain.Spec = Part("Spec");
		s.Brain.Part1Brain = Part("Part1");
		s.Brain.Part2Brain = Part("Part2");
		s.Brain.Part3Brain = Part("Part3");
		s.Brain.Part4Brain = Part("Part4");
		s.Brain.Part5Brain = Part("Part5");
		s.Brain.FullBrain = Part("FullBrain");
		s.Brain.Brainbubble = Part("Brainbubble");
		s.Brain.BrainScore = Part("BrainScore");
		s.Brain.objectiveHolder = s.Objectives.transform;
		Go("GUI_Pothion", null, typeof(GUIText));
		Transform gameGui = Go("GameGui", null, typeof(GameGuiSc));

		// MainZombie moves and holds the run state, while its child Char takes the collisions and
		// triggers the tests send. Speed 30 and an empty ZSmooth curve are the defaults a test may
		// overwrite.
		s.Zombie = Go("MainZombie", null, typeof(CharacterControlerSc)).GetComponent<CharacterControlerSc>();
		Transform ch = Go("Char", s.Zombie.transform, typeof(Rigidbody), typeof(BoxCollider), typeof(HatControlSc), typeof(SecondCharControlerSc));
		s.Char = ch.GetComponent<SecondCharControlerSc>();
		Go("ZombieGod", null, typeof(ZombieGodSc));
		s.Zombie.Speed = 30;
		s.Zombie.ZSmooth = new AnimationCurve();
		s.Zombie.Wind = Go("Wind", s.Zombie.transform, typeof(AudioSource));
		s.Zombie.WindFx = Go("WindFx", s.Zombie.transform, typeof(MeshRenderer));
		s.Zombie.Halo = Go("Halo", s.Zombie.transform, typeof(MeshRenderer));
		// BlueDust is parented to the prefabs asset, so it stays a template rather than a live
		// scene object.
		s.Zombie.BlueDust = Go("BlueDust", prefabs);
		s.Zombie.MainGuiBrain = b;
		s.Zombie.GameGuiHolder = gameGui;
		// The seasonal pop-up starts inactive. The results test later expects it active only from
		// November to January.
		s.Santa = Go("SantaPopUp", null, typeof(StinkyLeo)).gameObject;
		s.Santa.SetActive(false);
		s.Zombie.santaPromoPopUp = s.Santa.GetComponent<StinkyLeo>();
		s.Char.AudioFootsteps = Go("Footsteps", ch, typeof(AudioSource));
		s.Char.AudioSlide = Go("Slide", ch, typeof(AudioSource));
		s.Char.Gui = gameGui;
		s.Char.Cameramain = s.Char.audPothion = s.Char.MyCamera = cam;
		s.Char.characterShadow = Go("Shadow", ch, typeof(MeshRenderer));
		s.Char.objectiveHolder = s.Objectives.transform;
		cam.GetComponent<CameraFollow>().Track = Go("CamTrack", ch);
		cam.GetComponent<CameraFollow>().mainZomby = s.Zombie.transform;
		Go("CameraTrack", null, typeof(CameraTrack)).GetComponent<CameraTrack>().Track = ch;
		// The runner stands on a road piece: the physics engine reports the contact.
		Transform piece = Go("ground-base-Road", null, typeof(BoxCollider));
		// The road piece is at x 40, z 3, and the skull revive test expects the runner back at x
		// 45, z 3.
		piece.position = new Vector3(40, -50, 3);
		s.Char.SendMessage("OnCollisionEnter", new Collision { collider = piece.GetComponent<Collider>() });

		// The revive offer: three collider buttons seen through an orthographic GUI camera.
		Transform rc = Go("RessurectControl", null, typeof(NewRessurectionSc));
		s.Revive = rc.GetComponent<NewRessurectionSc>();
		// ResMenu holds the hidden RessurectMeText, which the revive test expects to appear and
		// then be gone.
		s.Revive.menuHolder = Go("ResMenu", rc);
		Go("RessurectMeText", s.Revive.menuHolder).gameObject.SetActive(false);
		Camera gui = Go("ResCamera", null, typeof(Camera)).GetComponent<Camera>();
		// The camera is orthographic, so Tap can map a world x straight to a screen x.
		gui.orthographic = true;
		// Each button sits at z 5 in front of the GUI camera and starts hidden until the revive
		// offer shows it. The x values -2, 0 and 2 place skull, video and skip from left to right,
		// matching Tap(-2), Tap(0) and Tap(2).
		Menu_BtnSc Btn (string n, float x)
		{
			Transform t = Go(n, rc, typeof(BoxCollider), typeof(Menu_BtnSc));
			t.position = new Vector3(x, 0, 5);
			t.GetComponent<Menu_BtnSc>().GuiCam = gui;
			t.gameObject.SetActive(false);
			return t.GetComponent<Menu_BtnSc>();
		}
		s.Revive.Btn_SkullRes = s.Skull = Btn("Btn_SkullRes", -2);
		s.Revive.Btn_RVRes = s.RV = Btn("Btn_RVRes", 0);
		s.Revive.Btn_Skip = s.Skip = Btn("Btn_Skip", 2);

		// The results screen, its camera with a try-again button, and the objectives list.
		s.Results = Go("DeathStat", null, typeof(DeathStatSc)).GetComponent<DeathStatSc>();
		s.Results.ObjHolder = s.Objectives.transform;
		TextMesh Text (string n) { return Go(n, s.Results.transform, typeof(TextMesh)).GetComponent<TextMesh>(); }
		s.Results.ScoreText = Text("Score");
		s.Results.BestText = Text("Best");
		s.Results.DistanceText = Text("Distance");
		s.Results.CoinsText = Text("Coins");
		Transform dc = Go("DeathStatsCamera", null, typeof(Camera));
		// The results camera starts disabled at y 100, and the final-death test checks that it
		// gets enabled. The try-again button is its child, straight ahead at local z 5.
		dc.position = new Vector3(0, 100, 0);
		dc.GetComponent<Camera>().enabled = false;
		Transform again = Go("TryAgain", dc, typeof(BoxCollider), typeof(MeshRenderer), typeof(BottonSc));
		again.localPosition = new Vector3(0, 0, 5);
		// The Botton tag and Type 3 make this the try-again button that the centre touches in the
		// results test press.
		again.tag = "Botton";
		again.GetComponent<BottonSc>().Type = 3;
		// DeathObj carries its own ObjectiveHolderSc holding the run holder's ObjectiveSc objects.
		// It is disabled, so it gets no Update of its own.
		Transform d = Go("DeathObj", null, typeof(NewDeathObjectiveSc), typeof(ObjectiveHolderSc), typeof(DailyUpdaterSc));
		d.GetComponent<ObjectiveHolderSc>().enabled = false;
		d.GetComponent<ObjectiveHolderSc>().ObjectiveArray = s.Objectives.ObjectiveArray;
		s.DeathObj = d.GetComponent<NewDeathObjectiveSc>();
		s.DeathObj.MultyCount = Go("MultiCount", d, typeof(TextMesh));
		s.DeathObj.DayTextures = new Texture[5];
		// The particle and both cells are built under the prefabs asset, so they stay templates
		// that the results screen copies.
		Transform particle = Go("MultyParticle", prefabs, typeof(MeshRenderer), typeof(MultyParticleSc));
		particle.GetComponent<MultyParticleSc>().Anim = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1));
		// Builds a results row template with five named slots, each with a MeshRenderer and a
		// TextMesh; Listed reads NameSlot. Daily marks which kind of row it is, and the true
		// variant becomes ObjDailyPrefab.
		Transform Cell (string n, bool daily)
		{
			Transform c = Go(n, prefabs, typeof(CellAnimatroSc));
			foreach (string slot in new[] { "Blur1", "IconSlot", "NameSlot", "DiscrpSlot", "BottleIcon" })
				Go(slot, c, typeof(MeshRenderer), typeof(TextMesh));
			CellAnimatroSc a = c.GetComponent<CellAnimatroSc>();
			a.Daily = daily;
			// One linear curve from 0 to 1 serves as the blur, destroy and colour animation.
			a.BlurAnim = a.DestrAnim = a.ColorAnim = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
			a.Particl = particle;
			return c;
		}
		s.DeathObj.ObjCellPrefab = Cell("ObjCell", false);
		s.DeathObj.ObjDailyPrefab = Cell("DailyCell", true);
		return s;
	}

	// A mouse tap at world x on the revive buttons' camera (orthographic, size 5, at the origin).
	static void Tap (float x)
	{
		// Screen x is (x / half-width + 1) / 2 * width, where the half-width in world units is 5
		// times the aspect ratio. On a 640 by 960 screen, x = 2 gives (2 / 3.33 + 1) / 2 * 640 =
		// 512, which is the skip button. x = -2 gives 128, and x = 0 gives the centre. The y is
		// the middle of the screen, level with the buttons at y 0.
		Input.mousePosition = new Vector3((x / (5f * Screen.width / Screen.height) + 1) / 2 * Screen.width, Screen.height / 2f, 0);
		// Fire1 is held for exactly one frame, then released, and two more frames run before the
		// caller checks anything.
		Input.SetButton("Fire1", true);
		PlayerLoop.Frame();
		Input.SetButton("Fire1", false);
		PlayerLoop.Run(2);
	}

	static void Touch (TouchPhase phase)
	{
		// Places one touch at the screen centre for a single frame, then clears it. Calling this
		// twice therefore delivers Began and Ended in separate frames.
		Input.touches = new[] { new Touch { phase = phase, position = new Vector2(Screen.width / 2f, Screen.height / 2f) } };
		PlayerLoop.Frame();
		Input.touches = new Touch[0];
	}

	// The runner touches a bonus brain pickup.
	static void BonusBrain (Scene s)
	{
		Collider skill = Tagged("SkillSpawner");
		// SkillType 4 makes this SkillSpawner the bonus brain; the score test sees BonusScore
		// reach 100 after it.
		skill.gameObject.AddComponent<SkillSpawnerSc>().SkillType = 4;
		s.Char.SendMessage("OnTriggerEnter", skill);
	}

	// Runs, takes a bonus brain, falls, and skips the revive: the results open.
	static Scene FinalDeath ()
	{
		Scene s = Build();
		// Thirty frames of running come first, so the run has distance before the brain and the
		// fall.
		PlayerLoop.Run(30);
		BonusBrain(s);
		PlayerLoop.Run(30);
		s.Char.SendMessage("OnTriggerEnter", Tagged("Fall"));
		// Ninety-five frames bring up the revive offer, and the assert confirms the skip button is
		// shown before it is tapped at x 2.
		PlayerLoop.Run(95);
		Assert.True(s.Skip.gameObject.activeSelf);
		Tap(2);
		// Sixty frames let the results screen open before the caller inspects it.
		PlayerLoop.Run(60);
		return s;
	}

	[Fact]
	public void BarrierKillsTheRunnerTheReviveOfferShowsAndASkullRespawnsItOnTheLastPiece ()
	{
		TestScene.Reset();
		// Two skulls are in stock, so using one leaves 1.
		PlayerPrefs.SetInt("Sk_7", 2);
		Scene s = Build();
		// Tilted: the runner steers to the side, at 1.8 along its z.
		Input.acceleration = new Vector3(-0.3f, 0, 0);
		s.Zombie.ZSmooth = new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(10, 10, 1, 1));
		PlayerLoop.Run(30);
		// After 30 frames the run has passed 5 distance, and the tilt has carried x past 10.
		Assert.True(s.Zombie.Distance > 5 && s.Zombie.transform.position.x > 10);
		s.Char.SendMessage("OnTriggerEnter", Tagged("Barrier"));
		Assert.True(s.Zombie.Dead);
		// The hit shakes the camera in place, beside the runner.
		PlayerLoop.Run(6);
		Assert.Equal(1.8f, GameObject.Find("CameraTrack").transform.localPosition.z, 2);
		// The offer is not shown yet, 6 frames after the hit.
		Assert.False(s.Skull.gameObject.activeSelf);

		PlayerLoop.Run(95);
		Assert.True(s.Skull.gameObject.activeSelf && s.RV.gameObject.activeSelf && s.Skip.gameObject.activeSelf);
		Assert.True(GameObject.Find("RessurectMeText").activeSelf);
		// While the offer is up, the game is paused at time scale 0.
		Assert.Equal(0f, Time.timeScale);

		// A tap at x -2 presses the skull button.
		Tap(-2);
		Assert.Equal(1, PlayerPrefs.GetInt("Sk_7"));
		Assert.False(s.Skull.gameObject.activeSelf || s.Skip.gameObject.activeSelf);
		Assert.Null(GameObject.Find("RessurectMeText"));
		// The respawn point is x 45, z 3, on the road piece reported in Build at x 40, z 3.
		Assert.Equal(45f, s.Zombie.transform.position.x, 3);
		Assert.Equal(3f, s.Zombie.transform.position.z, 3);
		PlayerLoop.Run(120);
		Assert.False(s.Zombie.Dead);
		Assert.Equal(1, s.Zombie.ResurectionTimes);
		// No scene change was requested, so the run continued in place.
		Assert.Null(PlayerLoop.RequestedScene);
	}

	[Fact]
	public void FinalDeathOpensResultsThatSaveTheRunAndListItsObjectivesAndEverySecondOneAsksForAnAd ()
	{
		TestScene.Reset();
		// These static ad counters are set so this run's final death counts as the first. Only the
		// second final death is expected to show the interstitial.
		CharacterControlerSc.commercialCounter = 0;
		AdMob.interstitialsDisplayed = 0;
		AdMob.interstitialReady = true;
		foreach (int k in new[] { 1, 2, 3, 4, 5, 6 })
			PlayerPrefs.SetInt("Sk_" + k, 1);
		Scene s = FinalDeath();
		// The run is floored and the score rounded up, which is how the results texts and saved
		// stats are compared.
		int run = Mathf.FloorToInt(s.Objectives.LocalRun), score = Mathf.CeilToInt(s.Objectives.LocalScore);
		Assert.True(run > 20);
		Assert.True(GameObject.Find("DeathStatsCamera").GetComponent<Camera>().enabled);
		Assert.Equal(2, s.Touch.TouchControlType);
		Assert.Equal(score.ToString(), s.Results.ScoreText.text);
		Assert.Equal(run + "m", s.Results.DistanceText.text);
		// Each key is paired with its value after one final death. The score and run keys equal
		// this run's figures, and the coin keys are 25. Sta_GG is 1 and Sta_GM is 12. Of the
		// objective flags, LS_1 and LB_2 are set while LR_1 stays 0.
		foreach (var (key, value) in new[] { ("Sta_GG", 1), ("Sta_HS", score), ("Sta_LR", run), ("Sta_GR", run), ("Sta_MC", 25), ("Sta_GC", 25), ("Cpu_Serial", 25), ("Chal_LastScore", score), ("Chal_PoolDistanceDay", run), ("Chal_PoolDistanceWeek", run), ("LS_1", 1), ("LB_2", 1), ("LR_1", 0), ("Sta_GM", 12) })
			Assert.Equal(value, PlayerPrefs.GetInt(key));
		// The results list names exactly the two objectives earned this run, in this order.
		Assert.Equal(new[] { "Name LS_1", "Name LB_2" }, Listed(s));
		// After 300 frames the multiplier text reads 12X, and the Santa pop-up is shown only in
		// November, December or January.
		PlayerLoop.Run(300);
		Assert.Equal("12X", s.DeathObj.MultyCount.GetComponent<TextMesh>().text);
		int month = DateTime.Now.Month;
		Assert.Equal(month >= 11 || month <= 1, s.Santa.activeSelf);
		// No interstitial has been shown after the first final death.
		Assert.Equal(0, AdMob.interstitialsDisplayed);

		// Try again: the next run loads; its final death is the second, which shows the ad.
		Touch(TouchPhase.Began);
		Touch(TouchPhase.Ended);
		PlayerLoop.Run(25);
		Assert.Equal("TransScene", PlayerLoop.RequestedScene);
		// PlayerLoop is cleared before the second Build, but TestScene.Reset is not called, so
		// PlayerPrefs and the ad statics carry on.
		PlayerLoop.Reset();
		s = FinalDeath();
		PlayerLoop.Run(2);
		Assert.Equal(1, AdMob.interstitialsDisplayed);
		// The totals accumulate. Sta_GG is 2, Cpu_Serial is 25 + 25 = 50, Sta_GR is the sum of
		// both floored runs, and Sta_HS is the larger of the two scores.
		Assert.Equal(2, PlayerPrefs.GetInt("Sta_GG"));
		Assert.Equal(50, PlayerPrefs.GetInt("Cpu_Serial"));
		Assert.Equal(run + Mathf.FloorToInt(s.Objectives.LocalRun), PlayerPrefs.GetInt("Sta_GR"));
		Assert.Equal(Math.Max(score, Mathf.CeilToInt(s.Objectives.LocalScore)), PlayerPrefs.GetInt("Sta_HS"));
	}

	static string[] Listed (Scene s)
	{
		// Reads the NameSlot text of each results cell in CellArray order. CellArray exposes
		// length and holds untyped items, hence the cast to Transform.
		return Enumerable.Range(0, s.DeathObj.CellArray.length).Select(i => ((Transform)s.DeathObj.CellArray[i]).FindChild("NameSlot").GetComponent<TextMesh>().text).ToArray();
	}

	[Fact]
	public void ADailyChallengeDoneInTheRunIsPaidAtTheResultsAndWaitsOnTopOfTheListToBeCollected ()
	{
		TestScene.Reset();
		// Today's challenge, day 1: run 5 m.
		PlayerPrefs.SetString("ChallengesLastTime", (DateTime.Now - TimeSpan.FromHours(13)).ToString());
		PlayerPrefs.SetString("ChallengesLastTimeWeek", DateTime.Now.ToString());
		PlayerPrefs.SetInt("ChallengesProgression", 1);
		PlayerPrefs.SetInt("ChallengesTypeDay1", 2);
		PlayerPrefs.SetInt("ChallengesValueDay1", 5);
		for (int w = 1; w < 4; w++)
			PlayerPrefs.SetInt("ChallengesCompleteWeekly" + w, 1);
		Scene s = FinalDeath();
		// The run saves 250 coins, against 25 in the plain final-death run. Progression moves to
		// day 2, and the daily distance pool is back at 0.
		Assert.Equal(250, PlayerPrefs.GetInt("Cpu_Serial"));
		Assert.Equal(2, PlayerPrefs.GetInt("ChallengesProgression"));
		Assert.Equal(0, PlayerPrefs.GetInt("Chal_PoolDistanceDay"));
		// The completed daily row is listed first, above the run's own objective.
		Assert.Equal(new[] { "Day 1 Completed", "Name LS_1" }, Listed(s));
		PlayerLoop.Run(120);
		// The multiplier text here reads 10X, whereas the final-death results test shows 12X.
		Assert.Equal("10X", s.DeathObj.MultyCount.GetComponent<TextMesh>().text);
	}

	[Fact]
	public void ScoreIsTheMultiplierTimesDistanceCoinsAndBonusAndTheHudShowsItTheBrainAndDistanceBanners ()
	{
		TestScene.Reset();
		// LR_1 and LP_1 count as done before the run starts.
		PlayerPrefs.SetInt("LR_1", 1);
		PlayerPrefs.SetInt("LP_1", 1);
		PlayerPrefs.SetInt("Sk_4", 1);
		Scene s = Build();
		// GuiIniSc gets the HUD slots, the stop button and the ZombieGod to lay out.
		GuiIniSc layout = Go("GuiHolder", null, typeof(GuiIniSc)).GetComponent<GuiIniSc>();
		layout.GameGuiHolder = s.Zombie.GameGuiHolder;
		layout.ZombyGod = GameObject.Find("ZombieGod").transform;
		layout.GuiSlot1 = Go("GuiSlot1", null);
		layout.GuiSlot2 = Go("GuiSlot2", null);
		layout.GuiSlot3 = Go("GuiSlot3", null);
		layout.Gui_Distance = Go("Gui_Distance", null);
		layout.GuiStopButtn = Go("GuiStopButtn", null, typeof(GUITexture));
		// At speed 60, 540 frames carry the run past 250.
		s.Zombie.Speed = 60;
		PlayerLoop.Run(10);
		// Ten frames in, both the generator preset and the GUI prefab index read 2.
		Assert.Equal(2, ((ZombieGodSc)GameObject.Find("ZombieGod").GetComponent(typeof(ZombieGodSc))).Genpreset);
		Assert.Equal(2, ((GameGuiSc)s.Zombie.GameGuiHolder.GetComponent(typeof(GameGuiSc))).GenPrefab);

		BonusBrain(s);
		PlayerLoop.Run(540);
		ObjectiveHolderSc o = s.Objectives;
		Assert.Equal(1, s.Brain.Brainlevel);
		// Brain level 1 shows Part2 and hides Part1.
		Assert.True(s.Brain.Part2Brain.GetComponent<Renderer>().enabled && !s.Brain.Part1Brain.GetComponent<Renderer>().enabled);
		Assert.Equal(100, o.BonusScore);
		Assert.Equal(25, o.LocalCoin);
		Assert.True(o.LocalRun > 250);
		// The score is ceil(12 × (run + coins × 5 + bonus)). For example, a run of 260 with 25
		// coins and bonus 100 gives ceil(12 × 485) = 5820.
		Assert.Equal(Mathf.Ceil(12 * (o.LocalRun + 25 * 5 + 100)).ToString(), o.ScoreGui.text);
		// The distance banner reads 250 M once the run is past 250.
		Assert.Equal("250 M", s.Brain.DistenceText.GetComponent<TextMesh>().text);
	}

	[Fact]
	public void PauseScreenShowsScoreDistanceCoinsMultiplierAndTheNextOpenObjective ()
	{
		TestScene.Reset();
		// With LR_1 done, the next open objective in Keys order is LP_1.
		PlayerPrefs.SetInt("LR_1", 1);
		PlayerPrefs.SetInt("Sk_4", 1);
		Scene s = Build();
		PlayerLoop.Run(60);
		BonusBrain(s);
		PlayerLoop.Run(2);
		ObjectiveHolderSc o = s.Objectives;
		float run = o.LocalRun, score = o.LocalScore;
		// The pause screen is named the way Unity names an instantiated PauseP copy. Its holders
		// are wired by hand, and it fills them on the next frame.
		GuiPouseSc pause = Go("PauseP(Clone)", null, typeof(GuiPouseSc)).GetComponent<GuiPouseSc>();
		Transform Hold (string n, Transform p) { return Go(n, p, typeof(TextMesh), typeof(MeshRenderer)); }
		pause.ScoreHold = Hold("Score", pause.transform);
		pause.DistHold = Hold("Dist", pause.transform);
		pause.CoinsHold = Hold("Coins", pause.transform);
		pause.MultiHold = Hold("Multi", pause.transform);
		pause.ObjSlotNext = Hold("ObjSlotNext", pause.transform);
		foreach (string n in new[] { "Name", "Discr", "Icon" })
			Hold(n, pause.ObjSlotNext);
		PlayerLoop.Frame();
		string Shown (Transform t) { return t.GetComponent<TextMesh>().text; }
		Assert.Equal(Mathf.FloorToInt(score).ToString(), Shown(pause.ScoreHold));
		Assert.Equal(Mathf.FloorToInt(run) + "m", Shown(pause.DistHold));
		Assert.Equal("25", Shown(pause.CoinsHold));
		Assert.Equal("x11", Shown(pause.MultiHold));
		Assert.Equal("Name LP_1", Shown(pause.ObjSlotNext.Find("Name")));
	}

	/// <summary>
	/// Best scores show comma thousands separators, from three digits up to int.MaxValue:
	/// 2147483647 becomes 2,147,483,647. The other stats show as plain numbers, with distances
	/// followed by m.
	/// </summary>
	[Theory]
	[InlineData(999, "999")]
	[InlineData(1234, "1,234")]
	[InlineData(1234567, "1,234,567")]
	[InlineData(2147483647, "2,147,483,647")]
	public void StatsScreenShowsTheBestScoreWithThousandsSeparatorsTheLongestRunTotalsAndCoins (int best, string shown)
	{
		TestScene.Reset();
		foreach (var (key, value) in new[] { ("Sta_HS", best), ("Sta_LR", 812), ("Sta_MC", 95), ("Sta_GR", 42195), ("Sta_GC", 1200), ("Sta_GG", 7), ("Sta_GM", 13), ("Cpu_Serial", 640) })
			PlayerPrefs.SetInt(key, value);
		mainMenuStatsSc stats = Go("Stats", null, typeof(mainMenuStatsSc)).GetComponent<mainMenuStatsSc>();
		TextMesh Text (string n) { return Go(n, stats.transform, typeof(TextMesh)).GetComponent<TextMesh>(); }
		stats.HigestScore = Text("Best");
		stats.LongestRun = Text("Longest");
		stats.MostCoins = Text("Most");
		stats.Multicount = Text("Multi");
		stats.PresentCointCount = Text("Coins");
		stats.TotalDistence = Text("Distance");
		stats.TotalCoins = Text("TotalCoins");
		stats.TotalGames = Text("Games");
		PlayerLoop.Frame();
		// The expected texts in field order are best, longest run, most coins, total distance,
		// total coins, games, multiplier and coin count.
		Assert.Equal(new[] { shown, "812m", "95", "42195m", "1200", "7", "13", "640" },
			new[] { stats.HigestScore, stats.LongestRun, stats.MostCoins, stats.TotalDistence, stats.TotalCoins, stats.TotalGames, stats.Multicount, stats.PresentCointCount }.Select(t => t.text));
	}

	[Fact]
	public void ReviveOfferRevivesForAWatchedVideoWithoutASkullAndTheBackKeyGoesOnToTheResults ()
	{
		TestScene.Reset();
		// An ad is ready, so the video button can revive without a skull.
		Advertisement.ready = true;
		Scene s = Build();
		PlayerLoop.Run(30);
		s.Char.SendMessage("OnTriggerEnter", Tagged("LowBarrier"));
		PlayerLoop.Run(95);
		Tap(0);
		// The ad's result callback is invoked by hand with Finished, and the video button is
		// already hidden.
		Advertisement.shownOptions.resultCallback(ShowResult.Finished);
		Assert.False(s.RV.gameObject.activeSelf);
		// Three hundred frames later the runner is alive, and no skull was used, since Sk_7 stays
		// 0.
		PlayerLoop.Run(300);
		Assert.False(s.Zombie.Dead);
		Assert.Equal(0, PlayerPrefs.GetInt("Sk_7"));
		// No ad is ready for the second death.
		Advertisement.ready = false;

		// Dead again: the back key declines, and the results open.
		s.Zombie.Immortal = false;
		s.Char.SendMessage("OnTriggerEnter", Tagged("LowBarrier"));
		PlayerLoop.Run(95);
		// Escape, held for one frame, declines the offer.
		Input.SetKey(KeyCode.Escape, true);
		PlayerLoop.Frame();
		Input.SetKey(KeyCode.Escape, false);
		PlayerLoop.Run(60);
		Assert.False(s.Skull.gameObject.activeSelf);
		// One final death is counted, and LB_8 is earned.
		Assert.Equal(1, PlayerPrefs.GetInt("Sta_GG"));
		Assert.Equal(1, PlayerPrefs.GetInt("LB_8"));
	}

	[Fact]
	public void ResultsReopenedOnTheWayBackFromTheShopShowTheRunWithoutCountingItAgain ()
	{
		TestScene.Reset();
		Scene s = FinalDeath();
		PlayerLoop.Run(10);
		int cells = s.DeathObj.CellArray.length;
		// Running DeathIni again must not re-save Sta_GG or Sta_GR or add cells, yet the score
		// text still shows this run's score.
		StartAgain(s.Results);
		PlayerLoop.Run(10);
		Assert.Equal(1, PlayerPrefs.GetInt("Sta_GG"));
		Assert.Equal(Mathf.FloorToInt(s.Objectives.LocalRun), PlayerPrefs.GetInt("Sta_GR"));
		Assert.Equal(cells, s.DeathObj.CellArray.length);
		Assert.Equal(Mathf.CeilToInt(s.Objectives.LocalScore).ToString(), s.Results.ScoreText.text);
	}

	// MainMenuSc.DeathScoreIniAfterShop starts the results again this way.
	static void StartAgain (DeathStatSc results) { results.StartCoroutine(results.DeathIni()); }

	[Fact]
	public void TutorialTriggerShowsItsHintForThreeSecondsOnce ()
	{
		TestScene.Reset();
		NewGuiControlsSc hints = Go("GuiCamera", null, typeof(NewGuiControlsSc)).GetComponent<NewGuiControlsSc>();
		hints.TutMassages = Enumerable.Range(0, 8).Select(i => Go("Hint" + i, hints.transform).gameObject).ToArray();
		foreach (GameObject h in hints.TutMassages)
			h.SetActive(false);
		GameObject trigger = Go("TutTrigger", null, typeof(BoxCollider), typeof(TutTriggerSc)).gameObject;
		// Msg 2 selects the third hint.
		trigger.GetComponent<TutTriggerSc>().Msg = 2;
		PlayerLoop.Frame();
		// A collider tagged Player is what reaches the trigger.
		trigger.SendMessage("OnTriggerEnter", Tagged("Player"));
		PlayerLoop.Frame();
		Assert.True(hints.TutMassages[2].activeSelf);
		// Unity's bool conversion is false for a destroyed object, so the trigger has removed
		// itself after one use.
		Assert.False(trigger);
		Assert.Equal(1, hints.TutMassages.Count(h => h.activeSelf));
		// At 60 frames a second, 181 frames is just past three seconds, and the hint is hidden
		// again.
		PlayerLoop.Run(181);
		Assert.False(hints.TutMassages[2].activeSelf);
	}

	[Fact]
	public void RopeWithoutLanternsIsDrawnOnceThenStops ()
	{
		TestScene.Reset();
		Build();
		RopeRenderSc rope = Go("RopePort", null, typeof(BoxCollider), typeof(RopeRenderSc)).GetComponent<RopeRenderSc>();
		rope.Target2 = Go("OtherPort", null);
		rope.Target2.position = new Vector3(12, 0, 0);
		// Callculate 1 asks for one drawing pass, and it reads 0 once the rope has been drawn.
		rope.Callculate = 1;
		PlayerLoop.Run(30);
		LineRenderer line = rope.GetComponent<LineRenderer>();
		Assert.Equal(0, rope.Callculate);
		// The line has twelve points, ending at Target2 at x 12, and the middle point is below y
		// 0.
		Assert.True(line.enabled && line.positions.Length == 12);
		Assert.Equal(new Vector3(12, 0, 0), line.positions[11]);
		Assert.True(line.positions[5].y < 0);
	}
}

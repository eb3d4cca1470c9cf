using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The run: its director (ZombieGodSc), the track and tile generators, the runner and its pickups.</summary>
public class RunTests
{
	// A prefab: an asset, not in the scene, so nothing on it runs until it is instantiated.
	static Transform Prefab (string name, params Type[] types)
	{
		Transform t = Resources.Load<Transform>(name);
		foreach (Type type in types)
			t.gameObject.AddComponent(type);
		return t;
	}

	static Transform Child (Transform parent, string name)
	{
		Transform t = new GameObject(name).transform;
		t.parent = parent;
		return t;
	}

	// What the scene file holds: every empty prefab slot of a script gets a prefab of the slot's name.
	static void Slots (object script)
	{
		foreach (FieldInfo f in script.GetType().GetFields())
			if (f.FieldType == typeof(Transform) && f.GetValue(script) == null)
				f.SetValue(script, Prefab(f.Name));
	}

	static Transform[] Live (string name) { return Object.FindObjectsOfType<Transform>().Where(t => t.name == name).ToArray(); }

	static Transform Place (Transform prefab, float x) { return (Transform)Object.Instantiate(prefab, new Vector3(x, 0, 0), Quaternion.identity); }

	// The director, with a runner that stands still (its scripts don't run) for the generators to measure.
	static ZombieGodSc Director ()
	{
		TestScene.Reset();
		CharacterControlerSc runner = TestScene.Add<CharacterControlerSc>("MainZombie");
		runner.enabled = false;
		runner.Speed = 10;
		TestScene.Add<SecondCharControlerSc>("Char").enabled = false;
		return TestScene.Add<ZombieGodSc>("ZombieGod");
	}

	// Two twin generator prefabs that lay each other, with a piece prefab in every slot.
	static Transform Generators (Transform caveRoad = null)
	{
		Transform a = Prefab("Generator", typeof(GeneratorSc1)), b = Prefab("Generator", typeof(GeneratorSc1));
		GeneratorSc1 ga = a.GetComponent<GeneratorSc1>(), gb = b.GetComponent<GeneratorSc1>();
		ga.Generator = b;
		gb.Generator = a;
		ga.CaveRoad = gb.CaveRoad = caveRoad;
		Slots(ga);
		foreach (FieldInfo f in typeof(GeneratorSc1).GetFields())
			if (f.FieldType == typeof(Transform) && f.Name != "Generator")
				f.SetValue(gb, f.GetValue(ga));
		return a;
	}

	// A road tile as the generators lay it, its filler with every slot: the skill pickup with its "SkillSpawner"
	// child, the fish trap with its fish, the scenery spawner with its pieces.
	static Transform Tile (Type filler)
	{
		Transform tile = Prefab("Swamp_Road", filler);
		Component gen = tile.GetComponent(filler);
		Transform pickup = Prefab("SkillSpawn");
		Transform point = Child(pickup, "SkillSpawner");
		point.gameObject.AddComponent<SkillSpawnerSc>();
		point.gameObject.tag = "SkillSpawner";
		filler.GetField("SkillSpawn").SetValue(gen, pickup);
		FieldInfo trap = filler.GetField("FishTrap");
		if (trap != null)
		{
			Transform fishTrap = Prefab("FishTrap", typeof(FishTrapSc));
			fishTrap.GetComponent<FishTrapSc>().Fish = Prefab("Fish");
			fishTrap.GetComponent<FishTrapSc>().Fish.gameObject.tag = "Fish";
			trap.SetValue(gen, fishTrap);
		}
		if (gen is SecondGeneratorSc second)
		{
			second.BigDeco = Prefab("BigDeco", typeof(BigDecoSpawnerSc));
			Slots(second.BigDeco.GetComponent<BigDecoSpawnerSc>());
			second.TutTrigger = Prefab("TutTrigger", typeof(TutTriggerSc));
			second.RenderObj = Prefab("Render", typeof(MeshRenderer));
		}
		Slots(gen);
		return tile;
	}

	// The run scene around "MainZombie" and its "Char": the camera, the HUD, the director and the chosen
	// character, which the characters' holder finds among the resources.
	static CharacterControlerSc Runner ()
	{
		PlayerPrefs.SetInt("ActiveChar", 6);
		Transform model = Resources.AddPrefab("6_Zombie").transform;
		model.gameObject.AddComponent<Animation>();
		Child(model, "Render").gameObject.AddComponent<MeshRenderer>();
		Child(model, "Base HumanHead");
		TestScene.Add<CharactersHolder>("CharactersHolder");
		CharacterControlerSc runner = TestScene.Add<CharacterControlerSc>("MainZombie");
		runner.Speed = 28;
		runner.SpeedIncreseFactor = 2;
		runner.ZSmooth = new AnimationCurve();
		runner.Wind = TestScene.Add<AudioSource>("Wind").transform;
		runner.WindFx = TestScene.Add<MeshRenderer>("WindFx").transform;
		runner.Halo = TestScene.Add<MeshRenderer>("Halo").transform;
		runner.Magnet = Prefab("Magnet");
		SoundSc sound = TestScene.Add<SoundSc>("Main Camera");
		sound.gameObject.AddComponent<AudioSource>();
		CameraFollow follow = sound.gameObject.AddComponent<CameraFollow>();
		follow.Track = Child(runner.transform, "CameraPoint");
		follow.mainZomby = runner.transform;
		GameObject chr = Child(runner.transform, "Char").gameObject;
		chr.AddComponent<Rigidbody>();
		chr.AddComponent<BoxCollider>();
		chr.AddComponent<HatControlSc>();
		SecondCharControlerSc second = chr.AddComponent<SecondCharControlerSc>();
		second.characterShadow = TestScene.Add<MeshRenderer>("Shadow").transform;
		second.Cameramain = second.audPothion = second.MyCamera = sound.transform;
		second.AudioFootsteps = TestScene.Add<AudioSource>("Footsteps").transform;
		second.AudioSlide = TestScene.Add<AudioSource>("SlideSound").transform;
		TestScene.Add<GUIText>("GUI_Pothion");
		runner.GameGuiHolder = second.Gui = TestScene.Add<GameGuiSc>("GameGui").transform;
		ObjectiveHolderSc holder = TestScene.Add<ObjectiveHolderSc>("ObjectiveHolder");
		holder.enabled = false;
		second.objectiveHolder = holder.transform;
		GuiBrainControlSc brain = TestScene.Add<GuiBrainControlSc>("BrainHolder");
		brain.enabled = false;
		brain.objectiveHolder = holder.transform;
		brain.Brainbubble = TestScene.Add<MeshRenderer>("Bubble").transform;
		brain.BrainScore = TestScene.Add<TextMesh>("BrainScore").transform;
		brain.BrainScore.gameObject.AddComponent<MeshRenderer>();
		brain.DistenceText = TestScene.Add<TextMesh>("Distance").transform;
		runner.MainGuiBrain = brain.transform;
		TestScene.Add<ZombieGodSc>("ZombieGod");
		PlayerLoop.Run(6);
		return runner;
	}

	// The physics engine's part: the runner's "Char" enters a trigger of that name and tag.
	static GameObject Touch (SecondCharControlerSc second, string name, string tag, int skill = 0)
	{
		GameObject other = new GameObject(name) { tag = tag };
		other.AddComponent<BoxCollider>().isTrigger = true;
		if (skill > 0)
			other.AddComponent<SkillSpawnerSc>().SkillType = skill;
		second.gameObject.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
		return other;
	}

	static SecondCharControlerSc Second (CharacterControlerSc runner) { return runner.transform.Find("Char").GetComponent<SecondCharControlerSc>(); }

	[Fact]
	public void TrackIsLaidAheadOfTheRunnerAndTurnsAndStretchesComeAsTheDirectorSays ()
	{
		ZombieGodSc god = Director();
		Transform runner = god.Character.transform;
		Place(Generators(Prefab("CaveRoad")), 20);
		PlayerLoop.Run(3);
		// Within about 56.6 of a runner at speed 10: pieces at 20 and 40; the next generator waits at 60.
		Assert.Equal(new[] { 20f, 40f }, Live("CaveRoad(Clone)").Select(t => t.position.x).OrderBy(x => x));
		Assert.Equal(60f, Object.FindObjectOfType<GeneratorSc1>().transform.position.x);
		Assert.Equal(2, god.RoadCount);
		runner.position = new Vector3(20, 0, 0);
		PlayerLoop.Run(2);
		Assert.Equal(3, Live("CaveRoad(Clone)").Length);
		Assert.Equal(80f, Object.FindObjectOfType<GeneratorSc1>().transform.position.x);

		// Past eight straights a turn is forced, left first; the track goes on to the left (+z).
		god.RoadCount = 9;
		runner.position = new Vector3(40, 0, 0);
		PlayerLoop.Run(3);
		Assert.Equal(80f, Live("CaveRoadL(Clone)").Single().position.x);
		Transform next = Object.FindObjectOfType<GeneratorSc1>().transform;
		Assert.Equal(new Vector3(80, 0, 40), next.position);
		Assert.Equal(270f, next.eulerAngles.y, 2);
		Assert.Equal((1, 1, -2, true), (god.RoadCount, god.LturnCount, god.ObscticleCounter, god.OnlyJump));

		// A rock stretch: its start piece, rock straights until rockPow is spent, then the closing piece.
		god.rockPending = true;
		god.rockPow = 1;
		god.RoadCount = -50;
		for (int i = 0; i < 40 && (god.rockPending || god.rockActive); i++)
		{
			runner.position = Object.FindObjectOfType<GeneratorSc1>().transform.position;
			PlayerLoop.Run(2);
		}
		Assert.False(god.rockActive);
		Assert.Equal(2, Live("RockRoadStart(Clone)").Length);
		Assert.True(Live("RockRoad(Clone)").Length >= 2);
		Assert.Equal(-1, god.rockPow);
	}

	[Fact]
	public void MazesSideHolesAndTheScriptedRunEachUseUpTheirCounter ()
	{
		ZombieGodSc god = Director();
		Transform tile = Tile(typeof(SecondGeneratorSc));
		Place(Generators(tile), 40);
		// A corner maze opens against the side turned more lately: after a left, a right.
		god.LturnCount = 1;
		god.CornerMaze = 2;
		PlayerLoop.Run(1);
		Assert.Single(Live("CaveRoadR(Clone)"));
		Assert.Equal((1, 1, 0), (god.CornerMaze, god.RturnCount, god.LturnCount));
		// The draw after a corner lays a straight here, and the next corner comes after it.
		PlayerLoop.Run(1);
		Assert.Single(Live("Swamp_Road(Clone)"));
		Assert.Empty(Live("CaveRoadL(Clone)"));
		god.Character.transform.position = Object.FindObjectOfType<GeneratorSc1>().transform.position;
		PlayerLoop.Run(1);
		Assert.Single(Live("CaveRoadL(Clone)"));
		Assert.Equal(0, god.CornerMaze);

		god = Director();
		Place(Generators(tile), 40);
		god.SideHole = 1;
		PlayerLoop.Run(2);
		Assert.Equal(0, god.SideHole);
		Assert.Single(new[] { "SideHole2", "SideHole3", "SideHole4", "JumpHole" }.SelectMany(n => Live(n + "(Clone)")));

		// The scripted run from 14: a plain tile, then boxes at 13.
		god = Director();
		Place(Generators(tile), 30);
		god.DDZpow = 14;
		PlayerLoop.Run(3);
		Assert.Equal(12, god.DDZpow);
		Assert.Single(Live("Boxes(Clone)"));
	}

	[Fact]
	public void DirectorStartsOneStretchAtATimeByDistanceAndNoneWhileRoadsAreForced ()
	{
		ZombieGodSc god = Director();
		CharacterControlerSc runner = god.Character;
		Func<int> stretches = () => (god.rockPending ? 1 : 0) + (god.tamplePending ? 1 : 0) + (god.CornerMaze > 0 ? 1 : 0) + (god.SideHole > 0 ? 1 : 0) + (god.DDZpow == 14 ? 1 : 0);
		runner.Distance = 299;
		PlayerLoop.Run(1);
		Assert.Equal(0, stretches());
		Assert.Equal(1, god.RunDifficulty);
		runner.Distance = 301;
		PlayerLoop.Run(1);
		Assert.Equal(1, stretches());
		god.rockPending = god.tamplePending = false;
		god.CornerMaze = god.SideHole = god.DDZpow = 0;
		PlayerLoop.Run(1);
		Assert.Equal(0, stretches());
		// Further on: harder, richer potions, and a skill due until one is laid.
		runner.Distance = 2600;
		PlayerLoop.Run(1);
		Assert.Equal((3, 2, true), (god.RunDifficulty, god.pothionPow, god.SkillSpawn));
		god.ResetSkill();
		PlayerLoop.Run(1);
		Assert.False(god.SkillSpawn);
		runner.Distance = 2901;
		PlayerLoop.Run(1);
		Assert.True(god.SkillSpawn);
		// A fish trap only for a fisherman; birds come anyway.
		Assert.False(god.FishSpawn);
		Assert.True(god.BirdActive);

		god.rockPending = god.tamplePending = false;
		god.CornerMaze = god.SideHole = god.DDZpow = 0;
		god.ForceRoads = true;
		god.ObscticleCounter = 4;
		runner.Distance = 9000;
		PlayerLoop.Run(1);
		Assert.Equal((0, 0), (stretches(), god.ObscticleCounter));
	}

	[Fact]
	public void PotionPoolFillsByTheTickAndJunctionsHoldTurnsUntilTheRunnerTurns ()
	{
		ZombieGodSc god = Director();
		PlayerLoop.Run(60);
		Assert.InRange(god.pothionPotency, 3, 4);
		god.pothionTick = 0.15f;
		PlayerLoop.Run(60);
		Assert.InRange(god.pothionPotency, 9, 11);

		god.TPresent = god.SimpleGenPend = true;
		PlayerLoop.Run(1);
		Assert.True(god.SimpleGen && god.TPresent && !god.SimpleGenPend);
		god.Character.SpeedIncreseCount += 1;
		PlayerLoop.Run(1);
		Assert.False(god.SimpleGen || god.TPresent);
	}

	[Fact]
	public void EachTileGetsAnObstacleOrAPickupByTheDirectorsCountersAndScenery ()
	{
		ZombieGodSc god = Director();
		god.MagnetLevel = god.SuperRunLevel = god.ImmortalLevel = god.BonusBrainLevel = 1;
		Transform tile = Tile(typeof(SecondGeneratorSc));
		tile.GetComponent<SecondGeneratorSc>().PothionSnake = null;
		// The counter is past the difficulty: an obstacle; after a turn only the jump hole, which replaces the tile.
		god.ObscticleCounter = 10;
		god.OnlyJump = true;
		Transform first = Place(tile, 0);
		PlayerLoop.Run(1);
		Assert.Single(Live("JumoHole(Clone)"));
		Assert.Equal((0, false, true), (god.ObscticleCounter, god.OnlyJump, god.NoSlide));
		PlayerLoop.Run(10);
		Assert.False(first);

		// The next tile is clear: the counter grows, and a due skill pickup is laid with its type.
		god.RoadCount = 2;
		god.SkillSpawn = true;
		Place(tile, 20);
		PlayerLoop.Run(1);
		Assert.Equal(1, god.ObscticleCounter);
		Assert.False(god.SkillSpawn);
		Assert.InRange(Live("SkillSpawn(Clone)").Single().Find("SkillSpawner").GetComponent<SkillSpawnerSc>().SkillType, 1, 4);
		// Scenery: a big piece placed by its spawner, which then goes, and four small ones.
		PlayerLoop.Run(40);
		Assert.Empty(Live("BigDeco(Clone)"));
		Assert.Equal(4, Live("GenDeco(Clone)").Length);

		// A due fish trap on the first clear tile after an obstacle puts out one fish per fisherman level.
		god.ObscticleCounter = 0;
		god.FishSpawn = true;
		god.FisherManLevel = 3;
		Place(tile, 40);
		PlayerLoop.Run(2);
		Assert.Equal(3, Live("FishTrap(Clone)").Single().GetComponent<FishTrapSc>().SkillLevel);
		Assert.Equal(3, Live("Fish(Clone)").Length);
		Assert.False(god.FishSpawn);
	}

	[Fact]
	public void RockAndTempleTilesDropPickupsOfUnboughtSkillsAndLayTrapsAndPotions ()
	{
		ZombieGodSc god = Director();
		// Before 3000 m a rock jump is always the hole; a pickup of a skill not bought (level 0) is taken away.
		god.ObscticleCounter = 10;
		god.OnlyJump = god.SkillSpawn = true;
		god.RoadCount = 2;
		Transform rock = Place(Tile(typeof(RockSecondGeneratorSc)), 0);
		PlayerLoop.Run(1);
		Assert.Single(Live("Hole(Clone)"));
		Assert.False(god.SkillSpawn);
		Assert.Empty(Live("SkillSpawn(Clone)"));
		PlayerLoop.Run(15);
		Assert.False(rock);

		god.FishSpawn = true;
		god.FisherManLevel = 2;
		god.pothionPotency = 11;
		Place(Tile(typeof(TempleSecondGeneratorSc)), 20);
		PlayerLoop.Run(2);
		Assert.Equal(2, Live("Fish(Clone)").Length);
		Assert.Equal(1.8f, Live("PothionSnake(Clone)").Single().position.y);
	}

	[Fact]
	public void TutorialHandsEachTileItsCommandAndTheGeneratorItsTurns ()
	{
		ZombieGodSc god = Director();
		god.Tutorial = true;
		Transform tile = Tile(typeof(SecondGeneratorSc));
		for (int x = 0; x < 60; x += 20)
			Place(tile, x);
		PlayerLoop.Run(1);
		// The third tile teaches the jump: a hole and the hint trigger for message 2.
		Assert.Equal(0f, Live("JumoHole(Clone)").Single().position.x - 40);
		Assert.Equal(2, Live("TutTrigger(Clone)").Single().GetComponent<TutTriggerSc>().Msg);
		while (god.Command != 5)
			god.GetCommand();
		Place(Generators(tile), 20);
		PlayerLoop.Run(2);
		Assert.Single(Live("CaveRoadL(Clone)"));
	}

	[Fact]
	public void PotionTrailLaysOneBottlePerStepFromThePoolThenFreesTheNext ()
	{
		ZombieGodSc god = Director();
		god.pothionPotency = 12;
		Transform snake = Prefab("PothionSnake", typeof(PothionSnakeSc));
		PothionSnakeSc trail = snake.GetComponent<PothionSnakeSc>();
		trail.pothion1 = Prefab("Pothion_1");
		trail.Step = 2;
		trail = Place(snake, 0).GetComponent<PothionSnakeSc>();
		PlayerLoop.Run(1);
		Assert.InRange(god.pothionPotency, 0, 1);
		GameObject look = new GameObject("SeeYCube") { tag = "SeeYCube" };
		look.AddComponent<BoxCollider>();
		for (int i = 0; i < 12; i++)
			trail.SendMessage("OnTriggerStay", look.GetComponent<Collider>());
		Assert.True(god.pothionActive);
		trail.SendMessage("OnTriggerStay", look.GetComponent<Collider>());
		PlayerLoop.Run(1);
		Assert.Equal(12, Live("Pothion_1(Clone)").Length);
		Assert.False(trail);
		Assert.False(god.pothionActive);
	}

	[Fact]
	public void RunnerRunsCountsDistanceTurnsAtAJunctionAndJumpsAndSlides ()
	{
		TestScene.Reset();
		CharacterControlerSc runner = Runner();
		SecondCharControlerSc second = Second(runner);
		float x = runner.transform.position.x;
		PlayerLoop.Run(60);
		Assert.Equal(28f, runner.transform.position.x - x, 1);
		Assert.InRange(runner.Distance, 14f, 17f);

		// A left swipe at a left junction: a quarter turn and more speed.
		GameObject junction = Touch(second, "Swamp_Road_Lturn", "Lroad");
		runner.touchActive = 2;
		PlayerLoop.Run(30);
		Assert.Equal(270f, runner.transform.eulerAngles.y, 1);
		Assert.Equal((30f, 1f), (runner.Speed, runner.SpeedIncreseCount));
		second.SendMessage("OnTriggerExit", junction.GetComponent<Collider>());
		float z = runner.transform.position.z;
		PlayerLoop.Run(60);
		Assert.Equal(30f, runner.transform.position.z - z, 1);

		// A jump: up at 23.5, and it lands only on ground touched after the take-off.
		runner.touchActive = 1;
		PlayerLoop.Run(1);
		Assert.True(second.jump);
		Assert.Equal((1, 23.5f, "Jump2"), (runner.Jumps, second.rigidbody.velocity.y, second.AnimTarget.animation.playing));
		Collision ground = new Collision { collider = new GameObject("ground-base-Road").AddComponent<BoxCollider>() };
		second.SendMessage("OnCollisionEnter", ground);
		Assert.True(second.jump);
		PlayerLoop.Run(30);
		second.SendMessage("OnCollisionEnter", ground);
		Assert.False(second.jump);
		Assert.Equal("ground-base-Road", second.LastCollider.name);

		// A slide: a second long, with its own sound.
		runner.touchActive = 4;
		PlayerLoop.Run(1);
		Assert.True(runner.Sliding);
		Assert.Equal("Slide", second.AnimTarget.animation.playing);
		Assert.False(second.AudioSlide.audio.mute);
		PlayerLoop.Run(60);
		Assert.False(runner.Sliding || second.slide);
	}

	[Fact]
	public void AJunctionTakesOnlyItsOwnSideAndASuperRunTurnsByItself ()
	{
		TestScene.Reset();
		CharacterControlerSc runner = Runner();
		Touch(Second(runner), "Swamp_Road_Lturn", "Lroad");
		runner.touchActive = 3;
		PlayerLoop.Run(40);
		Assert.Equal(0f, runner.transform.eulerAngles.y, 1);
		Assert.Equal(0, runner.touchActive);
		runner.SuperRun = true;
		PlayerLoop.Run(16);
		Assert.Equal(270f, runner.transform.eulerAngles.y, 1);
	}

	[Fact]
	public void PotionsAndFishAddCoinsToTheHudAndASkillStartsForItsLevelsTime ()
	{
		TestScene.Reset();
		PlayerPrefs.SetInt("Sk_3", 2);
		PlayerPrefs.SetInt("SoundOn", 1);
		CharacterControlerSc runner = Runner();
		MagnetSc magnet = runner.Magnet.gameObject.AddComponent<MagnetSc>();
		runner.Magnet.gameObject.AddComponent<AudioSource>().clip = new AudioClip();
		magnet.Circle = Child(runner.Magnet, "Circle");
		magnet.Circle2 = Child(runner.Magnet, "Circle2");
		magnet.Circle3 = Child(runner.Magnet, "Circle3");
		SecondCharControlerSc second = Second(runner);
		GameGuiSc gui = GameObject.Find("GameGui").GetComponent<GameGuiSc>();
		Touch(second, "Pothion_2(Clone)", "Pothion");
		Touch(second, "Pothion_3(Clone)", "Pothion");
		PlayerLoop.Run(1);
		Assert.Equal((5, 5), (gui.indi, runner.Coins));
		Assert.Equal("5", GameObject.Find("GUI_Pothion").guiText.text);
		Touch(second, "Fish(Clone)", "Fish");
		PlayerLoop.Run(1);
		Assert.Equal((15, 15, 1), (gui.indi, runner.Coins, runner.FishCollected));
		Assert.Equal(50, GameObject.Find("ObjectiveHolder").GetComponent<ObjectiveHolderSc>().BonusScore);
		Assert.Equal("15", GameObject.Find("GUI_Pothion").guiText.text);

		// The magnet at level 2 holds 15 + 2 × 5 = 25 seconds.
		Touch(second, "SkillSpawner", "SkillSpawner", 3);
		PlayerLoop.Run(1);
		Assert.Equal(second.transform, Live("Magnet(Clone)").Single().parent);
		Assert.Equal(1, runner.SkillCounter);
		PlayerLoop.Run(24 * 60);
		Assert.Single(Live("Magnet(Clone)"));
		// Its looping sound plays on and is not restarted by the sound check.
		Assert.Single(Live("Magnet(Clone)").Single().audio.played);
		PlayerLoop.Run(2 * 60);
		Assert.Empty(Live("Magnet(Clone)"));
	}

	[Fact]
	public void SuperRunShieldAndBonusBrainFollowTheirLevels ()
	{
		TestScene.Reset();
		PlayerPrefs.SetInt("Sk_1", 1);
		PlayerPrefs.SetInt("Sk_2", 1);
		PlayerPrefs.SetInt("Sk_4", 3);
		CharacterControlerSc runner = Runner();
		SecondCharControlerSc second = Second(runner);
		ZombieGodSc god = runner.ZombieGod;
		// Bonus brain at level 3: 100 coins and a brain piece with its bonus.
		Touch(second, "SkillSpawner", "SkillSpawner", 4);
		PlayerLoop.Run(1);
		Assert.Equal(100, runner.Coins);
		Assert.Equal(1, GameObject.Find("BrainHolder").GetComponent<GuiBrainControlSc>().Brainlevel);
		Assert.Equal(100, GameObject.Find("ObjectiveHolder").GetComponent<ObjectiveHolderSc>().BonusScore);

		// Super run at level 1: 5 + 4 seconds fast, untouchable, on plain roads with potions coming quicker.
		Touch(second, "SkillSpawner", "SkillSpawner", 1);
		PlayerLoop.Run(3 * 60);
		Assert.True(runner.SuperRun && runner.Immortal && god.ForceRoads);
		Assert.True(runner.Speed > 56);
		Assert.Equal(0.15f, god.pothionTick, 3);
		PlayerLoop.Run(7 * 60);
		Assert.False(runner.SuperRun || runner.Immortal || god.ForceRoads);
		Assert.Equal((28f, 0.3f), (runner.Speed, god.pothionTick));

		// The shield at level 1: 10 + 5 seconds.
		Touch(second, "SkillSpawner", "SkillSpawner", 2);
		PlayerLoop.Run(13 * 60);
		Assert.True(runner.Immortal);
		PlayerLoop.Run(3 * 60);
		Assert.False(runner.Immortal);
		Assert.Equal(1, runner.GhostRiderPowUsed);
	}

	// What a blast touches: an object with a renderer drawn with the given shader (none: no renderer) under a parent.
	static Collider Touched (string name, string shader)
	{
		Collider c = Child(new GameObject(name + "Parent").transform, name).gameObject.AddComponent<BoxCollider>();
		if (shader != null)
			c.gameObject.AddComponent<MeshRenderer>().material.shader = Shader.Find(shader);
		return c;
	}

	[Fact]
	public void ABlastDissolvesWhatIsDrawnWithMyDiffuseAndLeavesTheRest ()
	{
		ZombieGodSc god = Director();
		god.SphCollider = Prefab("SphCollider", typeof(SphereCollider)).gameObject;
		god.Sphere = Prefab("Sphere").gameObject;
		TransExploSc blast = TestScene.Add<TransExploSc>("Blast");
		PlayerLoop.Frame();
		Assert.Single(Live("SphCollider(Clone)"));

		Transform prefab = Prefab("Hut", typeof(BoxCollider), typeof(MeshRenderer));
		prefab.renderer.material.shader = Shader.Find("MyDiffuse");
		Collider hut = Place(prefab, 0).collider, hut2 = Place(prefab, 10).collider;
		hut.transform.parent = new GameObject("HutParent").transform;
		Collider tree = Touched("Tree", "Other"), rock = Touched("Rock", null);
		foreach (Collider c in new[] { hut, tree, rock })
			blast.SendMessage("OnTriggerEnter", c);
		Assert.NotNull(hut.GetComponent<TransSc>());
		Assert.Null(tree.GetComponent<TransSc>());
		Assert.Null(rock.GetComponent<TransSc>());
		PlayerLoop.Run(50);
		Assert.True(hut.renderer.material.GetFloat("_Pow") > 5);
		PlayerLoop.Run(20);
		Assert.Equal("ExplMat", hut.renderer.material.shader.name);
		Assert.InRange(Live("Sphere(Clone)").Length, 2, 3);
		PlayerLoop.Run(70);
		Assert.True(hut == null && GameObject.Find("HutParent") == null && blast == null);
		Assert.True(tree && rock && GameObject.Find("TreeParent"));

		TransExploSc second = TestScene.Add<TransExploSc>("Blast");
		PlayerLoop.Frame();
		second.SendMessage("OnTriggerEnter", hut2);
		Assert.NotNull(hut2.GetComponent<TransSc>());
		PlayerLoop.Run(140);
		Assert.True(hut2 == null);
	}

	[Theory]
	[InlineData(typeof(WaterVer2ScIOS), false)]
	[InlineData(typeof(WaterVer2ScIOS), true)]
	[InlineData(typeof(WaterVer2Sc), false)]
	public void WaterFollowsTheCameraAndStaysTwoAboveItsBase (Type script, bool mainMenu)
	{
		TestScene.Reset();
		Transform cam = TestScene.Add<Camera>("Main Camera").transform;
		TestScene.Add<ActorControllerSc>("ActorControl");
		GameObject water = new GameObject("Water", typeof(MeshRenderer), typeof(Animation));
		water.transform.position = new Vector3(0, -3, 0);
		script.GetField("MainMenu").SetValue(water.AddComponent(script), mainMenu);
		cam.position = new Vector3(5, 8, 40);
		PlayerLoop.Run(30);
		Assert.Equal(new Vector3(5, -1, 40), water.transform.position);
	}
}

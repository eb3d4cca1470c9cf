using System.Collections;
using UnityEngine;

/// <summary>
/// The run's director on "ZombieGod". Holds the counters and flags every generator reads and
/// updates, and sets, by the run's distance and the saved ability levels, what comes next: the
/// difficulty, the rock and temple stretches, corner mazes, side holes and the scripted run, the
/// skill, fish and bird pickups and the potion pool. In the tutorial it hands out scripted commands.
/// </summary>
[System.Serializable]
public class ZombieGodSc : MonoBehaviour
{
	public int RoadCount;
	public int ObscticleCounter;
	public int RturnCount;
	public int LturnCount;
	public bool TPresent;
	public int CornerMaze;
	public bool CornerSwitch;
	public bool CornerSwitchR;
	public bool CornerFirstSpawn;
	public int SideHole;
	public bool SideSwitch;
	public bool SideRoadActive;
	public int DDZpow;
	public bool rockPending;
	public bool rockActive;
	public int rockPow;
	public bool tamplePending;
	public bool templeActive;
	public int templePow;
	public bool SimpleGenPend;
	public bool SimpleGen;
	public bool OnlyJump;
	public bool NoSlide;
	public bool ForceRoads;

	public int RunDifficulty;
	public int JumpChanse = 3;
	public int SlideChanse = 2;
	public int SideChanse = 3;

	public bool SkillSpawn;
	public bool FishSpawn;
	public bool BirdActive;
	public int pothionPotency;
	public int pothionPow;
	public float pothionTick = 0.3f;
	public bool pothionActive;

	public int MagnetLevel;
	public int SuperRunLevel;
	public int ImmortalLevel;
	public int BonusBrainLevel;
	public int FisherManLevel;

	public bool Tutorial;
	public int Command;
	public bool CommandReady;

	public int Genpreset;
	public bool ImprovedPerformance;
	public bool ImprovedVisual;
	public int Money;
	public CharacterControlerSc Character;
	public GameObject Sphere;
	public GameObject SphCollider;

	private float NextStretch = 300;
	private float NextSkill = 200;
	private float NextFish = 400;
	private float NextBird = 100;
	private float PothionTimer;
	private float TurnSlot;
	private int TutStep;
	// One command per road tile: 1 jump, 2 slide, -1 side hole, 3 potion trail, 4 fish trap, 5 left
	// turn, 6 right turn (laid by the next generator), 0 a plain tile.
	private int[] TutCommands = {0, 0, 1, 0, 0, 2, 0, 0, -1, 0, 3, 0, 0, 5, 0, 0, 0, 6, 0, 0, 4, 0, 0};

	public virtual void Awake () {
		Character = (CharacterControlerSc)GameObject.Find("MainZombie").GetComponent(typeof(CharacterControlerSc));
		// Ability levels bought in the shop, 0 (not bought) to 5, in the order of SkillType.
		SuperRunLevel = PlayerPrefs.GetInt("Sk_1");
		ImmortalLevel = PlayerPrefs.GetInt("Sk_2");
		MagnetLevel = PlayerPrefs.GetInt("Sk_3");
		BonusBrainLevel = PlayerPrefs.GetInt("Sk_4");
		FisherManLevel = PlayerPrefs.GetInt("Sk_5");
	}

	public virtual void Update () {
		// The potion pool grows by one every pothionTick seconds; a super run shortens the tick.
		if (PothionTimer < Time.time)
		{
			PothionTimer = Time.time + pothionTick;
			pothionPotency = pothionPotency + 1;
		}
		// Both branches of a T-junction get plain scenery until the runner has turned at it; then
		// turns may be laid again.
		if (SimpleGenPend)
		{
			SimpleGenPend = false;
			SimpleGen = true;
			TurnSlot = Character.SpeedIncreseCount;
		}
		if (TPresent && Character.SpeedIncreseCount > TurnSlot)
		{
			TPresent = false;
			SimpleGen = false;
		}
		if (Tutorial) return;
		float Dist = Character.Distance;
		// One step of difficulty every 1000 m, from 1 up to 4; richer potions from 1000 and 2500 m.
		RunDifficulty = Mathf.Min(1 + (int)(Dist / 1000), 4);
		if (Dist < 1000) pothionPow = 0;
		else if (Dist < 2500) pothionPow = 1;
		else pothionPow = 2;
		if (!SkillSpawn && Dist > NextSkill) SkillSpawn = true;
		if (!FishSpawn && FisherManLevel > 0 && Dist > NextFish)
		{
			FishSpawn = true;
			NextFish = Dist + 500;
		}
		if (!BirdActive && Dist > NextBird)
		{
			BirdActive = true;
			NextBird = Dist + 150;
		}
		// A super run or a shield forces plain roads: the counter stays too low for an obstacle
		// (at most 0 + 4 + 1) and no stretch starts.
		if (ForceRoads)
		{
			if (ObscticleCounter > 0) ObscticleCounter = 0;
			return;
		}
		if (Dist > NextStretch && !rockPending && !rockActive && !tamplePending && !templeActive && CornerMaze == 0 && SideHole == 0 && DDZpow == 0 && !TPresent)
		{
			NextStretch = Dist + Random.Range(250, 450);
			int Stretch = Random.Range(0, 5);
			if (Stretch == 0)
			{
				rockPending = true;
				rockPow = Random.Range(4, 9);
			}
			if (Stretch == 1)
			{
				tamplePending = true;
				templePow = Random.Range(4, 9);
			}
			if (Stretch == 2)
			{
				CornerMaze = Random.Range(3, 6);
				CornerFirstSpawn = false;
			}
			if (Stretch == 3) SideHole = Random.Range(1, 4);
			// The scripted run counts down from 14, one tile each.
			if (Stretch == 4) DDZpow = 14;
		}
	}

	/// <summary>
	/// After a turn the next obstacle is a jump.
	/// </summary>
	public virtual void OnlyJumpSet () {
		OnlyJump = true;
	}

	/// <summary>
	/// A skill pickup was laid: the next comes 300 m on.
	/// </summary>
	public virtual void ResetSkill () {
		SkillSpawn = false;
		NextSkill = Character.Distance + 300;
	}

	/// <summary>
	/// Hands a tutorial tile its command and marks it ready for the next generator, which lays the
	/// turns. Past the end of the script every tile is plain.
	/// </summary>
	public virtual int GetCommand () {
		Command = 0;
		if (TutStep < TutCommands.Length) Command = TutCommands[TutStep];
		TutStep = TutStep + 1;
		CommandReady = true;
		return Command;
	}

	/// <summary>
	/// The potion trail has ended, so a clear tile may lay the next one. The trail starts this and is
	/// destroyed in the same frame, so the flag is cleared before anything could wait.
	/// </summary>
	public virtual IEnumerator PothionActive () {
		pothionActive = false;
		yield break;
	}
}

/*
 * Decides, for each generated road piece, whether an obstacle goes at this object's position and
 * which one. The counters and chances it uses live on the shared ZombieGodSc found in the scene.
 * Start adds a random offset to that object's obstacle counter and run difficulty; above 5 it
 * resets the counter and picks a jump or slide prefab by weighted roll, otherwise it increments
 * the counter and may drop a fish trap. Jump obstacles can carry a skill pickup, and some
 * obstacles get a random mirror through negative local scale. Start then may add a potion snake
 * and starts BigDecoSpawn to scatter decoration over the next frames; only the hole case also
 * schedules Deatro to destroy this generator.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class TempleSecondGeneratorSc : MonoBehaviour
{
	public Transform GenDeco;

	public Transform PothionSnake;

	/// <summary>
	/// Holds the most recently instantiated object and is reused throughout, so the mirroring in
	/// Start must run before the potion snake step overwrites it.
	/// </summary>
	private Transform InstObj;

	private ZombieGodSc ZombyGod;

	/// <summary>
	/// Set for JumpObsticle2, JumpObsticle4 and both slides; Start then mirrors that obstacle along
	/// z with even odds.
	/// </summary>
	private bool ObjectTile;

	private int Objseed;

	private int RandomTileSeed;

	private bool ObjectChanjeScale;

	private bool ObjectChanjeHigh;

	/// <summary>
	/// Random nudge from -2 to 1 (the integer Range excludes its max) added to the placement test
	/// so obstacle spacing varies.
	/// </summary>
	private int diffseed;

	private int genseed;

	private int SumChanse;

	private Transform SkillObj;

	/// <summary>
	/// Set only for JumpObsticle3, which gets one of four x/z mirror combinations instead of the
	/// plain z flip.
	/// </summary>
	private bool ObjectTileX;

	public Transform SkillSpawn;

	public Transform Hole;

	public Transform JumpObsticle;

	public Transform JumpObsticle2;

	public Transform JumpObsticle3;

	public Transform JumpObsticle4;

	public Transform Slide_1;

	public Transform Slide_2;

	public Transform FishTrap;

	public virtual void Start()
	{
		diffseed = UnityEngine.Random.Range(-2, 2);
		// Requires a scene object named ZombieGod carrying ZombieGodSc; every later step reads or
		// writes its shared state.
		ZombyGod = (ZombieGodSc)GameObject.Find("ZombieGod").GetComponent(typeof(ZombieGodSc));
		genseed = UnityEngine.Random.Range(0, 7);
		// Example: counter 3, difficulty 2, diffseed 1 gives 6 > 5 and places an obstacle; with
		// diffseed -2 it gives 3, so the counter grows instead. Higher difficulty therefore
		// shortens the gaps between obstacles.
		if (ZombyGod.ObscticleCounter + ZombyGod.RunDifficulty + diffseed > 5)
		{
			ZombyGod.ObscticleCounter = 0;
			// The jump/slide weights form one pool; the roll below is an integer from 0 to
			// SumChanse inclusive.
			SumChanse = ZombyGod.JumpChanse + ZombyGod.SlideChanse;
			// Example: JumpChanse 3, SlideChanse 1 gives SumChanse 4 and a roll of 0..4, so a jump
			// is chosen when the roll is 3 or less (4 in 5), unless OnlyJump forces it.
			if (ZombyGod.JumpChanse >= UnityEngine.Random.Range(0, SumChanse + 1) || ZombyGod.OnlyJump)
			{
				// Picks one of five jump variants, 1 to 5.
				Objseed = UnityEngine.Random.Range(1, 6);
				// Appends the branch and variant to the object name, e.g. " Jump 3", using Boo's
				// runtime string concatenation.
				base.transform.name = RuntimeServices.op_Addition(base.transform.name, RuntimeServices.op_Addition(" Jump ", Objseed));
				if (Objseed == 1)
				{
					// OnlyJump is cleared in every jump variant even when its prefab is
					// unassigned.
					ZombyGod.OnlyJump = false;
					if (Hole)
					{
						InstObj = (Transform)UnityEngine.Object.Instantiate(Hole, base.transform.position, base.transform.rotation);
						// The counter was just zeroed above, so here the pickup depends on the
						// SkillSpawn flag and at least two roads counted.
						if (ZombyGod.SkillSpawn && ZombyGod.ObscticleCounter <= 1 && ZombyGod.RoadCount >= 2)
						{
							// Called before the type is rolled, so the skill state resets even
							// when the pickup is destroyed below.
							ZombyGod.ResetSkill();
							SkillObj = (Transform)UnityEngine.Object.Instantiate(SkillSpawn, base.transform.position, base.transform.rotation);
							((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType = UnityEngine.Random.Range(1, 5);
							// Lifts the pickup 2 units above the obstacle's spawn point.
							Vector3 pickupPos = SkillObj.transform.position;
							pickupPos.y += 2f;
							SkillObj.transform.position = pickupPos;
							// A pickup whose skill is at level 0 is removed: type 1 needs
							// SuperRunLevel, 2 ImmortalLevel, 3 MagnetLevel, 4 BonusBrainLevel.
							if (((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType == 1 && ZombyGod.SuperRunLevel == 0)
							{
								UnityEngine.Object.Destroy(SkillObj.gameObject);
							}
							else if (((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType == 2 && ZombyGod.ImmortalLevel == 0)
							{
								UnityEngine.Object.Destroy(SkillObj.gameObject);
							}
							else if (((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType == 3 && ZombyGod.MagnetLevel == 0)
							{
								UnityEngine.Object.Destroy(SkillObj.gameObject);
							}
							else if (((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType == 4 && ZombyGod.BonusBrainLevel == 0)
							{
								UnityEngine.Object.Destroy(SkillObj.gameObject);
							}
						}
						// Only the hole variant removes this generator, 0.2 seconds later; the
						// obstacle and pickup are separate instances and stay.
						StartCoroutine(Deatro());
					}
				}
				if (Objseed == 2)
				{
					ZombyGod.OnlyJump = false;
					if (JumpObsticle)
					{
						InstObj = (Transform)UnityEngine.Object.Instantiate(JumpObsticle, base.transform.position, base.transform.rotation);
						if (ZombyGod.SkillSpawn && ZombyGod.ObscticleCounter <= 1 && ZombyGod.RoadCount >= 2)
						{
							ZombyGod.ResetSkill();
							SkillObj = (Transform)UnityEngine.Object.Instantiate(SkillSpawn, base.transform.position, base.transform.rotation);
							((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType = UnityEngine.Random.Range(1, 5);
							Vector3 pickupPos = SkillObj.transform.position;
							pickupPos.y += 2f;
							SkillObj.transform.position = pickupPos;
							if (((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType == 1 && ZombyGod.SuperRunLevel == 0)
							{
								UnityEngine.Object.Destroy(SkillObj.gameObject);
							}
							else if (((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType == 2 && ZombyGod.ImmortalLevel == 0)
							{
								UnityEngine.Object.Destroy(SkillObj.gameObject);
							}
							else if (((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType == 3 && ZombyGod.MagnetLevel == 0)
							{
								UnityEngine.Object.Destroy(SkillObj.gameObject);
							}
							else if (((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType == 4 && ZombyGod.BonusBrainLevel == 0)
							{
								UnityEngine.Object.Destroy(SkillObj.gameObject);
							}
						}
					}
				}
				if (Objseed == 3)
				{
					ZombyGod.OnlyJump = false;
					if (JumpObsticle2)
					{
						InstObj = (Transform)UnityEngine.Object.Instantiate(JumpObsticle2, base.transform.position, base.transform.rotation);
						// Marks this obstacle for the random z mirror applied after the branches.
						ObjectTile = true;
						if (ZombyGod.SkillSpawn && ZombyGod.ObscticleCounter <= 1 && ZombyGod.RoadCount >= 2)
						{
							ZombyGod.ResetSkill();
							SkillObj = (Transform)UnityEngine.Object.Instantiate(SkillSpawn, base.transform.position, base.transform.rotation);
							((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType = UnityEngine.Random.Range(1, 5);
							Vector3 pickupPos = SkillObj.transform.position;
							pickupPos.y += 2f;
							SkillObj.transform.position = pickupPos;
							if (((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType == 1 && ZombyGod.SuperRunLevel == 0)
							{
								UnityEngine.Object.Destroy(SkillObj.gameObject);
							}
							else if (((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType == 2 && ZombyGod.ImmortalLevel == 0)
							{
								UnityEngine.Object.Destroy(SkillObj.gameObject);
							}
							else if (((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType == 3 && ZombyGod.MagnetLevel == 0)
							{
								UnityEngine.Object.Destroy(SkillObj.gameObject);
							}
							else if (((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType == 4 && ZombyGod.BonusBrainLevel == 0)
							{
								UnityEngine.Object.Destroy(SkillObj.gameObject);
							}
						}
					}
				}
				if (Objseed == 4)
				{
					ZombyGod.OnlyJump = false;
					if (JumpObsticle3)
					{
						InstObj = (Transform)UnityEngine.Object.Instantiate(JumpObsticle3, base.transform.position, base.transform.rotation);
						// Marks this obstacle for the four-way mirror instead of the z-only one.
						ObjectTileX = true;
						if (ZombyGod.SkillSpawn && ZombyGod.ObscticleCounter <= 1 && ZombyGod.RoadCount >= 2)
						{
							ZombyGod.ResetSkill();
							SkillObj = (Transform)UnityEngine.Object.Instantiate(SkillSpawn, base.transform.position, base.transform.rotation);
							((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType = UnityEngine.Random.Range(1, 5);
							Vector3 pickupPos = SkillObj.transform.position;
							pickupPos.y += 2f;
							SkillObj.transform.position = pickupPos;
							if (((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType == 1 && ZombyGod.SuperRunLevel == 0)
							{
								UnityEngine.Object.Destroy(SkillObj.gameObject);
							}
							else if (((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType == 2 && ZombyGod.ImmortalLevel == 0)
							{
								UnityEngine.Object.Destroy(SkillObj.gameObject);
							}
							else if (((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType == 3 && ZombyGod.MagnetLevel == 0)
							{
								UnityEngine.Object.Destroy(SkillObj.gameObject);
							}
							else if (((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType == 4 && ZombyGod.BonusBrainLevel == 0)
							{
								UnityEngine.Object.Destroy(SkillObj.gameObject);
							}
						}
					}
				}
				if (Objseed == 5)
				{
					ZombyGod.OnlyJump = false;
					if (JumpObsticle4)
					{
						InstObj = (Transform)UnityEngine.Object.Instantiate(JumpObsticle4, base.transform.position, base.transform.rotation);
						ObjectTile = true;
						if (ZombyGod.SkillSpawn && ZombyGod.ObscticleCounter <= 1 && ZombyGod.RoadCount >= 2)
						{
							ZombyGod.ResetSkill();
							SkillObj = (Transform)UnityEngine.Object.Instantiate(SkillSpawn, base.transform.position, base.transform.rotation);
							((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType = UnityEngine.Random.Range(1, 5);
							Vector3 pickupPos = SkillObj.transform.position;
							pickupPos.y += 2f;
							SkillObj.transform.position = pickupPos;
							if (((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType == 1 && ZombyGod.SuperRunLevel == 0)
							{
								UnityEngine.Object.Destroy(SkillObj.gameObject);
							}
							else if (((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType == 2 && ZombyGod.ImmortalLevel == 0)
							{
								UnityEngine.Object.Destroy(SkillObj.gameObject);
							}
							else if (((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType == 3 && ZombyGod.MagnetLevel == 0)
							{
								UnityEngine.Object.Destroy(SkillObj.gameObject);
							}
							else if (((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType == 4 && ZombyGod.BonusBrainLevel == 0)
							{
								UnityEngine.Object.Destroy(SkillObj.gameObject);
							}
						}
					}
				}
			}
			else if (ZombyGod.SlideChanse >= UnityEngine.Random.Range(0, SumChanse + 1))
			{
				// A fresh roll is made here, so both tests can fail; e.g. weights 3 and 1 with
				// rolls 4 then 2 place nothing, yet the counter is already 0.
				Objseed = UnityEngine.Random.Range(1, 3);
				base.transform.name = RuntimeServices.op_Addition(base.transform.name, RuntimeServices.op_Addition(" Slide ", Objseed));
				if (Objseed == 1 && Slide_1)
				{
					ObjectTile = true;
					InstObj = (Transform)UnityEngine.Object.Instantiate(Slide_1, base.transform.position, base.transform.rotation);
				}
				if (Objseed == 2 && Slide_2)
				{
					ObjectTile = true;
					InstObj = (Transform)UnityEngine.Object.Instantiate(Slide_2, base.transform.position, base.transform.rotation);
				}
			}
		}
		else
		{
			// No obstacle this time; the counter grows so the next placement test becomes easier
			// to pass.
			ZombyGod.ObscticleCounter = ZombyGod.ObscticleCounter + 1;
			// After the increment, a counter of at most 1 means the previous piece reset it; the
			// trap also needs FishSpawn set and TPresent clear.
			if (ZombyGod.FishSpawn && ZombyGod.ObscticleCounter <= 1 && !ZombyGod.TPresent && FishTrap)
			{
				// Clearing FishSpawn means only one trap is placed until it is set again.
				ZombyGod.FishSpawn = false;
				// The trap takes its strength from FisherManLevel on the shared object.
				InstObj = (Transform)UnityEngine.Object.Instantiate(FishTrap, base.transform.position, base.transform.rotation);
				((FishTrapSc)InstObj.GetComponent(typeof(FishTrapSc))).SkillLevel = ZombyGod.FisherManLevel;
			}
		}
		if (ObjectTile)
		{
			// 1 keeps the prefab's orientation, 2 flips it along local z.
			RandomTileSeed = UnityEngine.Random.Range(1, 3);
			if (RandomTileSeed == 1)
			{
				InstObj.transform.localScale = new Vector3(1f, 1f, 1f);
			}
			if (RandomTileSeed == 2)
			{
				InstObj.transform.localScale = new Vector3(1f, 1f, -1f);
			}
		}
		if (ObjectTileX)
		{
			// Values 1..4 cover no flip, z flip, x flip and both.
			RandomTileSeed = UnityEngine.Random.Range(1, 5);
			if (RandomTileSeed == 1)
			{
				InstObj.transform.localScale = new Vector3(1f, 1f, 1f);
			}
			if (RandomTileSeed == 2)
			{
				InstObj.transform.localScale = new Vector3(1f, 1f, -1f);
			}
			if (RandomTileSeed == 3)
			{
				InstObj.transform.localScale = new Vector3(-1f, 1f, 1f);
			}
			if (RandomTileSeed == 4)
			{
				InstObj.transform.localScale = new Vector3(-1f, 1f, -1f);
			}
		}
		// Spawns a snake when no potion is active and potency exceeds 10, on top of whatever
		// obstacle was placed.
		if (!((ZombieGodSc)ZombyGod.GetComponent(typeof(ZombieGodSc))).pothionActive && ((ZombieGodSc)ZombyGod.GetComponent(typeof(ZombieGodSc))).pothionPotency > 10 && PothionSnake)
		{
			InstObj = (Transform)UnityEngine.Object.Instantiate(PothionSnake, base.transform.position, base.transform.rotation);
			Vector3 snakePos = InstObj.transform.position;
			// Sets an absolute height of 1.8 rather than an offset from this piece.
			snakePos.y = 1.8f;
			InstObj.transform.position = snakePos;
		}
		// Runs after placement; if Deatro was started, destroying this object also stops this
		// coroutine.
		StartCoroutine(BigDecoSpawn());
	}

	/// <summary>
	/// Scatters copies of GenDeco to either side of the road piece, spreading the instantiation
	/// over several frames.
	/// </summary>
	public virtual IEnumerator BigDecoSpawn()
	{
		if (ZombyGod.ImprovedVisual && GenDeco)
		{
			// With ImprovedVisual, two extra decorations are placed in the same frame, then one
			// frame is yielded.
			for (int i = 0; i < 2; i++)
			{
				InstObj = (Transform)UnityEngine.Object.Instantiate(GenDeco, base.transform.position, base.transform.rotation);
				// Values 6..9 of 0..9 pass, so decorations go to the positive local z side 4 times
				// in 10 and the negative side otherwise.
				if (UnityEngine.Random.Range(0, 10) > 5)
				{
					// Translate moves in local space, so the 9 to 15 unit sideways offset follows
					// this piece's rotation.
					InstObj.Translate(new Vector3(0f, 0f, 1f) * UnityEngine.Random.Range(9f, 15f));
				}
				else
				{
					InstObj.Translate(-new Vector3(0f, 0f, 1f) * UnityEngine.Random.Range(9f, 15f));
				}
				// Then shifts along the piece by up to 10 units either way.
				InstObj.Translate(Vector3.right * UnityEngine.Random.Range(-10f, 10f));
			}
			yield return null;
		}
		// Without a GenDeco prefab nothing is placed at all.
		if (!GenDeco)
		{
			yield break;
		}
		// Three more decorations are placed regardless of ImprovedVisual, with a slightly wider 8
		// to 17 unit spread.
		for (int j = 0; j < 3; j++)
		{
			InstObj = (Transform)UnityEngine.Object.Instantiate(GenDeco, base.transform.position, base.transform.rotation);
			if (UnityEngine.Random.Range(0, 10) > 5)
			{
				InstObj.Translate(new Vector3(0f, 0f, 1f) * UnityEngine.Random.Range(8f, 17f));
			}
			else
			{
				InstObj.Translate(-new Vector3(0f, 0f, 1f) * UnityEngine.Random.Range(8f, 17f));
			}
			InstObj.Translate(Vector3.right * UnityEngine.Random.Range(-9f, 9f));
			// Two yields wait two frames between each placement.
			yield return null;
			yield return null;
		}
	}

	/// <summary>
	/// Removes this generator's game object after a short delay; started only in the hole case.
	/// </summary>
	public virtual IEnumerator Deatro()
	{
		yield return new WaitForSeconds(0.2f);
		UnityEngine.Object.Destroy(base.gameObject);
	}
}

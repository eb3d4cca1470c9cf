/*
 * Decides at start whether this road piece gets an obstacle, places it, and scatters decoration
 * around it. Start reads and updates the shared counters and chances on the ZombieGodSc object it
 * finds by name. It picks a jump or slide prefab by weighted rolls and may add a skill pickup
 * above a jump obstacle. It then applies optional scale, height and mirror changes to the placed
 * object. A potion snake can be added, BigDecoSpawn spreads decoration prefabs over later frames,
 * and a hole also starts Deatro, which removes this generator shortly after.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RockSecondGeneratorSc : MonoBehaviour {
	
	public	Transform	GenDeco;
	public	Transform	PothionSnake;
	Transform	InstObj;
	
	ZombieGodSc ZombyGod;
	bool        ObjectTile;
	int			Objseed;
	int			RandomTileSeed;
	bool		ObjectChanjeScale;
	bool		ObjectChanjeHigh;
	int			diffseed;
	int			genseed;
	int			SumChanse;
	Transform	SkillObj;
	public Transform	SkillSpawn;
	public Transform	Hole;
	public Transform	JumpObsticle;
	public Transform	Slide_1;
	public Transform	Slide_2;
	public Transform	Obsticle;
	
	public	virtual	void Start () {
		diffseed = UnityEngine.Random.Range(-2,2);
		ZombyGod = (ZombieGodSc)GameObject.Find("ZombieGod").GetComponent(typeof(ZombieGodSc));
		genseed = UnityEngine.Random.Range(0,7);
		// Range(-2,2) on ints gives -2 to 1. With counter 3 and difficulty 2, a roll of 1 (sum 6)
		// places an obstacle, while a roll of -2 (sum 3) only raises the counter to 4.
		if (ZombyGod.ObscticleCounter + ZombyGod.RunDifficulty + diffseed > 5)
		{
			ZombyGod.ObscticleCounter = 0;
			SumChanse = ZombyGod.JumpChanse + ZombyGod.SlideChanse;
			// A jump wins when JumpChanse is at least a roll from 0 to SumChanse, so JumpChanse 3
			// with SlideChanse 1 wins on 4 of 5 rolls. A failed jump draws a new roll for the
			// slide, so sometimes nothing is placed, and OnlyJump forces a jump.
			if (ZombyGod.JumpChanse >= UnityEngine.Random.Range(0,SumChanse+1) || ZombyGod.OnlyJump)
			{
				// The integer Range excludes its maximum, so up to 3000 distance only the hole (1)
				// is chosen, and beyond it the hole or the jump obstacle (1 or 2).
				if (ZombyGod.Character.Distance > 3000)
					Objseed = UnityEngine.Random.Range(1,3);
				else
					Objseed = UnityEngine.Random.Range(1,1);
				
				transform.name = transform.name + " Jump " + Objseed;
				if (Objseed == 1)
				{
					ZombyGod.OnlyJump = false;
					if (Hole)
					{
						InstObj = (Transform) Instantiate(Hole, transform.position, transform.rotation);
						if (ZombyGod.SkillSpawn == true && ZombyGod.ObscticleCounter <= 1 && ZombyGod.RoadCount >= 2)
						{
							ZombyGod.ResetSkill();
							SkillObj = (Transform) Instantiate(SkillSpawn, transform.position, transform.rotation);
							((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType  = UnityEngine.Random.Range(1,5);
							Vector3 temp; 
							temp  	  = SkillObj.transform.position;
							temp.y    = SkillObj.transform.position.y + 3;
							SkillObj.transform.position = temp;
							if (((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType == 1 && ZombyGod.SuperRunLevel == 0)
								Destroy(SkillObj.gameObject);
							else if (((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType == 2 && ZombyGod.ImmortalLevel == 0)
								Destroy(SkillObj.gameObject);
							else if (((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType == 3 && ZombyGod.MagnetLevel == 0)
								Destroy(SkillObj.gameObject);
							else if (((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType == 4 && ZombyGod.BonusBrainLevel == 0)
								Destroy(SkillObj.gameObject);
						}
						// Deatro destroys this generator after 0.2 s, and Unity then stops its
						// coroutines, which can cut BigDecoSpawn short.
						StartCoroutine(Deatro());
					}
				}
				if (Objseed == 2)
				{
					ZombyGod.OnlyJump = false;
					if (JumpObsticle)
					{
						InstObj = (Transform) Instantiate(JumpObsticle, transform.position, transform.rotation);
						if (ZombyGod.SkillSpawn == true && ZombyGod.ObscticleCounter <= 1 && ZombyGod.RoadCount >= 2)
						{
							ZombyGod.ResetSkill();
							SkillObj = (Transform) Instantiate(SkillSpawn, transform.position, transform.rotation);
							((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType  = UnityEngine.Random.Range(1,5);
							Vector3 temp; 
							temp  	  = SkillObj.transform.position;
							temp.y    = SkillObj.transform.position.y + 3;
							SkillObj.transform.position = temp;
							if (((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType == 1 && ZombyGod.SuperRunLevel == 0)
								Destroy(SkillObj.gameObject);
							else if (((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType == 2 && ZombyGod.ImmortalLevel == 0)
								Destroy(SkillObj.gameObject);
							else if (((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType == 3 && ZombyGod.MagnetLevel == 0)
								Destroy(SkillObj.gameObject);
							else if (((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType == 4 && ZombyGod.BonusBrainLevel == 0)
								Destroy(SkillObj.gameObject);
						}
					}
				}
			}
			else
			if (ZombyGod.SlideChanse >= UnityEngine.Random.Range(0,SumChanse+1))
			{
				Objseed = UnityEngine.Random.Range(1,3);
				
				transform.name = transform.name + " Slide " + Objseed;
				if (Objseed == 1)
				{
					if (Slide_1)
					{
						// ObjectTile marks the slide for the random mirroring below, and InstObj
						// keeps referring to it there.
						ObjectTile = true;
						InstObj = (Transform) Instantiate(Slide_1, transform.position, transform.rotation);
					}
				}
				if (Objseed == 2)
				{
					if (Slide_2)
					{
						ObjectTile = true;
						InstObj = (Transform) Instantiate(Slide_2, transform.position, transform.rotation);
					}
				}
			}	
		}
		else
			ZombyGod.ObscticleCounter = ZombyGod.ObscticleCounter + 1;
		if (ObjectChanjeScale == true)
		{
			float rs;
			// Scale is uniform, the same value between 0.9 and 1.1 on all three axes.
			rs = UnityEngine.Random.Range(0.9f,1.1f);
			InstObj.transform.localScale = new Vector3(rs,rs,rs);
		}
		if (ObjectChanjeHigh == true)
		{
			Vector3 temp; 
			temp  	  = InstObj.transform.position;
			temp.y    = InstObj.transform.position.y + UnityEngine.Random.Range(-1f,1f);
			InstObj.transform.position = temp;
		}
		if (ObjectTile == true)
		{
			// A roll of 0 keeps the prefab scale, 1 sets plain scale 1, and 2 to 4 mirror the
			// slide on z, x or both through negative scale.
			RandomTileSeed = UnityEngine.Random.Range(0,5);
			if (RandomTileSeed == 1)
				InstObj.transform.localScale = new Vector3(1, 1, 1);
			if (RandomTileSeed == 2)
				InstObj.transform.localScale = new Vector3(1, 1, -1);
			if (RandomTileSeed == 3)
				InstObj.transform.localScale = new Vector3(-1, 1, 1);
			if (RandomTileSeed == 4)
				InstObj.transform.localScale = new Vector3(-1, 1, -1);
		}
			// The snake is placed at a fixed world height of 3.8, not relative to this generator.
			if (ZombyGod.pothionActive == false && ZombyGod.pothionPotency > 10 && PothionSnake)
				{
					Transform Snake = (Transform) Instantiate(PothionSnake, transform.position, transform.rotation);
					Vector3 temp; 
					temp  	  = Snake.transform.position;
					temp.y    = 3.8f;
					Snake.transform.position = temp;
				}
		StartCoroutine(BigDecoSpawn());
	}
	
	/// <summary>
	/// Rerolls the mirroring of the slide before any decoration replaces InstObj. It then places
	/// two decoration copies 8 to 17 units ahead or behind and up to 9 sideways, waiting two frames
	/// after each.
	/// </summary>
	public	virtual	IEnumerator BigDecoSpawn()
	{
		if (ObjectTile == true)
		{
			RandomTileSeed = UnityEngine.Random.Range(0,5);
			if (RandomTileSeed == 1)
				InstObj.transform.localScale = new Vector3(1, 1, 1);
			if (RandomTileSeed == 2)
				InstObj.transform.localScale = new Vector3(1, 1, -1);
			if (RandomTileSeed == 3)
				InstObj.transform.localScale = new Vector3(-1, 1, 1);
			if (RandomTileSeed == 4)
				InstObj.transform.localScale = new Vector3(-1, 1, -1);	
		}
		if (GenDeco)
		{
			for (int i=0;i<2;i++)
			{
				InstObj = (Transform) Instantiate(GenDeco, transform.position, transform.rotation);
				// Values 6 to 9 of 0..9 pass, so forward is chosen 4 times in 10.
				if (UnityEngine.Random.Range(0,10) > 5)
					InstObj.Translate(Vector3.forward*UnityEngine.Random.Range(8f,17f));
				else
					InstObj.Translate(-Vector3.forward*UnityEngine.Random.Range(8f,17f));	
				
				InstObj.Translate(Vector3.right*UnityEngine.Random.Range(-9f,9f));
				yield return null;
				yield return null;
			}
		}
		if (ZombyGod.ImprovedVisual && GenDeco)
		{
			for (int i=0;i<2;i++)
			{
				InstObj = (Transform) Instantiate(GenDeco, transform.position, transform.rotation);
				if (UnityEngine.Random.Range(0,10) > 5)
					InstObj.Translate(Vector3.forward*UnityEngine.Random.Range(9f,15f));
				else
					InstObj.Translate(-Vector3.forward*UnityEngine.Random.Range(9f,15f));	
				
				InstObj.Translate(Vector3.right*UnityEngine.Random.Range(-10f,10f));	
			}
			yield return null;
		}
	}

	public	virtual	IEnumerator Deatro()
	{
		yield return new WaitForSeconds (0.2f);
		Destroy(gameObject);
	}
}

/*
 * Decides, once when a road tile starts, what the tile carries. It can be a forced tutorial
 * obstacle, a weighted random jump, side or slide obstacle, or, on an empty tile, a fish trap, a
 * fishing spot, a roadside building or a skill pickup. The choice reads and writes counters and
 * flags on the shared ZombieGodSc, which is found by object name, so each tile's outcome shapes
 * the next one's. After the main choice, Start may mirror the spawned piece, starts the
 * BigDecoSpawn scenery coroutine and may add a potion snake on empty tiles. Hole obstacles also
 * start Deatro, which removes the tile itself shortly afterwards.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SecondGeneratorSc : MonoBehaviour
{
	 /// <summary>
	 /// Shared run state, looked up by name in Start. Obstacle counters, chances and one-shot flags
	 /// written here carry over to later tiles.
	 /// </summary>
	 private ZombieGodSc ZombyGod;
	 /// <summary>
	 /// Integer Random.Range excludes the maximum, so this jitter is -2 to 1 and nudges the
	 /// obstacle threshold per tile.
	 /// </summary>
	 private int diffseed;
	 /// <summary>
	 /// Ranges 0 to 6 and picks the empty-tile decoration; 0 and 2 spawn nothing.
	 /// </summary>
	 private int genseed;
	 private int Objseed;
	 private int Coinseed ;
	 private int Coinseed2;
	 private Transform InstCoin;
	 /// <summary>
	 /// Set when the spawned piece may be mirrored on both x and z after the main choice.
	 /// </summary>
	 private bool ObjectTile = false;
	 /// <summary>
	 /// Set when a building was spawned, so it is pushed sideways and sunk a little.
	 /// </summary>
	 private bool ObjectMove = false;
	 /// <summary>
	 /// True only on tiles that took the no-obstacle branch; it gates the potion snake.
	 /// </summary>
	 public bool NoObstikle;
	 private bool nstRandomCoinPos = false;
	 private int RandomTileSeed;
	 private bool InstRandomCoinPos;
	 
	 public Texture ShadowTex;
	 public Transform RenderObj;
	 public Transform SkillSpawn;
	 private Transform SkillObj;
	 //Obstacle
	 public Transform JumoHole;
	 public Transform RoadSmallHole;
	 public Transform RoadFullHole;
	 public Transform Boxes;
	 public Transform BoxesSmall;
	 public Transform BarrelSmall;
	 public Transform BarrelMid;
	 public Transform BarrelBig;
	 public Transform SlideBridge;
	 bool fishSpawn;
	 private bool ObjectTileHorizontal;
	 private int SumChanse;
	 public Transform FishingSpot;
	 public Transform BigDeco;
	 public Transform GenDeco;
	 public Transform Slide_1;
	 public Transform Building_1;
	 public Transform Building_2;
	 public Transform Building_3;
	 public Transform Building_4;
	 public Transform Building_DecoBridge;
	 public Transform FishTrap;
	 
	 /// <summary>
	 /// ForceObs gates the other flags. They are tested in the order jump, side, box, slide, coins,
	 /// fish, so the first true one wins.
	 /// </summary>
	 public bool ForceObs;
	 public bool ForceJump;
	 public bool ForceSide;
	 public bool ForceSlide;
	 public bool ForceCoins;
	 public bool ForceFish;
	 public bool ForceBox;
	 public Transform TutTrigger;
	 public Transform PothionSnake;
	 public int ZGCommand;
	 
	 void Start () {
	 
	 diffseed = UnityEngine.Random.Range(-2, 2);
	 ZombyGod = (ZombieGodSc)GameObject.Find("ZombieGod").GetComponent(typeof(ZombieGodSc));
	 genseed = Random.Range(0,7);
	 Coinseed = Random.Range(0,2);
	 Coinseed2 = Random.Range(0,4);
	 Transform tutTrigger = null;
	 
	 	
     // In the tutorial, each tile asks ZombyGod for a command and turns it into forced flags
     // before the normal logic runs.
     if(ZombyGod. Tutorial )
		{
		ZGCommand = ZombyGod.GetCommand();
									
				if(ZGCommand == -1)
					{
					ForceObs = true;
					ForceSide = true;
					}
				else if (ZGCommand == 1)
					{
					ForceObs = true;
					ForceJump = true;
					// The tutorial trigger is placed at the tile's position, and its Msg value
					// selects which tutorial message it shows.
					tutTrigger = (Transform)Instantiate(TutTrigger, transform.position, transform.rotation);
					((TutTriggerSc)tutTrigger.GetComponent(typeof(TutTriggerSc))).Msg = 2;
					}
				else if (ZGCommand == 2)
					{
					ForceObs = true;
					ForceSlide = true;
						tutTrigger = (Transform)Instantiate(TutTrigger, transform.position, transform.rotation);
					((TutTriggerSc)tutTrigger.GetComponent(typeof(TutTriggerSc))).Msg = 7;
					}
				else if (ZGCommand == 3)
					{
					ForceObs = true;
					ForceCoins = true;
					}	
				else if (ZGCommand == 4)
					{
					ForceObs = true;
					ForceFish = true;
					}	
					
		}
		
	 Transform Instobj  = null;
	 if(ForceObs)	
	{
		// Cleared at once, so this forced pass never repeats for the same component.
		ForceObs =false;
		 if(ForceJump)
		 {
			if(JumoHole)
			{
			Instobj = (Transform)Instantiate(JumoHole, transform.position, transform.rotation);
			StartCoroutine(Deatro());
			}
		 }
			else if(ForceSide)
			{
			
			Instobj = (Transform)Instantiate(RoadSmallHole, transform.position, transform.rotation);	
			StartCoroutine(Deatro());
			}
			else if(ForceBox)
			{
			if(Boxes)
			{
			if(RenderObj)
				RenderObj.renderer.material.SetTexture("_MainTex", ShadowTex);
			Instobj = (Transform)Instantiate(Boxes, transform.position, transform.rotation);	
			}
			}
			else if(ForceSlide)
			{
			if(RoadSmallHole)
			{
			// Objseed is 1 to 3 and picks bridge, decorated bridge or Slide_1, as in the random
			// slide branch further down.
			Objseed = Random.Range(1,4);	
			transform.name = transform.name + " Slide " + Objseed;	
			if(Objseed == 1)
				{
				if(SlideBridge)
					{
						Instobj = (Transform)Instantiate(SlideBridge, transform.position, transform.rotation);			
					RenderObj.renderer.material.SetTexture("_MainTex", ShadowTex);
						}
				}
			if(Objseed == 2)
				{
				if(Building_DecoBridge)
					{
						RenderObj.renderer.material.SetTexture("_MainTex", ShadowTex);
						Instobj = (Transform)Instantiate(Building_DecoBridge, transform.position, transform.rotation);
					}
				}
			if(Objseed == 3)
				{
				if(Slide_1)
					{
						Instobj = (Transform)Instantiate(Slide_1, transform.position, transform.rotation);
						var position = Instobj.transform.position;
						// Slide_1 is lowered by 2 units from the tile's position.
						position.y = Instobj.transform.position.y + -2;
						Instobj.transform.position = position;
					}	
				}
			
			}
			}
			
			
			
			else if(ForceCoins)
			{
			Instobj = (Transform)Instantiate(PothionSnake, transform.position, transform.rotation);
			var position = Instobj.transform.position;
			// The potion snake's y is set to an absolute 0.8, not an offset from the tile.
			position.y = 0.8f;
			 Instobj.transform.position = position;
			}
			else if(ForceFish)
			{
			Instobj = (Transform)Instantiate(FishTrap, transform.position, transform.rotation);
			((FishTrapSc)Instobj.GetComponent(typeof(FishTrapSc))).SkillLevel = 5;
			}
			
	}
	else if((ZombyGod.ObscticleCounter + ZombyGod.RunDifficulty + diffseed > 5))
	 {
	 	// This branch runs when counter plus difficulty plus jitter exceeds 5. For example,
	 	// counter 3, difficulty 2 and diffseed 1 give 6, so an obstacle spawns and the counter
	 	// restarts from zero.
	 	ZombyGod.ObscticleCounter = 0;
		SumChanse = ZombyGod.JumpChanse + ZombyGod.SlideChanse + ZombyGod.SideChanse;

		// Each chance is weighted against a roll of 0 to SumChanse inclusive. With Jump 2, Slide 3
		// and Side 5, SumChanse is 10, so jump wins on rolls 0 to 2, which is 3 of 11. A pending
		// OnlyJump forces this branch.
		if(ZombyGod.JumpChanse >= Random.Range(0,SumChanse + 1)|| ZombyGod.OnlyJump)
		{
			// NoSlide forces the side branch on the next obstacle tile that misses the jump roll,
			// so a jump is never followed directly by a slide.
			ZombyGod.NoSlide = true;
			Objseed = Random.Range(1,3);	
			transform.name = transform.name + " Jump " + Objseed;	
			
			// OnlyJump always yields the jump hole and is consumed here.
			if(Objseed == 1|| ZombyGod.OnlyJump)
			{
				ZombyGod.OnlyJump = false;
				if(JumoHole)
				{
				Instobj = (Transform)Instantiate(JumoHole, transform.position, transform.rotation);
				StartCoroutine(Deatro());
				}
			}
			else if(Objseed == 2)
			{
			
			if(Boxes)
			{
			if(RenderObj)
				RenderObj.renderer.material.SetTexture("_MainTex", ShadowTex);
			Instobj = (Transform)Instantiate(Boxes, transform.position, transform.rotation);	
			}
			}
			
		}
		else if(ZombyGod.SideChanse >= Random.Range(0,SumChanse + 1)|| ZombyGod.NoSlide)
			{
			// This branch is reached through a fresh roll against SideChanse or through a pending
			// NoSlide, which is cleared here.
			ZombyGod.NoSlide = false;	
			// Objseed 1 to 6: 1 and 2 are holes that also remove the tile, and 3 to 6 are crates
			// and barrels that can be mirrored.
			Objseed = Random.Range(1,7);	
			transform.name = transform.name + " Slide " + Objseed;	

				if(Objseed == 1)
				{
				Instobj = (Transform)Instantiate(RoadSmallHole, transform.position, transform.rotation);	
				ObjectTile = true;
				StartCoroutine(Deatro());
				}
				if(Objseed == 2)
				{
					if(RoadFullHole)
					{
					Instobj = (Transform)Instantiate(RoadFullHole, transform.position, transform.rotation);	
					// The full-width hole may only be flipped on z, not on x.
					ObjectTileHorizontal = true;
					StartCoroutine(Deatro());
					}
				}
				
			if(Objseed == 3)
				{
				if(BoxesSmall)
					{
						Instobj = (Transform)Instantiate(BoxesSmall, transform.position, transform.rotation);	
					ObjectTile = true;
						}
				}
				
			if(Objseed == 4)
				{
				if(BarrelSmall)
					{
						Instobj = (Transform)Instantiate(BarrelSmall, transform.position, transform.rotation);	
					ObjectTile = true;
						}
				}
				
				if(Objseed == 5)
				{
				if(BarrelMid)
					{
						Instobj = (Transform)Instantiate(BarrelMid, transform.position, transform.rotation);	
					ObjectTile = true;
						}
				}
				
				if(Objseed == 6)
				{
				if(BarrelBig)
					{
						Instobj = (Transform)Instantiate(BarrelBig, transform.position, transform.rotation);	
					ObjectTile = true;
						}
				}
			
			}
			else
			{
			// The slide branch is taken when both the jump and side rolls fail and no NoSlide is
			// pending.
			Objseed = Random.Range(1,4);	
			transform.name = transform.name + " Slide " + Objseed;	
				
				if(Objseed == 1)
				{
				if(SlideBridge)
					{
						Instobj = (Transform)Instantiate(SlideBridge, transform.position, transform.rotation);			
					RenderObj.renderer.material.SetTexture("_MainTex", ShadowTex);
						}
				}
				
				if(Objseed == 2)
				{
				if(Building_DecoBridge)
					{
						RenderObj.renderer.material.SetTexture("_MainTex", ShadowTex);
						Instobj = (Transform)Instantiate(Building_DecoBridge, transform.position, transform.rotation);
					}
				}
				
				if(Objseed == 3)
				{
				if(Slide_1)
					{
						Instobj = (Transform)Instantiate(Slide_1, transform.position, transform.rotation);
						var position = Instobj.transform.position;
						position.y = Instobj.transform.position.y + -2;
						Instobj.transform.position = position;
					}	
				}
			
			}
			
	 }
	 	
	 	else
	 	{
		 // No obstacle this tile. Any pending OnlyJump is dropped and the counter grows, which
		 // raises the chance of an obstacle on the next tile.
		 ZombyGod.OnlyJump = false;
		 NoObstikle= true;
		 ZombyGod.ObscticleCounter = ZombyGod.ObscticleCounter + 1;
		 
		 // After the increment, a counter of 1 or less means this is the first empty tile since
		 // the last obstacle. A pending fish trap then takes that slot instead of decorations or
		 // skills.
		 if(ZombyGod.FishSpawn && ZombyGod.ObscticleCounter <= 1 && !ZombyGod.TPresent)
		 {
			 if(FishTrap)
			 {
			 ZombyGod.FishSpawn = false;
			Instobj = (Transform)Instantiate(FishTrap, transform.position, transform.rotation);
			((FishTrapSc)Instobj.GetComponent(typeof(FishTrapSc))).SkillLevel = ZombyGod.FisherManLevel;
				}
		 }
		 else
		 {
		 	 if(genseed == 1)
			 {
			 if(FishingSpot)
				{
				Instobj = (Transform)Instantiate(FishingSpot, transform.position, transform.rotation);	
				ObjectTile = true;
				}
			 }
			 if(genseed == 3)
			 {
			 if(Building_1)
				{
				Instobj = (Transform)Instantiate(Building_1, transform.position, transform.rotation);
				ObjectMove = true;
				}
			 }
			  if(genseed == 4)
			 {
			 if(Building_2)
				{
				Instobj = (Transform)Instantiate(Building_2, transform.position, transform.rotation);
				ObjectMove = true;
				}
			 }
			  if(genseed == 5)
			 {
			 if(Building_3)
				{
				Instobj = (Transform)Instantiate(Building_3, transform.position, transform.rotation);
				ObjectMove = true;
				}
			 }
			  if(genseed == 6)
			 {
			 if(Building_4)
				{
				Instobj = (Transform)Instantiate(Building_4, transform.position, transform.rotation);
				ObjectMove = true;
				}
			 }
			 if(ObjectMove)
			 {
			 // The roll is 0 to 9, so values 6 to 9 give a 4 in 10 chance of +z and otherwise -z.
			 // Translate works in the object's local space, so the shift is along the tile's own z
			 // axis.
			 if(Random.Range(0,10) > 5)
			 Instobj.Translate(new Vector3(0,0,1)* 15.5f);
			 else
			 Instobj.Translate(-new Vector3(0,0,1)* 15.5f);
			 
			 // The integer roll of -3 to -1 always sinks the building by 1 to 3 units.
			 Instobj.Translate(new Vector3(0,1,0)* Random.Range(-3,0));
			 }
		 // Skills appear only on the first empty tile after an obstacle and once RoadCount is at
		 // least 2. ResetSkill is called before the spawn.
		 if(ZombyGod.SkillSpawn == true && ZombyGod.ObscticleCounter <= 1 && ZombyGod.RoadCount >= 2)
		 {	
		 ZombyGod.ResetSkill();
		 SkillObj = (Transform)Instantiate(SkillSpawn, transform.position, transform.rotation);
		 
		((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType  = Random.Range(1,5);
		
		
		// SkillType is 1 to 4. The pickup is destroyed again when the player's level for that
		// skill is 0: 1 super run, 2 immortal, 3 magnet, 4 bonus brain.
		if(((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType == 1
		&& ZombyGod.SuperRunLevel == 0)
		Destroy(SkillObj.gameObject);
		else if(((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType == 2
		&& ZombyGod.ImmortalLevel == 0)
		Destroy(SkillObj.gameObject);
		else if(((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType == 3
		&& ZombyGod.MagnetLevel == 0)
		Destroy(SkillObj.gameObject);
		else if(((SkillSpawnerSc)SkillObj.FindChild("SkillSpawner").GetComponent(typeof(SkillSpawnerSc))).SkillType == 4
		&& ZombyGod.BonusBrainLevel == 0)
		Destroy(SkillObj.gameObject);
		
		 }
		 
		 }
		
		}
					
			
	
		
		// The roll is 0 to 4. A roll of 0 keeps the prefab's own scale, and the other values set
		// or mirror x and z with scale signs.
		if(ObjectTile == true)
		{
		RandomTileSeed = Random.Range(0,5);
		if(RandomTileSeed == 1)
		Instobj.transform.localScale = new Vector3(1,1,1);
		if(RandomTileSeed == 2)
		Instobj.transform.localScale = new Vector3(1,1,-1);
		if(RandomTileSeed == 3)
		Instobj.transform.localScale = new Vector3(-1,1,1);
		if(RandomTileSeed == 4)
		Instobj.transform.localScale = new Vector3(-1,1,-1);
		}
		
		// The roll is 0 to 2, so the full hole keeps its scale, is reset to identity, or is
		// mirrored on z.
		if(ObjectTileHorizontal == true)
		{
		RandomTileSeed = Random.Range(0,3);
		if(RandomTileSeed == 1)
		Instobj.transform.localScale = new Vector3(1,1,1);
		if(RandomTileSeed == 2)
		Instobj.transform.localScale = new Vector3(1,1,-1);
		}

	if(!fishSpawn)
		StartCoroutine(BigDecoSpawn());
		
		// Requires an empty tile, no active potion, potency above 10 and a roll of 4 to 9 (6 in
		// 10).
		if(NoObstikle && !ZombyGod.pothionActive && ZombyGod.pothionPotency > 10 && Random.Range(0,10) > 3 && PothionSnake)
		{
			Instobj = (Transform)Instantiate(PothionSnake, transform.position, transform.rotation);
			var position = Instobj.transform.position;
			position.y = 0.8f;
			Instobj.transform.position = position;
		}
	}
	
	/// <summary>
	/// Waits 0.1 s and then destroys this tile's GameObject. The hole piece spawned with
	/// Instantiate has no parent, so it stays in place of the tile.
	/// </summary>
	IEnumerator Deatro()
	{	
		yield return new WaitForSeconds(0.1f);
		Destroy(gameObject);
	}
	 
	 /// <summary>
	 /// Spawns scenery around the tile over a few frames. The amount depends on ZombyGod's
	 /// SimpleGen, Genpreset and ImprovedVisual settings.
	 /// </summary>
	 IEnumerator BigDecoSpawn()
	 {	
	 Transform InstObj = null;
	 if(!ZombyGod.SimpleGen)
	 {
	 // Preset 1 spawns one big decoration and skips the small GenDeco loop that the other presets
	 // get.
	 if(ZombyGod.Genpreset == 1)
	 {
		 	if(BigDeco)
			 {
			 			 int i = 0;
				while(i < 1)
						{
			InstObj = (Transform)Instantiate(BigDeco, transform.position, transform.rotation);
			// Past distance 2000 the spawned big decoration is flagged Frreach. The SimpleGen path
			// below never sets this flag.
			if(ZombyGod.Character.Distance > 2000)
			((BigDecoSpawnerSc)InstObj.GetComponent(typeof(BigDecoSpawnerSc))).Frreach = true;
			// The big decoration goes 9 to 13 units to +z or -z, using integer rolls with an
			// exclusive maximum. It is then moved -6 to 5 units along x.
			if(Random.Range(0,10) > 5)
			InstObj.Translate(new Vector3(0,0,1)* Random.Range(9,14));
			else
			InstObj.Translate(-new Vector3(0,0,1)* Random.Range(9,14));
			InstObj.Translate(Vector3.right * Random.Range(-6,6));
			// Waits one frame and then 0.1 s, so the small decorations that follow appear later
			// than the big one.
			yield return null;
			yield return new WaitForSeconds(0.1f);
						i++;
						}
			 }
	 }
	 else
	 {
		 	if(BigDeco)
			 {
			 			 int i = 0;
				while(i < 1)
						{
			InstObj = (Transform)Instantiate(BigDeco, transform.position, transform.rotation);
			if(ZombyGod.Character.Distance > 2000)
			((BigDecoSpawnerSc)InstObj.GetComponent(typeof(BigDecoSpawnerSc))).Frreach = true;
			if(Random.Range(0,10) > 5)
			InstObj.Translate(new Vector3(0,0,1)* Random.Range(9,14));
			else
			InstObj.Translate(-new Vector3(0,0,1)* Random.Range(9,14));
			InstObj.Translate(Vector3.right * Random.Range(-6,6));
			yield return null;
			yield return new WaitForSeconds(0.1f);
						i++;
						}
			
			 }
			 // Four small decorations are placed in the same frame. Float rolls include both ends,
			 // so each goes 9 to 15 units on z and -10 to 10 on x.
			 if(GenDeco)
			 {
			 			 int i2 = 0;
				while(i2 < 4)
						{
			InstObj = (Transform)Instantiate(GenDeco, transform.position, transform.rotation);
			if(Random.Range(0,10) > 5)
			InstObj.Translate(new Vector3(0,0,1)* Random.Range(9f,15f));
			else
				InstObj.Translate(-new Vector3(0,0,1)* Random.Range(9f,15f));
		InstObj.Translate(Vector3.right * Random.Range(-10f,10f));

						i2++;
						}
						 }
	 }
	 }
		
		else
		{
			// SimpleGen spawns only one big decoration, with the same offsets and wait as above.
			if(BigDeco)
			 {
			InstObj = (Transform)Instantiate(BigDeco, transform.position, transform.rotation);
			if(Random.Range(0,10) > 5)
			InstObj.Translate(new Vector3(0,0,1)* Random.Range(9,14));
			else
		InstObj.Translate(-new Vector3(0,0,1)* Random.Range(9,14));
			InstObj.Translate(Vector3.right * Random.Range(-6,6));
			yield return null;
			yield return new WaitForSeconds(0.1f);
			 }
		}
		
		// ImprovedVisual adds two more small decorations on top of any from the chosen preset.
		if(ZombyGod.ImprovedVisual)
		{
			 if(GenDeco)
			 {
			 			 int i = 0;
				while(i < 2)
						{
			InstObj = (Transform)Instantiate(GenDeco, transform.position, transform.rotation);
			if(Random.Range(0,10) > 5)
			InstObj.Translate(new Vector3(0,0,1)* Random.Range(9f,15f));
			else
				InstObj.Translate(-new Vector3(0,0,1)* Random.Range(9f,15f));
		InstObj.Translate(Vector3.right * Random.Range(-10f,10f));

						i++;
						}
			yield return null;
						 }
		}
	 }
}

/*
 * Lays a trail of potion bottles ahead along the road, one step per call of SpawnBottle. Start
 * takes up to 25 units from ZombieGod's shared pothionPotency pool, picks a random side lane and
 * records the ground height. Each trigger contact with a "SeeYCube" collider runs SpawnBottle.
 * SpawnBottle spends one unit, moves forward, raycasts ahead and reacts to the tagged object it
 * hits by turning, jumping, climbing or stopping. Stopping returns any unspent potency to the
 * pool, starts ZombieGod.PothionActive and destroys this object.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class PothionSnakeSc : MonoBehaviour
{
	public float Step;

	public Transform pothion1;

	public Transform pothion2;

	public Transform pothion3;

	public Transform pothion1_Low;

	public Transform pothion2_Low;

	public Transform pothion3_Low;

	public int potensy = 10;

	public int rotDif;

	public Vector3 ray;

	private RaycastHit hit = default(RaycastHit);

	public LayerMask mask;

	/// <summary>
	/// Counts down the steps of a raised stretch after a ramp or jump. It also sets how far y moves
	/// each step before the trail snaps back to basePos.
	/// </summary>
	private int highFactor;

	private float basePos;

	private Transform bottle;

	/// <summary>
	/// Bottle variety level, copied from ZombieGod.pothionPow; 0, 1 and 2 select the spawn patterns
	/// below.
	/// </summary>
	private int potLevel;

	private int potCount;

	/// <summary>
	/// Lane from Random.Range(0, 4), so 0–3. Only 1 (left) and 3 (right) shift the trail sideways
	/// by 2 units; 0 and 2 stay centred.
	/// </summary>
	private int SnakeSide;

	private bool SnakeJump;

	private ZombieGodSc ZombyGod;

	private float funcTimer;

	public bool Active;

	private float SmothRotTimer;

	private int OldRot;

	private int NewRot;

	private int CollType;

	private Transform MyTransform;

	public virtual void Start()
	{
		MyTransform = transform;
		MyTransform.eulerAngles = MyTransform.eulerAngles + new Vector3(0, 90, 0);
		ZombyGod = (ZombieGodSc)GameObject.Find("ZombieGod").GetComponent(typeof(ZombieGodSc));
		if (ZombyGod.ImprovedPerformance)
		{
			pothion1 = pothion1_Low;
			pothion2 = pothion2_Low;
			pothion3 = pothion3_Low;
		}
		// Clamps the draw from the pool: a pool of 40 gives potensy 25 and leaves 15, while a pool
		// of 12 gives 12 and leaves 0.
		if (ZombyGod.pothionPotency > 25)
		{
			potensy = 25;
			ZombyGod.pothionPotency += -25;
		}
		else
		{
			potensy = ZombyGod.pothionPotency;
			ZombyGod.pothionPotency = 0;
		}
		if (ZombyGod.Tutorial)
		{
			potensy = 20;
		}
		SnakeSide = UnityEngine.Random.Range(0, 4);
		if (SnakeSide == 1)
		{
			MyTransform.Translate(-new Vector3(1, 0, 0) * 2);
		}
		if (SnakeSide == 3)
		{
			MyTransform.Translate(new Vector3(1, 0, 0) * 2);
		}
		basePos = MyTransform.position.y;
		potLevel = ZombyGod.pothionPow;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "SeeYCube" && !Active)
		{
			// SpawnBottle sets Active back to false while potensy remains, so continued contact
			// keeps producing one step per trigger callback.
			ZombyGod.pothionActive = true;
			Active = true;
			SpawnBottle();
		}
	}

	public virtual void OnTriggerStay(Collider other)
	{
		if (other.tag == "SeeYCube" && !Active)
		{
			ZombyGod.pothionActive = true;
			Active = true;
			SpawnBottle();
		}
	}

	public virtual void SpawnBottle()
	{
		if (potensy > 0)
		{
			Active = false;
			potensy += -1;
			MyTransform.Translate(Vector3.forward * Step);
			// The ray starts 2.5 units up and 2.5 back in local space and reaches 15 units,
			// limited to the layers in mask.
			if (Physics.Raycast(MyTransform.TransformPoint(0, 2.5f, -2.5f), MyTransform.TransformDirection(ray), out hit, 15, mask))
			{
				if (hit.transform.tag == "StopPothion")
				{
					// Destroy takes effect at the end of the frame, so the rest of this call still
					// runs and still spawns a bottle.
					ZombyGod.pothionPotency += potensy;
					StartCoroutine(ZombyGod.PothionActive());
					UnityEngine.Object.Destroy(gameObject);
				}
				if (hit.transform.tag == "Troad")
				{
					// Whenever potensy falls below 4, every road or obstacle hit below borrows 5
					// from the shared pool. This keeps the trail alive through turns and
					// obstacles.
					if (potensy < 4)
					{
						ZombyGod.pothionPotency += -5;
						potensy += 5;
					}
					// A tile whose yaw lies within 80–100 or 260–280 degrees gets its x centre
					// copied. Any other tile gets its z centre copied, which centres the trail on
					// the road before turning.
					if ((hit.collider.transform.rotation.eulerAngles.y < 100f && hit.collider.transform.rotation.eulerAngles.y > 80f) || (hit.collider.transform.rotation.eulerAngles.y < 280f && hit.collider.transform.rotation.eulerAngles.y > 260f))
					{
						CollType = 1;
					}
					else
					{
						CollType = 2;
					}
					if (CollType == 1)
					{
						Vector3 position = MyTransform.position;
						position.x = hit.collider.transform.position.x;
						MyTransform.position = position;
					}
					else
					{
						Vector3 position = MyTransform.position;
						position.z = hit.collider.transform.position.z;
						MyTransform.position = position;
					}
					// Random.Range(1, 11) yields 1–10, so 6–10 turn left and 1–5 turn right, each
					// with even odds.
					if (UnityEngine.Random.Range(1, 11) > 5)
					{
						Vector3 angles = MyTransform.eulerAngles;
						angles.y -= 90;
						MyTransform.eulerAngles = angles;
					}
					else
					{
						Vector3 angles = MyTransform.eulerAngles;
						angles.y += 90;
						MyTransform.eulerAngles = angles;
					}
					// Re-applies the side-lane offset after the 90-degree turn, because the local
					// axes have rotated.
					if (SnakeSide == 1)
					{
						MyTransform.Translate(-new Vector3(1, 0, -1) * 2);
					}
					if (SnakeSide == 3)
					{
						MyTransform.Translate(new Vector3(1, 0, 1) * 2);
					}
				}
				else if (hit.transform.tag == "Lroad" || hit.transform.tag == "Rroad")
				{
					if (potensy < 4)
					{
						ZombyGod.pothionPotency += -5;
						potensy += 5;
					}
					if ((hit.collider.transform.rotation.eulerAngles.y < 100f && hit.collider.transform.rotation.eulerAngles.y > 80f) || (hit.collider.transform.rotation.eulerAngles.y < 280f && hit.collider.transform.rotation.eulerAngles.y > 260f))
					{
						CollType = 1;
					}
					else
					{
						CollType = 2;
					}
					if (CollType == 1)
					{
						Vector3 position = MyTransform.position;
						position.x = hit.collider.transform.position.x;
						MyTransform.position = position;
					}
					else
					{
						Vector3 position = MyTransform.position;
						position.z = hit.collider.transform.position.z;
						MyTransform.position = position;
					}
					if (hit.transform.tag == "Lroad")
					{
						Vector3 angles = MyTransform.eulerAngles;
						angles.y -= 90;
						MyTransform.eulerAngles = angles;
					}
					else
					{
						Vector3 angles = MyTransform.eulerAngles;
						angles.y += 90;
						MyTransform.eulerAngles = angles;
					}
					if (SnakeSide == 1)
					{
						MyTransform.Translate(-new Vector3(1, 0, 0) * 2);
					}
					if (SnakeSide == 3)
					{
						MyTransform.Translate(new Vector3(1, 0, 0) * 2);
					}
				}
				if (hit.transform.tag == "Barrier" || hit.transform.tag == "Barrier2")
				{
					// The log obstacle ends the trail instead of being jumped.
					if (hit.transform && hit.transform.name == "Swamp_Road_LogObsticls")
					{
						ZombyGod.pothionPotency += potensy;
						SnakeJump = false;
						StartCoroutine(ZombyGod.PothionActive());
						UnityEngine.Object.Destroy(gameObject);
					}
					if (potensy < 4)
					{
						ZombyGod.pothionPotency += -5;
						potensy += 5;
					}
					SnakeJump = true;
				}
				if (hit.transform.tag == "Botton")
				{
					if (potensy < 4)
					{
						ZombyGod.pothionPotency += -5;
						potensy += 5;
					}
					MyTransform.Translate(Vector3.forward * Step * 3);
				}
				if (hit.transform.tag == "Finish" && highFactor <= 0)
				{
					if (potensy < 4)
					{
						ZombyGod.pothionPotency += -5;
						potensy += 5;
					}
					highFactor = 5;
					MyTransform.Translate(Vector3.forward * Step * 2.5f);
					MyTransform.Translate(Vector3.up * Step * 1.8f);
				}
				if (hit.transform.tag == "Respawn")
				{
					if (potensy < 4)
					{
						ZombyGod.pothionPotency += -5;
						potensy += 5;
					}
					highFactor = 5;
					MyTransform.Translate(Vector3.forward * Step * 3.8f);
					MyTransform.Translate(Vector3.up * Step * 1.5f);
				}
				if (!SnakeJump)
				{
					if (hit.transform && hit.transform.name == "SwampRoadSideHole")
					{
						// Leaves the trail alive only when the hole's parent z-scale points to the
						// opposite side from this lane. A scale of -1 with lane 1, or +1 with lane
						// 3, is skipped; every other case ends the trail.
						if (!(hit.transform.parent.localScale.z == -1 && SnakeSide == 1) && !(hit.transform.parent.localScale.z == 1 && SnakeSide == 3))
						{
							ZombyGod.pothionPotency += potensy;
							StartCoroutine(ZombyGod.PothionActive());
							UnityEngine.Object.Destroy(gameObject);
						}
					}
					Debug.DrawLine(MyTransform.TransformPoint(0, 2.5f, -2.5f), hit.point, Color.green, 10);
					// Lowers the trail while raised. With highFactor 5, the next step leaves 4 and
					// moves y by -0.8·Step + 2; once highFactor reaches 1 or less, y snaps to
					// basePos.
					if (highFactor > 1)
					{
						highFactor += -1;
						Vector3 position = MyTransform.position;
						position.y += -Step * 0.8f + highFactor * 0.5f;
						MyTransform.position = position;
					}
					else
					{
						Vector3 position = MyTransform.position;
						position.y = basePos;
						MyTransform.position = position;
						highFactor = 0;
					}
				}
			}
			else if (!SnakeJump)
			{
				// When the ray hits nothing, the trail is over a gap, so y rises with a growing
				// highFactor. For example, the first miss gives highFactor 1 and y += 0.8·Step -
				// 0.5.
				highFactor++;
				Vector3 position = MyTransform.position;
				position.y += Step * 0.8f - highFactor * 0.5f;
				MyTransform.position = position;
			}
			if (SnakeJump)
			{
				// Executes the barrier jump: an extra forward step plus a 1.6·Step lift. The
				// following hit steps then bring the height down from highFactor 3.
				MyTransform.Translate(Vector3.forward * Step);
				Vector3 position = MyTransform.position;
				position.y += Step * 1.6f;
				MyTransform.position = position;
				highFactor = 3;
				SnakeJump = false;
			}
			if (potLevel == 0)
			{
				bottle = (Transform)UnityEngine.Object.Instantiate(pothion1, MyTransform.position, MyTransform.rotation);
			}
			if (potLevel == 1)
			{
				// Level 1 cycles with period five: counts 0–2 give pothion1, and counts 3 and 4
				// give pothion2; count 5 then wraps to 0, giving the pattern 1,1,1,2,2.
				if (potCount < 3)
				{
					potCount++;
					bottle = (Transform)UnityEngine.Object.Instantiate(pothion1, MyTransform.position, MyTransform.rotation);
				}
				else
				{
					if (potCount >= 3)
					{
						potCount++;
						bottle = (Transform)UnityEngine.Object.Instantiate(pothion2, MyTransform.position, MyTransform.rotation);
						if (potCount > 4)
						{
							potCount = 0;
						}
					}
				}
			}
			if (potLevel == 2)
			{
				// Level 2 gives the pattern 1,2,2,3,3. Count 0 spawns pothion1, counts 1–2 spawn
				// pothion2, and counts 3–4 spawn pothion3 before wrapping at 5.
				if (potCount == 0)
				{
					potCount++;
					bottle = (Transform)UnityEngine.Object.Instantiate(pothion1, MyTransform.position, MyTransform.rotation);
				}
				else
				{
					if (potCount == 1 || potCount == 2)
					{
						potCount++;
						bottle = (Transform)UnityEngine.Object.Instantiate(pothion2, MyTransform.position, MyTransform.rotation);
					}
					else
					{
						if (potCount == 3 || potCount == 4)
						{
							potCount++;
							bottle = (Transform)UnityEngine.Object.Instantiate(pothion3, MyTransform.position, MyTransform.rotation);
							if (potCount == 5)
							{
								potCount = 0;
							}
						}
					}
				}
			}
			Vector3 bottleAngles = bottle.transform.eulerAngles;
			// The bottle's yaw depends on remaining potency, so with rotDif 10 and potensy 7 the
			// bottle faces 70 degrees.
			bottleAngles.y = rotDif * potensy;
			bottle.transform.eulerAngles = bottleAngles;
		}
		else
		{
			StartCoroutine(ZombyGod.PothionActive());
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	/// <summary>
	/// Ends the trail from outside and returns unspent potency to the pool, the same way the
	/// stopping cases inside SpawnBottle do.
	/// </summary>
	public virtual void Destr()
	{
		if (gameObject)
		{
			ZombyGod.pothionPotency += potensy;
			SnakeJump = false;
			StartCoroutine(ZombyGod.PothionActive());
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void Main()
	{
	}
}

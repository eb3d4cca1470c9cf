/*
 * Drives the runner: each frame it moves the root transform forward along its local right axis at
 * Speed, eases the mesh sideways from device tilt, and in FixedUpdate turns the root by 90 degrees
 * when a touch request (touchActive) meets a turn trigger reported by SecondCharControlerSc.
 * Coroutines (SuperSpeed, HeadStart, Death, Resurection, RessurectionFalse) change shared fields
 * such as Speed, Dead, DeathState, LerpSpeed and SuperRun, and Update and FixedUpdate act on them
 * by comparing stored end times with Time.time. Start must run first, since it caches the mesh,
 * its second controller and scene objects found by name that nearly every other method uses. A
 * death goes through Death, then ResCheck, which hands over to the scene's resurrection control.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

/// <summary>
/// Fields marked public are set from the Inspector or by other scripts; several private fields hold
/// timer end times in Time.time seconds.
/// </summary>
[System.Serializable]
public class CharacterControlerSc : MonoBehaviour
{
	/// <summary>
	/// Forward speed in world units per second along the root's local +X; AddSpeed raises it per
	/// turn, SuperSpeed eases it toward 75, and the death states and Resurection overwrite it.
	/// </summary>
	public float Speed;
	/// <summary>
	/// Copied into ZombieGod.Money at the start of every Update, so that copy follows this value.
	/// </summary>
	public int Coins;
	public int Resurect;
	public bool ResurectActive;
	private Transform CharMesh;
	private SecondCharControlerSc SecondControl;
	/// <summary>
	/// Cleared for 0.3 s by EnableDisableinput after each turn, so one swipe or trigger cannot
	/// rotate the root twice.
	/// </summary>
	private bool EnableInput;
	/// <summary>
	/// Time.time when the current turn began; Update blends the root's yaw and recentres it for
	/// 0.35 s after this moment.
	/// </summary>
	private float SmothRotTimer;
	/// <summary>
	/// Yaw in whole degrees at the start of a turn; NewRot is this plus or minus 90, and Update
	/// interpolates between them.
	/// </summary>
	private int OldRot;
	private int NewRot;
	public bool Sliding;
	public Transform DeathScreen;
	public bool Dead;
	public bool PcConrtol;
	/// <summary>
	/// Touch request read in FixedUpdate: 2 asks for a -90 degree turn and 3 for +90; 0, 1 and 4
	/// cancel a pending turn request.
	/// </summary>
	public int touchActive;
	private float Curentz;
	public float Nextz;
	public float Nextz2;
	private float AccTimer;
	private float AccTimer2;
	private GameObject Acceleror;
	public bool AccelerorSim;
	/// <summary>
	/// Grows by half of Speed times the frame time, so it counts half of the units moved;
	/// FixedUpdate compares it with DistanceShow.
	/// </summary>
	public float Distance;
	/// <summary>
	/// Added in full to Speed on a turn below speed 35, and at 65 percent between 35 and 45 (see
	/// AddSpeed).
	/// </summary>
	public float SpeedIncreseFactor;
	public float SpeedIncreseCount;
	public bool Immortal;
	public bool SuperRun;
	public bool UnderWater;
	public int SkillType;
	public ZombieGodSc ZombieGod;
	public bool RockFallActive;
	/// <summary>
	/// Time.time of death; the death states in Update derive their deceleration progress from the
	/// time elapsed since it.
	/// </summary>
	public float DeathTimer;
	public Transform AnimTarget;
	public Transform Halo;
	private CameraFollow CamerFollow;
	private DataSender CameraDataSender;
	private bool cornetTouchCheck;
	private float cornetTouchTimer;
	public Transform GameGuiHolder;
	/// <summary>
	/// Lateral mode read by UpdateZPos: 0 follows tilt, 1 and 2 push the mesh to z 2.1 or -2.1
	/// until SecondControl reports an active trigger, 3 pushes it off the edge during a rock fall;
	/// Resurection resets it to 0.
	/// </summary>
	public int SideDamage;
	public StinkyLeo santaPromoPopUp;
	private Transform MyTransform;
	/// <summary>
	/// Death movement mode set by Death: 1 stops from DeathSpeedSlot within 1 s, 2 within 1.25 s, 3
	/// moves backward from -10 to 0 over 1.25 s; 0 means no death movement.
	/// </summary>
	private int DeathState;
	/// <summary>
	/// Speed to return to when super speed ends; SuperSpeed only stores it while Speed is below 56,
	/// so a boost started during another boost keeps the speed from before the first one.
	/// </summary>
	private float SpeedSlot;
	private float ZombieGodPotSlot;
	/// <summary>
	/// Set to 1 by SuperSpeed; while it is 1, Update eases Speed and ends the boost at
	/// SuperSpeedTime.
	/// </summary>
	private int LerpSpeed;
	private Transform targetResTrans;
	/// <summary>
	/// Selects the death animation and DeathState in Death, values 1 to 5; it must be set before
	/// Cloclo or Death runs, and SideDam sets it to 3.
	/// </summary>
	public int DeathCoas;
	private float DeathSpeedSlot;
	private float DeathRotSlot;
	/// <summary>
	/// Time.time at which super speed ends; Update starts easing back to SpeedSlot 4 s before this.
	/// </summary>
	private float SuperSpeedTime;
	public Transform Magnet;
	private Transform MagnetSlot;
	public Transform MainGuiBrain;
	/// <summary>
	/// Next distance milestone announced to the GUI; it begins at 250 and FixedUpdate advances it.
	/// </summary>
	private int DistanceShow;
	public int FishCollected;
	public int SuperSpeedPothions;
	public int MaxSuperSpeedPothions;
	public int Jumps;
	public int ResurectionTimes;
	public int DeathGather;
	public int GhostRiderPowUsed;
	public Transform BlueDust;
	public int SkillCounter;
	public Transform Wind;
	public Transform WindFx;
	private bool WindSwitch;
	private bool WindFxSwitch;
	private bool WindFxSwitch2;
	private float WindFxScale;
	private float Skull;
	private bool SkullNimbS;
	private bool SkullActive;
	private float SkullTimer;
	public Transform SkullIndi;
	public bool TempResTest;
	/// <summary>
	/// Time.time at which the magnet expires; FixedUpdate destroys the magnet object once it
	/// passes.
	/// </summary>
	private float magnetTimer;
	private bool magnetActive;
	public Transform HeadStart1;
	public Transform HeadStart2;
	private bool HeadStart1Swich;
	private bool HeadStart2Swich;
	private bool HeadStart1SwichOn;
	private bool HeadStart2SwichOn;
	/// <summary>
	/// True only during the 6 s window after Start in which a stored head start is on offer;
	/// HeadStart clears it when one is used.
	/// </summary>
	public bool HeadStartGSwich;
	/// <summary>
	/// Direction of the head-start blink shared by both icons: false fades alpha toward 0.1, true
	/// fades it back toward 1.
	/// </summary>
	private bool HeadStartRenSwi;
	private float HeadStartPow;
	private bool SoundOn;
	/// <summary>
	/// Maps the remaining gap between the mesh's local z and its target to the distance moved in
	/// one frame.
	/// </summary>
	public AnimationCurve ZSmooth;
	/// <summary>
	/// Static, so the count of runs ended without resurrection carries over between instances for
	/// as long as the process lives; every second one may show an interstitial.
	/// </summary>
	[System.NonSerialized]
	public static int commercialCounter;

	/// <summary>
	/// Sets defaults before Unity applies serialized values, so the Inspector value of the public
	/// ResurectActive can replace this one.
	/// </summary>
	public CharacterControlerSc()
	{
		ResurectActive = true;
		EnableInput = true;
		DistanceShow = 250;
	}

	static CharacterControlerSc()
	{
	}

	/// <summary>
	/// Runs as a coroutine: it caches components, then offers one head start for 6 s, checking Sk_9
	/// before Sk_8 so only one icon is shown even when both counts are positive.
	/// </summary>
	public virtual IEnumerator Start()
	{
		MyTransform = transform;
		// CharMesh must be a child named "Char" carrying a SecondCharControlerSc; the movement,
		// death and resurrection code all work on this mesh.
		CharMesh = MyTransform.Find("Char");
		SecondControl = (SecondCharControlerSc)CharMesh.GetComponent(typeof(SecondCharControlerSc));
		Acceleror = GameObject.Find("AcceleratorSimulator");
		ZombieGod = (ZombieGodSc)GameObject.Find("ZombieGod").GetComponent(typeof(ZombieGodSc));
		CamerFollow = (CameraFollow)GameObject.Find("Main Camera").GetComponent(typeof(CameraFollow));
		CameraDataSender = (DataSender)CamerFollow.GetComponent(typeof(DataSender));
		if (PlayerPrefs.GetInt("Sk_9") > 0)
		{
			HeadStartGSwich = true;
			HeadStart2Swich = true;
			HeadStart2.renderer.enabled = true;
			// After 6 s the icon hides and the flags clear; if HeadStart already used the offer,
			// this only clears flags that are already false.
			yield return new WaitForSeconds(6f);
			HeadStart2.renderer.enabled = false;
			HeadStart2Swich = false;
			HeadStartGSwich = false;
		}
		else
		{
			if (PlayerPrefs.GetInt("Sk_8") > 0)
			{
				HeadStartGSwich = true;
				HeadStart1Swich = true;
				HeadStart1.renderer.enabled = true;
				yield return new WaitForSeconds(6f);
				HeadStart1.renderer.enabled = false;
				HeadStart1Swich = false;
				HeadStartGSwich = false;
			}
		}
	}

	/// <summary>
	/// Runs each frame: death movement first, then normal forward movement, turn blending, the
	/// super-speed timer, and lateral steering last.
	/// </summary>
	public virtual void Update()
	{
		// Keeps ZombieGod's money in step with the coins collected here.
		ZombieGod.Money = Coins;
		// The Lerp parameter is the seconds since death, so Speed reaches 0 after 1 s; e.g. Speed
		// 40 at death gives 20 half a second later.
		if (DeathState == 1)
		{
			Speed = Mathf.Lerp(DeathSpeedSlot, 0f, Time.time - DeathTimer);
			Vector3 eulerAngles = CharMesh.eulerAngles;
			// Eases the mesh yaw toward the random angle picked in Death, so the body turns
			// slightly as it slides.
			eulerAngles.y = Mathf.LerpAngle(CharMesh.eulerAngles.y, DeathRotSlot, Time.deltaTime * 3.8f);
			CharMesh.eulerAngles = eulerAngles;
			MyTransform.Translate(Speed * Vector3.right * Time.deltaTime);
			Distance += Speed * Time.deltaTime * 0.5f;
		}
		if (DeathState == 2)
		{
			// Multiplying the elapsed time by 0.8 stretches the stop to 1.25 s for side deaths.
			Speed = Mathf.Lerp(DeathSpeedSlot, 0f, (Time.time - DeathTimer) * 0.8f);
			Vector3 eulerAngles = CharMesh.eulerAngles;
			eulerAngles.y = Mathf.LerpAngle(CharMesh.eulerAngles.y, DeathRotSlot, Time.deltaTime * 3.8f);
			CharMesh.eulerAngles = eulerAngles;
			MyTransform.Translate(Speed * Vector3.right * Time.deltaTime);
			Distance += Speed * Time.deltaTime * 0.5f;
		}
		if (DeathState == 3)
		{
			// Starting from -10 makes Translate move the body backward, slowing to rest after 1.25
			// s.
			Speed = Mathf.Lerp(-10f, 0f, (Time.time - DeathTimer) * 0.8f);
			Vector3 eulerAngles = CharMesh.eulerAngles;
			eulerAngles.y = Mathf.LerpAngle(CharMesh.eulerAngles.y, DeathRotSlot, Time.deltaTime * 3.8f);
			CharMesh.eulerAngles = eulerAngles;
			MyTransform.Translate(Speed * Vector3.right * Time.deltaTime);
			Distance += Speed * Time.deltaTime * 0.5f;
		}
		// Normal running applies only while alive; Dead also stops the body while Resurection
		// holds it in place.
		if (!Dead)
		{
			MyTransform.Translate(Speed * Vector3.right * Time.smoothDeltaTime);
			Distance += Speed * Time.deltaTime * 0.5f;
		}
		// For 0.35 s after a turn the yaw blends from OldRot to NewRot; LerpAngle clamps t to 1,
		// and the rate grows with speed, e.g. at Speed 33 the rate is 5 so the turn completes in
		// 0.2 s, at Speed 43 the rate is 7, about 0.14 s.
		if (!(Time.time - SmothRotTimer >= 0.35f))
		{
			Vector3 rootAngles = MyTransform.eulerAngles;
			rootAngles.y = Mathf.LerpAngle(OldRot, NewRot, (Time.time - SmothRotTimer) * (5 + (Speed - 33) * 0.2f));
			MyTransform.eulerAngles = rootAngles;
			// Pulls the root onto the new road's centre line on the axis the trigger reports (type
			// 1 aligns x, type 2 aligns z), easing from the current position with a t that grows
			// by 7 per second.
			if (SecondControl.CollType == 1)
			{
				Vector3 position = MyTransform.position;
				position.x = Mathf.Lerp(transform.position.x, SecondControl.ColliderPos.x, (Time.time - SmothRotTimer) * 7f);
				MyTransform.position = position;
			}
			if (SecondControl.CollType == 2)
			{
				Vector3 position = MyTransform.position;
				position.z = Mathf.Lerp(transform.position.z, SecondControl.ColliderPos.z, (Time.time - SmothRotTimer) * 7f);
				MyTransform.position = position;
			}
		}
		// While boosted, Speed eases toward 75 until 4 s before SuperSpeedTime, then back toward
		// SpeedSlot.
		if (LerpSpeed == 1)
		{
			if (!(SuperSpeedTime - 4f <= Time.time))
			{
				Speed = Mathf.Lerp(Speed, 75f, Time.deltaTime * 3f);
			}
			else
			{
				Speed = Mathf.Lerp(Speed, SpeedSlot, Time.deltaTime * 3f);
			}
			// When the boost time is over, the stored speed is restored exactly and ZombieGod's
			// tick and road forcing are returned to their saved values.
			if (!(SuperSpeedTime >= Time.time))
			{
				Speed = SpeedSlot;
				SecondControl.Run();
				SuperRun = false;
				ZombieGod.pothionTick = ZombieGodPotSlot;
				ZombieGod.ForceRoads = false;
				// Keeps the highest count of potions seen in a single boost before clearing the
				// counter.
				if (MaxSuperSpeedPothions < SuperSpeedPothions)
				{
					MaxSuperSpeedPothions = SuperSpeedPothions;
				}
				SuperSpeedPothions = 0;
				LerpSpeed = 0;
			}
		}
		// Lateral steering runs after forward movement so it sees this frame's position.
		UpdateZPos();
	}

	/// <summary>
	/// Sets the mesh's local z (its sideways offset on the road) by moving it toward a target
	/// chosen from tilt or from SideDamage.
	/// </summary>
	public virtual void UpdateZPos()
	{
		if (!Dead)
		{
			float currentZ = CharMesh.localPosition.z;
			float targetZ = 0f;
			if (SideDamage == 0)
			{
				// Tilt steering: e.g. acceleration.x 0.2 gives -1.2; any tilt past 0.3 either way
				// reaches the clamp at plus or minus 1.8.
				targetZ = Mathf.Clamp(-(Input.acceleration.x * 6f), -1.8f, 1.8f);
			}
			// During a rock fall, a mesh more than 1.79 out and not jumping is pushed off its side
			// to plus or minus 4.1, and SideDamage 3 stops tilt from taking control back.
			if (RockFallActive && !(Mathf.Abs(CharMesh.localPosition.z) <= 1.79f) && !SecondControl.jump)
			{
				if (!(CharMesh.localPosition.z <= 0f))
				{
					SideDamage = 3;
					targetZ = 4.1f;
				}
				if (!(CharMesh.localPosition.z >= 0f))
				{
					SideDamage = 3;
					targetZ = -4.1f;
				}
			}
			// After a side hit the mesh is pushed to z 2.1 (or -2.1 below) until SecondControl
			// reports an active trigger, then tilt control resumes.
			if (SideDamage == 1)
			{
				targetZ = 2.1f;
				if (SecondControl.AnyActive)
				{
					AccTimer = Time.time;
					SideDamage = 0;
				}
			}
			if (SideDamage == 2)
			{
				targetZ = -2.1f;
				if (SecondControl.AnyActive)
				{
					AccTimer = Time.time;
					SideDamage = 0;
				}
			}
			// The step comes from the curve by the size of the gap and moves toward the target,
			// e.g. from z 0.5 to target -1.2 the gap is 1.7 and z falls by ZSmooth(1.7); the step
			// is not scaled by deltaTime, so it is a per-frame distance.
			float step = ZSmooth.Evaluate(Mathf.Abs(currentZ - targetZ));
			currentZ = ((!(currentZ - targetZ >= 0f)) ? (currentZ += step) : (currentZ -= step));
			Vector3 localPosition = CharMesh.localPosition;
			localPosition.z = currentZ;
			CharMesh.localPosition = localPosition;
		}
	}

	/// <summary>
	/// Runs on the physics step, where Time.deltaTime returns the fixed step; it handles effects,
	/// milestones, touch timeout, turns and magnet expiry in that order.
	/// </summary>
	public virtual void FixedUpdate()
	{
		// Blinks the head-start icon by alpha: fade toward 0.1 until below 0.15, then toward 1
		// until above 0.95, and repeat.
		if (HeadStart1Swich == true)
		{
			if (!HeadStartRenSwi)
			{
				HeadStartPow = Mathf.Lerp(HeadStartPow, 0.1f, Time.deltaTime * 4f);
				HeadStart1.renderer.material.SetColor("_Color", new Color(0.6f, 0.6f, 0.6f, HeadStartPow));
				if (!(HeadStartPow >= 0.15f))
				{
					HeadStartRenSwi = true;
				}
			}
			if (HeadStartRenSwi)
			{
				HeadStartPow = Mathf.Lerp(HeadStartPow, 1f, Time.deltaTime * 4f);
				HeadStart1.renderer.material.SetColor("_Color", new Color(0.6f, 0.6f, 0.6f, HeadStartPow));
				if (!(HeadStartPow <= 0.95f))
				{
					HeadStartRenSwi = false;
				}
			}
		}
		if (HeadStart2Swich == true)
		{
			if (!HeadStartRenSwi)
			{
				HeadStartPow = Mathf.Lerp(HeadStartPow, 0.1f, Time.deltaTime * 4f);
				HeadStart2.renderer.material.SetColor("_Color", new Color(0.6f, 0.6f, 0.6f, HeadStartPow));
				if (!(HeadStartPow >= 0.15f))
				{
					HeadStartRenSwi = true;
				}
			}
			if (HeadStartRenSwi)
			{
				HeadStartPow = Mathf.Lerp(HeadStartPow, 1f, Time.deltaTime * 4f);
				HeadStart2.renderer.material.SetColor("_Color", new Color(0.6f, 0.6f, 0.6f, HeadStartPow));
				if (!(HeadStartPow <= 0.95f))
				{
					HeadStartRenSwi = false;
				}
			}
		}
		// SoundOn is set only by SuperSpeed, so wind audio can begin only after a boost with the
		// SoundOn pref at 1; the sound starts above Speed 50 and stops below 50.
		if (SoundOn && !Dead)
		{
			if (!(Speed <= 50f) && !WindSwitch)
			{
				Wind.audio.enabled = true;
				WindSwitch = true;
				Wind.audio.Play();
			}
			if (WindSwitch)
			{
				// Volume is 0 at Speed 56 or below and reaches 0.3 at 81; at the boost speed of 75
				// it is 0.76 times 0.3, about 0.23.
				Wind.audio.volume = Mathf.Lerp(0f, 0.3f, (Speed - 56f) * 0.04f);
				if (!(Speed >= 50f))
				{
					Wind.audio.enabled = false;
					WindSwitch = false;
				}
			}
		}
		// The wind effect does not depend on SoundOn: it shows above Speed 50, its mask rises from
		// 0 at 56 to 0.6 at 81, and it hides below 50.
		if (!(Speed <= 50f) && !WindFxSwitch)
		{
			WindFx.renderer.enabled = true;
			WindFxSwitch = true;
		}
		if (WindFxSwitch)
		{
			WindFx.renderer.material.SetFloat("_MaskPow", Mathf.Lerp(0f, 0.6f, (Speed - 56f) * 0.04f));
			if (!(Speed >= 50f))
			{
				WindFx.renderer.enabled = false;
				WindFxSwitch = false;
			}
			// Pulses the effect's scale: it grows toward 1.1 until past 1.06, then shrinks toward
			// 0.7 until below 0.85; it starts at 0, so the first pass goes straight to growing.
			if (!WindFxSwitch2)
			{
				WindFxScale = Mathf.Lerp(WindFxScale, 0.7f, Time.deltaTime * 1f);
				if (!(WindFxScale >= 0.85f))
				{
					WindFxSwitch2 = true;
				}
			}
			if (WindFxSwitch2)
			{
				WindFxScale = Mathf.Lerp(WindFxScale, 1.1f, Time.deltaTime * 4f);
				if (!(WindFxScale <= 1.06f))
				{
					WindFxSwitch2 = false;
				}
			}
			WindFx.transform.localScale = new Vector3(WindFxScale, WindFxScale, WindFxScale);
		}
		// When Distance passes the milestone, the GUI shows it and the next one is set: 250, 500,
		// 750, 1000, then steps of 500; only one milestone advances per physics step.
		if (!(DistanceShow >= Distance))
		{
			((GuiBrainControlSc)MainGuiBrain.GetComponent(typeof(GuiBrainControlSc))).DistenceShow = DistanceShow;
			StartCoroutine(((GuiBrainControlSc)MainGuiBrain.GetComponent(typeof(GuiBrainControlSc))).DistenceGui());
			if (DistanceShow < 900)
			{
				DistanceShow += 250;
			}
			else
			{
				DistanceShow += 500;
			}
		}
		// A turn request of 2 or 3 stays pending for at most 0.5 s; if no trigger uses it by then
		// it is cleared, so an early swipe does not fire at a later corner.
		if (!cornetTouchCheck)
		{
			if (touchActive == 2 || touchActive == 3)
			{
				cornetTouchCheck = true;
				cornetTouchTimer = Time.time;
			}
		}
		else if (cornetTouchCheck)
		{
			if (touchActive == 0 || touchActive == 1 || touchActive == 4)
			{
				cornetTouchCheck = false;
			}
			if (!(cornetTouchTimer + 0.5f >= Time.time))
			{
				cornetTouchCheck = false;
				touchActive = 0;
			}
		}
		// Manual turns need the player alive, input not locked and no super run; a T trigger
		// accepts either direction, an L trigger only 2 and an R trigger only 3.
		if (!Dead)
		{
			if (EnableInput && !SuperRun)
			{
				if (SecondControl.TActive == true)
				{
					if (touchActive == 2)
					{
						SecondControl.Audio.PlayTurn();
						// Clearing the request before the L and R checks below means one request
						// causes at most one turn.
						touchActive = 0;
						StartCoroutine(EnableDisableinput());
						// The cast truncates the yaw, e.g. 89.99 becomes 89, and NewRot is built
						// from that whole number.
						OldRot = (int)transform.eulerAngles.y;
						NewRot = OldRot - 90;
						SmothRotTimer = Time.time;
						AddSpeed();
						SpeedIncreseCount += 1f;
					}
					if (touchActive == 3)
					{
						SecondControl.Audio.PlayTurn();
						touchActive = 0;
						StartCoroutine(EnableDisableinput());
						OldRot = (int)transform.eulerAngles.y;
						NewRot = OldRot + 90;
						SmothRotTimer = Time.time;
						AddSpeed();
						SpeedIncreseCount += 1f;
					}
				}
				if (SecondControl.LActive == true && touchActive == 2)
				{
					SecondControl.Audio.PlayTurn();
					touchActive = 0;
					StartCoroutine(EnableDisableinput());
					OldRot = (int)transform.eulerAngles.y;
					NewRot = OldRot - 90;
					SmothRotTimer = Time.time;
					AddSpeed();
					SpeedIncreseCount += 1f;
				}
				if (SecondControl.RActive == true && touchActive == 3)
				{
					SecondControl.Audio.PlayTurn();
					touchActive = 0;
					StartCoroutine(EnableDisableinput());
					OldRot = (int)transform.eulerAngles.y;
					NewRot = OldRot + 90;
					SmothRotTimer = Time.time;
					AddSpeed();
					SpeedIncreseCount += 1f;
				}
			}
			else if (EnableInput && SuperRun)
			{
				if (SecondControl.TActive == true)
				{
					// Range(0, 10) on ints returns 0 to 9, so 6 to 9, four chances in ten, turn by
					// -90 and the rest by +90.
					if (UnityEngine.Random.Range(0, 10) > 5)
					{
						touchActive = 0;
						StartCoroutine(EnableDisableinput());
						OldRot = (int)transform.eulerAngles.y;
						NewRot = OldRot - 90;
						SmothRotTimer = Time.time;
						AddSpeed();
						SpeedIncreseCount += 1f;
					}
					else
					{
						touchActive = 0;
						StartCoroutine(EnableDisableinput());
						OldRot = (int)transform.eulerAngles.y;
						NewRot = OldRot + 90;
						SmothRotTimer = Time.time;
						AddSpeed();
						SpeedIncreseCount += 1f;
					}
				}
				if (SecondControl.LActive == true)
				{
					touchActive = 0;
					StartCoroutine(EnableDisableinput());
					OldRot = (int)transform.eulerAngles.y;
					NewRot = OldRot - 90;
					SmothRotTimer = Time.time;
					AddSpeed();
					SpeedIncreseCount += 1f;
				}
				if (SecondControl.RActive == true)
				{
					touchActive = 0;
					StartCoroutine(EnableDisableinput());
					OldRot = (int)transform.eulerAngles.y;
					NewRot = OldRot + 90;
					SmothRotTimer = Time.time;
					AddSpeed();
					SpeedIncreseCount += 1f;
				}
			}
		}
		if (TempResTest)
		{
			TempResTest = false;
		}
		// Once magnetTimer has passed, the magnet flag is cleared and the magnet object, if still
		// present, is destroyed.
		if (magnetActive && !(magnetTimer >= Time.time))
		{
			magnetActive = false;
			if (MagnetSlot)
			{
				UnityEngine.Object.Destroy(MagnetSlot.gameObject);
			}
		}
	}

	/// <summary>
	/// Uses the head start on offer: it takes one from the stored count, hides the icon, starts
	/// SuperSpeed, then lengthens the boost; it does nothing unless called during Start's 6 s
	/// window.
	/// </summary>
	public virtual IEnumerator HeadStart()
	{
		if (HeadStart1Swich)
		{
			int headStarts = PlayerPrefs.GetInt("Sk_8");
			PlayerPrefs.SetInt("Sk_8", headStarts - 1);
			HeadStart1.renderer.enabled = false;
			HeadStart1Swich = false;
			HeadStartGSwich = false;
			HeadStart1SwichOn = true;
			StartCoroutine(SuperSpeed());
			// The wait lets SuperSpeed set its own end time first; these lines then replace it
			// with 16 s from now, and the 29 s branch below does the same for the other head
			// start.
			yield return new WaitForSeconds(1f);
			SuperSpeedTime = Time.time + 16f;
			SecondControl.StoneSkinDur = (int)(Time.time + 16f);
		}
		if (HeadStart2Swich)
		{
			int headStarts = PlayerPrefs.GetInt("Sk_9");
			PlayerPrefs.SetInt("Sk_9", headStarts - 1);
			HeadStart2.renderer.enabled = false;
			HeadStart2Swich = false;
			HeadStartGSwich = false;
			HeadStart2SwichOn = true;
			StartCoroutine(SuperSpeed());
			yield return new WaitForSeconds(1f);
			SuperSpeedTime = Time.time + 29f;
			SecondControl.StoneSkinDur = (int)(Time.time + 29f);
		}
	}

	/// <summary>
	/// Attaches a magnet object to the mesh for 15 plus 5 per MagnetLevel seconds, e.g. level 2
	/// gives 25 s; a pickup while one is active resets the timer to full length instead of adding
	/// time.
	/// </summary>
	public virtual void PothionMagnet()
	{
		if (!magnetActive)
		{
			magnetActive = true;
			MagnetSlot = (Transform)UnityEngine.Object.Instantiate(Magnet, CharMesh.position, CharMesh.rotation);
			MagnetSlot.parent = CharMesh;
			// Local placement relative to the mesh: 1.2 above it and turned 90 degrees on y.
			MagnetSlot.transform.localPosition = new Vector3(0f, 1.2f, 0f);
			MagnetSlot.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
			MagnetSlot.transform.localScale = Vector3.one;
			magnetTimer = Time.time + (float)(15 + ZombieGod.MagnetLevel * 5);
		}
		else
		{
			magnetTimer = Time.time + (float)(15 + ZombieGod.MagnetLevel * 5);
		}
	}

	/// <summary>
	/// Starts a boost: saves the speed and ZombieGod's potion tick, lowers the tick by 0.15, forces
	/// roads, and makes the character immortal for 5 plus 4 per SuperRunLevel seconds, e.g. 17 s at
	/// level 3; Update then eases the speed and ends the boost.
	/// </summary>
	public virtual IEnumerator SuperSpeed()
	{
		SuperSpeedPothions = 0;
		if (PlayerPrefs.GetInt("SoundOn") == 1)
		{
			SoundOn = true;
		}
		ZombieGod.ForceRoads = true;
		// Speeds of 56 or more are not saved, so a boost during a boost does not store the boosted
		// speed as the one to return to.
		if (!(Speed >= 56f))
		{
			SpeedSlot = Speed;
		}
		ZombieGodPotSlot = ZombieGod.pothionTick;
		ZombieGod.pothionTick += -0.15f;
		SecondControl.StoneSkinDur = (int)(Time.time + 5f + (float)(ZombieGod.SuperRunLevel * 4));
		SecondControl.StoneSkin();
		SuperSpeedTime = Time.time + 5f + (float)(ZombieGod.SuperRunLevel * 4);
		Immortal = true;
		SuperRun = true;
		// Hands the rest of the boost to Update, which checks LerpSpeed every frame.
		LerpSpeed = 1;
		yield return new WaitForSeconds(1f);
		// After 1 s the second controller is told to run.
		SecondControl.Run();
	}

	/// <summary>
	/// Waits 0.25 s and checks whether a side hit is still active; if HitTimer has passed it plays
	/// a hit, otherwise the hit came while HitTimer was still running and the character dies with
	/// the side death.
	/// </summary>
	public virtual IEnumerator SideDam()
	{
		yield return new WaitForSeconds(0.25f);
		if (SideDamage == 1 || SideDamage == 2)
		{
			if (!(SecondControl.HitTimer >= Time.time))
			{
				StartCoroutine(SecondControl.Hit());
			}
			else
			{
				DeathCoas = 3;
				Cloclo();
			}
		}
	}

	/// <summary>
	/// Starts Death as a coroutine on this component; the caller sets DeathCoas first.
	/// </summary>
	public virtual void Cloclo()
	{
		StartCoroutine(Death());
	}

	/// <summary>
	/// Locks turn input for 0.3 s; each turn starts its own copy.
	/// </summary>
	public virtual IEnumerator EnableDisableinput()
	{
		EnableInput = false;
		yield return new WaitForSeconds(0.3f);
		EnableInput = true;
	}

	/// <summary>
	/// Runs at most once per life, because Dead is checked first. Without immortality it stops
	/// sound, freezes the body by DeathState and animation, and after 1.5 s re-enables the collider
	/// and calls ResCheck; immortal underwater it ends quietly after 0.5 s; immortal above water it
	/// does nothing.
	/// </summary>
	public virtual IEnumerator Death()
	{
		if (!Dead)
		{
			if (!Immortal)
			{
				if (MagnetSlot)
				{
					UnityEngine.Object.Destroy(MagnetSlot.gameObject);
				}
				// Only positive spin about y is zeroed; negative spin is left unchanged.
				if (!(CharMesh.rigidbody.angularVelocity.y <= 0f))
				{
					Vector3 angularVelocity = CharMesh.rigidbody.angularVelocity;
					angularVelocity.y = 0f;
					CharMesh.rigidbody.angularVelocity = angularVelocity;
				}
				SecondControl.AudioFootsteps.audio.mute = true;
				SecondControl.AudioFootsteps.audio.enabled = false;
				SecondControl.AudioSlide.audio.mute = true;
				SecondControl.AudioSlide.audio.enabled = false;
				Wind.audio.mute = true;
				Dead = true;
				DeathTimer = Time.time;
				DeathSpeedSlot = Speed;
				// Adds a random 20 degrees either way to the mesh yaw, which Update then eases
				// toward.
				DeathRotSlot = CharMesh.eulerAngles.y + UnityEngine.Random.Range(-20f, 20f);
				SecondControl.ScubyDead();
				// A DeathCoas outside 1 to 5 sets no DeathState, so the body stops where it is
				// with no death animation.
				if (DeathCoas == 1)
				{
					DeathState = 1;
					SecondControl.Audio.PlayHit();
					SecondControl.AnimTarget.animation.CrossFade("DeathBack", 0.05f);
					SecondControl.AnimTarget.animation["DeathBack"].speed = 0.3f;
					StartCoroutine(((CameraTrack)GameObject.Find("CameraTrack").GetComponent(typeof(CameraTrack))).CamShacke());
				}
				if (DeathCoas == 2)
				{
					DeathState = 1;
					SecondControl.Audio.PlayHit();
					SecondControl.AnimTarget.animation.CrossFade("DeathFront", 0.05f);
					SecondControl.AnimTarget.animation["DeathFront"].speed = 0.3f;
					StartCoroutine(((CameraTrack)GameObject.Find("CameraTrack").GetComponent(typeof(CameraTrack))).CamShacke());
				}
				if (DeathCoas == 3)
				{
					DeathState = 2;
					SecondControl.Audio.PlayHit();
					SecondControl.AnimTarget.animation.CrossFade("DeathSide", 0.05f);
					SecondControl.AnimTarget.animation["DeathSide"].speed = 0.4f;
					StartCoroutine(((CameraTrack)GameObject.Find("CameraTrack").GetComponent(typeof(CameraTrack))).CamShacke());
				}
				if (DeathCoas == 4)
				{
					DeathState = 3;
					SecondControl.Audio.PlayHit();
					SecondControl.AnimTarget.animation.CrossFade("DeathBack", 0.05f);
					SecondControl.AnimTarget.animation["DeathBack"].speed = 0.3f;
					StartCoroutine(((CameraTrack)GameObject.Find("CameraTrack").GetComponent(typeof(CameraTrack))).CamShacke());
				}
				// Case 5 has no hit sound or animation; it switches the camera and turns off the
				// collider, which comes back on after the 1.5 s wait.
				if (DeathCoas == 5)
				{
					DeathState = 1;
					CamerFollow.DeathCamera();
					CharMesh.collider.enabled = false;
					StartCoroutine(((CameraTrack)GameObject.Find("CameraTrack").GetComponent(typeof(CameraTrack))).CamShacke());
				}
				yield return new WaitForSeconds(1.5f);
				CharMesh.collider.enabled = true;
				ResCheck();
				yield break;
			}
			// An immortal character can still die underwater: Dead is set but DeathState is left
			// unchanged, and ResCheck follows after 0.5 s.
			if (Immortal && UnderWater)
			{
				if (MagnetSlot)
				{
					UnityEngine.Object.Destroy(MagnetSlot.gameObject);
				}
				SecondControl.AudioFootsteps.audio.mute = true;
				SecondControl.AudioFootsteps.audio.enabled = false;
				SecondControl.AudioSlide.audio.mute = true;
				SecondControl.AudioSlide.audio.enabled = false;
				Wind.audio.mute = true;
				Dead = true;
				DeathTimer = Time.time;
				DeathSpeedSlot = Speed;
				yield return new WaitForSeconds(0.5f);
				ResCheck();
				yield break;
			}
		}
	}

	/// <summary>
	/// Starts the resurrection offer on the scene's RessurectControl object unless ZombieGod is in
	/// tutorial mode.
	/// </summary>
	public virtual void ResCheck()
	{
		if (!ZombieGod.Tutorial)
		{
			((NewRessurectionSc)GameObject.Find("RessurectControl").GetComponent(typeof(NewRessurectionSc))).RessActive();
		}
	}

	/// <summary>
	/// Ends the run without resurrection: it stops sound and the magnet, may show an interstitial,
	/// then after 0.5 s a white flash and after 0.3 s more the death statistics.
	/// </summary>
	public virtual IEnumerator RessurectionFalse()
	{
		if (MagnetSlot)
		{
			UnityEngine.Object.Destroy(MagnetSlot.gameObject);
		}
		SecondControl.AudioFootsteps.audio.mute = true;
		SecondControl.AudioFootsteps.audio.enabled = false;
		SecondControl.AudioSlide.audio.mute = true;
		SecondControl.AudioSlide.audio.enabled = false;
		Wind.audio.mute = true;
		Dead = true;
		// Commercials and the promo are only shown when the objective holder reports no new
		// objective.
		bool isShowComm = !((ObjectiveHolderSc)((DeathStatSc)GameObject.Find("DeathStat").GetComponent(typeof(DeathStatSc))).ObjHolder.GetComponent(typeof(ObjectiveHolderSc))).NewObj;
		// The counter is incremented on every call, since its side of the && runs first; an
		// interstitial needs an even count and no new objective, e.g. the 2nd and 4th endings.
		if ((commercialCounter += 1) % 2 == 0 && isShowComm)
		{
			Singleton<CharactersHolder>.Instance.isFromSubMenu = true;
			Singleton<CommercialController>.Instance.ShowUpInterstitial();
		}
		yield return new WaitForSeconds(0.5f);
		((WhiteBodySc)GameObject.Find("WhiteBody").GetComponent(typeof(WhiteBodySc))).OneWayWhite();
		yield return new WaitForSeconds(0.3f);
		StartCoroutine(((DeathStatSc)GameObject.Find("DeathStat").GetComponent(typeof(DeathStatSc))).DeathIni());
		if (isShowComm)
		{
			santaPromoPopUp.ShowSantaShareJS();
		}
	}

	/// <summary>
	/// Brings the character back: it resets death state, speed and physics, places the root at a
	/// respawn point chosen by the name of SecondControl.LastCollider, holds it still for 0.8 s,
	/// then runs it in super-run mode for 4.5 s with stone skin.
	/// </summary>
	public virtual IEnumerator Resurection()
{
    ((GuiBrainControlSc)MainGuiBrain.GetComponent(typeof(GuiBrainControlSc))).Brainlevel = 0;
    StartCoroutine(((GuiBrainControlSc)MainGuiBrain.GetComponent(typeof(GuiBrainControlSc))).UpdateLevel());
    DeathState = 0;
    ((SoundSc)CamerFollow.GetComponent(typeof(SoundSc))).PlayResUsed();
    Vector3 localEulerAngles = CharMesh.localEulerAngles;
    // Resets the mesh's local yaw to 90, undoing the random yaw turn from Death.
    localEulerAngles.y = 90;
    CharMesh.localEulerAngles = localEulerAngles;
    ResurectionTimes++;
    CharMesh.collider.enabled = false;
    // Collider and gravity stay off until the 0.8 s freeze ends, so the body does not fall or
    // collide while being moved.
    CharMesh.rigidbody.useGravity = false;
    CharMesh.rigidbody.velocity = new Vector3(0, 0, 0);
    SecondControl.ScobyResurect();
    SecondControl.Audio.PlayRes();
    StartCoroutine(CamerFollow.ResCamera());
    print(SecondControl.LastCollider.name);
    // Respawn speed is 28 no matter how fast the character was when it died.
    Speed = 28;
    SecondControl.StoneSkinDur = (int)(Time.time + 5f);
    SecondControl.StoneSkin2();
    SecondControl.Run();
    SideDamage = 0;
    // On corner pieces the root goes to the x and z of a named child, the mesh to height 2, and
    // then 16 units back along the root's local right (Translate works in local space), so the
    // respawn comes before the corner; input is locked 0.3 s.
    if (SecondControl.LastCollider.name == "Swamp_Road_Lturn(Clone)")
    {
        targetResTrans = SecondControl.LastCollider.Find("Swamp_Road_Lturn");
        StartCoroutine(EnableDisableinput());
        Vector3 position = transform.position;
        position.x = targetResTrans.position.x;
        transform.position = position;
        Vector3 positionZ = transform.position;
        positionZ.z = targetResTrans.position.z;
        transform.position = positionZ;
        Vector3 meshPosition = CharMesh.transform.position;
        meshPosition.y = 2;
        CharMesh.transform.position = meshPosition;
        MyTransform.Translate((float)(-16) * Vector3.right);
    }
    else if (SecondControl.LastCollider.name == "Tample_Road_Lturn(Clone)")
    {
        targetResTrans = SecondControl.LastCollider.Find("temple-bridge-corner");
        StartCoroutine(EnableDisableinput());
        Vector3 position = transform.position;
        position.x = targetResTrans.position.x;
        transform.position = position;
        Vector3 positionZ = transform.position;
        positionZ.z = targetResTrans.position.z;
        transform.position = positionZ;
        Vector3 meshPosition = CharMesh.transform.position;
        meshPosition.y = 2;
        CharMesh.transform.position = meshPosition;
        MyTransform.Translate((float)(-16) * Vector3.right);
    }
    else if (SecondControl.LastCollider.name == "Swamp_Road_Rturn(Clone)")
    {
        targetResTrans = SecondControl.LastCollider.Find("Swamp_Road_Rturn");
        StartCoroutine(EnableDisableinput());
        Vector3 position = transform.position;
        position.x = targetResTrans.position.x;
        transform.position = position;
        Vector3 positionZ = transform.position;
        positionZ.z = targetResTrans.position.z;
        transform.position = positionZ;
        Vector3 meshPosition = CharMesh.transform.position;
        meshPosition.y = 2;
        CharMesh.transform.position = meshPosition;
        MyTransform.Translate((float)(-16) * Vector3.right);
    }
    else if (SecondControl.LastCollider.name == "Tample_Road_Rturn(Clone)")
    {
        targetResTrans = SecondControl.LastCollider.Find("Swamp_Road_Rturn");
        StartCoroutine(EnableDisableinput());
        Vector3 position = transform.position;
        position.x = targetResTrans.position.x;
        transform.position = position;
        Vector3 positionZ = transform.position;
        positionZ.z = targetResTrans.position.z;
        transform.position = positionZ;
        Vector3 meshPosition = CharMesh.transform.position;
        meshPosition.y = 2;
        CharMesh.transform.position = meshPosition;
        MyTransform.Translate((float)(-16) * Vector3.right);
    }
    else if (SecondControl.LastCollider.name == "Swamp_Troad(Clone)" ||
             SecondControl.LastCollider.name == "Tample_Troad(Clone)")
    {
        targetResTrans = SecondControl.LastCollider.Find("Cave_Troad");
        StartCoroutine(EnableDisableinput());
        Vector3 position = transform.position;
        position.x = targetResTrans.position.x;
        transform.position = position;
        Vector3 positionZ = transform.position;
        positionZ.z = targetResTrans.position.z;
        transform.position = positionZ;
        Vector3 meshPosition = CharMesh.transform.position;
        meshPosition.y = 2;
        CharMesh.transform.position = meshPosition;
        MyTransform.Translate((float)(-16) * Vector3.right);
    }
    else if (SecondControl.LastCollider.name == "Rock_Troad(Clone)")
    {
        targetResTrans = SecondControl.LastCollider.Find("Cave_Troad");
        StartCoroutine(EnableDisableinput());
        Vector3 position = transform.position;
        position.x = targetResTrans.position.x;
        transform.position = position;
        Vector3 positionZ = transform.position;
        positionZ.z = targetResTrans.position.z;
        transform.position = positionZ;
        Vector3 meshPosition = CharMesh.transform.position;
        meshPosition.y = 2;
        CharMesh.transform.position = meshPosition;
        Vector3 localPosition = CharMesh.transform.localPosition;
        localPosition.z = 0;
        CharMesh.transform.localPosition = localPosition;
        MyTransform.Translate((float)(-16) * Vector3.right);
    }
    else if (SecondControl.LastCollider.name == "Swamp_SmallHole(Clone)")
    {
        // On hole and log pieces the mesh's local y is set to -1 and the root moves 8 or 10 units
        // forward, so the respawn point is past the spot where the character died.
        Vector3 position = transform.position;
        position.x = SecondControl.LastCollider.position.x;
        transform.position = position;
        Vector3 positionZ = transform.position;
        positionZ.z = SecondControl.LastCollider.position.z;
        transform.position = positionZ;
        Vector3 localPosition = CharMesh.transform.localPosition;
        localPosition.y = -1f;
        CharMesh.transform.localPosition = localPosition;
        MyTransform.Translate(8 * Vector3.right);
    }
    else if (SecondControl.LastCollider.name == "Swamp_Road_LogObsticls(Clone)")
    {
        Vector3 position = transform.position;
        position.x = SecondControl.LastCollider.position.x;
        transform.position = position;
        Vector3 positionZ = transform.position;
        positionZ.z = SecondControl.LastCollider.position.z;
        transform.position = positionZ;
        Vector3 localPosition = CharMesh.transform.localPosition;
        localPosition.y = -1f;
        CharMesh.transform.localPosition = localPosition;
        MyTransform.Translate(10 * Vector3.right);
        print(CharMesh.transform.position.y);
    }
    else if (SecondControl.LastCollider.name == "ground-base-run")
    {
        // On ground bases the mesh is centred on the road at height 1.35, with a forward offset of
        // 15 or 5 units.
        Vector3 position = transform.position;
        position.x = SecondControl.LastCollider.position.x;
        transform.position = position;
        Vector3 positionZ = transform.position;
        positionZ.z = SecondControl.LastCollider.position.z;
        transform.position = positionZ;
        Vector3 localPosition = CharMesh.transform.localPosition;
        localPosition.z = 0;
        CharMesh.transform.localPosition = localPosition;
        Vector3 meshPosition = CharMesh.transform.position;
        meshPosition.y = 1.35f;
        CharMesh.transform.position = meshPosition;
        MyTransform.Translate(15 * Vector3.right);
    }
    else if (SecondControl.LastCollider.name == "ground-base-Road")
    {
        Vector3 position = transform.position;
        position.x = SecondControl.LastCollider.position.x;
        transform.position = position;
        Vector3 positionZ = transform.position;
        positionZ.z = SecondControl.LastCollider.position.z;
        transform.position = positionZ;
        Vector3 localPosition = CharMesh.transform.localPosition;
        localPosition.z = 0;
        CharMesh.transform.localPosition = localPosition;
        Vector3 meshPosition = CharMesh.transform.position;
        meshPosition.y = 1.35f;
        CharMesh.transform.position = meshPosition;
        MyTransform.Translate(5 * Vector3.right);
    }
    else if (SecondControl.LastCollider.name == "bridge-hole-top2")
    {
        // The bridge hole puts the mesh higher, at 2.15, and 25 units forward.
        Vector3 position = transform.position;
        position.x = SecondControl.LastCollider.position.x;
        transform.position = position;
        Vector3 positionZ = transform.position;
        positionZ.z = SecondControl.LastCollider.position.z;
        transform.position = positionZ;
        Vector3 localPosition = CharMesh.transform.localPosition;
        localPosition.z = 0;
        CharMesh.transform.localPosition = localPosition;
        Vector3 meshPosition = CharMesh.transform.position;
        meshPosition.y = 2.15f;
        CharMesh.transform.position = meshPosition;
        MyTransform.Translate(25 * Vector3.right);
    }
    else if (SecondControl.LastCollider.name == "Rock_SmallHole(Clone)")
    {
        Vector3 position = transform.position;
        position.x = SecondControl.LastCollider.position.x;
        transform.position = position;
        Vector3 positionZ = transform.position;
        positionZ.z = SecondControl.LastCollider.position.z;
        transform.position = positionZ;
        Vector3 localPosition = CharMesh.transform.localPosition;
        localPosition.z = 0;
        CharMesh.transform.localPosition = localPosition;
        Vector3 meshPosition = CharMesh.transform.position;
        meshPosition.y = 2.15f;
        CharMesh.transform.position = meshPosition;
        MyTransform.Translate(8 * Vector3.right);
    }
    else if (SecondControl.LastCollider.name == "Rock_Road_Lturn(Clone)")
    {
        targetResTrans = SecondControl.LastCollider.Find("Rock_Road_Lturn");
        StartCoroutine(EnableDisableinput());
        Vector3 position = transform.position;
        position.x = targetResTrans.position.x;
        transform.position = position;
        Vector3 positionZ = transform.position;
        positionZ.z = targetResTrans.position.z;
        transform.position = positionZ;
        Vector3 localPosition = CharMesh.transform.localPosition;
        localPosition.z = 0;
        CharMesh.transform.localPosition = localPosition;
        Vector3 meshPosition = CharMesh.transform.position;
        meshPosition.y = 2.15f;
        CharMesh.transform.position = meshPosition;
        MyTransform.Translate((float)(-16) * Vector3.right);
    }
    else if (SecondControl.LastCollider.name == "Rock_Road_Rturn(Clone)")
    {
        targetResTrans = SecondControl.LastCollider.Find("Stone_Road_Rturn");
        StartCoroutine(EnableDisableinput());
        Vector3 position = transform.position;
        position.x = targetResTrans.position.x;
        transform.position = position;
        Vector3 positionZ = transform.position;
        positionZ.z = targetResTrans.position.z;
        transform.position = positionZ;
        Vector3 localPosition = CharMesh.transform.localPosition;
        localPosition.z = 0;
        CharMesh.transform.localPosition = localPosition;
        Vector3 meshPosition = CharMesh.transform.position;
        meshPosition.y = 2.15f;
        CharMesh.transform.position = meshPosition;
        MyTransform.Translate((float)(-16) * Vector3.right);
    }
    else if (SecondControl.LastCollider.name == "ForceRoad" ||
             SecondControl.LastCollider.name == "SwampRoadSideHole")
    {
        Vector3 position = transform.position;
        position.x = SecondControl.LastCollider.position.x;
        transform.position = position;
        Vector3 positionZ = transform.position;
        positionZ.z = SecondControl.LastCollider.position.z;
        transform.position = positionZ;
        Vector3 localPosition = CharMesh.transform.localPosition;
        localPosition.z = 0;
        CharMesh.transform.localPosition = localPosition;
        Vector3 meshPosition = CharMesh.transform.position;
        // Force roads and side holes take their height from the collider itself, 1.5 above it.
        meshPosition.y = SecondControl.LastCollider.position.y + 1.5f;
        CharMesh.transform.position = meshPosition;
        MyTransform.Translate(5 * Vector3.right);
    }
    else
    {
        Vector3 position = transform.position;
        position.x = SecondControl.LastCollider.position.x;
        transform.position = position;
        Vector3 positionZ = transform.position;
        positionZ.z = SecondControl.LastCollider.position.z;
        transform.position = positionZ;
        Vector3 meshPosition = CharMesh.transform.position;
        meshPosition.y = 4;
        CharMesh.transform.position = meshPosition;
        Vector3 localPosition = CharMesh.transform.localPosition;
        localPosition.z = 0;
        CharMesh.transform.localPosition = localPosition;
        MyTransform.Translate(5 * Vector3.right);
    }
    print("Ressurected on - " + SecondControl.LastCollider.name + "  at Y " + SecondControl.LastCollider.position.y +
          " Chracter Pos  " + CharMesh.transform.position.y);
    // Death case 5 calls Run on the second controller an extra time before the freeze.
    if (DeathCoas == 5)
    {
        SecondControl.Run();
    }
    // UnderWater is cleared only when the respawn point is above -7.
    if (UnderWater && CharMesh.transform.position.y > -7) UnderWater = false;
    Transform dust =
        (Transform)
            UnityEngine.Object.Instantiate(BlueDust, CharMesh.transform.position, transform.rotation);
    dust.parent = CharMesh;
    SecondControl.AnimTarget.animation.CrossFade("Run", 0.1f);
    // Animation speed 0 holds the Run pose still during the freeze below.
    SecondControl.AnimTarget.animation["Run"].speed = 0;
    // Dead here stops forward movement, lateral steering and turn input while the character sits
    // frozen.
    Dead = true;
    yield return new WaitForSeconds(0.8f);
    CharMesh.collider.enabled = true;
    CharMesh.rigidbody.useGravity = true;
    Dead = false;
    // SuperRun for the next 4.5 s makes FixedUpdate take corners on its own and ignore swipes; it
    // does not set LerpSpeed, so the speed stays at 28.
    SuperRun = true;
    SecondControl.Run();
    yield return new WaitForSeconds(4.5f);
    SuperRun = false;
}


	/// <summary>
	/// Tiered increase per turn: below 35 the full factor, from 35 to below 45 65 percent, from 45
	/// on none; e.g. with factor 1, Speed 44.9 becomes 45.55, so the value can pass 45 by up to one
	/// step.
	/// </summary>
	public virtual void AddSpeed()
	{
		if (!(Speed >= 45f))
		{
			if (!(Speed >= 35f))
			{
				Speed += SpeedIncreseFactor;
			}
			else
			{
				Speed += SpeedIncreseFactor * 0.65f;
			}
		}
	}

	/// <summary>
	/// Updates the GUI, then adds coins by BonusBrainLevel: 25, 50, 100, 125 or 150 for levels 1 to
	/// 5; any other level adds nothing.
	/// </summary>
	public virtual void BonusBrain()
	{
		((GameGuiSc)GameGuiHolder.GetComponent(typeof(GameGuiSc))).BrainAdd();
		if (ZombieGod.BonusBrainLevel == 1)
		{
			Coins += 25;
		}
		else if (ZombieGod.BonusBrainLevel == 2)
		{
			Coins += 50;
		}
		else if (ZombieGod.BonusBrainLevel == 3)
		{
			Coins += 100;
		}
		else if (ZombieGod.BonusBrainLevel == 4)
		{
			Coins += 125;
		}
		else if (ZombieGod.BonusBrainLevel == 5)
		{
			Coins += 150;
		}
	}

	/// <summary>
	/// Logs the current SkillType, then resets it to 0.
	/// </summary>
	public virtual void SkillIni()
	{
		print(RuntimeServices.op_Addition("Ini skill type", SkillType));
		SkillType = 0;
	}

	public virtual void Main()
	{
	}
}

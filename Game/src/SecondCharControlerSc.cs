/*
 * Drives the visible runner under a CharacterControlerSc parent. It spawns the chosen character
 * mesh, turns the parent's touch codes into jumps and slides, plays the matching animations and
 * sounds, and reports pickups, hazards and road triggers back to the parent. Start runs as a
 * coroutine and only at its end schedules SecondaryUpdate every 0.01 s, so input handling begins
 * after setup is done. The jump, slide and timer fields are shared by SecondaryUpdate,
 * OnCollisionEnter (which handles landing) and the coroutines. Update separately animates the
 * timed skin effect and the shadow darkening on the render material.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Boo.Lang;

[Serializable]
public class SecondCharControlerSc : MonoBehaviour
{
	
	/// <summary>
	/// Parent controller that holds the shared run state (touch codes, Dead, Immortal, Coins, Speed
	/// and so on). It is read in Start, so nothing else here may run before Start has resumed.
	/// </summary>
	private CharacterControlerSc MainCube;
	
	/// <summary>
	/// Taken from the spawned character mesh and null when that mesh has none, which is why every
	/// call through it is null-checked.
	/// </summary>
	public ScoobySwitcher scobySwitcher;
	
	public Transform characterShadow;
	
	/// <summary>
	/// TActive, LActive and RActive are raised by entering a trigger tagged Troad, Lroad or Rroad
	/// and cleared on leaving it. AnyActive follows whichever of the three changed last.
	/// </summary>
	public bool TActive;
	
	public bool LActive;
	
	public bool RActive;
	
	public bool AnyActive;
	
	public Vector3 ColliderPos;
	
	/// <summary>
	/// Set from the yaw of the road trigger last entered: 1 for roughly 90 or 270 degrees, 2 for
	/// any other yaw.
	/// </summary>
	public int CollType;
	
	public float FishSize;
	
	public Transform FishSenceHolder;
	
	public Transform Gui;
	
	public bool slide;
	
	public bool jump;
	
	private bool jumpCheck;
	
	/// <summary>
	/// 1 while airborne (the shadow mask fades toward 0) and 2 on the ground (it fades toward 0.2).
	/// SecondaryUpdate uses it together with Jumptimer.
	/// </summary>
	private int shadowStage = 2;
	
	private float SlideTimer;
	
	/// <summary>
	/// Time.time of the last takeoff or landing. It gates repeated input and collisions for 0.4 s
	/// and times the shadow fade.
	/// </summary>
	private float Jumptimer;
	
	private bool waitforJump;
	
	private bool waitforSlide;
	
	/// <summary>
	/// Toggled on each jump so that successive jumps alternate between the Jump2 and Jump clips.
	/// </summary>
	private bool jumpType;
	
	public Transform MyCamera;
	
	public Transform AnimTarget;
	
	public Transform RenderTarget;
	
	/// <summary>
	/// 0 means no shadow, 1 means inside a ShadowCast trigger, 2 means just left one. Update
	/// returns state 2 to 0 after 0.5 s.
	/// </summary>
	public int InShadow;
	
	private bool fallActive;
	
	private float ShadowTime;
	
	public bool CornerControl;
	
	public Transform LastCollider;
	
	public Transform WaterSplush;
	
	/// <summary>
	/// Time.time before which a second stumble kills instead of only staggering. Because it starts
	/// at 5, a stumble while Time.time is still below 5 takes the death branch.
	/// </summary>
	public float HitTimer = 5;
	
	public Shader StoneSkinShader;
	
	public Shader StoneSkin2Shader;
	
	public Texture StoneTex;
	
	public Texture noiceTex;
	
	public Shader OriginalShader;
	
	public Shader InvaderShader;
	
	/// <summary>
	/// 1 while a timed skin from ShieldSkin, StoneSkin or StoneSkin2 is running. Update animates it
	/// and sets it back to 0.
	/// </summary>
	private int StoneSkinStage;
	
	private float StoneSkinTimer;
	
	/// <summary>
	/// Absolute Time.time deadline for the skin, stored as an int, not a duration. The cast
	/// truncates, so the skin can end up to almost a second earlier than the unrounded sum.
	/// </summary>
	public int StoneSkinDur;
	
	public Transform Cameramain;
	
	private Transform TrSlot;
	
	public Transform audPothion;
	
	public SoundSc Audio;
	
	private SoundSc AudioPothions;
	
	/// <summary>
	/// Overwritten with the local height of this object at every landing.
	/// </summary>
	public float HighFix = -1.971f;
	
	/// <summary>
	/// True after a collision with a RockFallTrigger and until any collision with something else.
	/// </summary>
	private bool StoneRunSwitch;
	
	private bool StoneSkinSwitch;
	
	private GuiBrainControlSc brainControl;
	
	public Transform jumpDust;
	
	private Transform transSlot;
	
	public Transform objectiveHolder;
	
	public Transform NimbPrefab;
	
	public Transform AudioFootsteps;
	
	public Transform AudioSlide;
	
	public Color deatchColor = new Color(0.3F, 0.7F, 1, 1);
	
	public Color stoneSkinColor = new Color(0.3F, 0.7F, 1, 1);
	
	public Color shieldSkinColor = new Color(0.3F, 0.7F, 1, 1);
	
	public bool isInvader;
	
	private Transform SantaHat;
	
	/// <summary>
	/// Read from the ActiveChar preference in Start. Index 23 selects the invader shader and index
	/// 17 a faster slide clip.
	/// </summary>
	public int Charselect = -1;
	
	private float shadowMask;

	public virtual System.Collections.IEnumerator Start()
	{
		// Needs the parent to carry a CharacterControlerSc, because almost every other method
		// dereferences MainCube.
		MainCube = (CharacterControlerSc)transform.parent.GetComponent(typeof(CharacterControlerSc));
		// Waits one frame before spawning the mesh.
		yield return null;
		Charselect = PlayerPrefs.GetInt("ActiveChar");
		Transform Charmesh = null;
		// The prefab comes from the CharactersHolder singleton by the saved index and is placed at
		// this object's pose before being reparented.
		Charmesh = ((Transform)(Instantiate(Singleton<CharactersHolder>.Instance.GetCharacter(Charselect), transform.position, transform.rotation)));
		scobySwitcher = (ScoobySwitcher)Charmesh.GetComponent(typeof(ScoobySwitcher));
		Charmesh.parent = transform;
		Charmesh.localPosition = Vector3.zero;
		Charmesh.localScale = Vector3.one;
		AnimTarget = Charmesh;
		// All material work below targets the Render child of the spawned mesh, so the prefab must
		// contain one.
		RenderTarget = Charmesh.FindChild("Render");
		isInvader = Charselect == 23;
		RenderTarget.renderer.material.shader = !isInvader ? OriginalShader : InvaderShader;
		Audio = (SoundSc)Cameramain.GetComponent(typeof(SoundSc));
		AudioPothions = (SoundSc)audPothion.GetComponent(typeof(SoundSc));
		// Starts the run animation right away, with clip speeds derived from the current
		// MainCube.Speed.
		Run();
		// For the next three frames the model shows the skin shader in the death colour with Lerp
		// and Mask at 0, and the parent's Halo and WindFx renderers are on.
		RenderTarget.renderer.material.shader = StoneSkinShader;
		RenderTarget.renderer.material.SetTexture("_Noice", noiceTex);
		RenderTarget.renderer.material.SetColor("_Color", deatchColor);
		RenderTarget.renderer.material.SetFloat("_Lerp", 0);
		RenderTarget.renderer.material.SetFloat("_Mask", 0);
		MainCube.Halo.renderer.enabled = true;
		MainCube.WindFx.renderer.enabled = true;
		yield return null;
		yield return null;
		yield return null;
		// After those three frames the normal or invader shader comes back and the halo and wind
		// are hidden again.
		RenderTarget.renderer.material.shader = !isInvader ? OriginalShader : InvaderShader;
		MainCube.Halo.renderer.enabled = false;
		MainCube.WindFx.renderer.enabled = false;
		// Requires an object named BrainHolder in the scene. Hit later resets its brain level.
		brainControl = (GuiBrainControlSc)GameObject.Find("BrainHolder").GetComponent(typeof(GuiBrainControlSc));
		yield return null;
		((HatControlSc)transform.GetComponent(typeof(HatControlSc))).HatRequest();
		// Input and water checks only start from here, at a fixed 0.01 s interval that does not
		// depend on frame rate.
		InvokeRepeating("SecondaryUpdate", 0, 0.01f);
	}

	/// <summary>
	/// Activates a given character and parents it at zero local offset and unit scale. Only
	/// AnimTarget is repointed; RenderTarget and scobySwitcher keep their current values.
	/// </summary>
	public virtual void SetCharacter(Transform character)
	{
		character.gameObject.SetActive(true);
		character.parent = transform;
		character.localPosition = Vector3.zero;
		character.localScale = Vector3.one;
		AnimTarget = character;
	}

	public virtual void SwitchCharacter()
	{
		// Does nothing without a switcher or once the run is dead. OnCollisionEnter calls it on
		// every landing.
		if (scobySwitcher != null && !MainCube.Dead)
		{
			scobySwitcher.SwitchCharatcer();
		}
	}

	public virtual void ScobyResurect()
	{
		if (scobySwitcher != null)
		{
			scobySwitcher.MakeBestPos();
		}
	}

	/// <summary>
	/// Puts a hat prefab loaded from Resources onto the object named Base HumanHead and fits its
	/// pose per character index. Index 12 gets no hat. Indexes 0 to 11 override the default pose,
	/// and any other index keeps the default pose and the scale the hat has after parenting.
	/// </summary>
	public virtual void XmasHat()
	{
		int activechar = PlayerPrefs.GetInt("ActiveChar");
		if (activechar != 12)
		{
			SantaHat = ((Transform)(Instantiate(((Transform)Resources.Load("addon-hat", typeof(Transform))), transform.position, transform.rotation)));
			SantaHat.parent = GameObject.Find("Base HumanHead").transform;
			SantaHat.transform.localPosition = new Vector3(-0.4F, -0.1F, 0);
			SantaHat.transform.localEulerAngles = new Vector3(11, 271, 180);
			if (activechar == 0)
			{
				SantaHat.transform.localPosition = new Vector3(-0.17F, -0.08F, 0);
				SantaHat.transform.localEulerAngles = new Vector3(11, 271, 180);
				SantaHat.localScale = new Vector3(0.7955446F, 0.7955446F, 0.7955446F);
			}
			if (activechar == 1)
			{
				SantaHat.transform.localPosition = new Vector3(-0.13F, -0.04F, 0);
				SantaHat.transform.localEulerAngles = new Vector3(30, 271, 181);
				SantaHat.localScale = new Vector3(0.52F, 0.52F, 0.52F);
			}
			if (activechar == 2)
			{
				SantaHat.transform.localPosition = new Vector3(-0.25F, -0.06F, 0);
				SantaHat.transform.localEulerAngles = new Vector3(353, 271, 179);
				SantaHat.localScale = new Vector3(0.37F, 0.5F, 0.42F);
			}
			if (activechar == 3)
			{
				SantaHat.transform.localPosition = new Vector3(-0.26F, -0.02F, 0);
				SantaHat.transform.localEulerAngles = new Vector3(4, 270, 179);
				SantaHat.localScale = new Vector3(0.51F, 0.57F, 0.48F);
			}
			if (activechar == 4)
			{
				SantaHat.transform.localPosition = new Vector3(-0.38F, -0.16F, 0);
				SantaHat.transform.localEulerAngles = new Vector3(332, 270, 179);
				SantaHat.localScale = new Vector3(0.6F, 0.67F, 0.56F);
			}
			if (activechar == 5)
			{
				SantaHat.transform.localPosition = new Vector3(-0.38F, -0.01F, 0);
				SantaHat.transform.localEulerAngles = new Vector3(4.6F, 271, 179);
				SantaHat.localScale = new Vector3(1, 0.96F, 0.96F);
			}
			if (activechar == 6)
			{
				SantaHat.transform.localPosition = new Vector3(-0.21F, 0, 0);
				SantaHat.transform.localEulerAngles = new Vector3(0.8F, 270, 179);
				SantaHat.localScale = new Vector3(0.59F, 0.66F, 0.68F);
			}
			if (activechar == 7)
			{
				SantaHat.transform.localPosition = new Vector3(-0.25F, 0, 0);
				SantaHat.transform.localEulerAngles = new Vector3(354, 271, 177);
				SantaHat.localScale = new Vector3(0.63F, 0.63F, 0.63F);
			}
			if (activechar == 8)
			{
				SantaHat.transform.localPosition = new Vector3(-0.24F, -0.17F, 0);
				SantaHat.transform.localEulerAngles = new Vector3(2, 270, 179);
				SantaHat.localScale = new Vector3(0.82F, 0.86F, 0.86F);
			}
			// Index 9 repeats the default pose and leaves the scale untouched.
			if (activechar == 9)
			{
				SantaHat.transform.localPosition = new Vector3(-0.4F, -0.1F, 0);
				SantaHat.transform.localEulerAngles = new Vector3(11, 271, 180);
			}
			if (activechar == 10)
			{
				SantaHat.transform.localPosition = new Vector3(-0.14F, -0.03F, 0);
				SantaHat.transform.localEulerAngles = new Vector3(5, 271, 180);
				SantaHat.localScale = new Vector3(0.68F, 0.73F, 0.73F);
			}
			if (activechar == 11)
			{
				SantaHat.transform.localPosition = new Vector3(-0.17F, -0.03F, 0);
				SantaHat.transform.localEulerAngles = new Vector3(11, 271, 180);
				SantaHat.localScale = new Vector3(0.78F, 0.82F, 0.75F);
			}
		}
	}

	public virtual void Update()
	{
		// The skin fades in while more than 2 s remain and blinks during the last 2 s. Example: a
		// shield taken at Time.time 30.4 with ImmortalLevel 2 gets deadline 50, so it blinks from
		// 48 and ends at 50.
		if (StoneSkinStage == 1)
		{
			if (StoneSkinDur - 2 > Time.time)
			{
				// Lerp with a delta-time factor eases toward the target a fixed share per frame
				// rather than linearly, so _Lerp creeps toward 1 and _Mask toward 0.55.
				RenderTarget.renderer.material.SetFloat("_Lerp", Mathf.Lerp(RenderTarget.renderer.material.GetFloat("_Lerp"), 1, Time.deltaTime * 2));
				RenderTarget.renderer.material.SetFloat("_Mask", Mathf.Lerp(RenderTarget.renderer.material.GetFloat("_Mask"), 0.55F, Time.deltaTime));
			}
			else
			{
				// The blink swings _Lerp between 0.99 and 0.3 at a fast rate. StoneSkinSwitch
				// picks the direction and flips once the value is within 0.01 of the target.
				if (StoneSkinSwitch)
				{
					RenderTarget.renderer.material.SetFloat("_Lerp", Mathf.Lerp(RenderTarget.renderer.material.GetFloat("_Lerp"), 0.99F, Time.deltaTime * 12));
					RenderTarget.renderer.material.SetFloat("_Mask", Mathf.Lerp(RenderTarget.renderer.material.GetFloat("_Mask"), 1F, Time.deltaTime));
					if (RenderTarget.renderer.material.GetFloat("_Lerp") > 0.98F)
					{
						StoneSkinSwitch = false;
					}
				}
				// This is a separate if and not an else, so on the frame the switch flips to
				// false, the value immediately starts easing back toward 0.3.
				if (!StoneSkinSwitch)
				{
					RenderTarget.renderer.material.SetFloat("_Lerp", Mathf.Lerp(RenderTarget.renderer.material.GetFloat("_Lerp"), 0.3F, Time.deltaTime * 12));
					RenderTarget.renderer.material.SetFloat("_Mask", Mathf.Lerp(RenderTarget.renderer.material.GetFloat("_Mask"), 0.65F, Time.deltaTime));
					if (RenderTarget.renderer.material.GetFloat("_Lerp") < 0.31F)
					{
						StoneSkinSwitch = true;
					}
				}
			}
			// At the deadline the normal or invader shader is restored and both immortality and
			// road forcing are cleared on the parent.
			if (StoneSkinDur < Time.time)
			{
				RenderTarget.renderer.material.shader = !isInvader ? OriginalShader : InvaderShader;
				MainCube.Immortal = false;
				StoneSkinStage = 0;
				MainCube.ZombieGod.ForceRoads = false;
			}
		}
		// Eases the material _Pow toward 0.5 while inside a shadow volume and back toward 1 after
		// leaving it.
		if (InShadow == 1)
		{
			RenderTarget.renderer.material.SetFloat("_Pow", Mathf.Lerp(RenderTarget.renderer.material.GetFloat("_Pow"), 0.5F, Time.deltaTime * 8));
		}
		else if (InShadow == 2)
		{
			RenderTarget.renderer.material.SetFloat("_Pow", Mathf.Lerp(RenderTarget.renderer.material.GetFloat("_Pow"), 1, Time.deltaTime * 8));
		}
		// ShadowTime is stamped by OnTriggerExit. Half a second later the fade is treated as done.
		if (InShadow == 2 && ShadowTime + 0.5F < Time.time)
		{
			InShadow = 0;
			ShadowTime = 0;
		}
	}

	/// <summary>
	/// Reads the parent's touch codes: 1 asks for a jump and 4 for a slide. Each handled code is
	/// set back to 0 so that it acts only once.
	/// </summary>
	public virtual void SecondaryUpdate()
	{
		if (MainCube.touchActive == 1 && !jump)
		{
			MainCube.touchActive = 0;
			Jump();
		}
		else if (MainCube.touchActive == 1 && jump && Jumptimer + 0.4F < Time.time)
		{
			MainCube.touchActive = 0;
			waitforJump = true;
		}
		else if (MainCube.touchActive == 1 && jump && Jumptimer + 0.4F > Time.time)
		{
			MainCube.touchActive = 0;
		}
		// The buffered jump fires on the first tick after landing clears jump. A slide code
		// arriving first cancels it.
		if (waitforJump && !jump)
		{
			waitforJump = false;
			Jump();
		}
		else if (waitforJump && MainCube.touchActive == 4)
		{
			waitforJump = false;
		}
		// A grounded slide swaps footstep audio for slide audio and lasts one second, measured by
		// SlideTimer.
		if (MainCube.touchActive == 4 && !jump && !MainCube.Dead)
		{
			MainCube.touchActive = 0;
			slide = true;
			AudioFootsteps.audio.mute = true;
			AudioSlide.audio.mute = false;
			MainCube.Sliding = true;
			AnimTarget.animation.CrossFade("Slide", 0.2F);
			if (Charselect == 17)
			{
				AnimTarget.animation["Slide"].speed = 1.6F;
			}
			else
			{
				AnimTarget.animation["Slide"].speed = 0.7F;
			}
			SlideTimer = Time.time + 1;
		}
		else if (MainCube.touchActive == 4 && jump && Jumptimer + 0.4F < Time.time && !MainCube.Dead)
		{
			MainCube.touchActive = 0;
			waitforSlide = true;
		}
		else if (MainCube.touchActive == 4 && jump && Jumptimer + 0.4F > Time.time && !MainCube.Dead)
		{
			MainCube.touchActive = 0;
		}
		// The buffered slide starts once landed, with the same effects as a direct slide.
		if (waitforSlide && !jump && !MainCube.Dead)
		{
			waitforSlide = false;
			slide = true;
			MainCube.Sliding = true;
			AudioFootsteps.audio.mute = true;
			AudioSlide.audio.mute = false;
			AnimTarget.animation.CrossFade("Slide", 0.2F);
			if (Charselect == 17)
			{
				AnimTarget.animation["Slide"].speed = 1.6F;
			}
			else
			{
				AnimTarget.animation["Slide"].speed = 0.7F;
			}
			SlideTimer = Time.time + 1;
		}
		// When the second runs out the run animation and footsteps come back. Jump also clears
		// slide, but it does not restart Run.
		if (slide)
		{
			if (SlideTimer < Time.time)
			{
				Run();
				AudioFootsteps.audio.mute = false;
				AudioSlide.audio.mute = true;
				slide = false;
				MainCube.Sliding = false;
			}
		}
		// Falling below a height of -7 starts the drowning death once, because UnderWater latches,
		// and attaches a splash one unit under the camera.
		if (transform.position.y < -7 && !MainCube.UnderWater)
		{
			MainCube.UnderWater = true;
			StartCoroutine_Auto(MainCube.Death());
			TrSlot = ((Transform)(Instantiate(WaterSplush, MyCamera.position - new Vector3(0, 1, 0), transform.rotation)));
			TrSlot.parent = MyCamera;
		}
		// Below -9 the body is stopped and Death is started again for as long as the parent is not
		// yet marked dead.
		if (transform.position.y < -9 && MainCube.UnderWater && !MainCube.Dead)
		{
			rigidbody.velocity = Vector3.zero;
			StartCoroutine_Auto(MainCube.Death());
		}
		// The lerp factor grows with time since Jumptimer. At 10 per second the mask reaches 0
		// within 0.1 s of takeoff (halfway at 0.05 s), and at 7 per second it reaches 0.2 within
		// about 0.14 s of landing.
		if (shadowStage == 1)
		{
			shadowMask = Mathf.Lerp(shadowMask, 0, (Time.time - Jumptimer) * 10);
		}
		if (shadowStage == 2)
		{
			shadowMask = Mathf.Lerp(shadowMask, 0.2F, (Time.time - Jumptimer) * 7);
		}
		characterShadow.renderer.material.SetFloat("_MaskPow", shadowMask);
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		// Any collision while airborne counts as a landing, but only after 0.4 s. This keeps the
		// takeoff itself from ending the jump.
		if (jump)
		{
			if (Jumptimer + 0.4F < Time.time)
			{
				SwitchCharacter();
				Run();
				jump = false;
				jumpCheck = false;
				if (!MainCube.Dead)
				{
					AudioFootsteps.audio.mute = false;
				}
				shadowStage = 2;
				// Restamping Jumptimer at landing restarts the shadow fade toward its ground
				// value.
				Jumptimer = Time.time;
				Audio.PlayLand();
				HighFix = transform.localPosition.y;
			}
		}
		// The second check cannot undo the first in the same call, because it requires a different
		// tag.
		if (!StoneRunSwitch && collision.transform.tag == "RockFallTrigger")
		{
			MainCube.RockFallActive = true;
			StoneRunSwitch = true;
		}
		if (StoneRunSwitch && collision.transform.tag != "RockFallTrigger")
		{
			MainCube.RockFallActive = false;
			StoneRunSwitch = false;
		}
		LastCollider = collision.transform;
	}

	/// <summary>
	/// Many tag checks run one after another, so a single trigger can match more than one branch.
	/// For example, a ShadowCast sets InShadow and also kills unless the runner is sliding.
	/// </summary>
	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Fish")
		{
			((ObjectiveHolderSc)objectiveHolder.GetComponent(typeof(ObjectiveHolderSc))).BonusScore = ((ObjectiveHolderSc)objectiveHolder.GetComponent(typeof(ObjectiveHolderSc))).BonusScore + 50;
			((GameGuiSc)Gui.GetComponent(typeof(GameGuiSc))).indi = ((GameGuiSc)Gui.GetComponent(typeof(GameGuiSc))).indi + 10;
			MainCube.Coins = MainCube.Coins + 10;
			// CatchFish zeroes FishSize, and the next line sets it to the fish's x scale, so that
			// scale is the value that remains.
			CatchFish();
			FishSize = other.transform.localScale.x;
			// Unity defers Destroy until the end of the frame, so the object can still be read
			// later in this call.
			UnityEngine.Object.Destroy(other.gameObject);
			MainCube.FishCollected = MainCube.FishCollected + 1;
			((SoundSc)GameObject.Find("Main Camera").GetComponent(typeof(SoundSc))).PlayFish();
			((GameGuiSc)Gui.GetComponent(typeof(GameGuiSc))).guicoin();
			((GameGuiSc)Gui.GetComponent(typeof(GameGuiSc))).guicoin();
			((GameGuiSc)Gui.GetComponent(typeof(GameGuiSc))).guicoin();
		}
		if (other.gameObject.tag == "ShadowCast")
		{
			InShadow = 1;
		}
		if (other.gameObject.tag == "Pothion")
		{
			AudioPothions.PlaypotPik();
			UnityEngine.Object.Destroy(other.gameObject);
			if (MainCube.SuperRun)
			{
				MainCube.SuperSpeedPothions = MainCube.SuperSpeedPothions + 1;
			}
			if (MainCube.Dead)
			{
				MainCube.DeathGather = MainCube.DeathGather + 1;
			}
			// The coin value depends on the clone's name: the _1, _2 and _3 variants, including
			// the Low ones, give 1, 2 and 3 coins with their own GUI effect each.
			if (other.gameObject.name == "Pothion_1(Clone)" || other.gameObject.name == "Pothion_Low_1(Clone)")
			{
				((GameGuiSc)Gui.GetComponent(typeof(GameGuiSc))).indi = ((GameGuiSc)Gui.GetComponent(typeof(GameGuiSc))).indi + 1;
				((GameGuiSc)Gui.GetComponent(typeof(GameGuiSc))).guicoin();
				MainCube.Coins = MainCube.Coins + 1;
			}
			if (other.gameObject.name == "Pothion_2(Clone)" || other.gameObject.name == "Pothion_Low_2(Clone)")
			{
				((GameGuiSc)Gui.GetComponent(typeof(GameGuiSc))).indi = ((GameGuiSc)Gui.GetComponent(typeof(GameGuiSc))).indi + 2;
				((GameGuiSc)Gui.GetComponent(typeof(GameGuiSc))).guicoinB();
				MainCube.Coins = MainCube.Coins + 2;
			}
			if (other.gameObject.name == "Pothion_3(Clone)" || other.gameObject.name == "Pothion_Low_3(Clone)")
			{
				((GameGuiSc)Gui.GetComponent(typeof(GameGuiSc))).indi = ((GameGuiSc)Gui.GetComponent(typeof(GameGuiSc))).indi + 3;
				((GameGuiSc)Gui.GetComponent(typeof(GameGuiSc))).guicoinR();
				MainCube.Coins = MainCube.Coins + 3;
			}
		}
		if (other.gameObject.tag == "SkillSpawner")
		{
			// The spawner's component is still readable after the deferred Destroy, and its
			// SkillType picks the effect applied below.
			MainCube.SkillType = ((SkillSpawnerSc)other.gameObject.GetComponent(typeof(SkillSpawnerSc))).SkillType;
			UnityEngine.Object.Destroy(other.gameObject);
			MainCube.SkillIni();
			Audio.PlayBonus();
			MainCube.SkillCounter = MainCube.SkillCounter + 1;
			if (((SkillSpawnerSc)other.gameObject.GetComponent(typeof(SkillSpawnerSc))).SkillType == 2)
			{
				ShieldSkin();
				// The shield lasts 10 s plus 5 s per ImmortalLevel. Example: level 1 taken at
				// Time.time 20 gives deadline 35.
				StoneSkinDur = (int)(Time.time + 10 + MainCube.ZombieGod.ImmortalLevel * 5);
				MainCube.GhostRiderPowUsed = MainCube.GhostRiderPowUsed + 1;
			}
			if (((SkillSpawnerSc)other.gameObject.GetComponent(typeof(SkillSpawnerSc))).SkillType == 1)
			{
				StartCoroutine_Auto(MainCube.SuperSpeed());
			}
			if (((SkillSpawnerSc)other.gameObject.GetComponent(typeof(SkillSpawnerSc))).SkillType == 3)
			{
				MainCube.PothionMagnet();
			}
			if (((SkillSpawnerSc)other.gameObject.GetComponent(typeof(SkillSpawnerSc))).SkillType == 4)
			{
				MainCube.BonusBrain();
			}
		}
		if (other.gameObject.tag == "ShadowCast" && !slide)
		{
			if (jump)
			{
				MainCube.DeathCoas = 4;
			}
			else
			{
				MainCube.DeathCoas = 1;
			}
			StartCoroutine_Auto(MainCube.Death());
		}
		// fallActive is never cleared in this class, so this branch fires at most once per
		// instance. Setting jump blocks any further jump and slide input.
		if (other.gameObject.tag == "Fall" && !fallActive)
		{
			fallActive = true;
			jump = true;
			MainCube.DeathCoas = 5;
			StartCoroutine_Auto(MainCube.Death());
			StartCoroutine_Auto(Fall());
		}
		if (other.gameObject.tag == "LowBarrier")
		{
			MainCube.DeathCoas = 2;
			StartCoroutine_Auto(MainCube.Death());
		}
		if (other.gameObject.tag == "SlideBarrier" && !MainCube.Sliding)
		{
			MainCube.DeathCoas = 1;
			StartCoroutine_Auto(MainCube.Death());
		}
		if (other.gameObject.tag == "Barrier")
		{
			MainCube.DeathCoas = 3;
			StartCoroutine_Auto(MainCube.Death());
		}
		if (other.gameObject.tag == "Barrier2")
		{
			// A grounded, mortal hit launches the body upward at 16 before Death runs. DeathCoas
			// is set to 2 in every case.
			if (!jump && !MainCube.ResurectActive && !MainCube.Immortal)
			{
				rigidbody.velocity = new Vector3(rigidbody.velocity.x, 16, rigidbody.velocity.z);
			}
			MainCube.DeathCoas = 2;
			StartCoroutine_Auto(MainCube.Death());
		}
		if (other.gameObject.tag == "BarrierStumble")
		{
			// The first stumble only staggers the runner and opens a 5 s window, and a second
			// stumble inside that window kills.
			if (HitTimer < Time.time)
			{
				StartCoroutine_Auto(Hit());
			}
			else
			{
				MainCube.DeathCoas = 3;
				StartCoroutine_Auto(MainCube.Death());
			}
		}
		if (other.collider.tag == "Troad" || other.collider.tag == "Lroad" || other.collider.tag == "Rroad")
		{
			ColliderPos = other.collider.transform.position;
			// Yaw between 80 and 100 or between 260 and 280 gives type 1. Every other yaw, such as
			// 0 or 180, falls through to type 2.
			if (other.collider.transform.rotation.eulerAngles.y < 100 && other.collider.transform.rotation.eulerAngles.y > 80)
			{
				CollType = 1;
			}
			else if (other.collider.transform.rotation.eulerAngles.y < 280 && other.collider.transform.rotation.eulerAngles.y > 260)
			{
				CollType = 1;
			}
			else if (other.collider.transform.rotation.eulerAngles.y < 190 && other.collider.transform.rotation.eulerAngles.y > 170)
			{
				CollType = 2;
			}
			else
			{
				CollType = 2;
			}
			if (other.collider.tag == "Troad")
			{
				TActive = true;
				AnyActive = true;
			}
			if (other.collider.tag == "Lroad")
			{
				LActive = true;
				AnyActive = true;
			}
			if (other.collider.tag == "Rroad")
			{
				RActive = true;
				AnyActive = true;
			}
		}
	}

	/// <summary>
	/// Raises CornerControl while the body overlaps a ControlZone, and OnTriggerExit lowers it.
	/// </summary>
	public virtual void OnTriggerStay(Collider other)
	{
		if (!CornerControl && other.gameObject.tag == "ControlZone")
		{
			CornerControl = true;
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		// Leaving any one road trigger clears AnyActive, even if another road trigger is still
		// overlapped.
		if (other.collider.tag == "Troad")
		{
			TActive = false;
			AnyActive = false;
		}
		if (other.collider.tag == "Lroad")
		{
			LActive = false;
			AnyActive = false;
		}
		if (other.collider.tag == "Rroad")
		{
			RActive = false;
			AnyActive = false;
		}
		if (other.gameObject.tag == "ShadowCast")
		{
			InShadow = 2;
			ShadowTime = Time.time;
		}
		if (other.gameObject.tag == "ControlZone")
		{
			CornerControl = false;
		}
	}

	/// <summary>
	/// ShieldSkin and StoneSkin differ only in colour. Both start fully blended and make the parent
	/// immortal. The caller must set StoneSkinDur, or Update ends the skin on the next frame if the
	/// old deadline has passed.
	/// </summary>
	public virtual void ShieldSkin()
	{
		RenderTarget.renderer.material.shader = StoneSkinShader;
		RenderTarget.renderer.material.SetColor("_Color", shieldSkinColor);
		RenderTarget.renderer.material.SetFloat("_Lerp", 1);
		RenderTarget.renderer.material.SetFloat("_Mask", 0);
		MainCube.Immortal = true;
		MainCube.ZombieGod.ForceRoads = true;
		StoneSkinStage = 1;
	}

	public virtual void StoneSkin()
	{
		RenderTarget.renderer.material.shader = StoneSkinShader;
		RenderTarget.renderer.material.SetColor("_Color", stoneSkinColor);
		RenderTarget.renderer.material.SetFloat("_Lerp", 1);
		RenderTarget.renderer.material.SetFloat("_Mask", 0);
		MainCube.Immortal = true;
		MainCube.ZombieGod.ForceRoads = true;
		StoneSkinStage = 1;
	}

	/// <summary>
	/// Uses the second skin shader with the noise texture and starts unblended, so Update fades it
	/// in from 0.
	/// </summary>
	public virtual void StoneSkin2()
	{
		RenderTarget.renderer.material.shader = StoneSkin2Shader;
		RenderTarget.renderer.material.SetColor("_Color", deatchColor);
		RenderTarget.renderer.material.SetTexture("_Noice", noiceTex);
		RenderTarget.renderer.material.SetFloat("_Lerp", 0);
		RenderTarget.renderer.material.SetFloat("_Mask", 0);
		MainCube.Immortal = true;
		MainCube.ZombieGod.ForceRoads = true;
		StoneSkinStage = 1;
	}

	public virtual System.Collections.IEnumerator FishSence()
	{
		// Only after the first 3 s of the level, it flashes the holder's renderer on and off five
		// times at 0.1 s steps and leaves it hidden.
		if (Time.timeSinceLevelLoad > 3)
		{
			FishSenceHolder.renderer.enabled = true;
			yield return new WaitForSeconds(0.1F);
			FishSenceHolder.renderer.enabled = false;
			yield return new WaitForSeconds(0.1F);
			FishSenceHolder.renderer.enabled = true;
			yield return new WaitForSeconds(0.1F);
			FishSenceHolder.renderer.enabled = false;
			yield return new WaitForSeconds(0.1F);
			FishSenceHolder.renderer.enabled = true;
			yield return new WaitForSeconds(0.1F);
			FishSenceHolder.renderer.enabled = false;
			yield return new WaitForSeconds(0.1F);
			FishSenceHolder.renderer.enabled = true;
			yield return new WaitForSeconds(0.1F);
			FishSenceHolder.renderer.enabled = false;
			yield return new WaitForSeconds(0.1F);
			FishSenceHolder.renderer.enabled = true;
			yield return new WaitForSeconds(0.1F);
			FishSenceHolder.renderer.enabled = false;
			yield return new WaitForSeconds(0.1F);
		}
	}

	public virtual void CatchFish()
	{
		FishSize = 0;
	}

	public virtual void ScubyDead()
	{
		if (scobySwitcher != null)
		{
			scobySwitcher.Dead();
		}
	}

	/// <summary>
	/// Skipped when the parent is dead or immortal. Otherwise it opens the 5 s stumble window,
	/// zeroes the brain level, shakes the camera and plays Hit, then returns to running after 0.25
	/// s.
	/// </summary>
	public virtual System.Collections.IEnumerator Hit()
	{
		if (!MainCube.Dead && !MainCube.Immortal)
		{
			HitTimer = Time.time + 5;
			brainControl.Brainlevel = 0;
			StartCoroutine_Auto(brainControl.UpdateLevel());
			StartCoroutine_Auto(((CameraTrack)GameObject.Find("CameraTrack").GetComponent(typeof(CameraTrack))).CamShacke());
			AnimTarget.animation.CrossFade("Hit", 0.05F);
			AnimTarget.animation["Hit"].speed = 0.8F;
			yield return new WaitForSeconds(0.25F);
			RunSoft();
			MainCube.SideDamage = 0;
		}
	}

	public virtual void Jump()
	{
		// Ignored while airborne or dead. It keeps horizontal velocity and sets vertical velocity
		// to 23.5.
		if (!jump && !MainCube.Dead)
		{
			MainCube.Jumps = MainCube.Jumps + 1;
			AudioSlide.audio.mute = true;
			AudioFootsteps.audio.mute = true;
			Audio.PlayJump();
			shadowStage = 1;
			Jumptimer = Time.time;
			rigidbody.velocity = new Vector3(rigidbody.velocity.x, 23.5F, rigidbody.velocity.z);
			jump = true;
			jumpCheck = true;
			slide = false;
			MainCube.Sliding = false;
			if (jumpType)
			{
				AnimTarget.animation.CrossFade("Jump", 0.3F);
				AnimTarget.animation["Jump"].speed = 0.3F;
				jumpType = false;
			}
			else
			{
				jumpType = true;
				AnimTarget.animation.CrossFade("Jump2", 0.3F);
				AnimTarget.animation["Jump2"].speed = 0.3F;
			}
			if (scobySwitcher != null)
			{
				scobySwitcher.Jump();
			}
		}
	}

	public virtual System.Collections.IEnumerator Fall()
	{
		yield return null;
		yield return null;
		if (!MainCube.ResurectActive)
		{
			yield return new WaitForSeconds(0.1F);
			Audio.PlayFall();
			shadowStage = 1;
			slide = false;
			MainCube.Sliding = false;
			AnimTarget.animation.CrossFade("Fall", 0.3F);
			AnimTarget.animation["Fall"].speed = 0.3F;
		}
	}

	/// <summary>
	/// The clip speeds, audio pitch and Run2 blend scale with MainCube.Speed, and Mathf.Lerp clamps
	/// its factor to 0 to 1. Example: at Speed 37 the pitch is 1.1 and the clip speed 1.25, at 47
	/// or more they reach 1.2 and 1.3, and at Speed 78 Run2 blends at weight 1.5.
	/// </summary>
	public virtual void Run()
	{
		if (!MainCube.Dead)
		{
			AudioFootsteps.audio.pitch = Mathf.Lerp(1, 1.2F, (MainCube.Speed - 27) * 0.05F);
			AnimTarget.animation.CrossFade("Run", 0.1F);
			AnimTarget.animation.Blend("Run2", Mathf.Lerp(0, 3, (MainCube.Speed - 28) * 0.01F));
			AnimTarget.animation["Run"].speed = Mathf.Lerp(1.2F, 1.3F, (MainCube.Speed - 27) * 0.05F);
			AnimTarget.animation["Run2"].speed = Mathf.Lerp(1.2F, 1.3F, (MainCube.Speed - 27) * 0.05F);
		}
	}

	/// <summary>
	/// Used after a stagger. It has a slower 0.4 s crossfade, lets the Run2 weight reach 4, and
	/// leaves the footstep pitch unchanged.
	/// </summary>
	public virtual void RunSoft()
	{
		if (!MainCube.Dead)
		{
			AnimTarget.animation.CrossFade("Run", 0.4F);
			AnimTarget.animation.Blend("Run2", Mathf.Lerp(0, 4, (MainCube.Speed - 28) * 0.01F));
			AnimTarget.animation["Run"].speed = Mathf.Lerp(1.2F, 1.3F, (MainCube.Speed - 27) * 0.05F);
			AnimTarget.animation["Run2"].speed = Mathf.Lerp(1.2F, 1.3F, (MainCube.Speed - 27) * 0.05F);
		}
	}

	public virtual void Main()
	{
	}
}

/*
 * Runs an in-game shop menu with three scrolling rows of cells (abilities, characters, paid
 * items), a rotating 3D preview and buy/use buttons. The balance, owned levels and selected
 * character are read from and written to PlayerPrefs: "Cpu_Serial" holds the balance, each cell's
 * key holds its level or owned flag, and "ActiveChar" holds a character index. The Call coroutines
 * switch rows: each sets callState, TimerSlot and ActiveMassive, waits, then returns callState to
 * 0 and re-enables ControlActive. LateUpdate turns callState into slide and fade animations and
 * runs the preview fades driven by CharApereance and MeshApereance. OnTriggerStay picks the cell
 * under the selector, DrawingName lays out buttons, price and text for it, and AddLevel spends the
 * balance on it.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public partial class StatDisplaySc : MonoBehaviour
{
	public string[] productIdentifiers;
	/// <summary>
	/// Prefabs for the paid-item preview, indexed by Meshselect; UpdateInApp only sets indices 0 to
	/// 3, so at least four entries are needed.
	/// </summary>
	public Transform[] InAppMeshArray;
	public Transform My_LevelBar;
	public Transform My_TextBar;
	public Transform My_DiscrBar;
	public Transform AbilityCellMassive;
	public Transform CharactersCellMassive;
	public Transform ShopCellMassive;
	/// <summary>
	/// Pending row-switch request from outside: 1 opens characters, 2 opens abilities, 3 closes the
	/// menu. LateUpdate acts on it and resets it to 0 only while callState is 0, so a request made
	/// mid-transition waits until the transition ends.
	/// </summary>
	public int TempCallingControl;
	public Transform CharacterHolder;
	public Transform SecondControl;
	public Shader MenuShader;
	public Transform My_LevelCell;
	public Transform ShopHolder;
	public Transform BackgroundPlate;
	public Transform CharacterMesh;
	public Transform AbilitiesButton;
	public Transform CharacterButton;
	public Transform MenuBotton;
	public Transform MenuBotton2;
	public Transform MoneyCount;
	/// <summary>
	/// Character preview fade state: 1 raises the render's _MaskPow toward 1, 2 lowers it and then
	/// destroys the model, 0 means idle. LateUpdate acts on it.
	/// </summary>
	private int CharApereance;
	public Transform Price;
	public Transform SelectedCell;
	/// <summary>
	/// The cell most recently reported by OnTriggerStay. Its level, name and description are copied
	/// into the three fields below.
	/// </summary>
	private StatCellSc TargetSc;
	private int TargetLevel;
	private string TargetName;
	private string TargetDiscr;
	/// <summary>
	/// The row that scrolls with input and drift. It is one of the three cell rows, or null once
	/// the menu starts closing.
	/// </summary>
	private Transform ActiveMassive;
	/// <summary>
	/// When false, horizontal input and drift leave ActiveMassive alone. Each Call coroutine clears
	/// this for the length of its transition.
	/// </summary>
	public bool ControlActive;
	/// <summary>
	/// Start time of the current transition. LateUpdate uses Time.time minus this as the SmoothStep
	/// progress.
	/// </summary>
	private float TimerSlot;
	private float MenuTransp;
	private TouchControllerSc TouchControl;
	private float CharChangeTimer;
	/// <summary>
	/// Transition selector read by LateUpdate: 0 idle, 1 opening, 2 characters, 3 abilities, 4
	/// closing, 5 paid-item shop, 6 characters reached through the promo route.
	/// </summary>
	public int callState;
	private int InAppShopState;
	private float ShopTimer;
	/// <summary>
	/// Loading-text animation step: 1 sets up "Loading...", 2 to 5 cycle the dots every 0.3
	/// seconds, 0 stops. DrawingName sets it back to 0.
	/// </summary>
	private int LoadingSign;
	private float LoadingSigntimer;
	public bool DataRecived;
	public Transform BuyBottn;
	public Transform BigBuyBottn;
	public Transform AddBottn;
	public Transform UseBottn;
	public Transform outOfStock;
	public Transform bottleIcon;
	/// <summary>
	/// Time of the last selector activity in the paid-item row. LateUpdate waits 0.5 seconds past
	/// this before refreshing the preview mesh.
	/// </summary>
	private float InnAppMAT;
	/// <summary>
	/// Makes the delayed UpdateInApp(false) run once per pause in the shop row. OnTriggerStay
	/// clears it again.
	/// </summary>
	private bool InnAppWasCalled;
	private int InnAppActiveInt;
	private Transform InnAppActiveMesh;
	private InAppShopMaskControlSc InnAppmeshMask;
	/// <summary>
	/// Paid-item mesh fade state: 1 fade in, 2 fade out and destroy, 3 request a new mesh, 0 idle.
	/// </summary>
	private int MeshApereance;
	private int Meshselect;
	private Transform InnAppActiveMeshRotTg;
	public Transform CurrencyPot;
	public Transform CurrencyDoll;
	/// <summary>
	/// Inspector toggle. LateUpdate clears it and opens the paid-item shop once.
	/// </summary>
	public bool Testbtn;
	private ShopSoundControlSc Sound;

	/// <summary>
	/// AddSpiritLevel redraws elements 0 and 1 of this array, so it needs at least two cells.
	/// </summary>
	public StatCellSc[] spvtns;

	/// <summary>
	/// Entry coroutine with three exclusive routes: a promo transition, a normal open that builds
	/// the active character and fades the menu in, or a return into the paid-item shop.
	/// </summary>
	public virtual IEnumerator Start()
	{
		// While this is true, OnTriggerStay builds no silhouette preview.
		characterPrevieIn = true;
		// Runs CrossPromoCheck immediately and then every 2 seconds for as long as this component
		// lives.
		InvokeRepeating("CrossPromoCheck", 0, 2);
		Sound = (ShopSoundControlSc)(GameObject.Find("Main Camera").GetComponent(typeof(ShopSoundControlSc)));
		((WhiteBodySc)(GameObject.Find("BlackBody").GetComponent(typeof(WhiteBodySc)))).FullOff();
		TouchControl = (TouchControllerSc)(GameObject.Find("TouchControl").GetComponent(typeof(TouchControllerSc)));
		TouchControl.TouchControlType = 3;
		ShopHolder = transform.parent;
		My_LevelCell = transform.Find("LevelCell");
		BackgroundPlate = ShopHolder.Find("ShopBackGround");
		CharacterButton = ShopHolder.Find("CharactersButton");
		MenuBotton = ShopHolder.Find("bottons");
		MenuBotton2 = ShopHolder.Find("bottons2");
		// The flag is cleared before the coroutine starts, so the promo route runs only once per
		// flag set.
		if( PlayerPrefs.GetInt("SRPromoTransition")==1 )
		{
			PlayerPrefs.SetInt("SRPromoTransition",0);
			StartCoroutine_Auto(SrPromoTransition());
		}
		else if( PlayerPrefs.GetInt("ShoptoInapp")==0 )
		{
			// Normal open: empty the holder and rebuild the preview from the stored character
			// index.
			int Charselect = PlayerPrefs.GetInt("ActiveChar");
			foreach (Transform child in CharacterHolder)
			{
				UnityEngine.Object.Destroy(child.gameObject);
			}
			CharacterMesh = (Transform)UnityEngine.Object.Instantiate(Singleton<CharactersHolder>.Instance.GetCharacter(Charselect), transform.position, transform.rotation);
			CharacterMesh.parent = CharacterHolder;
			CharacterMesh.transform.localScale = Vector3.one;
			// Index 3 is drawn at 80 % size; every other index is drawn at unit scale.
			if( Charselect==3 )
				CharacterMesh.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			CharacterMesh.transform.localEulerAngles = Vector3.zero;
			CharacterMesh.transform.localPosition = Vector3.zero;
			// Models without the switcher component crossfade two run clips at quarter speed.
			// Models with it play one clip, and their whole hierarchy is moved onto this object's
			// layer.
			if( (ScoobySwitcher)CharacterMesh.GetComponent(typeof(ScoobySwitcher))==null )
			{
				CharacterMesh.animation.CrossFade("Run", 0.1f);
				CharacterMesh.animation.Blend("Run2", 0.5f);
				CharacterMesh.animation["Run"].speed = 0.25f;
				CharacterMesh.animation["Run2"].speed = 0.25f;
			}
			else
			{
				CharacterMesh.animation.Play("Run");
				CharacterMesh.animation["Run"].speed = 0.25f;
				SetLayerRecursively(CharacterMesh.gameObject, gameObject.layer);
			}
			// From here on CharacterMesh points at the "Render" child. The later
			// Destroy(CharacterMesh.parent) therefore removes the whole instantiated model.
			CharacterMesh = CharacterMesh.FindChild("Render");
			// The texture is read before the shader swap and set again afterwards, so the menu
			// shader draws the same texture.
			Texture TextureSlot = CharacterMesh.renderer.material.GetTexture("_Main");
			CharacterMesh.renderer.material.shader = MenuShader;
			CharacterMesh.renderer.material.SetTexture("_Main", TextureSlot);
			// _MaskPow starts at 0. The callState 1 branch of LateUpdate raises it to 1 together
			// with the menu over about one second.
			CharacterMesh.renderer.material.SetFloat("_MaskPow", 0);
			CharacterMesh.gameObject.layer = 18;
			// Keeps the opening animation running for the 1-second wait. Input stays off until the
			// wait ends.
			callState = 1;
			ActiveMassive = AbilityCellMassive;
			TimerSlot = Time.time;
			UpdateMoney();
			yield return new WaitForSeconds(1);
			ControlActive = true;
			// The name panel is drawn only if a cell has already reported itself through the
			// trigger.
			if( (bool)TargetSc )
				StartCoroutine_Auto(DrawingName(0));
			callState = 0;
		}
		else
		{
			// The flag is cleared and saved before the shop opens, so the next Start takes the
			// normal route.
			PlayerPrefs.SetInt("ShoptoInapp",0);
			PlayerPrefs.Save();
			TouchControl.CallShop();
			UpdateMoney();
			TouchControl.ActiveMassive = TouchControl.ShopCellMassive;
		}
	}

		public GameObject crosspromo;
		public GameObject crosspromoBtn;
		public bool isCharacterMenu;
		public Color downloadColor;
		public Color collectCollor;
		public GameObject dtext;
		public GameObject ptext;
		public Color useBtnDisableColor;
		public Color useBtnEnableColor;
		public int counterStayIn;
		/// <summary>
		/// Marks both partner characters as owned and refreshes their cells, but only while the
		/// character row is open. The "AddSpiritLevel" preference is set only in that case, so
		/// CrossPromoCheck keeps retrying until the player is in the character menu.
		/// </summary>
		public virtual void  AddSpiritLevel () {
			 if (isCharacterMenu) {
				PlayerPrefs.SetInt("Ch_17",1);
				PlayerPrefs.SetInt("Ch_18",1);
				PlayerPrefs.Save();
				 spvtns[0].DrawingLevel();
				 spvtns[1].DrawingLevel();		
				 // Passes the current target's collider back through OnTriggerEnter so the panel
				 // reflects the new owned state.
				 if( TargetSc != null )
					OnTriggerEnter((Collider)TargetSc.GetComponent(typeof(Collider)));
				 characterPrevieIn = true;
				 PlayerPrefs.SetInt("AddSpiritLevel",1);
				 if (TargetSc != null && IsItCrossPromoChart(TargetSc.MyKey)) {
				}
				 
			}
		}

			/// <summary>
			/// Polled every 2 seconds from Start. It grants the partner characters once the
			/// Notification singleton reports the named app as installed and the grant flag is
			/// still 0.
			/// </summary>
			public virtual void  CrossPromoCheck () {
		 
			if (Singleton<Notification>.Instance.IsAppInstaled("com.TorriTix.SpiritRun") && PlayerPrefs.GetInt("AddSpiritLevel",0)==0) {
				 AddSpiritLevel();
		 
			}
		}
	 
		/// <summary>
		/// Opens the character row with the first partner character active. Index 16 is what
		/// GetCharacterIndexByID returns for "Ch_17".
		/// </summary>
		public virtual IEnumerator  SrPromoTransition () {
		PlayerPrefs.SetInt("ActiveChar",16);
		PlayerPrefs.SetInt("Ch_17",1);
		PlayerPrefs.SetInt("Ch_18",1);
		 // Passing true makes CallCharacters use callState 6, which slides the character row to
		 // -4.58 instead of 1.07.
		 StartCoroutine(CallCharacters(true));
		 ActiveMassive = CharactersCellMassive;
		 TouchControl.ActiveMassive = TouchControl.CharactersStatsMassive;
		 TimerSlot = Time.time;
		 UpdateMoney();
		 // Input is enabled after 0.5 seconds here. CallCharacters sets it again once its own
		 // 1-second wait ends.
		 yield return new WaitForSeconds(0.5f);
		 ActiveMassive = CharactersCellMassive;
		 TouchControl.ActiveMassive = TouchControl.CharactersStatsMassive;
		 ControlActive = true;
	}

		/// <summary>
		/// Non-coroutine entry point, so callers such as LateUpdate can switch to characters
		/// without StartCoroutine.
		/// </summary>
		public virtual void  CallCharacters () {
		 StartCoroutine_Auto(CallCharacters(false));
	}

		/// <summary>
		/// Fades out any paid-item mesh first (0.75 seconds), hides every purchase button, runs the
		/// slide for 1 second, then redraws the current target. The character preview is rebuilt
		/// only when the row being left is the shop, because the shop had faded that preview out.
		/// </summary>
		public virtual IEnumerator  CallCharacters (bool SrPromoTransition) {
		 if( (bool)InnAppActiveMesh )
		{
			MeshApereance = 2;
			yield return new WaitForSeconds(0.75f);
		}
		 BuyBottn.collider.enabled = false;
		 BuyBottn.renderer.enabled = false;
		 CurrencyPot.renderer.enabled = false;
		 CurrencyDoll.renderer.enabled = false;
		 UseBottn.collider.enabled = false;
		 UseBottn.renderer.enabled = false;
		 AddBottn.renderer.enabled = false;
		 AddBottn.collider.enabled = false;
		 BigBuyBottn.renderer.enabled = false;
		 BigBuyBottn.collider.enabled = false;
		 // With no selected cell, the LateUpdate drift driven by SelectedCell stops.
		 SelectedCell =null;
		 isCharacterMenu = true;
			 LoadingSign = 0;
			 ControlActive = false;
		if( SrPromoTransition )
			callState = 6;
		else callState = 2;
		 TimerSlot = Time.time;
		if( (ActiveMassive==ShopCellMassive) )
			StartCoroutine_Auto(UpdateCharacter());
		ActiveMassive = CharactersCellMassive;
		yield return new WaitForSeconds(1);
		callState = 0;
		ControlActive = true;
		StartCoroutine_Auto(DrawingName(0));
	}

		/// <summary>
		/// Same sequence as CallCharacters, using callState 3 and the ability row. The preview is
		/// always rebuilt from ActiveChar, which removes any silhouette left from the character
		/// row.
		/// </summary>
		public virtual IEnumerator  CallAbilities () {
		 isCharacterMenu = false;
		 if( (bool)InnAppActiveMesh )
		{
			MeshApereance = 2;
			yield return new WaitForSeconds(0.5f);
		}
		 BuyBottn.collider.enabled = false;
		 BuyBottn.renderer.enabled = false;
		 CurrencyPot.renderer.enabled = false;
		 CurrencyDoll.renderer.enabled = false;
		 UseBottn.collider.enabled = false;
		 UseBottn.renderer.enabled = false;
		 AddBottn.renderer.enabled = false;
		 AddBottn.collider.enabled = false;
		 BigBuyBottn.renderer.enabled = false;
		 BigBuyBottn.collider.enabled = false;
		LoadingSign = 0;
		 ControlActive = false;
		callState = 3;
		 TimerSlot = Time.time;
		StartCoroutine_Auto(UpdateCharacter());
		if( (ActiveMassive==ShopCellMassive) )
			StartCoroutine_Auto(UpdateCharacter());
		ActiveMassive = AbilityCellMassive;
		yield return new WaitForSeconds(1);
		callState = 0;
		ControlActive = true;
		StartCoroutine_Auto(DrawingName(0));
	}

		/// <summary>
		/// Closing sequence: callState 4 slides the background plate up and fades the menu for 1
		/// second. After that the parent holder, and this component with it, is destroyed.
		/// </summary>
		public virtual IEnumerator  CallOfMassives () {
		 isCharacterMenu = false;
		 LoadingSign = 0;
		ControlActive = false;
		callState = 4;
		 TimerSlot = Time.time;
		// A null row stops input scrolling and drift during the close.
		ActiveMassive = null;
		((TextMesh)My_TextBar.GetComponent(typeof(TextMesh))).text = string.Empty;
		yield return new WaitForSeconds(1);
		 Destroy(transform.parent.gameObject);
	}

		/// <summary>
		/// Works only from the idle state, so a call during another transition does nothing beyond
		/// refreshing the InApp singleton. The character preview fades out, any old item mesh is
		/// destroyed, and "Loading..." shows until DataRecived is set.
		/// </summary>
		public virtual IEnumerator  CallInAppShop () {
		 Singleton<InApp>.Instance.ReCall();
		isCharacterMenu = false;
		if( callState==0 )
		{
			BuyBottn.collider.enabled = false;
			BuyBottn.renderer.enabled = false;
			CurrencyPot.renderer.enabled = false;
			CurrencyDoll.renderer.enabled = false;
			UseBottn.collider.enabled = false;
			UseBottn.renderer.enabled = false;
			outOfStock.renderer.enabled = false;
			AddBottn.renderer.enabled = false;
			AddBottn.collider.enabled = false;
			BigBuyBottn.renderer.enabled = false;
			BigBuyBottn.collider.enabled = false;
			if( (bool)CharacterMesh )
				CharApereance = 2;
			if( (bool)InnAppActiveMesh )
				UnityEngine.Object.Destroy(InnAppActiveMesh.gameObject);
			if( !DataRecived )
			{
				 LoadingSign = 1;
				InAppShopState = 1;
			}
			else StartCoroutine_Auto(UpdateInApp(true));
			// UpdateInApp(true) forces item mesh index 1 and, after any fades, sets MeshApereance
			// to 3. LateUpdate spawns that mesh once the 2-second transition has returned
			// callState to 0.
			StartCoroutine_Auto(UpdateInApp(true));
			ControlActive = false;
			callState = 5;
			TimerSlot = Time.time;
			ActiveMassive = ShopCellMassive;
			((TouchControllerSc)(GameObject.Find("TouchControl").GetComponent(typeof(TouchControllerSc)))).ActiveMassive = ((TouchControllerSc)(GameObject.Find("TouchControl").GetComponent(typeof(TouchControllerSc)))).ShopCellMassive;
			// Starts the 0.5-second quiet period before LateUpdate's own mesh refresh.
			InnAppMAT = Time.time;
			yield return new WaitForSeconds(2);
			callState = 0;
			ControlActive = true;
		}
	}

		/// <summary>
		/// Per-frame driver for spins, transitions, scrolling, drift, preview fades, mesh spawning
		/// and the loading text.
		/// </summary>
		public virtual void  LateUpdate () {
		 if( (bool)InnAppActiveMesh )
		{
			Vector3 meshRotation = InnAppActiveMesh.localEulerAngles;
			// Adds 0.25 degrees per frame, so the spin speed depends on frame rate.
			meshRotation.y = InnAppActiveMesh.localEulerAngles.y+0.25f;
			InnAppActiveMesh.localEulerAngles = meshRotation;
		}
		if( Testbtn )
		{
			Testbtn = false;
			StartCoroutine(CallInAppShop());
		}
		// After 0.5 seconds without trigger activity in the shop row, the preview is refreshed
		// once for the current target. InnAppWasCalled blocks repeats until OnTriggerStay clears
		// it.
		if( (ActiveMassive==ShopCellMassive) && !InnAppWasCalled && !(InnAppMAT+0.5f>=Time.time) )
		{
			InnAppWasCalled = true;
			StartCoroutine(UpdateInApp(false));
		}
		if( callState==1 )
		{
			Vector3 buttonsPosition = MenuBotton2.localPosition;
			// Mathf.SmoothStep clamps its progress to 0..1. At a rate of 1.1, the buttons reach
			// -1.217 after about 0.91 seconds. Example: at 0.5 seconds progress is 0.55.
			buttonsPosition.y = Mathf.SmoothStep(-2, -1.217f, (Time.time-TimerSlot)*1.1f);
			MenuBotton2.localPosition = buttonsPosition;
			MenuTransp = Mathf.SmoothStep(0, 1, (Time.time-TimerSlot)*1);
			renderer.material.SetFloat("_MaskPow", MenuTransp);
			My_LevelBar.renderer.material.SetFloat("_MaskPow", MenuTransp);
			My_LevelCell.renderer.material.SetFloat("_MaskPow", MenuTransp);
			CharacterMesh.renderer.material.SetFloat("_MaskPow", MenuTransp);
		}
		if( callState==4 )
		{
			Vector3 platePosition = BackgroundPlate.localPosition;
			// The plate rises from -0.18 to 6 over about 1.11 seconds, slightly longer than the
			// 1-second close before destruction.
			platePosition.y = Mathf.SmoothStep(-0.18f, 6, (Time.time-TimerSlot)*0.9f);
			BackgroundPlate.localPosition = platePosition;
			if( (bool)CharacterButton )
			{
				Vector3 characterButtonPosition = CharacterButton.localPosition;
				characterButtonPosition.x = Mathf.SmoothStep(1.03f, 1.6f, (Time.time-TimerSlot)*1.1f);
				CharacterButton.localPosition = characterButtonPosition;
			}
			Vector3 buttonsPosition = MenuBotton2.localPosition;
			buttonsPosition.y = Mathf.SmoothStep(-1.217f, -2, (Time.time-TimerSlot)*1.1f);
			MenuBotton2.localPosition = buttonsPosition;
			// The fade runs from 1 to 0 at rate 0.85, so it is not complete when the holder is
			// destroyed after 1 second.
			MenuTransp = Mathf.SmoothStep(1, 0, (Time.time-TimerSlot)*0.85f);
			MenuBotton.renderer.material.SetFloat("_MaskPow", MenuTransp);
			renderer.material.SetFloat("_MaskPow", MenuTransp);
			My_LevelBar.renderer.material.SetFloat("_MaskPow", MenuTransp);
			My_LevelCell.renderer.material.SetFloat("_MaskPow", MenuTransp);
			CharacterMesh.renderer.material.SetFloat("_MaskPow", MenuTransp);
		}
		// The start value is each row's current position, so every frame moves the row by a
		// smoothstep(progress) share of the remaining distance to its target. Example: at 0.5
		// seconds with rate 0.45, progress is 0.225 and the share is about 0.13.
		if( callState==1 )
		{
			Vector3 activePosition = ActiveMassive.localPosition;
			activePosition.x = Mathf.SmoothStep(ActiveMassive.localPosition.x, 0, (Time.time-TimerSlot)*0.45f);
			ActiveMassive.localPosition = activePosition;
		}
		else
		if( callState==2 )
		{
			// Character view: shop row parked at 6.7, ability row at -6.7, character row centred
			// at 1.07.
			Vector3 shopPosition = ShopCellMassive.localPosition;
			shopPosition.x = Mathf.SmoothStep(ShopCellMassive.localPosition.x, 6.7f, (Time.time-TimerSlot)*0.45f);
			ShopCellMassive.localPosition = shopPosition;
			Vector3 abilityPosition = AbilityCellMassive.localPosition;
			abilityPosition.x = Mathf.SmoothStep(AbilityCellMassive.localPosition.x, -6.7f, (Time.time-TimerSlot)*0.45f);
			AbilityCellMassive.localPosition = abilityPosition;
			Vector3 charactersPosition = CharactersCellMassive.localPosition;
			charactersPosition.x = Mathf.SmoothStep(CharactersCellMassive.localPosition.x, 1.07f, (Time.time-TimerSlot)*0.65f);
			CharactersCellMassive.localPosition = charactersPosition;
		}
		else
		if( callState==3 )
		{
			// Ability view: ability row centred at 0, the other two parked at 7.2 and 6.7.
			Vector3 shopPosition = ShopCellMassive.localPosition;
			shopPosition.x = Mathf.SmoothStep(ShopCellMassive.localPosition.x, 7.2f, (Time.time-TimerSlot)*0.45f);
			ShopCellMassive.localPosition = shopPosition;
			Vector3 abilityPosition = AbilityCellMassive.localPosition;
			abilityPosition.x = Mathf.SmoothStep(AbilityCellMassive.localPosition.x, 0, (Time.time-TimerSlot)*0.45f);
			AbilityCellMassive.localPosition = abilityPosition;
			Vector3 charactersPosition = CharactersCellMassive.localPosition;
			charactersPosition.x = Mathf.SmoothStep(CharactersCellMassive.localPosition.x, 6.7f, (Time.time-TimerSlot)*0.45f);
			CharactersCellMassive.localPosition = charactersPosition;
		}
		else
		if( callState==4 )
		{
			Vector3 shopPosition = ShopCellMassive.localPosition;
			shopPosition.x = Mathf.SmoothStep(ShopCellMassive.localPosition.x, 7.2f, (Time.time-TimerSlot)*0.45f);
			ShopCellMassive.localPosition = shopPosition;
			Vector3 abilityPosition = AbilityCellMassive.localPosition;
			abilityPosition.x = Mathf.SmoothStep(AbilityCellMassive.localPosition.x, -6.7f, (Time.time-TimerSlot)*0.45f);
			AbilityCellMassive.localPosition = abilityPosition;
			Vector3 charactersPosition = CharactersCellMassive.localPosition;
			charactersPosition.x = Mathf.SmoothStep(CharactersCellMassive.localPosition.x, 6.7f, (Time.time-TimerSlot)*0.45f);
			CharactersCellMassive.localPosition = charactersPosition;
		}
		else
		if( callState==5 )
		{
			// Shop view: shop row centred at 0, abilities and characters pushed left to -7.2 and
			// -9.7.
			Vector3 shopPosition = ShopCellMassive.localPosition;
			shopPosition.x = Mathf.SmoothStep(ShopCellMassive.localPosition.x, 0, (Time.time-TimerSlot)*0.45f);
			ShopCellMassive.localPosition = shopPosition;
			Vector3 abilityPosition = AbilityCellMassive.localPosition;
			abilityPosition.x = Mathf.SmoothStep(AbilityCellMassive.localPosition.x, -7.2f, (Time.time-TimerSlot)*0.45f);
			AbilityCellMassive.localPosition = abilityPosition;
			Vector3 charactersPosition = CharactersCellMassive.localPosition;
			charactersPosition.x = Mathf.SmoothStep(CharactersCellMassive.localPosition.x, -9.7f, (Time.time-TimerSlot)*0.45f);
			CharactersCellMassive.localPosition = charactersPosition;
		}
		else
		if( callState==6 )
		{
			// Promo view: like the character view, but the character row stops at -4.58.
			Vector3 shopPosition = ShopCellMassive.localPosition;
			shopPosition.x = Mathf.SmoothStep(ShopCellMassive.localPosition.x, 6.7f, (Time.time-TimerSlot)*0.45f);
			ShopCellMassive.localPosition = shopPosition;
			Vector3 abilityPosition = AbilityCellMassive.localPosition;
			abilityPosition.x = Mathf.SmoothStep(AbilityCellMassive.localPosition.x, -6.7f, (Time.time-TimerSlot)*0.45f);
			AbilityCellMassive.localPosition = abilityPosition;
			Vector3 charactersPosition = CharactersCellMassive.localPosition;
			charactersPosition.x = Mathf.SmoothStep(CharactersCellMassive.localPosition.x, -4.58f, (Time.time-TimerSlot)*0.65f);
			CharactersCellMassive.localPosition = charactersPosition;
		}
		// The horizontal input axis moves the active row by 0.03 units per frame.
		if( ControlActive && (bool)ActiveMassive )
			ActiveMassive.Translate(Input.GetAxis("Horizontal")*0.03f, 0, 0);
		// Requests from TempCallingControl are handled only while idle. One that arrives
		// mid-transition waits.
		if( callState==0 )
		{
			if( TempCallingControl==1 )
			{
				TempCallingControl = 0;
				CallCharacters();
			}
			if( TempCallingControl==2 )
			{
				TempCallingControl = 0;
				StartCoroutine(CallAbilities());
			}
			if( TempCallingControl==3 )
			{
				TempCallingControl = 0;
				StartCoroutine(CallOfMassives());
			}
		}
		// While a cell is selected and no touch is active, the row drifts against that cell's
		// ScaleFactor, scaled by 0.001 per frame.
		if( (bool)SelectedCell && (bool)ActiveMassive && (bool)TargetSc && !TouchControl.ActiveTarget && callState==0 && ControlActive )
			ActiveMassive.Translate(-((StatCellSc)SelectedCell.GetComponent(typeof(StatCellSc))).ScaleFactor*0.001f, 0, 0);
		// With no selection and no touch, the row drifts only when the target's ScaleFactor is
		// larger than 1.5 in magnitude. The factor of 0.00026 is smaller than in the selected
		// case.
		if( (bool)ActiveMassive && !TouchControl.ActiveTarget && !SelectedCell && (bool)TargetSc && (!(Mathf.Abs(((StatCellSc)TargetSc.GetComponent(typeof(StatCellSc))).ScaleFactor)<=1.5f)) && ControlActive )
			ActiveMassive.Translate(-((StatCellSc)TargetSc.GetComponent(typeof(StatCellSc))).ScaleFactor*0.00026f, 0, 0);
		if( CharApereance==1 )
		{
			// Eases _MaskPow toward 1 at a rate of 3 per second of frame time. Above 0.98 it snaps
			// to 1 and the fade ends.
			CharacterMesh.renderer.material.SetFloat("_MaskPow", Mathf.Lerp(CharacterMesh.renderer.material.GetFloat("_MaskPow"), 1, Time.deltaTime*3));
			if( !(CharacterMesh.renderer.material.GetFloat("_MaskPow")<=0.98f) )
			{
				CharApereance = 0;
				CharacterMesh.renderer.material.SetFloat("_MaskPow", 1);
			}
		}
		if( CharApereance==2 )
		{
			// The fade-out is faster, at rate 7. Below 0.05 the model root (the parent of the
			// "Render" child) is destroyed.
			CharacterMesh.renderer.material.SetFloat("_MaskPow", Mathf.Lerp(CharacterMesh.renderer.material.GetFloat("_MaskPow"), 0, Time.deltaTime*7));
			if( !(CharacterMesh.renderer.material.GetFloat("_MaskPow")>=0.05f) )
			{
				CharApereance = 0;
				UnityEngine.Object.Destroy(CharacterMesh.parent.gameObject);
			}
		}
		if( MeshApereance==1 )
		{
			// Same ease-in for the item mesh, using the mask component's Test value at rate 5.
			InnAppmeshMask.Test = Mathf.Lerp(InnAppmeshMask.Test, 1, Time.deltaTime*5);
			if( !(InnAppmeshMask.Test<=0.98f) )
			{
				MeshApereance = 0;
				InnAppmeshMask.Test = 1;
			}
		}
		if( MeshApereance==2 && (bool)InnAppActiveMesh )
		{
			// Once the mesh is destroyed, InnAppActiveMesh is null and this block stops running
			// even though MeshApereance is still 2.
			InnAppmeshMask.Test = Mathf.Lerp(InnAppmeshMask.Test, 0, Time.deltaTime*9);
			if( !(InnAppmeshMask.Test>=0.05f) )
			{
				CharApereance = 0;
				UnityEngine.Object.Destroy(InnAppActiveMesh.gameObject);
			}
		}
		// A spawn request waits until no mesh exists, the shop row is active and callState is
		// idle. If the shop row is no longer active, the request is dropped.
		if( MeshApereance==3 )
		if( !InnAppActiveMesh && ActiveMassive==ShopCellMassive && callState==0 )
		{
			// The holder is turned to a different angle for item meshes than for characters.
			// UpdateCharacter and BlackCharacterPrevie turn it back.
			CharacterHolder.transform.localEulerAngles = new Vector3(24, 142, 342);
			InnAppActiveMesh = (Transform)UnityEngine.Object.Instantiate(InAppMeshArray[Meshselect], transform.position, transform.rotation);
			InnAppActiveMesh.parent = CharacterHolder;
			InnAppActiveMesh.transform.localScale = new Vector3(3, 3, 3);
			InnAppActiveMesh.transform.localEulerAngles = Vector3.zero;
			InnAppActiveMesh.transform.localPosition = new Vector3(-0.1f, 0.55f, 0);
			// The mask component lives on the "mesh" child. Setting MeshApereance to 1 starts its
			// fade-in.
			InnAppActiveMeshRotTg = InnAppActiveMesh.Find("mesh");
			InnAppmeshMask = (InAppShopMaskControlSc)(InnAppActiveMeshRotTg.GetComponent(typeof(InAppShopMaskControlSc)));
			MeshApereance = 1;
		}
		else
		if( !InnAppActiveMesh && ActiveMassive!=ShopCellMassive )
			MeshApereance = 0;
		// First step of the loading animation: currency icons, description and price are blanked,
		// and the title moves to its loading position.
		if( LoadingSign==1 )
		{
			CurrencyPot.renderer.enabled = false;
			CurrencyDoll.renderer.enabled = false;
			LoadingSigntimer = Time.time+0.3f;
			// DrawingName moves this title back to z 0.1909 when real text is drawn.
			My_TextBar.transform.localPosition = new Vector3(0.1919f, -0.15f, 0.5978f);
			((TextMesh)My_TextBar.GetComponent(typeof(TextMesh))).text = "Loading...";
			((TextMesh)My_DiscrBar.GetComponent(typeof(TextMesh))).text = " ";
			((TextMesh)Price.GetComponent(typeof(TextMesh))).text = " ";
			LoadingSign = 2;
		}
		// Steps 2 to 5 each wait 0.3 seconds and then remove one dot, with the last step going
		// back to three dots. A full cycle therefore takes 1.2 seconds.
		if( LoadingSign==2 && !(LoadingSigntimer>=Time.time) )
		{
			LoadingSigntimer = Time.time+0.3f;
			LoadingSign = 3;
			((TextMesh)My_TextBar.GetComponent(typeof(TextMesh))).text = "Loading..";
		}
		if( LoadingSign==3 && !(LoadingSigntimer>=Time.time) )
		{
			LoadingSigntimer = Time.time+0.3f;
			LoadingSign = 4;
			((TextMesh)My_TextBar.GetComponent(typeof(TextMesh))).text = "Loading.";
		}
		if( LoadingSign==4 && !(LoadingSigntimer>=Time.time) )
		{
			LoadingSigntimer = Time.time+0.3f;
			LoadingSign = 5;
			((TextMesh)My_TextBar.GetComponent(typeof(TextMesh))).text = "Loading";
		}
		if( LoadingSign==5 && !(LoadingSigntimer>=Time.time) )
		{
			LoadingSigntimer = Time.time+0.3f;
			LoadingSign = 2;
			((TextMesh)My_TextBar.GetComponent(typeof(TextMesh))).text = "Loading...";
		}
	}

		/// <summary>
		/// True only for the two partner character keys, "Ch_17" and "Ch_18".
		/// </summary>
		public virtual bool  IsItCrossPromoChart ( string str  ) {
		
		return (str == "Ch_17" || str == "Ch_18");
	}

		public virtual void  OnTriggerStay ( Collider target  ) {
		
		// The counter runs 1 to 30 and resets, so the body runs on every 30th stay callback rather
		// than on every physics step.
		if( (counterStayIn+=1) % 30 == 0 )		{
			 counterStayIn = 0;
			if( target.name=="StatsCell" )
			{
				TargetSc = (StatCellSc)(target.GetComponent(typeof(StatCellSc)));
				TargetLevel = ((StatCellSc)(TargetSc.GetComponent(typeof(StatCellSc)))).Level;
				TargetName = ((StatCellSc)(TargetSc.GetComponent(typeof(StatCellSc)))).Name;
				TargetDiscr = ((StatCellSc)(TargetSc.GetComponent(typeof(StatCellSc)))).Description;
				if( callState==0 )
				{
					// In the shop row the panel is drawn only after store data has arrived. Until
					// then the loading text stays.
					if( (!(ActiveMassive==ShopCellMassive) || DataRecived) )
						StartCoroutine_Auto(DrawingName(0));
				}

				// Builds a silhouette only when characterPrevieIn is false, and sets it to true
				// right away, so there is one preview per reset of that flag.
				if (isCharacterMenu && characterPrevieIn == false) {
					characterPrevieIn = true;
					BlackCharacterPrevie(TargetSc.MyKey);
				}
			}

			// Any activity in the shop row restarts the 0.5-second quiet period and rearms the
			// mesh refresh in LateUpdate.
			if( ActiveMassive==ShopCellMassive )
			{
				InnAppWasCalled = false;
				InnAppMAT = Time.time;
			}
		}
	}

		/// <summary>
		/// Leaving a cell in the character row fades the current preview out.
		/// </summary>
		public virtual void  OnTriggerExit () {
		
		if( isCharacterMenu && (bool)CharacterMesh )
			CharApereance = 2;
	}

		/// <summary>
		/// Shows the character for a cell key. Unknown keys map to -1 and return with nothing
		/// changed. The existing preview is replaced, and the silhouette shader is used unless this
		/// is the currently active character.
		/// </summary>
		public virtual void  BlackCharacterPrevie ( string str  ) {
		
		int Charselect = GetCharacterIndexByID(str);
		if( Charselect==-1 ) return;
		foreach (Transform child in CharacterHolder)
		{
			UnityEngine.Object.Destroy(child.gameObject);
		}
		CharacterMesh = (Transform)UnityEngine.Object.Instantiate(Singleton<CharactersHolder>.Instance.GetCharacter(Charselect), transform.position, transform.rotation);
		CharacterHolder.transform.localEulerAngles = new Vector3(19, 143, -13);
		CharacterMesh.parent = CharacterHolder;
		CharacterMesh.transform.localScale = Vector3.one;
		if( Charselect==3 )
			CharacterMesh.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		CharacterMesh.transform.localEulerAngles = Vector3.zero;
		CharacterMesh.transform.localPosition = Vector3.zero;
		if( (ScoobySwitcher)CharacterMesh.GetComponent(typeof(ScoobySwitcher))==null )
		{
			CharacterMesh.animation.CrossFade("Run", 0.1f);
			CharacterMesh.animation.Blend("Run2", 0.5f);
			CharacterMesh.animation["Run"].speed = 0.25f;
			CharacterMesh.animation["Run2"].speed = 0.25f;
		}
		else
		{
			CharacterMesh.animation.Play("Run");
			CharacterMesh.animation["Run"].speed = 0.25f;
			// The switcher-based models also need their children on this object's layer, so the
			// layer is set recursively.
			SetLayerRecursively(CharacterMesh.gameObject, gameObject.layer);
		}
		CharacterMesh = CharacterMesh.FindChild("Render");
		Texture TextureSlot = CharacterMesh.renderer.material.GetTexture("_Main");
		int activeChar = PlayerPrefs.GetInt("ActiveChar");
		// Example: for "Ch_5" the index is 2. If "ActiveChar" is also 2, the normal shader is
		// used; otherwise the black one.
		if (activeChar!=Charselect) 	CharacterMesh.renderer.material.shader = blackShader;
		else CharacterMesh.renderer.material.shader = normShader;
		CharacterMesh.renderer.material.SetTexture("_Main", TextureSlot);
		CharacterMesh.renderer.material.SetFloat("_MaskPow", 0);
		CharacterMesh.gameObject.layer = 18;
		// The new preview starts hidden and fades in through LateUpdate.
		CharApereance = 1;
	}

	/// <summary>
	/// Depth-first: each object gets the layer before its children are visited.
	/// </summary>
	public virtual void  SetLayerRecursively ( GameObject obj , int newLayer  ) {
		obj.layer = newLayer;
		foreach (Transform child in obj.transform)
		{
			SetLayerRecursively(child.gameObject, newLayer);
		}
	}

	public bool characterPrevieIn;

	/// <summary>
	/// Maps a character key to its index in the character list, for example "Ch_3" to 0 and "Ch_17"
	/// to 16. Any other string returns -1.
	/// </summary>
	public virtual int  GetCharacterIndexByID ( string charID  ) {
		return charID == "Ch_5" ? 2 : (charID == "Ch_8" ? 1 : (charID == "Ch_3" ? 0 : (charID == "Ch_4" ? 4 : (charID == "Ch_6" ? 5 : (charID == "Ch_7" ? 3 : (charID == "Ch_1" ? 6 : (charID == "Ch_2" ? 7 : (charID == "Ch_9" ? 8 : (charID == "Ch_10" ? 9 : (charID == "Ch_11" ? 10 : (charID == "Ch_12" ? 11 : (charID == "Ch_13" ? 12 : (charID == "Ch_14" ? 13 : (charID == "Ch_15" ? 14 : (charID == "Ch_16" ? 15 : (charID == "Ch_17" ? 16 : (charID == "Ch_18" ? 17 : (charID == "Ch_19" ? 18 : (charID == "Ch_20" ? 19 : (charID == "Ch_21" ? 20 : (charID == "Ch_22" ? 21 : (charID == "Ch_23" ? 22 : (charID == "Ch_24" ? 23 : -1)))))))))))))))))))))));
	}

	/// <summary>
	/// Character price in currency by key. The two partner keys cost 0, "Ch_1" costs 10, and
	/// unknown keys also return 0.
	/// </summary>
	public virtual int  GetCharacterPriceByID ( string charID  ) {
		return charID == "Ch_5" ? 25000 : (charID == "Ch_8" ? 25000 : (charID == "Ch_3" ? 10000 : (charID == "Ch_4" ? 10000 : (charID == "Ch_6" ? 25000 : (charID == "Ch_7" ? 25000 : (charID == "Ch_1" ? 10 : (charID == "Ch_2" ? 10000 : (charID == "Ch_9" ? 25000 : (charID == "Ch_10" ? 25000 : (charID == "Ch_11" ? 25000 : (charID == "Ch_12" ? 15000 : (charID == "Ch_13" ? 15000 : (charID == "Ch_14" ? 15000 : (charID == "Ch_15" ? 25000 : (charID == "Ch_16" ? 25000 : (charID == "Ch_17" ? 0 : (charID == "Ch_18" ? 0 : (charID == "Ch_19" ? 10000 : (charID == "Ch_20" ? 10000 : (charID == "Ch_21" ? 15000 : (charID == "Ch_22" ? 15000 : (charID == "Ch_23" ? 25000 : (charID == "Ch_24" ? 25000 : 0)))))))))))))))))))))));
	}

	public bool isAddLevelBlocking;

	/// <summary>
	/// Clears isAddLevelBlocking.
	/// </summary>
	public virtual void  EndBlocking () {
		isAddLevelBlocking = false;
	}

		/// <summary>
		/// Handles the buy/use button for the current target. Ability and use-item purchases
		/// subtract the price and add 1 to the stored level. A character purchase marks it owned
		/// and active. An owned character becomes active, and a paid item starts a store purchase.
		/// </summary>
		public virtual void  AddLevel () {
		
		int priceCalc;
		int Yel = 0;
		if( (bool)TargetSc )
		{
			priceCalc = new int();
			// Ability price grows with the current level: 250, 1000, 2500, 5000, 7500 for levels 0
			// to 4. Level 5 is the cap and skips this block. Example: at level 2 with a balance of
			// 3000, 2500 is paid, 500 remains and the level becomes 3.
			if( (TargetSc.cellType==CellType.Ability && TargetSc.Level!=5) )
			{
				if( TargetSc.Level==0 )
					priceCalc = 250;
				else
				if( TargetSc.Level==1 )
					priceCalc = 1000;
				else
				if( TargetSc.Level==2 )
					priceCalc = 2500;
				else
				if( TargetSc.Level==3 )
					priceCalc = 5000;
				else
				if( TargetSc.Level==4 )
					priceCalc = 7500;
				// When the balance is lower than the price, nothing is changed.
				if( PlayerPrefs.GetInt("Cpu_Serial")>=priceCalc )
				{
					PlayerPrefs.SetInt("Cpu_Serial", PlayerPrefs.GetInt("Cpu_Serial")-priceCalc);
					Yel = PlayerPrefs.GetInt(TargetSc.MyKey);
					PlayerPrefs.SetInt(TargetSc.MyKey, Yel+1);
					Sound.PlayBuy1();
					PlayerPrefs.Save();
					TargetSc.DrawingLevel();
					StartCoroutine_Auto(DrawingName(0));
					UpdateMoney();
				}
			}
			// An unowned character costs the table price. The saved flag becomes 1 and the
			// character becomes the active one. The silhouette is switched to the normal shader
			// and faded in from 0.
			if( (TargetSc.cellType==CellType.Character && TargetSc.Level!=1) )
			{
				priceCalc = GetCharacterPriceByID(TargetSc.MyKey);
				if( PlayerPrefs.GetInt("Cpu_Serial")>=priceCalc )
				{
					PlayerPrefs.SetInt("Cpu_Serial", PlayerPrefs.GetInt("Cpu_Serial")-priceCalc);
					PlayerPrefs.SetInt(TargetSc.MyKey, Yel+1);
					Sound.PlayBuy1();
					PlayerPrefs.Save();
					PlayerPrefs.SetInt("ActiveChar", GetCharacterIndexByID(TargetSc.MyKey));
					TargetSc.DrawingLevel();
					UpdateMoney();
					StartCoroutine_Auto(DrawingName(0));
					((Renderer)UseBottn.GetComponent(typeof(Renderer))).material.color = useBtnDisableColor;
					((BottonSc)UseBottn.GetComponent(typeof(BottonSc))).enabled = false;
					if( CharacterMesh != null )
					{
						Texture TextureSlot = CharacterMesh.renderer.material.GetTexture("_Main");
						CharacterMesh.renderer.material.shader = normShader;
						CharacterMesh.renderer.material.SetTexture("_Main", TextureSlot);
						CharacterMesh.renderer.material.SetFloat("_MaskPow", 0);
						CharApereance = 1;
					}
				}
			}
			else
			if( (TargetSc.cellType==CellType.Character && TargetSc.Level==1 && !(CharChangeTimer>=Time.time)) )
			{
				// For an already owned character, a 2-second cooldown stops repeated presses from
				// restarting the preview swap.
				CharChangeTimer = Time.time+2;
				PlayerPrefs.SetInt("ActiveChar", GetCharacterIndexByID(TargetSc.MyKey));
				StartCoroutine_Auto(UpdateCharacter());
				((Renderer)UseBottn.GetComponent(typeof(Renderer))).material.color = useBtnDisableColor;
				((BottonSc)UseBottn.GetComponent(typeof(BottonSc))).enabled = false;
			}
			
		  // Use items: "Sk_7" costs 1000 plus 500 per owned level (level 2 gives 2000), "Sk_8"
		  // costs 2500 and "Sk_9" costs 5000.
		  if( TargetSc.cellType==CellType.UseAbility )
		  {
		   if( TargetSc.MyKey=="Sk_7" )
				priceCalc = 1000+TargetSc.Level*500;
		   if( TargetSc.MyKey=="Sk_8" )
				priceCalc = 2500;
		   if( TargetSc.MyKey=="Sk_9" )
				priceCalc = 5000;
			if( PlayerPrefs.GetInt("Cpu_Serial")>=priceCalc )
			{
				PlayerPrefs.SetInt("Cpu_Serial", PlayerPrefs.GetInt("Cpu_Serial")-priceCalc);
				Yel = PlayerPrefs.GetInt(TargetSc.MyKey);
				PlayerPrefs.SetInt(TargetSc.MyKey, Yel+1);
				Sound.PlayBuy2();
				PlayerPrefs.Save();
				TargetSc.DrawingLevel();
				StartCoroutine_Auto(DrawingName(0));
				UpdateMoney();
			}
		 }
		// Paid items turn input off and half-whiten the screen before the store purchase is
		// requested with the cell's MyId.
		if( TargetSc.cellType==CellType.InAppShopItem )
		{
			ControlActive = false;
			((WhiteBodySc)(GameObject.Find("BlackBody").GetComponent(typeof(WhiteBodySc)))).HalfWayWhite();
			Singleton<InApp>.Instance.PurchaceConsumable(TargetSc.MyId, null, false);
		}
		}
	}



	/// <summary>
	/// Redraws the info panel for TargetSc after a delay given in seconds. For each cell type it
	/// shows the matching buttons, currency icon, price text, name and description.
	/// </summary>
	public virtual IEnumerator  DrawingName ( object  delay  ) {
		
		yield return new WaitForSeconds(RuntimeServices.UnboxSingle(delay));
		if( (bool)TargetSc )
		{
			// Real content replaces any running loading animation.
			LoadingSign = 0;
			// Partner characters unlock only through the partner game, so their buy button is locked.
			TouchControl.isUseButtonLocked = IsItCrossPromoChart(TargetSc.MyKey) && PlayerPrefs.GetInt(TargetSc.MyKey) == 0;
			int priceCalc;
			priceCalc = new int();
			// Uses the same level price table as AddLevel. At level 5 the out-of-stock marker
			// shows and the price stays 0, so the price text is blank.
			if( TargetSc.cellType==CellType.Ability )
			{
				if( TargetSc.Level==0 )
				{
					priceCalc = 250;
					outOfStock.renderer.enabled = false;
				}
				else
				if( TargetSc.Level==1 )
				{
					priceCalc = 1000;
					outOfStock.renderer.enabled = false;
				}
				else
				if( TargetSc.Level==2 )
				{
					priceCalc = 2500;
					outOfStock.renderer.enabled = false;
				}
				else
				if( TargetSc.Level==3 )
				{
					priceCalc = 5000;
					outOfStock.renderer.enabled = false;
				}
				else
				if( TargetSc.Level==4 )
				{
					priceCalc = 7500;
					outOfStock.renderer.enabled = false;
				}
				else
				if( TargetSc.Level==5 )
					outOfStock.renderer.enabled = true;
				BuyBottn.collider.enabled = true;
				BuyBottn.renderer.enabled = true;
				CurrencyPot.renderer.enabled = true;
				CurrencyDoll.renderer.enabled = false;
				UseBottn.collider.enabled = false;
				UseBottn.renderer.enabled = false;
				AddBottn.renderer.enabled = true;
				AddBottn.collider.enabled = true;
				BigBuyBottn.renderer.enabled = false;
				BigBuyBottn.collider.enabled = false;
			}
		  if( TargetSc.cellType==CellType.UseAbility )
		  {
		   if( TargetSc.MyKey=="Sk_7" )
				priceCalc = 1000+TargetSc.Level*500;
		   if( TargetSc.MyKey=="Sk_8" )
				priceCalc = 2500;
		   if( TargetSc.MyKey=="Sk_9" )
				priceCalc = 5000;
			BuyBottn.collider.enabled = true;
			BuyBottn.renderer.enabled = true;
			CurrencyPot.renderer.enabled = true;
			CurrencyDoll.renderer.enabled = false;
			UseBottn.collider.enabled = false;
			UseBottn.renderer.enabled = false;
			outOfStock.renderer.enabled = false;
			AddBottn.renderer.enabled = true;
			AddBottn.collider.enabled = true;
			BigBuyBottn.renderer.enabled = false;
			BigBuyBottn.collider.enabled = false;
		 }
		 // Unowned characters show the buy button with the table price. Owned ones show the use
		 // button and no price.
		 if( (TargetSc.cellType==CellType.Character && PlayerPrefs.GetInt(TargetSc.MyKey)==0) )
		 {
		   priceCalc = GetCharacterPriceByID(TargetSc.MyKey);
			BuyBottn.collider.enabled = true;
			BuyBottn.renderer.enabled = true;
			CurrencyPot.renderer.enabled = true;
			CurrencyDoll.renderer.enabled = false;
			UseBottn.collider.enabled = false;
			UseBottn.renderer.enabled = false;
			outOfStock.renderer.enabled = false;
			AddBottn.renderer.enabled = true;
			AddBottn.collider.enabled = true;
			BigBuyBottn.renderer.enabled = false;
			BigBuyBottn.collider.enabled = false;
		}
		 else
		 if( TargetSc.cellType==CellType.Character )
		 {
			BuyBottn.collider.enabled = false;
			BuyBottn.renderer.enabled = false;
			CurrencyPot.renderer.enabled = false;
			CurrencyDoll.renderer.enabled = false;
			UseBottn.collider.enabled = true;
			UseBottn.renderer.enabled = true;
			outOfStock.renderer.enabled = false;
			AddBottn.renderer.enabled = true;
			AddBottn.collider.enabled = true;
			BigBuyBottn.renderer.enabled = false;
			BigBuyBottn.collider.enabled = false;
		        priceCalc = 0;
		 }
		 // Paid items show the large buy button and the cell's own Price string in place of a
		 // computed number.
		 if( TargetSc.cellType==CellType.InAppShopItem )
		 {
				BuyBottn.collider.enabled = false;
				BuyBottn.renderer.enabled = false;
				UseBottn.collider.enabled = false;
				UseBottn.renderer.enabled = false;
				AddBottn.renderer.enabled = false;
				AddBottn.collider.enabled = false;
				outOfStock.renderer.enabled = false;
				BigBuyBottn.renderer.enabled = true;
				BigBuyBottn.collider.enabled = true;
				CurrencyPot.renderer.enabled = false;
				CurrencyDoll.renderer.enabled = true;
				((TextMesh)Price.GetComponent(typeof(TextMesh))).text = TargetSc.Price;
		 }
		 else
		 if( priceCalc!=0 )
		  	((TextMesh)Price.GetComponent(typeof(TextMesh))).text = priceCalc.ToString();
		 else
		 	((TextMesh)Price.GetComponent(typeof(TextMesh))).text = " ";
		 // Moves the title back from the loading position used by LateUpdate.
		 My_TextBar.transform.localPosition = new Vector3(0.1919f, -0.15f, 0.1909f);
		  ((TextMesh)My_TextBar.GetComponent(typeof(TextMesh))).text = TargetName;
		// Ability descriptions follow the level: levels 0 to 4 use Description to Description5,
		// and level 5 also uses Description5. All other types use the stored TargetDiscr.
		if( (bool)My_DiscrBar && (bool)((TextMesh)My_DiscrBar.GetComponent(typeof(TextMesh))) && (bool)TargetSc && (bool)((StatCellSc)TargetSc.GetComponent(typeof(StatCellSc))) )
		if( TargetSc.cellType==CellType.Ability )
		{
			if( TargetSc.Level==0 )
				((TextMesh)My_DiscrBar.GetComponent(typeof(TextMesh))).text = ((StatCellSc)(TargetSc.GetComponent(typeof(StatCellSc)))).Description;
			else
			if( TargetSc.Level==1 )
				((TextMesh)My_DiscrBar.GetComponent(typeof(TextMesh))).text = ((StatCellSc)(TargetSc.GetComponent(typeof(StatCellSc)))).Description2;
			else
			if( TargetSc.Level==2 )
				((TextMesh)My_DiscrBar.GetComponent(typeof(TextMesh))).text = ((StatCellSc)(TargetSc.GetComponent(typeof(StatCellSc)))).Description3;
			else
			if( TargetSc.Level==3 )
				((TextMesh)My_DiscrBar.GetComponent(typeof(TextMesh))).text = ((StatCellSc)(TargetSc.GetComponent(typeof(StatCellSc)))).Description4;
			else
			if( TargetSc.Level==4 )
				((TextMesh)My_DiscrBar.GetComponent(typeof(TextMesh))).text = ((StatCellSc)(TargetSc.GetComponent(typeof(StatCellSc)))).Description5;
			else
			if( TargetSc.Level==5 )
				((TextMesh)My_DiscrBar.GetComponent(typeof(TextMesh))).text = ((StatCellSc)(TargetSc.GetComponent(typeof(StatCellSc)))).Description5;
		}
		else
		 		((TextMesh)My_DiscrBar.GetComponent(typeof(TextMesh))).text = TargetDiscr;
		}
	}

		/// <summary>
		/// Shows the saved balance as plain digits.
		/// </summary>
		public virtual void  UpdateMoney () {
		((TextMesh)MoneyCount.GetComponent(typeof(TextMesh))).text = PlayerPrefs.GetInt("Cpu_Serial").ToString();
	}

	/// <summary>
	/// Fades out both the character and the item mesh, waits 0.5 seconds, then rebuilds the preview
	/// for "ActiveChar" with the menu shader and fades it in.
	/// </summary>
	public virtual IEnumerator  UpdateCharacter () {
		 if( (bool)CharacterMesh )
			CharApereance = 2;
		 if( (bool)InnAppActiveMesh )
			MeshApereance = 2;
		yield return new WaitForSeconds(0.5f);
		int Charselect = PlayerPrefs.GetInt("ActiveChar");
		foreach (Transform child in CharacterHolder)
		{
			UnityEngine.Object.Destroy(child.gameObject);
		}
		CharacterMesh = (Transform)UnityEngine.Object.Instantiate(Singleton<CharactersHolder>.Instance.GetCharacter(Charselect), transform.position, transform.rotation);
		// Restores the character viewing angle after the item-mesh spawn in LateUpdate changed it.
		CharacterHolder.transform.localEulerAngles = new Vector3(19, 143, -13);
		CharacterMesh.parent = CharacterHolder;
		CharacterMesh.transform.localScale = Vector3.one;
		if( Charselect==3 )
			CharacterMesh.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		CharacterMesh.transform.localEulerAngles = Vector3.zero;
		CharacterMesh.transform.localPosition = Vector3.zero;
		if( (ScoobySwitcher)CharacterMesh.GetComponent(typeof(ScoobySwitcher))==null )
		{
			CharacterMesh.animation.CrossFade("Run", 0.1f);
			CharacterMesh.animation.Blend("Run2", 0.5f);
			CharacterMesh.animation["Run"].speed = 0.25f;
			CharacterMesh.animation["Run2"].speed = 0.25f;
		}
		else
		{
			CharacterMesh.animation.Play("Run");
			CharacterMesh.animation["Run"].speed = 0.25f;
			SetLayerRecursively(CharacterMesh.gameObject, gameObject.layer);
		}
		CharacterMesh = CharacterMesh.FindChild("Render");
		Texture TextureSlot = CharacterMesh.renderer.material.GetTexture("_Main");
		CharacterMesh.renderer.material.shader = MenuShader;
		CharacterMesh.renderer.material.SetTexture("_Main", TextureSlot);
		CharacterMesh.renderer.material.SetFloat("_MaskPow", 0);
		CharacterMesh.gameObject.layer = 18;
		CharApereance = 1;
	}

	/// <summary>
	/// Shader for characters that are previewed but not active; normShader is for the active or
	/// just-bought one.
	/// </summary>
	public Shader blackShader;
	public Shader normShader;
	/// <summary>
	/// Chooses the item mesh index from the target key ("InApp_1" to "InApp_4" give 0 to 3) and
	/// starts a swap. Without UpdateAnyWay it swaps only when the index changed. A swap fades out
	/// the character and any item mesh, then sets MeshApereance to 3 so LateUpdate spawns the new
	/// mesh.
	/// </summary>
	public virtual IEnumerator  UpdateInApp ( bool UpdateAnyWay  ) {
		int oldmeshselect = Meshselect;
		if( (bool)TargetSc )
		{
			if( TargetSc.MyKey=="InApp_1" )
				Meshselect = 0;
			if( TargetSc.MyKey=="InApp_2" )
				Meshselect = 1;
			if( TargetSc.MyKey=="InApp_3" )
				Meshselect = 2;
			if( TargetSc.MyKey=="InApp_4" )
				Meshselect = 3;
		}
		if( !UpdateAnyWay && oldmeshselect!=Meshselect )
		{
			if( (bool)CharacterMesh )
			{
				CharApereance = 2;
				yield return new WaitForSeconds(0.5f);
			}
			if( (bool)InnAppActiveMesh )
			{
				MeshApereance = 2;
				yield return new WaitForSeconds(0.5f);
			}
			MeshApereance = 3;
		}
		else
		if( UpdateAnyWay )
		{
			// A forced update ignores the target and always shows item mesh 1.
			Meshselect = 1;
			if( (bool)CharacterMesh )
			{
				CharApereance = 2;
				yield return new WaitForSeconds(0.5f);
			}
			if( (bool)InnAppActiveMesh )
			{
				MeshApereance = 2;
				yield return new WaitForSeconds(0.5f);
			}
			MeshApereance = 3;
		}
	}
}

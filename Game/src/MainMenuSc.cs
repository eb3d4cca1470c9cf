/*
 * Runs the menu, play start, pause and resume flows. Other code sets menuSelection to a code, and
 * Update runs the matching action once. Play, pause and resume share TimeSlot, MusicState and
 * TimeState: an action stamps the real time and a state, and Update eases sound pitch and
 * Time.timeScale from that stamp each frame. Pausing happens in two steps: PouseIni starts the
 * slow-down and arms pouseTimer, and Update calls PouseIni2 half a real second later to build the
 * pause screen. Start must run before any action, because it caches Character and TouchControl.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable] // Для отображения переменых в окне редактора: 
public class MainMenuSc : MonoBehaviour {
	// Public:
	public int menuSelection; // Для обработки пунктов меню.
	public bool SocialLogged;
	public Transform PousePref;
	// Private:
	Transform InstSlot;
	Transform Character;
	Transform MenuCamera; // Камера главного меню
	Transform MainCamera; // Основная камера
	float FogDist = 65;
	float TimerSlot1; // Таймер для запуска игры
	bool IniState; // Состояние инициализации игры
	Transform ShopCamera;
	TouchControllerSc TouchControl;
	bool FirstStart = true;
	Transform backplate;
	public Transform CurrentCamera; // Текущая камера
	public Transform MusicSlot;
	public Transform SoundMain;
	public Transform Soundfoot; 
	public Transform SoundMagnet;
	public Transform SoundSlide;
	public Transform SoundWind;
	int  MusicState = 0;
	public int TimeState = 0;	
	float TimeSlot;
	public Transform iniPrefForObjectives;

	
	//--------------STARTS--------------
	public virtual void Start () {
		// Restores normal game speed on entry; fixedDeltaTime stays at 0.02 times timeScale so
		// physics steps scale with game time, the same pairing used wherever timeScale changes
		// below.
		Time.timeScale = 1; Time.fixedDeltaTime = 0.02f*Time.timeScale;
		Character = GameObject.Find("MainZombie").transform;
		MainCamera = GameObject.Find("Main Camera").transform;
		// Кэширование скриптов:
		TouchControl = (TouchControllerSc)GameObject.Find("TouchControl").GetComponent(typeof(TouchControllerSc));
	}  
	//--------------UPDATES--------------
	public virtual void Update () {
		// Для обработки пунктов меню.
		if (menuSelection == 9) {menuSelection = 0; TestSocial();}
		// Each code is cleared to 0 before its action runs, so the action fires once per request
		// and the later checks in the same frame see 0; values with no branch, such as 3 or 4,
		// stay set.
		if (menuSelection == 8) {menuSelection = 0; StartCoroutine(PouseDeac());}
		if (menuSelection == 7) {menuSelection = 0; PouseIni();}
		if (menuSelection == 6) {menuSelection = 0; StartCoroutine(ObjectivesIni());}
		if (menuSelection == 5) {menuSelection = 0; DeathScoreIniAfterShop();}
		if (menuSelection == 2) {menuSelection = 0; ShopIni();}
		if (menuSelection == 1) {menuSelection = 0; StartCoroutine(PlayIni());}// Старт игры крутится в корутине
		
 
		
		// IniState is set by PlayIni after its load wait; from then on every frame pins the
		// character speed at 28 and eases the fog.
		if (IniState) {			
			((CharacterControlerSc)Character.GetComponent(typeof(CharacterControlerSc))).Speed = 28;
			

			// Fog start eases from 45 to 65 over four seconds of game time after TimerSlot1; for
			// example, 2 s in gives t 0.5 and a start of 55, and the fog end stays 20 further out.
			FogDist = Mathf.SmoothStep(45,65,(Time.time-TimerSlot1)*0.25f);
			RenderSettings.fogStartDistance = FogDist;
			RenderSettings.fogEndDistance = RenderSettings.fogStartDistance+20;
		}


		// Pitch ramps are timed by real time since TimeSlot, so they keep running while timeScale
		// is near zero; in state 1 pitch falls from 1 to 0 over 0.5 s (0.25 s in gives 0.5) and
		// Lerp clamps it at 0 afterwards.
		if (SoundMain.audio.enabled) {
			if (MusicState == 1) {
				SoundMain.audio.pitch  = Mathf.Lerp(1,0,(Time.realtimeSinceStartup-TimeSlot)*2);
				Soundfoot.audio.pitch = Mathf.Lerp(1,0,(Time.realtimeSinceStartup-TimeSlot)*2);
				SoundMagnet.audio.pitch = Mathf.Lerp(1,0,(Time.realtimeSinceStartup-TimeSlot)*2);
				SoundSlide.audio.pitch = Mathf.Lerp(1,0,(Time.realtimeSinceStartup-TimeSlot)*2);
				SoundWind.audio.pitch = Mathf.Lerp(1,0,(Time.realtimeSinceStartup-TimeSlot)*2);
			}
			// In state 2 pitch rises from 0.3 to 1: main, foot and magnet take about 3.3 s (rate
			// 0.3), slide and wind take 0.5 s; once the main pitch passes 0.995, every source
			// snaps to 1 and the state clears.
			if (MusicState == 2) {
				SoundMain.audio.pitch  = Mathf.Lerp(0.3f,1,(Time.realtimeSinceStartup-TimeSlot)*0.3f);
				Soundfoot.audio.pitch = Mathf.Lerp(0.3f,1,(Time.realtimeSinceStartup-TimeSlot)*0.3f);
				SoundMagnet.audio.pitch = Mathf.Lerp(0.3f,1,(Time.realtimeSinceStartup-TimeSlot)*0.3f);
				SoundSlide.audio.pitch = Mathf.Lerp(0.3f,1,(Time.realtimeSinceStartup-TimeSlot)*2);
				SoundWind.audio.pitch = Mathf.Lerp(0.3f,1,(Time.realtimeSinceStartup-TimeSlot)*2);
				if (SoundMain.audio.pitch > 0.995f) {
					SoundMain.audio.pitch  = 1;
					MusicState = 0;
					Soundfoot.audio.pitch = 1;
					SoundMagnet.audio.pitch = 1;
					SoundSlide.audio.pitch = 1;
					SoundWind.audio.pitch = 1;
				}
			}
		}
		
		
		// Music follows the same ramps from the same TimeSlot stamp and shares MusicState with the
		// sound block above.
		if (MusicSlot.audio.enabled) {
			
			if (MusicState == 1) MusicSlot.audio.pitch  = Mathf.Lerp(1,0,(Time.realtimeSinceStartup-TimeSlot)*2);
			
			if (MusicState == 2) {
				MusicSlot.audio.pitch  = Mathf.Lerp(0.3f,1,(Time.realtimeSinceStartup-TimeSlot)*0.3f);
				if (MusicSlot.audio.pitch > 0.995f) {
					MusicSlot.audio.pitch  = 1;
					MusicState = 0;
				}
			}
		}

		// TimeState 1 drops timeScale from 1 to 0.0001 in about 0.11 real seconds (rate 9); state
		// 2 brings it back over about 2.9 s (rate 0.35) and snaps to 1 past 0.995.
		if (TimeState == 1) {Time.timeScale = Mathf.Lerp(1,0.0001f,(Time.realtimeSinceStartup-TimeSlot)*9);Time.fixedDeltaTime = 0.02f*Time.timeScale;}
		if (TimeState == 2) {
			Time.timeScale = Mathf.Lerp(0.0001f,1,(Time.realtimeSinceStartup-TimeSlot)*0.35f);
			if (Time.timeScale > 0.995f) {Time.timeScale = 1; TimeState = 0;}
			Time.fixedDeltaTime = 0.02f*Time.timeScale;
		}
		
		
		// Second step of the pause, run once; it is checked against real time because game time
		// has nearly stopped by then.
		if (pouseSwitch) if (pouseTimer < Time.realtimeSinceStartup) {pouseSwitch = false; PouseIni2();}
	}  
	//-----------PLAY INI----------	
	public virtual IEnumerator PlayIni() {		

		yield return new WaitForSeconds(0.1f);

		// Audio fade-out and time slow-down both start from this one real-time stamp.
		MusicState = 1;
		TimeSlot = Time.realtimeSinceStartup;
		TimeState = 1;
		
		BorderScript BorderScriptSlot = (BorderScript)GameObject.Find("Border").GetComponent(typeof(BorderScript));
		BorderScriptSlot.Ini();
		
		// Buy Shops randomizer
		for (int i2=1;i2<10;i2++) {
			// Random.Range with ints returns 1 to 9, so each key My_Level1 to My_Level9 has a 2 in
			// 9 chance of being raised by one; stored values 0 to 2 step up, and 3 or more stay as
			// they are.
			int RndSlot = Random.Range(1,10);
			if (RndSlot < 3) {
				string StrSlot = "My_Level"+i2;
				
				if (SPlayerPrefs.GetInt(StrSlot)==0) SPlayerPrefs.SetInt(StrSlot, 1);
				else if (SPlayerPrefs.GetInt(StrSlot)==1) SPlayerPrefs.SetInt(StrSlot, 2);
				else if (SPlayerPrefs.GetInt(StrSlot)==2) SPlayerPrefs.SetInt(StrSlot, 3);
			}
			
		}


		((StatCellSc)GameObject.Find("txxx").GetComponent(typeof(StatCellSc))).DrawingLevel();

		
		// Special shops generate
		((SimStatSc)GameObject.Find("SimStat").GetComponent(typeof(SimStatSc))).BuildAgain();
		((DeathStatSc)GameObject.Find("DeathStat").GetComponent(typeof(DeathStatSc))).OpenIni();		
		
		GameObject MainMenuSlot = GameObject.Find("MainMenu");
		GameObject.Destroy(MainMenuSlot);	
		
		// This wait runs on real time, as timeScale has just been set easing toward 0.0001.
		float loadTimer = Time.realtimeSinceStartup + 2.99f;
		while (loadTimer > Time.realtimeSinceStartup) yield return null;
		
		// TimerSlot1 marks the start of the fog ease in Update.
		IniState = true;
		TimerSlot1 = Time.time;
		
		GameObject loadTex = (GameObject) Instantiate(Resources.Load("gs_loading_bg", typeof(GameObject)));
		
		// Counts play starts; from the fourth start on, the tutorial holder is told to show its
		// next message.
		Tutorial.TheFirstIni++;
		if (Tutorial.TheFirstIni > 3) GameObject.Find("TutorialMessageHolder").SendMessage("NextMessage");
		
		// Waits one frame before loading the scene, then asks Unity to release assets nothing
		// references.
		yield return null;
		Application.LoadLevel("SampleScene");
		
		Resources.UnloadUnusedAssets();
		
		
	}
	//-----------SHOP INI-------------
	public virtual void ShopIni() {
		Application.LoadLevel("StoreKitTestScene33");
		
	}	
	//-----------DEATH SCORE INI----------	
	public virtual void DeathScoreIniAfterShop() {
		// Coins are zeroed when the death stats are reopened after the shop.
		SimStatSc SimStatSc1 = (SimStatSc)GameObject.Find("SimStat").GetComponent(typeof(SimStatSc));
		SimStatSc1.CoinCount = 0;
		
		// The old camera is switched off before CurrentCamera is replaced, so only the stats
		// camera renders.
		CurrentCamera.camera.enabled = false;
		MenuCamera = GameObject.Find("DeathStatsCamera").transform;				
		CurrentCamera = MenuCamera;
		CurrentCamera.camera.enabled = true;
		
		TouchControl.TouchControlType = 2;
		TouchControl.StatCamera = CurrentCamera;
		
		StartCoroutine(((DeathStatSc)GameObject.Find("DeathStat").GetComponent(typeof(DeathStatSc))).DeathIni());
		
		GameObject SlotShop = null;
		// The shop holder is looked up by its path under MainMenu/ShopCamera only when an object
		// with that name exists anywhere in the scene.
		if (GameObject.Find("NewShopHolder(Clone)"))SlotShop = GameObject.Find("MainMenu").transform.FindChild("ShopCamera").FindChild("NewShopHolder(Clone)").gameObject;
		if (SlotShop) GameObject.Destroy(SlotShop);
	}
	//-------------OBJECTIVES INI-----------	
	public virtual IEnumerator ObjectivesIni() {
		GameObject StatSlot = GameObject.Find("DeathStatsHolder");
		if (StatSlot) GameObject.Destroy(StatSlot);
		
		// CurrentCamera may still be unset here, so it is checked before being disabled.
		if (CurrentCamera) CurrentCamera.camera.enabled = false;
		CurrentCamera = GameObject.Find("ObjCamera").transform;
		
		Transform newTransformLink = (Transform)Instantiate(iniPrefForObjectives, transform.position, transform.rotation);
		newTransformLink.parent = CurrentCamera;
		newTransformLink.transform.localPosition = new Vector3(0,0,0);
		CurrentCamera.camera.enabled = true;
		
		// Waits one frame after building the objectives view before the touch controller gets the
		// camera and type 4.
		yield return null;
		TouchControl.StatCamera = CurrentCamera;
		TouchControl.TouchControlType = 4;
	}
	
	/// <summary>
	/// pouseTimer and pouseSwitch hand the pause over from PouseIni to PouseIni2 through Update.
	/// </summary>
	float pouseTimer; bool pouseSwitch;
	public virtual void PouseIni () { 
		TouchControl.TouchControlType = 2;
		MusicState = 1;
		TimeSlot = Time.realtimeSinceStartup;
		TimeState = 1;
		((WhiteBodySc)GameObject.Find("WhiteBody").GetComponent(typeof(WhiteBodySc))).WhiteSuper();
		// Half a real second matches the time the state-1 pitch ramp takes to reach 0.
		pouseTimer = Time.realtimeSinceStartup + 0.5f;
		pouseSwitch = true;
	}
	//---------POUSE INI 2------
	public virtual void  PouseIni2(){
		Transform pauseCamera = GameObject.Find("PauseCamera").transform;
		// PouseDeac removes an object named PauseP(Clone), which is this instance only when
		// PousePref is named PauseP.
		Transform PauseChild = (Transform)Instantiate(PousePref, Vector3.zero , transform.rotation);
		PauseChild.parent = pauseCamera;
		PauseChild.localPosition = Vector3.zero;
		
		
		CurrentCamera.camera.enabled = false;
		CurrentCamera = pauseCamera;
		CurrentCamera.camera.enabled = true;
		
		TouchControl.StatCamera = CurrentCamera;
		
		//Если инициализируется на паузе больше одного раза переменная backplate остается инициализированной и сцена все больше и болеше
		//засоряется слотами, если запустить метод несколько раз подряд
		backplate = (Transform)Instantiate(Resources.Load("pause_backplate", typeof(Transform)), transform.position, transform.rotation);
		backplate.parent = CurrentCamera;
		backplate.localPosition = new Vector3(0,0.01321f,3.2024f);
		backplate.localEulerAngles = new Vector3(90,180,0);
		backplate.localScale = new Vector3(4.004f,0.2569f,5.339f);
	}
	//----------POUSE DEAC---------
	public virtual IEnumerator PouseDeac() {
		Transform mainCamera;
		TouchControl.TouchControlType = 1;
		MusicState = 2;
		TimeSlot = Time.realtimeSinceStartup;
		TimeState = 2;
		((WhiteBodySc)GameObject.Find("WhiteBody").GetComponent(typeof(WhiteBodySc))).WhiteSuper();
		// WaitForSeconds counts scaled time; with timeScale rising at about 0.35 per real second,
		// 0.03 game seconds pass after roughly 0.4 real seconds.
		yield return new WaitForSeconds(0.03f);
		mainCamera = GameObject.Find("Main Camera").transform;
		
		CurrentCamera.camera.enabled = false;
		CurrentCamera = mainCamera;
		CurrentCamera.camera.enabled = true;
		
		Destroy(GameObject.Find("PauseP(Clone)"));		
		Destroy(backplate.gameObject);
		
		Time.timeScale = 1; Time.fixedDeltaTime = 0.02f*Time.timeScale;
		yield return null;
		
		// Destroy takes effect at the end of a frame, so these extra frames let the removed pause
		// objects go before unused assets are unloaded.
		yield return null;
		yield return null;
		Resources.UnloadUnusedAssets();
	}
	//----------TEST SOCIAL---------
	public virtual void TestSocial () {
		// Starts the same play sequence as code 1.
		StartCoroutine(PlayIni());
	}
	//----------CALL LEADER BOARD---------
	public virtual void CallLeaderBoard () { Social.ShowLeaderboardUI();}
}

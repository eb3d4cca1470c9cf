/*
 * Runs the challenges screen, built on a 12-hour daily window measured from ChallengesLastTime and
 * a 7-day weekly window measured from ChallengesLastTimeWeek, both read from PlayerPrefs. Start
 * hides the banner, wires the debug text meshes, loads the challenge table and starts a
 * once-per-second TimeUpdate. It then builds the icons with StatusDisplay and restores the camera.
 * TimeUpdate writes the countdowns and sets TimeDisplayMode to 1 while the daily window is still
 * running and to 2 once it has lapsed. StatusDisplay reads that mode to choose which panel to
 * fill. Each table row is comma-separated: field 0 is a two-word label with the target inserted
 * between the words, and field 1 prefixes the PlayerPrefs key that holds current progress.
 */
using UnityEngine;
using System;

public class DailyDisplaySc : MonoBehaviour {
	
	public Transform Left_Anchor;
	public Transform CheckMesh;
		
	private TextMesh SysTimeM;
	private TextMesh SysLastTimeM;
	private TextMesh TimeLeftM;
	private TextMesh ChallangeBooleanM;
	
	private DateTime SysTim;
	
	public Transform TimeDisplay;
	public Transform TimeDisplayWeek;
	
	public  Transform[] DayIcons;
	public  Transform[] WeekIcons;
	
	/// <summary>
	/// Countdown panel parts, shown in mode 1 and hidden in mode 2. Index 4 receives the current
	/// day's texture, so at least five entries are needed.
	/// </summary>
	public Transform[] TimeModTr;
	public Transform DailyStatusDisp;
	/// <summary>
	/// Starts at 0, so the first TimeUpdate in Start sets it without triggering a rebuild.
	/// </summary>
	private int TimeDisplayMode;
	
	private Texture Character_TextureOn;
	
	private string[] ChallangeDatabaseLines;
		
	public void Start () {
		
		Application.targetFrameRate = 60;
		
		Singleton<CommercialController>.Instance.HideBanner();
	
		// Each named child must exist under Left_Anchor.
		SysTimeM = (TextMesh)Left_Anchor.FindChild("Text_SysTime").GetComponent(typeof(TextMesh));
		SysLastTimeM = (TextMesh)Left_Anchor.FindChild("Text_LastSysTime").GetComponent(typeof(TextMesh));
		TimeLeftM = (TextMesh)Left_Anchor.FindChild("Text_LeftTime").GetComponent(typeof(TextMesh));
		ChallangeBooleanM = (TextMesh)Left_Anchor.FindChild("Text_ChallangeBoolean").GetComponent(typeof(TextMesh));
		
		// Viewport (0,1) is the top-left corner, and a z of 1 places the anchor one unit in front
		// of this camera.
		Left_Anchor.position = camera.ViewportToWorldPoint(new Vector3(0,1,1));
		
		SysLastTimeM.text = "sys Last time: "+PlayerPrefs.GetString("ChallengesLastTime");
		
		LoadChallangeData();
		InvokeRepeating ("TimeUpdate", 0.0f, 1.0f);
		
		// Called directly because the repeating invoke does not run inside Start, and
		// StatusDisplay below needs TimeDisplayMode already set.
		TimeUpdate();
		StatusDisplay();
		MenuSecthion();
		
	}
	
	public void MenuSecthion () {
		// A value of 1 returns the camera to the x 200 section, the same spot QuickActhion3 uses.
		if(PlayerPrefs.GetInt("CameFromObjMenu") == 1){
			var TrgPos = 200;
			
			var CamPos = Camera.main.transform.position;
			CamPos.x = TrgPos;
			Camera.main.transform.position = CamPos;
		}
	}
	
	
	public void LoadChallangeData () {
		
		var TextL = (TextAsset)Resources.Load("ChallangesData");
		// Rows are indexed by the challenge type ids stored in PlayerPrefs, so the row order in
		// the asset matters.
		ChallangeDatabaseLines = TextL.text.Split("\n"[0]);
		
	}
	
	public void TimeUpdate () {
		SysTim = DateTime.Now;
		SysTimeM.text = "sys time: "+SysTim.ToString();
		
		var LastTime = DateTime.Parse(PlayerPrefs.GetString("ChallengesLastTime"));
		var LastTimeW = DateTime.Parse(PlayerPrefs.GetString("ChallengesLastTimeWeek"));
		
		
		var weekLeft = ((new TimeSpan(7,0,0,0)) - (DateTime.Now.Subtract(LastTimeW)));
		// Remaining time is the window minus the elapsed time, and it turns negative once the
		// window has passed.
		var timeLeft = ((new TimeSpan(12,0,0)) - (DateTime.Now.Subtract(LastTime)));
		
		
		// Cutting at the first '.' drops fractional seconds, so 03:25:10.5000000 shows as
		// 03:25:10. This holds while the span stays under a day and ToString adds no day prefix.
		TimeLeftM.text = "Next Time Left: "
		+ timeLeft.ToString().Split("."[0])[0];
		((TextMesh)TimeDisplay.GetComponent(typeof (TextMesh))).text = timeLeft.ToString().Split("."[0])[0];
		
		if(timeLeft < new TimeSpan(0,0,0) ){
			ChallangeBooleanM.text = "Challange: "
			+"true";
			// Only a change from 1 to 2 while the screen is open rebuilds the panels. The first
			// call from Start begins at 0 and leaves the build to Start.
			if(TimeDisplayMode == 1){
				TimeDisplayMode = 2;
				StatusDisplay();
			}
				
			TimeDisplayMode = 2;
			
		} else {
			ChallangeBooleanM.text = "Challange: "
			+"false";
			TimeDisplayMode = 1;
		}
		
		
		print(""+timeLeft +" "+ TimeDisplayMode);
		
		// With more than a day left, one day is added and only the day count before '.' is kept: 3
		// days 05:00 becomes 4.05:00:00 and shows as 4 Days. With less than a day left, a clock
		// such as 20:15:30 is shown.
		if(weekLeft > new TimeSpan(1,0,0,0) )
			((TextMesh)TimeDisplayWeek.GetComponent(typeof (TextMesh))).text = (weekLeft 
			+ new TimeSpan(1,0,0,0,0)).ToString().Split("."[0])[0] + " Days";
		else
			((TextMesh)TimeDisplayWeek.GetComponent(typeof (TextMesh))).text =weekLeft.ToString().Split("."[0])[0];
	}
	
	public void StatusDisplay () {
		
		// The current day, counted from 1. Mode 1 indexes DayIcons[Prog-1], so Prog must be at
		// least 1 there.
		var Prog = PlayerPrefs.GetInt("ChallengesProgression");
		
		var i = 0;
		
		
		for(; i < DayIcons.Length; i++){
			var Mt = DayIcons[i];
			var Gt = (TextMesh)Mt.FindChild("Day Text").GetComponent(typeof(TextMesh));
						
			// Ticks the days before the current one, so Prog 3 marks days 1 and 2.
			if(Prog > i+1)
				Instantiate (CheckMesh, Mt.position + new Vector3(0,0.2f,-0.3f), CheckMesh.rotation);
						
			Gt.text = "Day "+(i+1);
			
		}
		
		//Set Day 5 character
		if(PlayerPrefs.GetInt("ChallengesDay5Reward") > 0){
			// Any positive reward id puts the character texture on the fifth day icon and hides
			// its reward text, so DayIcons needs five entries.
			getCharIcon();
			
			DayIcons[4].renderer.material.SetTexture("_MainTex",Character_TextureOn);
			DayIcons[4].FindChild("Reward Text").active = false;
		}
			
		
		
		i = 0;
		
		for(; i < WeekIcons.Length; i++){
			var Mt = WeekIcons[i];
			
			// Week slot i uses keys suffixed with i+1 to pick its table row and its target.
			var fields = ChallangeDatabaseLines[PlayerPrefs.GetInt("ChallengesTypeWeekly"+(i+1))].Split("\n"[0], ","[0]);
			
			var TP = fields[0].Split(" "[0]);
			
			
			
			// Parsing the int's text yields a float, so the ratio below is not integer division.
			var TypeSP = float.Parse(PlayerPrefs.GetInt(fields[1]+"Week").ToString());//get Current Value for demended type
			// The gauge shows current over target times 100, so 30 of 50 gives 60.
			var TrgSP = float.Parse(PlayerPrefs.GetInt("ChallengesValueWeekly"+(i+1)).ToString());//get target
		
			
			((GueIndicatorSc)WeekIcons[i].FindChild("GueIndicator").GetComponent(typeof(GueIndicatorSc))).Percentage = (TypeSP / TrgSP) * 100;
			
				
			
			var Gt = (TextMesh)Mt.FindChild("Day Text").GetComponent(typeof(TextMesh));
			
			// Any non-zero completion flag shows a check and Completed!. Otherwise the label is
			// the first word, a line break, the target and then the second word.
			if(PlayerPrefs.GetInt("ChallengesCompleteWeekly"+(i+1)) != 0){
				Instantiate (CheckMesh, Mt.position + new Vector3(0,0.2f,-0.3f), CheckMesh.rotation);
				Gt.text = "Completed!";
			}
			else
				Gt.text = TP[0]+"\n"+PlayerPrefs.GetInt("ChallengesValueWeekly"+(i+1)) 
					+" "+TP[1];
			
				
		}
	
	
		// Mode 1, daily window still running: shows the countdown parts and copies the current
		// day's icon texture onto the fifth of them.
		if(TimeDisplayMode == 1){
			i = 0;
			
			//Set regular 
			for(; i < TimeModTr.Length; i++)
				TimeModTr[i].renderer.enabled = true;			
				
			var dayTexture = DayIcons[Prog-1].renderer.material.GetTexture("_MainTex");
			
			print(dayTexture);
			
			TimeModTr[4].renderer.material.SetTexture("_MainTex",dayTexture);
			
		}else if(TimeDisplayMode == 2){
			// Mode 2, a daily challenge is open: hides the countdown and shows current/target
			// progress for day Prog.
			DailyStatusDisp.active = true;
			i = 0;
			
			//Set Daily
			for(; i < TimeModTr.Length; i++)
				TimeModTr[i].renderer.enabled = false;	
			
			
			var TypeS = PlayerPrefs.GetInt("ChallengesTypeDay"+Prog);
			var TrgS = PlayerPrefs.GetInt("ChallengesValueDay"+Prog);
			
			var fields = ChallangeDatabaseLines[TypeS].Split("\n"[0], ","[0]);
		
			
			// Current progress comes from the key formed by the row's field 1 plus Day.
			var TypeSP = float.Parse(PlayerPrefs.GetInt(fields[1]+"Day").ToString());//get Current Value for demended type
			
			
			((TextMesh)DailyStatusDisp.FindChild("ValueProgress").GetComponent(typeof (TextMesh))).text
				= TypeSP+"/"+TrgS;
			
			
			var TP = fields[0].Split(" "[0]);
			
			
			((TextMesh)DailyStatusDisp.FindChild("TypeandValuetext").GetComponent(typeof (TextMesh))).text
				= TP[0]+" "+TrgS+" "+TP[1];
				
				
			((GueIndicatorSc)DailyStatusDisp.FindChild("GueIndicator").GetComponent(typeof(GueIndicatorSc))).Percentage = (TypeSP / TrgS) * 100;
			
		}
		
		
		
	}
	
	public void IniDailyChallenges () {
		var ProProg = PlayerPrefs.GetInt("ChallengesProgression");
	}
	
	/// <summary>
	/// Maps ChallengesDay5Reward ids 1 to 14 to a pair of store textures and keeps the first
	/// texture of the pair in Character_TextureOn. Any other id falls back to the same pair as id
	/// 1.
	/// </summary>
	public void getCharIcon () {
		
		var CharacterID = PlayerPrefs.GetInt("ChallengesDay5Reward");
		
		Texture Character_Texture = null;
		
		if(CharacterID == 1){
			Character_TextureOn = (Texture)Resources.Load("store-icons-fixed/icons-all-033");
			Character_Texture = (Texture)Resources.Load("store-icons-fixed/icons-all-034");
		}
		else if(CharacterID == 2){
			Character_TextureOn = (Texture)Resources.Load("store-icons-fixed/icons-all-035");
			Character_Texture = (Texture)Resources.Load("store-icons-fixed/icons-all-036");
		}
		else if(CharacterID == 3){
		   Character_TextureOn = (Texture)Resources.Load("store-icons-fixed/icons-all-021");
		   Character_Texture = (Texture)Resources.Load("store-icons-fixed/icons-all-022");
		}
		else if(CharacterID == 4){
			Character_TextureOn = (Texture)Resources.Load("store-icons-fixed/icons-all-023");
			Character_Texture = (Texture)Resources.Load("store-icons-fixed/icons-all-024");
		}
		else if(CharacterID == 5){
			Character_TextureOn = (Texture)Resources.Load("store-icons-fixed/icons-all-025");
			Character_Texture = (Texture)Resources.Load("store-icons-fixed/icons-all-026");
		}
		else if(CharacterID == 6){
			Character_TextureOn = (Texture)Resources.Load("store-icons-fixed/store-icon-tinymess-1");
			Character_Texture = (Texture)Resources.Load("store-icons-fixed/store-icon-tinymess-2");
		}
		else if(CharacterID == 7){
			Character_TextureOn = (Texture)Resources.Load("store-icons-fixed/icons-all-031");
			Character_Texture = (Texture)Resources.Load("store-icons-fixed/icons-all-032");
		}
		else if(CharacterID == 8){
			Character_TextureOn = (Texture)Resources.Load("store-icons-fixed/icons-all-029");
			Character_Texture = (Texture)Resources.Load("store-icons-fixed/icons-all-030");
		}
		else if(CharacterID == 9){
			Character_TextureOn = (Texture)Resources.Load("store-icons-fixed/icons-all-unbrave02");
			Character_Texture = (Texture)Resources.Load("store-icons-fixed/icons-all-unbrave01");
		}
		else if(CharacterID == 10){
			Character_TextureOn = (Texture)Resources.Load("store-icons-fixed/addon-icons-4");
			Character_Texture = (Texture)Resources.Load("store-icons-fixed/addon-icons-8");
		}
		else if(CharacterID == 11){
			Character_TextureOn = (Texture)Resources.Load("store-icons-fixed/addon-icons-3");
			Character_Texture = (Texture)Resources.Load("store-icons-fixed/addon-icons-7");
		}
		else if(CharacterID == 12){
			Character_TextureOn = (Texture)Resources.Load("store-icons-fixed/addon-icons-2");
			Character_Texture = (Texture)Resources.Load("store-icons-fixed/addon-icons-6");
		}
		else if(CharacterID == 13){
			Character_TextureOn = (Texture)Resources.Load("store-icons-fixed/addon-icons-1");
			Character_Texture = (Texture)Resources.Load("store-icons-fixed/addon-icons-5");
		}
		else if(CharacterID == 14){
			Character_TextureOn = (Texture)Resources.Load("store-icons-fixed/store-icon-cupid-1");
			Character_Texture = (Texture)Resources.Load("store-icons-fixed/store-icon-cupid-2");
		}
		else{
			Character_TextureOn = (Texture)Resources.Load("store-icons-fixed/icons-all-033");
			Character_Texture = (Texture)Resources.Load("store-icons-fixed/icons-all-034");
		}
		
		print("123 "+Character_Texture+" "+Character_TextureOn);
		
	}
	
	
	public void Main () {}
}

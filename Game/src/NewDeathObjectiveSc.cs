/*
 * Builds a results panel of objective and challenge cells. The LoadObjectives coroutine first runs
 * DailyCheck, which loads the challenge CSV, shows a completed cell for a finished daily or weekly
 * challenge and reports it to DailyUpdaterSc. It then adds a cell for each completed objective and
 * calls LoadNextObj, which places progress or upcoming-objective cells at two fixed slots. Cells
 * kept in CellArray are stacked 2.3 units apart below TargetPos, and Update slides them into place
 * and opens them one at a time. Challenge state and counters are read from PlayerPrefs, and a
 * multiplier label pulses when MultyCountAdd is called.
 */
using System;
using UnityEngine;

[System.Serializable]
public class NewDeathObjectiveSc : MonoBehaviour
{

	/// <summary>
	/// Ordered list of animated cell Transforms; a cell's index sets its slot, so cell C rests at
	/// TargetPos - C*2.3 (index 2 sits 4.6 below the top).
	/// </summary>
	public UnityScript.Lang.Array CellArray = new UnityScript.Lang.Array();
	public Transform ObjCellPrefab;
	public Transform ObjDailyPrefab;
	public Transform ObjDailyNextPrefab;
	/// <summary>
	/// Local y of the first slot; every later slot is offset downward from it.
	/// </summary>
	public float TargetPos;
	/// <summary>
	/// Time.time of the last cell opened by Update, used to space openings at least one second
	/// apart.
	/// </summary>
	public float OpenTimer;

	public Transform MultyCount;
	/// <summary>
	/// Current animated scale of the multiplier label; it is raised by MultyCountAdd and eased back
	/// toward 0.378 in Update.
	/// </summary>
	private float MultyCountScale;
	public int MultyCountActual;


	private DateTime SysTim;
	/// <summary>
	/// Set by TimeUpdate; decides whether the daily challenge is shown as completed or in progress.
	/// </summary>
	private bool CurrentChallangeActive;
	private int ChallangeType;
	private int ChallangeValue;
	
	/// <summary>
	/// Lines of the ChallangesData CSV, null until LoadChallangeData runs; row index is a challenge
	/// type and field 1 of a row names its PlayerPrefs counter.
	/// </summary>
	private string[] ChallangeDatabaseLines;
	/// <summary>
	/// Both character textures are filled only by getCharIcon and read right after it for the day-5
	/// reward cell.
	/// </summary>
	private Texture Character_TextureOn;
	private Texture Character_TextureOff;
	/// <summary>
	/// Indexed by day minus one for daily cells and by week number minus one for weekly cells.
	/// </summary>
	public Texture[] DayTextures;
	
	public void Start(){
		// Starting scale is taken from the scene so the pulse in Update decays from the label's
		// authored size.
		MultyCountScale = MultyCount.localScale.x;
		MultyCountActual = GameObject.Find("ObjectiveHolder").GetComponent<ObjectiveHolderSc>().ScoreMult;
		MultyCount.GetComponent<TextMesh>().text = MultyCountActual.ToString()+"X";
	}
	
	/// <summary>
	/// Waits one frame before building, then the order matters: DailyCheck loads the CSV that
	/// LoadNextObj later indexes.
	/// </summary>
	public System.Collections.IEnumerator LoadObjectives(){
		yield return null;
	
		DailyCheck();
		
		ObjectiveHolderSc ObHildSc2 = GameObject.Find("ObjectiveHolder").GetComponent<ObjectiveHolderSc>();
		UnityScript.Lang.Array ObjectivesArray = ObHildSc2.CompletedObjectivesArray;
		
		for(int CoO=0;CoO<ObjectivesArray.length;CoO++){
			Transform Cell = (Transform)Instantiate(ObjCellPrefab, ObjCellPrefab.position, ObjCellPrefab.rotation);
			Cell.parent = transform;
			Transform SourceObj = (Transform)ObjectivesArray[CoO];
			
			Vector3 cellPos = Cell.localPosition;
			// The first cell sits at TargetPos; each later one is placed at its final slot, e.g.
			// with two cells already listed y = TargetPos - 4.6.
			if(CellArray.length==0)cellPos.y =TargetPos;
			else cellPos.y =TargetPos-(CellArray.length*2.3f);
			cellPos.z=1;
			Cell.localPosition = cellPos;
			
			Cell.FindChild("IconSlot").renderer.material.SetTexture("_Main",SourceObj.GetComponent<ObjectiveSc>().ObjectiveIcon);
			Cell.FindChild("NameSlot").GetComponent<TextMesh>().text=SourceObj.GetComponent<ObjectiveSc>().ObjectiveName;
			Cell.FindChild("DiscrpSlot").GetComponent<TextMesh>().text=SourceObj.GetComponent<ObjectiveSc>().ObjectiveDisc;
			
			Cell.GetComponent<CellAnimatroSc>().OpenTexture=SourceObj.GetComponent<ObjectiveSc>().ObjectiveIconTrue;
			
			// Every cell gets the same TrgPos; the per-slot offset is applied in Update from the
			// list index instead.
			Cell.GetComponent<CellAnimatroSc>().TrgPos= TargetPos;
			CellArray.Add(Cell);
		}
		
		LoadNextObj();
		
	}
	
	/// <summary>
	/// Fills two fixed slots, y -3.15 and y -5.53. The first shows the active daily challenge, else
	/// the first unfinished weekly challenge, else the next objective; the second shows an upcoming
	/// objective.
	/// </summary>
	public void LoadNextObj(){
		ObjectiveHolderSc ObHildSc = GameObject.Find("ObjectiveHolder").GetComponent<ObjectiveHolderSc>();
		Transform NextObjectiveObj=null;
		Transform NextObjective2Obj=null;
		
		// The first objective whose PlayerPrefs key reads 0 is treated as the next uncompleted
		// one.
		for(int CoO=0;CoO<ObHildSc.ObjectiveArray.Length;CoO++)
		if(PlayerPrefs.GetInt(ObHildSc.ObjectiveArray[CoO].GetComponent<ObjectiveSc>().ObjectiveKey) == 0) {
			NextObjectiveObj=ObHildSc.ObjectiveArray[CoO];
			break;
			}
		
		
		if(NextObjectiveObj){
		// This second search reads the ObjectiveHolderSc on this object, not the one found by
		// name, and skips the objective chosen above.
		for(int COO=0;COO<GetComponent<ObjectiveHolderSc>().ObjectiveArray.Length;COO++)
		if(PlayerPrefs.GetInt(GetComponent<ObjectiveHolderSc>().ObjectiveArray[COO].GetComponent<ObjectiveSc>().ObjectiveKey) == 0 && NextObjectiveObj != GetComponent<ObjectiveHolderSc>().ObjectiveArray[COO]) {		
			NextObjective2Obj=GetComponent<ObjectiveHolderSc>().ObjectiveArray[COO];
			break;
			}
		}
		// Refreshes CurrentChallangeActive in case time has passed since DailyCheck.
		TimeUpdate();
		if(CurrentChallangeActive){
		int Cdo = PlayerPrefs.GetInt("ChallengesProgression");
		Transform CDa = (Transform)Instantiate(ObjDailyNextPrefab, ObjDailyNextPrefab.position, ObjDailyNextPrefab.rotation);
			CDa.parent = transform;
			CDa.localPosition = new Vector3(0,-3.15f,-1.47f);
			// On day 5 with a character reward set, the cell shows the character's locked icon and
			// reveals the unlocked one when it opens.
			if(Cdo==5 && PlayerPrefs.GetInt("ChallengesDay5Reward")!=0){
			getCharIcon();
			CDa.FindChild("IconSlot").renderer.material.SetTexture("_Main",Character_TextureOff);
			CDa.GetComponent<CellAnimatroSc>().OpenTexture=Character_TextureOn;
			CDa.FindChild("NameSlot").GetComponent<TextMesh>().text ="Day "+Cdo.ToString()+" In progress";
			} else {
			CDa.FindChild("IconSlot").renderer.material.SetTexture("_Main",DayTextures[Cdo-1]);
			CDa.FindChild("NameSlot").GetComponent<TextMesh>().text ="Day "+Cdo.ToString()+" In progress";
			}
			int ChalangQue = PlayerPrefs.GetInt("ChallengesValueDay"+Cdo.ToString());
			string[] SplitDataWW = ChallangeDatabaseLines[ChallangeType].Split('\n',',');
			// Counter is a float so the division below is not integer division; e.g. 3 of 4 gives
			// 75 percent.
			float Counter = PlayerPrefs.GetInt(SplitDataWW[1]+"Day");
			CDa.FindChild("GueIndicator").GetComponent<GueIndicatorSc>().Percentage = Counter/ChalangQue*100;
		
		} else {
		// Weekly progress is shown only while the three weekly completion flags sum below 3.
		if(PlayerPrefs.GetInt("ChallengesCompleteWeekly1")+PlayerPrefs.GetInt("ChallengesCompleteWeekly2")+PlayerPrefs.GetInt("ChallengesCompleteWeekly3")<3) {
		// Only the first weekly challenge not yet marked complete gets a progress cell, because of
		// the break.
		for(int W=1;W<4;W++)
		if(PlayerPrefs.GetInt("ChallengesCompleteWeekly"+W.ToString())==0) {
		
			string[] SplitDataWE = ChallangeDatabaseLines[PlayerPrefs.GetInt("ChallengesTypeWeekly"+W.ToString())].Split('\n',',');
			float ChalangQueW = PlayerPrefs.GetInt("ChallengesValueWeekly"+W.ToString());
			float CounterW = PlayerPrefs.GetInt(SplitDataWE[1]+"Week");
			
			
			Transform WDa = (Transform)Instantiate(ObjDailyNextPrefab, ObjDailyNextPrefab.position, ObjDailyNextPrefab.rotation);
			WDa.parent = transform;
			WDa.localPosition = new Vector3(0,-3.15f,-1.47f);
			WDa.FindChild("IconSlot").renderer.material.SetTexture("_Main",DayTextures[W-1]);
			WDa.FindChild("NameSlot").GetComponent<TextMesh>().text ="Weekly Challenge "+W.ToString();
			WDa.FindChild("GueIndicator").GetComponent<GueIndicatorSc>().Percentage = CounterW/ChalangQueW*100;
			break;
		}
		} else if(NextObjectiveObj){
		Transform Cell = (Transform)Instantiate(ObjCellPrefab, ObjCellPrefab.position, ObjCellPrefab.rotation);
		Cell.parent = transform;
		Transform SourceObj = NextObjectiveObj;
		// Clearing it hands the second slot to NextObjective2Obj, so the same objective is not
		// shown twice.
		NextObjectiveObj=null;
		Cell.localPosition = new Vector3(0,-3.15f,-1.47f);
			Cell.FindChild("IconSlot").renderer.material.SetTexture("_Main",SourceObj.GetComponent<ObjectiveSc>().ObjectiveIcon);
			Cell.FindChild("NameSlot").GetComponent<TextMesh>().text=SourceObj.GetComponent<ObjectiveSc>().ObjectiveName;
			Cell.FindChild("DiscrpSlot").GetComponent<TextMesh>().text=SourceObj.GetComponent<ObjectiveSc>().ObjectiveDisc;
			Cell.GetComponent<CellAnimatroSc>().OpenTexture=SourceObj.GetComponent<ObjectiveSc>().ObjectiveIconTrue;
		}
		}
		
		if(NextObjectiveObj != null || NextObjective2Obj != null){
		Transform Cell2 = (Transform)Instantiate(ObjCellPrefab, ObjCellPrefab.position, ObjCellPrefab.rotation);
		Cell2.parent = transform;
		
		Transform SourceObj2 = null;
		// NextObjectiveObj is still set here only when a challenge cell took the first slot.
		if (NextObjectiveObj)SourceObj2=NextObjectiveObj;
		else if (NextObjective2Obj)SourceObj2=NextObjective2Obj;
		
		Cell2.localPosition = new Vector3(0,-5.53f,-1.47f);
			Cell2.FindChild("IconSlot").renderer.material.SetTexture("_Main",SourceObj2.GetComponent<ObjectiveSc>().ObjectiveIcon);
			Cell2.FindChild("NameSlot").GetComponent<TextMesh>().text=SourceObj2.GetComponent<ObjectiveSc>().ObjectiveName;
			Cell2.FindChild("DiscrpSlot").GetComponent<TextMesh>().text=SourceObj2.GetComponent<ObjectiveSc>().ObjectiveDisc;
			Cell2.GetComponent<CellAnimatroSc>().OpenTexture=SourceObj2.GetComponent<ObjectiveSc>().ObjectiveIconTrue;
		}
	}
	
	/// <summary>
	/// Reads the current day's challenge, loads the CSV, and if the daily window is active and its
	/// counter met the target, adds a completed cell and reports it. It then does the same for each
	/// of the three weekly challenges.
	/// </summary>
	public void DailyCheck(){
			
			int currentChallangeIDD = PlayerPrefs.GetInt("ChallengesProgression");
			
			ChallangeType=PlayerPrefs.GetInt("ChallengesTypeDay"+currentChallangeIDD.ToString());
			ChallangeValue=PlayerPrefs.GetInt("ChallengesValueDay"+currentChallangeIDD.ToString());
			
			TimeUpdate();
			LoadChallangeData();
			
			if(CurrentChallangeActive){
			
			// Splitting on both newline and comma leaves field 1 as the counter name; the daily
			// counter key is that name plus "Day".
			string[] SplitData = ChallangeDatabaseLines[ChallangeType].Split('\n',',');
			int Counter = PlayerPrefs.GetInt(SplitData[1]+"Day");
			
			print("Watch Here!!! "+Counter+"  "+ChallangeValue);
			
			// A counter equal to the target already counts as completed.
			if(Counter>=ChallangeValue){
				// Uses the daily prefab but the objective cell prefab's position and rotation.
				Transform Cell3 = (Transform)Instantiate(ObjDailyPrefab, ObjCellPrefab.position, ObjCellPrefab.rotation);
				Cell3.parent = transform;
				
				Vector3 cell3Pos = Cell3.localPosition;
				// The daily cell is placed at the top slot regardless of how many cells the list
				// holds.
				cell3Pos.y =TargetPos;
				cell3Pos.z=1;
				Cell3.localPosition = cell3Pos;
				if(currentChallangeIDD==5 && PlayerPrefs.GetInt("ChallengesDay5Reward")!=0){
				getCharIcon();
				Cell3.FindChild("IconSlot").renderer.material.SetTexture("_Main",Character_TextureOff);
				Cell3.GetComponent<CellAnimatroSc>().OpenTexture=Character_TextureOn;
				Cell3.FindChild("NameSlot").GetComponent<TextMesh>().text ="Day "+currentChallangeIDD.ToString()+" Completed";
				// The numeric reward text is set but hidden along with the bottle icon, since this
				// reward is a character.
				Cell3.FindChild("DiscrpSlot").GetComponent<TextMesh>().text ="100";
				Cell3.FindChild("DiscrpSlot").renderer.enabled=false;
				Cell3.FindChild("BottleIcon").renderer.enabled=false;
				} else {
				Cell3.FindChild("IconSlot").renderer.material.SetTexture("_Main",DayTextures[currentChallangeIDD-1]);
				Cell3.FindChild("NameSlot").GetComponent<TextMesh>().text ="Day "+currentChallangeIDD.ToString()+" Completed";
				// Reward grows with the day number, e.g. day 3 shows 750.
				Cell3.FindChild("DiscrpSlot").GetComponent<TextMesh>().text =(250*currentChallangeIDD).ToString();
				}
				// The completion is reported to DailyUpdaterSc only after the cell is built, so
				// the cell reflects the day's values read above.
				transform.GetComponent<DailyUpdaterSc>().DailyColplete();
				Cell3.GetComponent<CellAnimatroSc>().TrgPos= TargetPos;
				
				CellArray.Add(Cell3);
			} else print("ChalangeFailed "+Counter);
			}
			for(int WW=1;WW<4;WW++)
			if(PlayerPrefs.GetInt("ChallengesTypeWeekly"+WW.ToString())>0 && PlayerPrefs.GetInt("ChallengesCompleteWeekly"+WW.ToString())==0){
			
			string[] SplitDataW = ChallangeDatabaseLines[PlayerPrefs.GetInt("ChallengesTypeWeekly"+WW.ToString())].Split('\n',',');
			int ChalangQueW = PlayerPrefs.GetInt("ChallengesValueWeekly"+WW.ToString());
			int CounterW = PlayerPrefs.GetInt(SplitDataW[1]+"Week");
			
			if(CounterW>=ChalangQueW){
				Transform CellW = (Transform)Instantiate(ObjDailyPrefab, ObjCellPrefab.position, ObjCellPrefab.rotation);
				CellW.parent = transform;
				Vector3 cellWPos = CellW.localPosition;
				if(CellArray.length==0)cellWPos.y =TargetPos;
				else cellWPos.y =TargetPos-(CellArray.length*2.3f);
				cellWPos.z=1;
				CellW.localPosition = cellWPos;
				CellW.FindChild("IconSlot").renderer.material.SetTexture("_Main",DayTextures[WW-1]);
				CellW.FindChild("NameSlot").GetComponent<TextMesh>().text ="Week "+WW.ToString()+" Completed";
				// Fixed rewards per week slot: 1500, 2500 and 6000.
				if (WW==1) CellW.FindChild("DiscrpSlot").GetComponent<TextMesh>().text =1500.ToString();
				if (WW==2) CellW.FindChild("DiscrpSlot").GetComponent<TextMesh>().text =2500.ToString();
				if (WW==3) CellW.FindChild("DiscrpSlot").GetComponent<TextMesh>().text =6000.ToString();
				transform.GetComponent<DailyUpdaterSc>().WeeklyComplete(WW);
				CellW.GetComponent<CellAnimatroSc>().TrgPos= TargetPos;
				
				CellArray.Add(CellW);
			}
			}
	}
	
	public void LoadChallangeData(){
		// Reads the ChallangesData text asset from Resources and splits it into rows.
		TextAsset csvFile = (TextAsset)Resources.Load("ChallangesData");
		ChallangeDatabaseLines = csvFile.text.Split('\n');
	}
	
	/// <summary>
	/// Active means more than 12 hours have passed since ChallengesLastTime: last at 08:00 and now
	/// 21:00 gives +1h, active; at exactly 12 hours the difference is zero and it is inactive.
	/// DateTime.Parse throws if the stored text is not a date.
	/// </summary>
	public void TimeUpdate(){
		SysTim = System.DateTime.Now;
		
		DateTime d1 = System.DateTime.Parse(PlayerPrefs.GetString("ChallengesLastTime"));
			
		TimeSpan diff = System.DateTime.Now.Subtract(d1) - (new TimeSpan(12,0,0));
		
		if(diff > (new TimeSpan(0,0,0))){
		CurrentChallangeActive=true;
		print("Current Daily Challange active "+d1.ToString()+" "+diff.ToString());
		} else {
		CurrentChallangeActive=false;
		print("Current Daily Challange not active "+d1.ToString()+" "+diff.ToString());
		}
		
	}
	
	/// <summary>
	/// Each frame eases every cell toward its slot, opens cells in order, trims finished cells once
	/// more than three exist, and decays the multiplier pulse.
	/// </summary>
	public void Update () {
	
	bool CC=true;
		for(int C=0;C<CellArray.length;C++){
			Transform Cell = (Transform)CellArray[C];
			
			Transform NextCell = null;
			
			if(C!=0)NextCell = (Transform)CellArray[C-1];
			
			Vector3 cellPos = Cell.localPosition;
			// Lerp with factor 1.5*deltaTime moves a cell a fraction of the remaining gap each
			// frame, so slots close in after a removal.
			cellPos.y = Mathf.Lerp(Cell.localPosition.y,TargetPos-(C*2.3f),1.5f*Time.deltaTime);
			Cell.localPosition = cellPos;
			
			// The top cell, or a cell whose predecessor is open, may open if it is not a daily
			// cell, not yet open, and over one second has passed since OpenTimer, giving a cascade
			// down the list.
			if(C==0 || NextCell != null && NextCell.GetComponent<CellAnimatroSc>().Open==CC)if(Cell.GetComponent<CellAnimatroSc>().Daily==false && Cell.GetComponent<CellAnimatroSc>().Open==false && !(OpenTimer>=Time.time-1)) {
			OpenTimer=Time.time;
			Cell.GetComponent<CellAnimatroSc>().OpenCell();
			}
			
			
			// Cells are destroyed only while more than three remain and after the cell flags
			// itself ready.
			if(CellArray.length>3 && Cell.GetComponent<CellAnimatroSc>().ReadytoDelete==CC){
				Cell.GetComponent<CellAnimatroSc>().Destr();
				CellArray.RemoveAt(C);
			}
		}
		
		if(MultyCountScale>0.378f){
			MultyCount.localScale=new Vector3(MultyCountScale,MultyCountScale,MultyCountScale);
			// Eases the label scale back toward its resting 0.378 at rate 2*deltaTime.
			MultyCountScale = Mathf.Lerp(MultyCountScale,0.378f,Time.deltaTime*2);
		}
		
	}
	
	/// <summary>
	/// Adds one to the multiplier, bumps the label scale by 0.1 for a pulse, and rewrites the "NX"
	/// text; it does nothing if no label is assigned.
	/// </summary>
	public void MultyCountAdd() {
		if(MultyCount)MultyCountActual++;
		if(MultyCount)MultyCountScale+=0.1f;
		if(MultyCount)MultyCount.GetComponent<TextMesh>().text = MultyCountActual.ToString()+"X";
	}
	
	/// <summary>
	/// Maps the ChallengesDay5Reward ID, 1 to 14, to a pair of icons loaded from Resources; any
	/// other ID falls back to the same pair as ID 1.
	/// </summary>
	public void getCharIcon(){
	int CharacterID = PlayerPrefs.GetInt("ChallengesDay5Reward");
	if(CharacterID==1){
	Character_TextureOn = (Texture)Resources.Load("store-icons-fixed/icons-all-033");
	Character_TextureOff = (Texture)Resources.Load("store-icons-fixed/icons-all-034");
	} else if(CharacterID==2){
	Character_TextureOn = (Texture)Resources.Load("store-icons-fixed/icons-all-035");
	Character_TextureOff = (Texture)Resources.Load("store-icons-fixed/icons-all-036");
	} else if(CharacterID==3){
	Character_TextureOn = (Texture)Resources.Load("store-icons-fixed/icons-all-021");
	Character_TextureOff = (Texture)Resources.Load("store-icons-fixed/icons-all-022");
	} else if(CharacterID==4){
	Character_TextureOn = (Texture)Resources.Load("store-icons-fixed/icons-all-023");
	Character_TextureOff = (Texture)Resources.Load("store-icons-fixed/icons-all-024");
	} else if(CharacterID==5){
	Character_TextureOn = (Texture)Resources.Load("store-icons-fixed/icons-all-025");
	Character_TextureOff = (Texture)Resources.Load("store-icons-fixed/icons-all-026");
	} else if(CharacterID==6){
	Character_TextureOn = (Texture)Resources.Load("store-icons-fixed/store-icon-tinymess-1");
	Character_TextureOff = (Texture)Resources.Load("store-icons-fixed/store-icon-tinymess-2");
	} else if(CharacterID==7){
	Character_TextureOn = (Texture)Resources.Load("store-icons-fixed/icons-all-031");
	Character_TextureOff = (Texture)Resources.Load("store-icons-fixed/icons-all-032");
	} else if(CharacterID==8){
	Character_TextureOn = (Texture)Resources.Load("store-icons-fixed/icons-all-029");
	Character_TextureOff = (Texture)Resources.Load("store-icons-fixed/icons-all-030");
	} else if(CharacterID==9){
	Character_TextureOn = (Texture)Resources.Load("store-icons-fixed/icons-all-unbeave02");
	Character_TextureOff = (Texture)Resources.Load("store-icons-fixed/icons-all-unbeave01");
	} else if(CharacterID==10){
	Character_TextureOn = (Texture)Resources.Load("store-icons-fixed/addon-icons-4");
	Character_TextureOff = (Texture)Resources.Load("store-icons-fixed/addon-icons-8");
	} else if(CharacterID==11){
	Character_TextureOn = (Texture)Resources.Load("store-icons-fixed/addon-icons-3");
	Character_TextureOff = (Texture)Resources.Load("store-icons-fixed/addon-icons-7");
	} else if(CharacterID==12){
	Character_TextureOn = (Texture)Resources.Load("store-icons-fixed/addon-icons-2");
	Character_TextureOff = (Texture)Resources.Load("store-icons-fixed/addon-icons-6");
	} else if(CharacterID==13){
	Character_TextureOn = (Texture)Resources.Load("store-icons-fixed/addon-icons-1");
	Character_TextureOff = (Texture)Resources.Load("store-icons-fixed/addon-icons-5");
	} else if(CharacterID==14){
	Character_TextureOn = (Texture)Resources.Load("store-icons-fixed/store-icon-cupid-1");
	Character_TextureOff = (Texture)Resources.Load("store-icons-fixed/store-icon-cupid-2");
	} else {
	Character_TextureOn = (Texture)Resources.Load("store-icons-fixed/icons-all-033");
	Character_TextureOff = (Texture)Resources.Load("store-icons-fixed/icons-all-034");
	}
	}
	
}

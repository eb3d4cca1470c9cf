/*
 * Reads the current daily challenge's type and value from the PlayerPrefs keys that DailyUpdaterSc
 * writes. It then decides whether that challenge is open, which happens once 12 hours have passed
 * since ChallengesLastTime. The challenge text lines are loaded only when it is open.
 */
using UnityEngine;
using System;

[System.Serializable]
public class DayMiniCSc : MonoBehaviour
{
	private DateTime SysTim;
	private bool CurrentChallangeActive;
	
	//-------------------------------------
	
	private int ChallangeType;
	private int ChallangeValue;

	//////////// Database lines
	
	private string[] ChallangeDatabaseLines;
	

	//-------------------------------------------------------
	public void LoadCurrentChallange ()
	{
		// The type and value are refreshed only in this GUI location; otherwise the fields keep
		// their previous values.
		if(ChangeColors_MasterUIScript.GUI_Location == 1)
		{
			var CurrentChallangeProgress = PlayerPrefs.GetInt("ChallengesProgression");	
			ChallangeType = PlayerPrefs.GetInt("ChallengesTypeDay"+CurrentChallangeProgress);
			ChallangeValue =  PlayerPrefs.GetInt("ChallengesValueDay"+CurrentChallangeProgress);
		}

		TimeUpdate();
		if(CurrentChallangeActive)
			LoadChallangeData();
	}
	
	
	public void LoadChallangeData ()
	{

		
		TextAsset textAsset = (TextAsset) Resources.Load("ChallangesData");
		ChallangeDatabaseLines = textAsset.text.Split("\n"[0]);
	}
	
	public void TimeUpdate ()
	{
		SysTim = System.DateTime.Now;
		// Expects ChallengesLastTime to be set already; DateTime.Parse throws on an empty or
		// malformed string.
		var SysTime_LastDay = DateTime.Parse(PlayerPrefs.GetString("ChallengesLastTime"));
		var TimeUpdateDaily = new System.TimeSpan(12, 0, 0) - System.DateTime.Now.Subtract(SysTime_LastDay);
		
		// For example, 13 hours elapsed gives -1h and the challenge is active. At exactly 12 hours
		// the result is zero and it stays inactive.
		if(TimeUpdateDaily < new System.TimeSpan(0, 0, 0)) CurrentChallangeActive = true;
		else CurrentChallangeActive = false;
	}
	
}

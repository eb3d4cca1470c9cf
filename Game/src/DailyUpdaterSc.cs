/*
 * Keeps a rotating set of five daily and three weekly challenges in PlayerPrefs, drawn at random
 * from the lines of the ChallangesData text resource. Start loads the lines first, because every
 * reset indexes them, then restores or creates the last-refresh times and calls UpdateData to
 * expire stale sets. The daily and weekly sets expire on their own timers of 36 and 167 hours.
 * DailyColplete and WeeklyComplete pay out rewards and advance progress. Each daily change to the
 * refresh time is followed by UpdateNotificathions.
 */
using UnityEngine;
using System;

[System.Serializable]
public class DailyUpdaterSc : MonoBehaviour
{
	private bool DailyTimeLimit = true;
	
	private DateTime SysTime;
	
	private DateTime SysTime_LastDay;
	private DateTime SysTime_LastWeek;
	
	private int DailyStatus;
	
	private string[] ChallangeDatabaseLines;
	
	//-------------------------------------------------------
	
	public void Start ()
	{
		// Must run before any reset, since ResetDayily and ResetWeeklyChallanges index
		// ChallangeDatabaseLines.
		LoadChallangeData();
		
		SysTime = System.DateTime.Now;
		
		var SysTime_LastDayString = PlayerPrefs.GetString("ChallengesLastTime");		

		// PlayerPrefs.GetString returns an empty string for a missing key, so a short value is
		// treated as a first run.
		if(SysTime_LastDayString.Length < 2)
		{
			ResetDayily();
			// This overwrites the time ResetDayily just stored. Backdating by 12 hours makes the
			// first challenge count as active at once in DayMiniCSc, which waits 12 hours after
			// ChallengesLastTime.
			SysTime_LastDay = System.DateTime.Now - new System.TimeSpan(12, 0, 0);
			PlayerPrefs.SetString("ChallengesLastTime", SysTime_LastDay.ToString());
			UpdateNotificathions();
		} else SysTime_LastDay = DateTime.Parse(SysTime_LastDayString);
		
		
		var SysTime_LastWeekString = PlayerPrefs.GetString("ChallengesLastTimeWeek");		

		if(SysTime_LastWeekString.Length < 2) ResetWeeklyChallanges();
		else SysTime_LastWeek = DateTime.Parse(SysTime_LastWeekString);
		
		DailyStatus = PlayerPrefs.GetInt("ChallengesProgression");
		
		UpdateData();
	}
	
	public void UpdateData ()
	{
		var TimeGoneFromLastRefrechDaily = System.DateTime.Now.Subtract(SysTime_LastDay);
		var TimeGoneFromLastRefrechWeekly = System.DateTime.Now.Subtract(SysTime_LastWeek);
		
		// Holds the index of the Ch_ entry awarded on day five; 0 means no reward is pending.
		var Day5RewardStatus = PlayerPrefs.GetInt("ChallengesDay5Reward");
		
		//Check if cosutme is purchased
		if(Day5RewardStatus !=0 )
		{
			// If that entry is already set to 1, the reward is moved to the first index from 1 to
			// 14 whose Ch_ value is 0. If every one is set, 0 is stored and the reward is dropped.
			if(PlayerPrefs.GetInt("Ch_"+Day5RewardStatus) == 1)
			{
				print("Character allready bought, setting new one");
				var FreeCharacterID = 0;
				
				for(var i = 1; i < 15; i++)
				{
					if(PlayerPrefs.GetInt("Ch_"+i) == 0)
					{
						FreeCharacterID = i;
						break;
					}
				}
				
				PlayerPrefs.SetInt("ChallengesDay5Reward", FreeCharacterID);
			}
		}
		
		if(DailyTimeLimit)
		if(TimeGoneFromLastRefrechDaily < new System.TimeSpan(36, 0, 0))
		{
			print("Time left For Daily Challange ("+(new System.TimeSpan(36, 0, 0) - TimeGoneFromLastRefrechDaily)+")");
			print("Current Challange Day "+DailyStatus);
		}
		else
		{
			print("Out of time ("+(TimeGoneFromLastRefrechDaily-new System.TimeSpan(36, 0, 0))+") Reseting Dayily Chalange");
			ResetDayily();
			// As in Start, ResetDayily stores the current time, then this backdates it so the new
			// day-1 challenge is open immediately.
			SysTime_LastDay = System.DateTime.Now - new System.TimeSpan(12, 0, 0);
			PlayerPrefs.SetString("ChallengesLastTime", SysTime_LastDay.ToString());
			UpdateNotificathions();
		}
		
		//Weekly update
		
		if(TimeGoneFromLastRefrechWeekly < new System.TimeSpan(167, 0, 0))
		{
			print("Time left For Week Challanges ("+(new System.TimeSpan(167, 0, 0) - TimeGoneFromLastRefrechWeekly)+")");
		}
		else
		{
			print("Out of time ("+(TimeGoneFromLastRefrechWeekly-new System.TimeSpan(167, 0, 0))+") Reseting Week Chalanges");
			ResetWeeklyChallanges();
		}
	}
	
	public void DailyColplete ()
	{
		// The day-five reward is given only if one is pending. Otherwise day five falls through to
		// the currency branch and pays 1250.
		if(DailyStatus == 5 && PlayerPrefs.GetInt("ChallengesDay5Reward") != 0)
		{
			var Day5Reward = PlayerPrefs.GetInt("ChallengesDay5Reward");
			PlayerPrefs.SetInt("Ch_"+Day5Reward, 1);
			DailyStatus++;
			PlayerPrefs.SetInt("ChallengesProgression",DailyStatus);
			// Setting the time to now, without backdating, holds the next challenge back for 12
			// hours.
			SysTime_LastDay = System.DateTime.Now;
			PlayerPrefs.SetString("ChallengesLastTime", SysTime_LastDay.ToString());
			UpdateNotificathions();
		}
		else 
		{
			// The payout grows with the day: completing day 3 adds 750 to Cpu_Serial.
			PlayerPrefs.SetInt("Cpu_Serial", PlayerPrefs.GetInt("Cpu_Serial") + 250*DailyStatus);
			DailyStatus++;
			PlayerPrefs.SetInt("ChallengesProgression",DailyStatus);
			SysTime_LastDay = System.DateTime.Now;
			PlayerPrefs.SetString("ChallengesLastTime", SysTime_LastDay.ToString());
			UpdateNotificathions();		
		}
		
		ResetDailyStatPool();
		
		// After day five the status becomes 6, so a fresh five-day set is rolled and progress
		// returns to 1.
		if(DailyStatus > 5)
		ResetDayily();
			
	}
	
	public void WeeklyComplete (int ChallangeN)
	{
		PlayerPrefs.SetInt("ChallengesCompleteWeekly"+ChallangeN, 1);
		
		// Any other ChallangeN is marked complete but pays nothing.
		if(ChallangeN == 1) PlayerPrefs.SetInt("Cpu_Serial", PlayerPrefs.GetInt("Cpu_Serial") + 1500);
		if(ChallangeN == 2)	PlayerPrefs.SetInt("Cpu_Serial", PlayerPrefs.GetInt("Cpu_Serial") + 2500);
		if(ChallangeN == 3) PlayerPrefs.SetInt("Cpu_Serial", PlayerPrefs.GetInt("Cpu_Serial") + 6000);
	}
	
	public void LoadChallangeData ()
	{
		TextAsset textAsset = (TextAsset) Resources.Load("ChallangesData");
		ChallangeDatabaseLines = textAsset.text.Split("\n"[0]);
	}
	
	public void ResetDayily()
	{
		for(var day = 1; day < 6; day++)
		{
			var randChallengeType = 0;
			var ChallengeValue = 0;
			var currentType = 0;
			var LastChallange = 0;
			
			if(day > 1) LastChallange = PlayerPrefs.GetInt("ChallengesTypeDay"+(day-1));
			
			randChallengeType = UnityEngine.Random.Range(1,ChallangeDatabaseLines.Length);
			
			// Rerolls only when the pick matches the previous day's type. That type was written on
			// the last pass of this loop, so two days in a row never share a type.
			if(LastChallange != 0 && LastChallange == randChallengeType)
			while(randChallengeType == LastChallange)
			randChallengeType = UnityEngine.Random.Range(1,ChallangeDatabaseLines.Length);
			
			
		
			// Field 0 is printed as the name. Fields 2 and 3 must parse as integers or Int32.Parse
			// throws.
			var Tasks_string = ChallangeDatabaseLines[randChallengeType].Split("\n"[0], ","[0]);
			
			ChallengeValue = day * Int32.Parse(Tasks_string[2]);
			// The int Random.Range(-1,1) yields -1 or 0. For example, day 3 with fields 2 and 3
			// set to 100 and 20 gives a value of 300 or 240.
			ChallengeValue += (day * Int32.Parse(Tasks_string[3])) * UnityEngine.Random.Range(-1,1);
				
			PlayerPrefs.SetInt("ChallengesTypeDay"+day,randChallengeType);
			PlayerPrefs.SetInt("ChallengesValueDay"+day,ChallengeValue);	
		
			print("Day"+day+" Challange Name - "+Tasks_string[0]+" Value - "+PlayerPrefs.GetInt("ChallengesValueDay"+day));
			
		}
		
		
		var SelectedCharacter = 0;
		// Chooses the first index from 1 to 14 whose Ch_ value is 0, the same search UpdateData
		// uses.
		for(var i = 1; i< 15;i++)
		if(PlayerPrefs.GetInt("Ch_"+i) == 0)
		{
			SelectedCharacter = i;
			break;
		}

		PlayerPrefs.SetInt("ChallengesDay5Reward", SelectedCharacter);
		PlayerPrefs.SetInt("ChallengesProgression", 1);
		DailyStatus = 1;
		SysTime_LastDay = DateTime.Now;
		PlayerPrefs.SetString("ChallengesLastTime", SysTime_LastDay.ToString());
		
		UpdateNotificathions();
		
		ResetDailyStatPool();		
	}
	
	public void ResetWeeklyChallanges()
	{
		
		
		for(var WeekChallange = 1; WeekChallange <= 3; WeekChallange++)
		{
			var randChallengeType = 0;
			var ChallengeValue = 0;
			var currentType = 0;
			var LastChallange = 0;
			
			if(WeekChallange > 1) LastChallange = PlayerPrefs.GetInt("ChallengesTypeWeekly"+(WeekChallange-1));
			
			randChallengeType = UnityEngine.Random.Range(1,ChallangeDatabaseLines.Length);
			
			if(LastChallange != 0 && LastChallange == randChallengeType)
			while(randChallengeType == LastChallange)
			randChallengeType = UnityEngine.Random.Range(1,ChallangeDatabaseLines.Length);
			
			
		
			var Tasks_string = ChallangeDatabaseLines[randChallengeType].Split("\n"[0], ","[0]);
			
			// This is the daily formula scaled by five per slot. With fields 2 and 3 set to 100
			// and 20, slot 2 gives a value of 1000 or 800.
			ChallengeValue = WeekChallange * 5 * Int32.Parse(Tasks_string[2]);
			ChallengeValue += (WeekChallange * 5 * Int32.Parse(Tasks_string[3])) * UnityEngine.Random.Range(-1,1);
				
			PlayerPrefs.SetInt("ChallengesTypeWeekly"+WeekChallange ,randChallengeType);
			PlayerPrefs.SetInt("ChallengesValueWeekly"+WeekChallange ,ChallengeValue);
			
			// Clears the completion flags that WeeklyComplete sets.
			PlayerPrefs.SetInt("ChallengesCompleteWeekly"+WeekChallange, 0);
		
			print("Weekly challange "+WeekChallange+" Challange Name - "+Tasks_string[0]+" Value - "+PlayerPrefs.GetInt("ChallengesValueWeekly"+WeekChallange));
			
		}
		
		
		SysTime_LastWeek = DateTime.Now;
		PlayerPrefs.SetString("ChallengesLastTimeWeek", SysTime_LastWeek.ToString());
		
		ResetWeeklyStatPool();
		
	}
	
	public void ResetWeeklyStatPool()
	{		
		PlayerPrefs.SetInt("Chal_PoolScoreWeek",0);
		PlayerPrefs.SetInt("Chal_PoolDistanceWeek",0);
		PlayerPrefs.SetInt("Chal_PoolCoinsWeek",0);
		PlayerPrefs.SetInt("Chal_PoolFishWeek",0);
		PlayerPrefs.SetInt("Chal_PoolSkillWeek",0);
	}
	
	public void ResetDailyStatPool()
	{
		
		PlayerPrefs.SetInt("Chal_PoolScoreDay",0);
		PlayerPrefs.SetInt("Chal_PoolDistanceDay",0);
		PlayerPrefs.SetInt("Chal_PoolCoinsDay",0);
		PlayerPrefs.SetInt("Chal_PoolFishDay",0);
		PlayerPrefs.SetInt("Chal_PoolSkillDay",0);
	}
	
	public void UpdateNotificathions ()
	{
		Singleton<CommercialController>.Instance.MakeNotify();
	}
	
}

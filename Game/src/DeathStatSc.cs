using UnityEngine;
using System.Collections;

/// <summary>
/// On "DeathStat": the results screen after a run. DeathIni counts the run once into the saved
/// stats, the coin balance and the challenge counters, checks the objectives
/// (ObjectiveHolderSc.CalcObjectives), shows the results under "DeathStatsCamera" and lists the
/// objectives (NewDeathObjectiveSc on "DeathObj"). iniAfterObj starts the next run.
/// </summary>
[System.Serializable]
public class DeathStatSc : MonoBehaviour {
	public Transform ObjHolder;
	public FreePotionMenu freePotionMenuprefab;
	public TextMesh ScoreText;
	public TextMesh BestText;
	public TextMesh DistanceText;
	public TextMesh CoinsText;
	// The run is counted once; DeathIni is called again on the way back from the shop.
	bool RunSaved;

	//-----------RUN START----------
	public virtual void OpenIni () {
		RunSaved = false;
	}
	//-----------RESULTS----------
	public virtual IEnumerator DeathIni () {
		ObjectiveHolderSc ObjSc = (ObjectiveHolderSc)ObjHolder.GetComponent(typeof(ObjectiveHolderSc));
		CharacterControlerSc Character = (CharacterControlerSc)GameObject.Find("MainZombie").GetComponent(typeof(CharacterControlerSc));
		// Score as the HUD shows it (rounded up), distance as the pause screen shows it (whole metres).
		int Score = Mathf.CeilToInt(ObjSc.LocalScore);
		int Run = Mathf.FloorToInt(ObjSc.LocalRun);
		int Coins = ObjSc.LocalCoin;
		bool FirstShow = !RunSaved;
		if (FirstShow) {
			RunSaved = true;
			if (Score > PlayerPrefs.GetInt("Sta_HS")) PlayerPrefs.SetInt("Sta_HS", Score);
			if (Run > PlayerPrefs.GetInt("Sta_LR")) PlayerPrefs.SetInt("Sta_LR", Run);
			if (Coins > PlayerPrefs.GetInt("Sta_MC")) PlayerPrefs.SetInt("Sta_MC", Coins);
			PlayerPrefs.SetInt("Sta_GR", PlayerPrefs.GetInt("Sta_GR") + Run);
			PlayerPrefs.SetInt("Sta_GC", PlayerPrefs.GetInt("Sta_GC") + Coins);
			PlayerPrefs.SetInt("Sta_GG", PlayerPrefs.GetInt("Sta_GG") + 1);
			// The potions taken in the run are the coins spent in the shop.
			PlayerPrefs.SetInt("Cpu_Serial", PlayerPrefs.GetInt("Cpu_Serial") + Coins);
			PlayerPrefs.SetFloat("CpuHexRun", ObjSc.TotalRun + ObjSc.LocalRun);
			if (ObjSc.LocalScore > ObjSc.TopScore) PlayerPrefs.SetFloat("SystemLicEnv", ObjSc.LocalScore);
			PlayerPrefs.SetInt("Chal_LastScore", Score);
			// Daily and weekly challenge counters ("Day"/"Week" after the key of ChallangesData).
			PlayerPrefs.SetInt("Chal_PoolScoreDay", PlayerPrefs.GetInt("Chal_PoolScoreDay") + Score);
			PlayerPrefs.SetInt("Chal_PoolScoreWeek", PlayerPrefs.GetInt("Chal_PoolScoreWeek") + Score);
			PlayerPrefs.SetInt("Chal_PoolDistanceDay", PlayerPrefs.GetInt("Chal_PoolDistanceDay") + Run);
			PlayerPrefs.SetInt("Chal_PoolDistanceWeek", PlayerPrefs.GetInt("Chal_PoolDistanceWeek") + Run);
			PlayerPrefs.SetInt("Chal_PoolCoinsDay", PlayerPrefs.GetInt("Chal_PoolCoinsDay") + Coins);
			PlayerPrefs.SetInt("Chal_PoolCoinsWeek", PlayerPrefs.GetInt("Chal_PoolCoinsWeek") + Coins);
			PlayerPrefs.SetInt("Chal_PoolFishDay", PlayerPrefs.GetInt("Chal_PoolFishDay") + Character.FishCollected);
			PlayerPrefs.SetInt("Chal_PoolFishWeek", PlayerPrefs.GetInt("Chal_PoolFishWeek") + Character.FishCollected);
			PlayerPrefs.SetInt("Chal_PoolSkillDay", PlayerPrefs.GetInt("Chal_PoolSkillDay") + Character.SkillCounter);
			PlayerPrefs.SetInt("Chal_PoolSkillWeek", PlayerPrefs.GetInt("Chal_PoolSkillWeek") + Character.SkillCounter);
			// Checked after the totals, which the distance objective (Sta_GR) reads; it saves the prefs.
			ObjSc.CalcObjectives();
			PlayerPrefs.SetInt("Sta_GM", ObjSc.FinaleScoreMult);
			PlayerPrefs.Save();
		}
		ScoreText.text = Score.ToString();
		BestText.text = PlayerPrefs.GetInt("Sta_HS").ToString();
		DistanceText.text = Run.ToString() + "m";
		CoinsText.text = Coins.ToString();
		// The screen's buttons are touched through its camera.
		Transform StatCamera = GameObject.Find("DeathStatsCamera").transform;
		StatCamera.camera.enabled = true;
		TouchControllerSc TouchControl = (TouchControllerSc)GameObject.Find("TouchControl").GetComponent(typeof(TouchControllerSc));
		TouchControl.StatCamera = StatCamera;
		TouchControl.TouchControlType = 2;
		if (FirstShow) yield return StartCoroutine(((NewDeathObjectiveSc)GameObject.Find("DeathObj").GetComponent(typeof(NewDeathObjectiveSc))).LoadObjectives());
	}
	//-----------NEXT RUN----------
	/// <summary>
	/// Continue on the objectives list, or try again: under the white fade the next run starts
	/// through the loading scene.
	/// </summary>
	public virtual IEnumerator iniAfterObj () {
		Application.LoadLevel("TransScene");
		yield break;
	}
}

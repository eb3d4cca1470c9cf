/*
 * Shows a revive prompt that pauses the game and offers three choices: spend a skull, watch a
 * reward video, or skip. RessActive freezes game time and shows the prompt text and buttons.
 * Update polls the buttons each frame, and Escape also skips while the prompt is active. Every
 * choice that goes ahead calls RessDeactivate to restore time before starting a coroutine on the
 * character controller that Start finds on "MainZombie". The video path waits on RVViewInProgress,
 * which the EndVideo callback clears.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class NewRessurectionSc : MonoBehaviour
{
	public Menu_BtnSc Btn_SkullRes;
	public Menu_BtnSc Btn_RVRes;
	public Menu_BtnSc Btn_Skip;

	public Transform menuHolder;

	private CharacterControlerSc CC;

	/// <summary>
	/// Real-time stamp of the previous frame, kept from realtimeSinceStartup so it still advances
	/// while timeScale is 0.
	/// </summary>
	private float lastframeRT;
	private bool Active;

	public bool RVViewInProgress = false;

	// Use this for initialization
	void Start()
	{

		lastframeRT = Time.realtimeSinceStartup;
		CC = (CharacterControlerSc)GameObject.Find("MainZombie").GetComponent(typeof(CharacterControlerSc));
	}

	public void OnEnable()
	{
	}

	// Update is called once per frame
	void Update()
	{

		float deltaTimeFix = Time.realtimeSinceStartup - lastframeRT;
		lastframeRT = Time.realtimeSinceStartup;

		UpdateBtns();
		// Input is still read while timeScale is 0, so Escape works on the paused prompt.
		if (Active && Input.GetKeyUp(KeyCode.Escape))
			RessFalse();




	}

	/// <summary>
	/// Menu_BtnSc raises Active when pressed; each flag is cleared here before its action runs, so
	/// one press triggers only once.
	/// </summary>
	public void UpdateBtns()
	{
		if (Btn_SkullRes.Active)
		{
			Btn_SkullRes.Active = false;
			RessSkull();
		}
		if (Btn_RVRes.Active)
		{
			Btn_RVRes.Active = false;
			RessFromBtnRV();
		}
		if (Btn_Skip.Active)
		{
			Btn_Skip.Active = false;
			RessFalse();
		}
	}

	public void RessActive()
	{
		Active = true;
		Time.timeScale = 0;
		// Scales the physics step with timeScale: 0.02 at a scale of 1, 0 while paused.
		Time.fixedDeltaTime = 0.02F * Time.timeScale;
		menuHolder.FindChild("RessurectMeText").gameObject.SetActive(true);

		Btn_Skip.gameObject.SetActive(true);
		Btn_SkullRes.gameObject.SetActive(true);
		Btn_RVRes.gameObject.SetActive(true);
	}

	public void RessDeactivate()
	{
		Active = false;
		Time.timeScale = 1;
		Time.fixedDeltaTime = 0.02F * Time.timeScale;
		menuHolder.FindChild("RessurectMeText").gameObject.SetActive(false);

		Btn_Skip.gameObject.SetActive(false);
		Btn_SkullRes.gameObject.SetActive(false);
		Btn_RVRes.gameObject.SetActive(false);

		Btn_Skip.gameObject.SetActive(false);
	}

	public void RessSkull()
	{
		// GetInt gives 0 for a missing key, so the stored count is read and written back one
		// lower.
		PlayerPrefs.SetInt("Sk_7", PlayerPrefs.GetInt("Sk_7") - 1);
		RessDeactivate();

		StartCoroutine(CC.Resurection());
	}

	public void RessFromBtnRV()
	{
		StartCoroutine(RessRV());
	}

	public void EndVideo(bool isOk)
	{
		// The flag is cleared whether or not the video finished, which ends the RessRV wait loop;
		// on failure the prompt stays open for another choice.
		RVViewInProgress = false;
		if (isOk)
		{
			RessDeactivate();
			StartCoroutine(CC.Resurection());
		}



	}

	public IEnumerator RessRV()
	{
		Singleton<CommercialController>.Instance.ShowRewardVideo(EndVideo);
		RVViewInProgress = true;
		while (RVViewInProgress) yield return null;



	}

	public void RessFalse()
	{
		// Starts loading an interstitial ad before closing the prompt and running the no-revive
		// path.
		Singleton<CommercialController>.Instance.StartLoadInterstitial();
		RessDeactivate();
		StartCoroutine(CC.RessurectionFalse());

	}
}

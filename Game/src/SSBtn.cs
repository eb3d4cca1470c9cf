/*
 * Makes a button open a free-potion menu. Start takes the sibling Menu_BtnSc and renders it with
 * "DeathStatsCamera" when that object exists. It then builds one hidden instance of the menu
 * prefab. When no prefab is assigned, the prefab is borrowed from the DeathStatSc on "DeathStat".
 * Update consumes the button's Active flag, and Press calls LoadResMenu again before showing the
 * menu.
 */
using UnityEngine;

[System.Serializable]
public class SSBtn : MonoBehaviour
{

	private Menu_BtnSc Btn;
	public FreePotionMenu freePotionMenuPrefab;
	private FreePotionMenu freePotionMenu;
	public SoundSc soundObj;

	// Use this for initialization
	void Start()
	{
		Btn = (Menu_BtnSc)gameObject.GetComponent(typeof(Menu_BtnSc));
		if (GameObject.Find("DeathStatsCamera"))
			Btn.OverrideCam = GameObject.Find("DeathStatsCamera").camera;
		LoadResMenu();
	}

	public void LoadResMenu()
	{

		//MainMenu dont have Deathstat;
		if (freePotionMenuPrefab == null)
		{
			GameObject deathStat = GameObject.Find("DeathStat");
			if (deathStat != null)
			{
				freePotionMenuPrefab = deathStat.GetComponent<DeathStatSc>().freePotionMenuprefab;
				Debug.Log("LoadData freePrefab DeathStat");
			}

		}
		// The instance is created only once; later calls keep the existing one.
		if (freePotionMenu == null)
			if (freePotionMenuPrefab != null)
			{
				freePotionMenu = (FreePotionMenu)Instantiate(freePotionMenuPrefab);
				freePotionMenu.gameObject.SetActive(false);
				freePotionMenu.HideMe();
			}

	}

	// Update is called once per frame
	void Update()
	{
		if (Btn.Active)
		{
			Btn.Active = false;
			Press();
		}
	}
	public void Press()
	{
		LoadResMenu();
		if (freePotionMenu != null)
			freePotionMenu.ShowMe();
	}

	public void OnPlaySound()
	{
		// The SoundSc found by search is cached in soundObj for later clicks.
		if (soundObj == null)
			soundObj = (SoundSc)FindObjectOfType(typeof(SoundSc));
		if (soundObj != null)
			soundObj.SendMessage("PlayManuClick");

	}
}

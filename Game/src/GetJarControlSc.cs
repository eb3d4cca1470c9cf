/*
 * Collects four prices from incoming messages, forwards purchase requests with SendMessage, and on
 * a reported success adds a cell-dependent amount to the stored "Cpu_Serial" value. After a
 * success it saves the prefs, refreshes the money display and plays a purchase sound.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class GetJarControlSc : MonoBehaviour
{
	/// <summary>
	/// Index of the next Prices slot to fill; GetJarAuth becomes true once this reaches 4.
	/// </summary>
	private int PriseCounterSwitch;

	public bool GetJarAuth;

	public int[] Prices;

	public GetJarControlSc()
	{
	}

	public virtual void Start()
	{
		// Slots are filled in arrival order by GetPriceJs.
		Prices = new int[4];
	}

	public virtual void Update()
	{
	}

	public virtual void Buy(int Cell)
	{
		// Goes to every component on this GameObject that has a BuyGetJar method.
		SendMessage("BuyGetJar", Cell);
	}

	public virtual void ReleaseControlBlock()
	{
		var statsDisplay = (StatDisplaySc)GameObject.Find("StatsDisplay").GetComponent(typeof(StatDisplaySc));
		statsDisplay.ControlActive = true;
		var blackBody = (WhiteBodySc)GameObject.Find("BlackBody").GetComponent(typeof(WhiteBodySc));
		blackBody.HalfWayWhiteOff();
	}

	public virtual void GetPriceJs(int CellValue)
	{
		Prices[PriseCounterSwitch] = CellValue;
		Debug.Log(CellValue);
		PriseCounterSwitch++;
		if (PriseCounterSwitch == 4)
			GetJarAuth = true;
	}

	public virtual void purchaseSucceededJs(int Cell)
	{
		Debug.Log(("Purchasing Cell -" + Cell) + " With Getjar");
		// Cell 4 adds 200000, 3 adds 75000, 2 adds 25000 and 1 adds 2500; any other value adds
		// nothing but still saves, refreshes and plays the sound.
		if (Cell == 4)
			PlayerPrefs.SetInt("Cpu_Serial", PlayerPrefs.GetInt("Cpu_Serial") + 200000);
		if (Cell == 3)
			PlayerPrefs.SetInt("Cpu_Serial", PlayerPrefs.GetInt("Cpu_Serial") + 75000);
		if (Cell == 2)
			PlayerPrefs.SetInt("Cpu_Serial", PlayerPrefs.GetInt("Cpu_Serial") + 25000);
		if (Cell == 1)
			PlayerPrefs.SetInt("Cpu_Serial", PlayerPrefs.GetInt("Cpu_Serial") + 2500);
		PlayerPrefs.Save();
		var statsDisplay = (StatDisplaySc)GameObject.Find("StatsDisplay").GetComponent(typeof(StatDisplaySc));
		statsDisplay.UpdateMoney();
		var mainCamera = (ShopSoundControlSc)GameObject.Find("Main Camera").GetComponent(typeof(ShopSoundControlSc));
		mainCamera.PlayBuy1();
	}

	public virtual void Main()
	{
	}
}

/*
 * Receives store product data and purchase outcomes and passes them to scene objects found by
 * name. Each BuildList call fills the StatCellSc on the next AppSlots entry, advancing SlotCount
 * only when that slot and component exist, then starts StatDisplaySc.DrawingName; once the third
 * slot is filled it also starts UpdateInApp. Each purchase callback re-enables StatDisplaySc
 * controls, refreshes its money display and calls HalfWayWhiteOff on BlackBody. A successful
 * purchase first adds a product-dependent amount to the "Cpu_Serial" PlayerPrefs integer and saves
 * it.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class myStoreKitGuiSc : MonoBehaviour
{
	/// <summary>
	/// Index of the next slot to fill, which equals the count of filled slots because it only
	/// advances after a successful fill.
	/// </summary>
	public  int   SlotCount  ;
	public  Transform[]   AppSlots  ;
	
	public virtual  IEnumerator Start (){
		yield return new WaitForSeconds(2.5f);
	}
	
	public virtual  void  BuildList ( string[]   strs  ){
		// Expects at least five entries in the order id, name, description, price, currency; a
		// shorter array throws IndexOutOfRangeException.
		BuildList(strs[0], strs[1], strs[2], strs[3], strs[4]);
	}
	
	public virtual  void  BuildList ( string   Id  ,   string   Name  ,   string   Desc  ,   string   Price  ,   string   Currency  ){
		((StatDisplaySc)GameObject.Find("StatsDisplay").GetComponent(typeof(StatDisplaySc))).DataRecived = true;
		Debug.Log(((((((((Id + " ") + Name) + " ") + Desc) + " ") + Currency) + " ") + Price));
		// Guards the array index: with three slots, a fourth call (SlotCount 3) only logs and
		// skips the display updates.
		if ((SlotCount >= AppSlots.Length))
		{
			Debug.Log(((("Unable to apply data to " + SlotCount) + " Slot.")));
		}
		else
		{
			if ((bool)AppSlots[SlotCount] && (bool)((StatCellSc)AppSlots[SlotCount].GetComponent(typeof(StatCellSc))))
			{
				((StatCellSc)AppSlots[SlotCount].GetComponent(typeof(StatCellSc))).Name = Name;
				((StatCellSc)AppSlots[SlotCount].GetComponent(typeof(StatCellSc))).Description = Desc;
				((StatCellSc)AppSlots[SlotCount].GetComponent(typeof(StatCellSc))).Price = Price + Currency;
				((StatCellSc)AppSlots[SlotCount].GetComponent(typeof(StatCellSc))).MyId = Id;
				// Advances only on success, so a missing slot is retried by the next call rather
				// than skipped.
				SlotCount = (SlotCount + 1);
			}
			else
			{
				Debug.Log(((("Unable to apply data to " + SlotCount) + " Slot.")));
			}
			GameObject statsDisplay = GameObject.Find("StatsDisplay");
			if ((bool)statsDisplay && (bool)((StatDisplaySc)statsDisplay.GetComponent(typeof(StatDisplaySc)))){
				Debug.Log("Calling DrawingName()");
				StartCoroutine(((StatDisplaySc)statsDisplay.GetComponent(typeof(StatDisplaySc))).DrawingName(0));
			}
			else
			{
				Debug.Log("Unable to call DrawingName().");
			}
			// Fires when the third slot has just been filled, since SlotCount equals the number of
			// filled slots.
			if ((SlotCount == 3))
			{
				if ((bool)statsDisplay && (bool)((StatDisplaySc)statsDisplay.GetComponent(typeof(StatDisplaySc))))
				{
					Debug.Log("Calling UpdateInApp()");
					StartCoroutine(((StatDisplaySc)statsDisplay.GetComponent(typeof(StatDisplaySc))).UpdateInApp(false));
				}
				else
				{
					Debug.Log("Unable to call UpdateInApp().");
				}
			}
			Debug.Log((("build " + Id) + " end."));
		}
	}
	
	public virtual  void  purchaseSuccessfulJc ( string   productIdentifier  ){
		Debug.Log("Js purchaseSuccessfulJc with id: " + productIdentifier);
		// Each upper- and lower-case id pair maps to a fixed increment; an unknown id adds nothing
		// but still runs the save and UI restore below.
		switch (productIdentifier)
		{
			case "DOZ_4":
			case "doz_4":
				PlayerPrefs.SetInt("Cpu_Serial", PlayerPrefs.GetInt("Cpu_Serial") + 200000);
				break;
			case "DOZ_3":
			case "doz_3":
				PlayerPrefs.SetInt("Cpu_Serial", PlayerPrefs.GetInt("Cpu_Serial") + 90000);
				break;
			case "DOZ_2":
			case "doz_2":
				PlayerPrefs.SetInt("Cpu_Serial", PlayerPrefs.GetInt("Cpu_Serial") + 40000);
				break;
			case "DOZ_1":
			case "doz_1":
				PlayerPrefs.SetInt("Cpu_Serial", PlayerPrefs.GetInt("Cpu_Serial") + 10000);
				break;
		}
		
		// Writes the modified key to disk now instead of waiting for the application to quit.
		PlayerPrefs.Save();
		((StatDisplaySc)GameObject.Find("StatsDisplay").GetComponent(typeof(StatDisplaySc))).ControlActive = true;
		((StatDisplaySc)GameObject.Find("StatsDisplay").GetComponent(typeof(StatDisplaySc))).UpdateMoney();
		((WhiteBodySc)GameObject.Find("BlackBody").GetComponent(typeof(WhiteBodySc))).HalfWayWhiteOff();
		((ShopSoundControlSc)GameObject.Find("Main Camera").GetComponent(typeof(ShopSoundControlSc))).PlayBuy1();
	}
	
	/// <summary>
	/// Failure restores the same UI state as success but changes no stored value.
	/// </summary>
	public virtual  void  purchaseFailedJc ( string   error  ){
		Debug.Log("Js purchaseFailedJc with error: " + error);
		((StatDisplaySc)GameObject.Find("StatsDisplay").GetComponent(typeof(StatDisplaySc))).ControlActive = true;
		((StatDisplaySc)GameObject.Find("StatsDisplay").GetComponent(typeof(StatDisplaySc))).UpdateMoney();
		((WhiteBodySc)GameObject.Find("BlackBody").GetComponent(typeof(WhiteBodySc))).HalfWayWhiteOff();
	}
	
	public virtual  void  purchaseCancelledcJc ( string   error  ){
		Debug.Log("Js purchaseCancelledcJc with error: " + error);
		((StatDisplaySc)GameObject.Find("StatsDisplay").GetComponent(typeof(StatDisplaySc))).ControlActive = true;
		((StatDisplaySc)GameObject.Find("StatsDisplay").GetComponent(typeof(StatDisplaySc))).UpdateMoney();
		((WhiteBodySc)GameObject.Find("BlackBody").GetComponent(typeof(WhiteBodySc))).HalfWayWhiteOff();
	}
	
	public virtual  void  Main (){}
}

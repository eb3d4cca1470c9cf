/*
 * Starts the Supersonic agent, keeps the offerwall initialized, polls its credits every four
 * seconds and turns credit events into potions. Supersonic reports a running total, so the last
 * total seen is kept in PlayerPrefs under SS Gems. Only the increase is added to the potion
 * balance, and then a popup is shown and the money display is refreshed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MySupersonicEventsHandler : MonoBehaviour
{
    [SerializeField] private NewGuiPopUp rewardedPopUpPrefab;
    private NewGuiPopUp nGuiPopUp;

    private GameObject DeathStat;
    private string supersonicID="YOUR_SUPERSONIC_APP_KEY";
    void Awake ()
	{
        Supersonic.Agent.start ();

        if (!Supersonic.Agent.isOfferwallAvailable())
        {
            Supersonic.Agent.initOfferwall(supersonicID, SystemInfo.deviceUniqueIdentifier);
        }
        // The first poll runs after 2 seconds, then every 4. Each poll requests credits, and their
        // results reach OWReceivedCredits only while the object is enabled.
        InvokeRepeating ("UpdateSS", 2f, 4f );
    }
    /// <summary>
    /// The handler is subscribed while the object is enabled and removed here, so re-enabling the
    /// object subscribes it again.
    /// </summary>
    void OnEnable()
    {
        SupersonicEvents.onOfferwallAdCreditedEvent += OWReceivedCredits;
    }
    void OnDisable()
    {
        SupersonicEvents.onOfferwallAdCreditedEvent -= OWReceivedCredits;
    }
    void OWReceivedCredits(Dictionary<string,object> creditsDictionary)
    {
        int totalCredits = 0;
        // A total that does not parse as an int is ignored.
        bool result = Int32.TryParse(creditsDictionary["totalCredits"].ToString(), out totalCredits);
        if (result)
        {

            int oldValue = PlayerPrefs.GetInt("SS Gems");
            // Example: a stored 100 and a reported 150 add 50 potions and store 150. A report of
            // 150 or less changes nothing, so repeated events do not count twice.
            if (oldValue < totalCredits)
            {
                int newPotAmount = PlayerPrefs.GetInt("Cpu_Serial");
                int diff = totalCredits - oldValue;
                newPotAmount += diff;

                PlayerPrefs.SetInt("Cpu_Serial", newPotAmount);
                PlayerPrefs.SetInt("SS Gems", totalCredits);
                PlayerPrefs.Save();
                Debug.Log("Supersonic Award Consumed. Award Value: "+totalCredits+" Gems.");

                nGuiPopUp = (NewGuiPopUp)Instantiate(rewardedPopUpPrefab);
                nGuiPopUp.popOkCallback = PopUpCallBack;
                nGuiPopUp.popCancellCallback = PopUpCallBack;
                nGuiPopUp.popCloseCallback = PopUpCallBack;
                nGuiPopUp.ShowMe("Offerwall", "you received bonus\n+"+diff+ " potion");
                if (GameObject.Find("StatsDisplay")!=null)
                {
                    GameObject.Find("StatsDisplay").BroadcastMessage("UpdateMoney");
                }
            }            
        }
    }
    /// <summary>
    /// All three popup buttons come here, and it destroys the popup made for the latest award.
    /// </summary>
    void PopUpCallBack()
    {
        if (nGuiPopUp!=null)
        {
            Destroy(nGuiPopUp.gameObject);
        }
    }
    private void UpdateSS ()
	{
		if(!Supersonic.Agent.isOfferwallAvailable()){
			Supersonic.Agent.initOfferwall( supersonicID, SystemInfo.deviceUniqueIdentifier );
		}
		Supersonic.Agent.getOfferwallCredits ();
	}
}

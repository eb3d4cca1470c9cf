/*
 * On Escape release, closes the topmost open layer first (a NewGuiPopUp level, then the
 * free-potion menu) and sends the configured back message to the named object only when neither is
 * open.
 */
using UnityEngine;

public class BackButtonStore : MonoBehaviour {

	public string sendTo="TouchControl";
	public string sendMethodname="ToMainMenuFromShop";

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape))
		{
            // A count above zero means popups are open, and each press closes one level.
            if (NewGuiPopUp.IsMenuActive>0)
            {
                NewGuiPopUp.IsMenuActive--;
                if (NewGuiPopUp.IsMenuActive < 0) NewGuiPopUp.IsMenuActive = 0;
            }
            else 
                if (FreePotionMenu.IsMenuActive)
            {
                    FreePotionMenu.IsMenuActive = false;
                }
                else
                {
			Debug.Log("BackButton Press: "+sendTo+"["+sendMethodname+"]");
			GameObject.Find(sendTo).SendMessage(sendMethodname);
		}
		}
	
	}
}

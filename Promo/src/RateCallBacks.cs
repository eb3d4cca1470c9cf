/*
 * Shows a rating request through a popup whenever it is enabled. OK opens the rating page and sets
 * "Rated" to 1, Cancel sets "RatePopUpCall" to 0, and Close only hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateCallBacks : MonoBehaviour
{
    [SerializeField]
    private NewGuiPopUp guiPopUp;

    void OnEnable ()
    {
        // Assigned rather than added, so these replace any callbacks set earlier on the same
        // popup.
        guiPopUp.popOkCallback = PopUpOkBack;
        guiPopUp.popCancellCallback = PopUpCancel;
        guiPopUp.popCloseCallback = PopUpCallBack;

        guiPopUp.ShowMe (string.Empty, "Please, help your zombie\nto rate this game!");
    }

    void OnDisable ()
    {
        PopUpCallBack ();
    }

    void PopUpOkBack ()
    {
        PopUpCallBack ();
        Application.OpenURL (CharactersHolder.rateLink);
        PlayerPrefs.SetInt ("Rated", 1);
    }

    void PopUpCancel ()
    {
        PopUpCallBack ();
        PlayerPrefs.SetInt ("RatePopUpCall", 0);
    }

    void PopUpCallBack ()
    {
        if (guiPopUp != null) {
            guiPopUp.gameObject.SetActive (false);
        }
    }
}

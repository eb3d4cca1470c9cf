/*
 * A button whose material colour fades toward a target colour set by state handlers. When pressed,
 * it reports an already installed promoted app to a stats display or offers a download through a
 * popup. It checks the installation again whenever the app resumes.
 */
using UnityEngine;
using UnityEngine.UI;

public class TryItBtn : MonoBehaviour
{
    private Material material;

    [SerializeField]
    private Color OnNormalColor;

    [SerializeField]
    private Color OnHighlightedColor;

    [SerializeField]
    private Color OnPressedColor;

    [SerializeField]
    private Color OnDisabledColor;

    private Color nextColor;

    private Color color;

    public bool isStoreMenuBtn; 

    [SerializeField]
    private NewGuiPopUp nGuiPopUp;

    void Awake ()
    {
        material = GetComponent <Image> ().material;
        // Both start at the normal colour so the first frames do not fade.
        color = nextColor = OnNormalColor;
    }

    public void OnNormal ()
    {
        nextColor = OnNormalColor;
    }

    public void OnHighlighted ()
    {
        nextColor = OnHighlightedColor;
    }

    public void OnPressed ()
    {
        nextColor = OnPressedColor;
    }

    public void OnDisabled ()
    {
        nextColor = OnDisabledColor;
    }

    void Update ()
    {
        // Moves 10% of the remaining distance each frame, e.g. 0 toward 1 gives 0.1 then 0.19, so
        // the fade speed depends on the frame rate.
        color = Color.Lerp (color, nextColor, 0.1f);
        material.SetColor ("_Color", color);
    }

    void OnApplicationPause (bool pauseStatus)
    {
        
        // pauseStatus false means the app is resuming, for example after returning from the store.
        if (isStoreMenuBtn && !pauseStatus) {
            if (Notification.Instance.IsAppInstaled ("com.TorriTix.SpiritRun")) {
                PlayerPrefs.SetInt ("Ch_17", 1);
                PlayerPrefs.SetInt ("Ch_18", 1);
                // When the button is inactive the prefs above are still set, but no level is
                // added.
                if (gameObject.activeInHierarchy) {
                    GameObject.Find ("StatsDisplay").SendMessage ("AddSpiritLevel");
                }
            }
        }
    }

    void DebugEndInstall ()
    {
        // Sets a pref keyed by the promoted package id, then runs the same installed check as on
        // resume.
        PlayerPrefs.SetInt ("com.TorriTix.SpiritRun", 1);
        if (Notification.Instance.IsAppInstaled ("com.TorriTix.SpiritRun")) {
            if (gameObject.activeInHierarchy) {
                GameObject.Find ("StatsDisplay").SendMessage ("AddSpiritLevel");
            }
        }
    }

    public void OnTryItPress ()
    {
        if (Notification.Instance.IsAppInstaled ("com.TorriTix.SpiritRun")) {
            GameObject.Find ("StatsDisplay").SendMessage ("AddLevel");
        } else {
            // Replaces any earlier OK callback, so OK opens the promo link through Download.
            nGuiPopUp.popOkCallback = Download;
            nGuiPopUp.ShowMe (string.Empty, "Would you like\nto download\n<color=#afff00ff>Spirit Run now?</color>", 7f);
        }
    }

    private void Download ()
    {
        Application.OpenURL (CharactersHolder.promoLink);
    }
}

/*
 * Shows a cross-promotion popup for another app and changes its look by whether that app is
 * installed. The popup deactivates itself unless CharactersHolder reports iOS availability. While
 * it is enabled it turns off otherMenu's raycaster so clicks reach only the popup, and it restores
 * the raycaster on disable. CheckCrossPromo runs every 2 seconds and swaps between a download
 * state and a collect state with character buttons. Downloading goes through a confirmation popup;
 * picking a character saves it, fades the screen and loads the main menu one second later.
 */
using UnityEngine;

public class CrossPromoPopUp : MonoBehaviour
{
    [SerializeField]
    private Shader characterShader;
    [SerializeField]
    private Shader characterSimpleShader;
    [SerializeField]
    private Transform DisplayCharacter;
    [SerializeField]
    private Color downloadColor;
    [SerializeField]
    private Color collectCollor;
    [SerializeField]
    private UnityEngine.UI.Button tryItBtn;
    [SerializeField]
    private UnityEngine.UI.Text dText;
    [SerializeField]
    private UnityEngine.UI.Text cText;
    [SerializeField]
    private bool forceDownloaded;
    [SerializeField]
    private UnityEngine.UI.GraphicRaycaster otherMenu;
    [SerializeField]
    private UnityEngine.UI.Button[] characterBtns;

    [SerializeField]
    private NewGuiPopUp nGuiPopUp;

    private GameObject soundObj;

    void Awake()
    {
        if(!Singleton<CharactersHolder>.Instance.IsIosAwailable())
        {
            this.gameObject.SetActive(false);
        }
        LoadCharacter();
        // Rechecks the install state every 2 s, starting at once, so the buttons follow it.
        InvokeRepeating("CheckCrossPromo", 0f, 2f);
    }

    void OnEnable()
    {
        if (!Singleton<CharactersHolder>.Instance.IsIosAwailable())
        {
            this.gameObject.SetActive(false);
            return;
        }
        otherMenu.enabled = false;
        
        bool installed = Singleton<Notification>.Instance.IsAppInstaled("com.TorriTix.SpiritRun");
        if (installed)
        {
            // Records that the promoted app was seen installed; this code only sets the flag and
            // never clears it.
            PlayerPrefs.SetInt("InstallShowed", 1);
        }
        PlayerPrefs.Save();
    }

    public void SetColor( Color color)
    {
    }

    void OnDisable()
    {
        // Runs even when OnEnable hid the popup early, so the menu's raycaster is turned back on
        // in every case.
        if (otherMenu != null)
        {
            otherMenu.enabled = true;
        }
    }

    void LoadCharacter()
    {
        // Needs a legacy Animation component with 'Run' and 'Run2' clips: Run fades in over 0.1 s,
        // Run2 blends toward weight 0.5, and both play at quarter speed.
        DisplayCharacter.animation.CrossFade("Run", 0.1f);
        DisplayCharacter.animation.Blend("Run2", 0.5f);
        DisplayCharacter.animation["Run"].speed = 0.25f;
        DisplayCharacter.animation["Run2"].speed = 0.25f;
    }

    private void CheckCrossPromo()
    {
        // forceDownloaded makes the popup act as if the app were installed.
        bool installed = forceDownloaded || Singleton<Notification>.Instance.IsAppInstaled("com.TorriTix.SpiritRun");
        if (installed)
        {
            dText.gameObject.SetActive(false);
            cText.gameObject.SetActive(true);
            tryItBtn.GetComponent<UnityEngine.UI.Image>().material.SetColor("_Color2", collectCollor);
            // When installed, the try-it button is hidden and the character buttons are shown; the
            // else branch does the reverse.
            tryItBtn.gameObject.SetActive(false);
            foreach(UnityEngine.UI.Button btn in characterBtns)
            {
                btn.gameObject.SetActive(true);
            }
        }
        else
        {
            dText.gameObject.SetActive(true);
            cText.gameObject.SetActive(false);
            tryItBtn.GetComponent<UnityEngine.UI.Image>().material.SetColor("_Color2", downloadColor);
            tryItBtn.gameObject.SetActive(true);
            foreach (UnityEngine.UI.Button btn in characterBtns)
            {
                btn.gameObject.SetActive(false);
            }
        }
    }

    private void Download()
    {
        bool installed = forceDownloaded || Singleton<Notification>.Instance.IsAppInstaled("com.TorriTix.SpiritRun");
        if (installed)
        {
            // Sets the transition flag and sends OnStore to the object named TouchControl, which
            // must exist because Find returns null otherwise.
            PlayerPrefs.SetInt("SRPromoTransition", 1);
            GameObject.Find("TouchControl").SendMessage("OnStore");
        }
        else
        {
            Application.OpenURL(CharactersHolder.promoLink);
        }
    }

    public void DownloadSpiritRun()
    {
        // The popup hides itself first; Download runs later, as the confirmation popup's ok
        // callback.
        OnClose();
        nGuiPopUp.popOkCallback = Download;
        nGuiPopUp.ShowMe("", "Would you like\nto download\n<color=#afff00ff>Spirit Run now?</color>", 7);
    }

    public void OnCharacterBtnPress(int charID)
    {
        PlayerPrefs.SetInt("ActiveChar", charID);
        OnClose();
        Singleton<CharactersHolder>.Instance.isFromSubMenu = true;
        GameObject fadeHolder = GameObject.Find("BlackBody");
        // The fade tint is (245/255, 1, 169/255) ≈ (0.96, 1, 0.66) at full alpha; 'Full' goes to
        // the BlackBody object, and OnFadeEnd loads the main menu 1 s later.
        fadeHolder.GetComponent<GUITexture>().color = new Color(245f / 255f, 1f, 169f / 255f, 1f);
        fadeHolder.SendMessage("Full");
        Invoke("OnFadeEnd", 1);
    }

    private void OnFadeEnd()
    {
        Application.LoadLevel("mainMenu");
    }

    public void OnClose()
    {
        OnPlaySound();
        gameObject.SetActive(false);
    }

    public void OnPlaySound()
    {
        // The Sound object is looked up once and cached; if it is missing, no sound plays and the
        // next call searches again.
        if (soundObj == null)
        {
            soundObj = GameObject.Find("Sound");
        }
        if (soundObj != null)
        {
            soundObj.SendMessage("PlayManuClick");
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

public class FreePotionMenu : MonoBehaviour {
	public static bool IsMenuActive = false;

	public Button CloseBtn;
	public Button OferwallBtn;
	public Button RewardedBtn;
    [SerializeField] private NewGuiPopUp rewardedPopUpPrefab;
    private NewGuiPopUp nGuiPopUp;
    private bool isHiding;
	private bool isShowing;
	private GameObject DeathStat;
    private int rewardedPotion = 500;
	public void OnEnable()
	{
		#if UNITY_IPHONE
        bool isIoS=true;
		#else
		bool isIoS=false;
        #endif
        if (Singleton<CharactersHolder>.Instance.IsIosAwailable()) isIoS = false;

        IsMenuActive = true;
		if (Supersonic.Agent.isOfferwallAvailable ()) {
			OferwallBtn.interactable = true;
			OferwallBtn.GetComponent<Image> ().color = Color.white;
		} else {
			OferwallBtn.interactable = false;
			OferwallBtn.GetComponent<Image> ().color = new Color (0.3f, 0.3f, 0.3f);
		}
        Singleton<CommercialController>.Instance.CacheRewardVideo();
        if (Singleton<CommercialController>.Instance.IsRewardVideoAwailable ()) {
			RewardedBtn.interactable = true;
			RewardedBtn.GetComponent<Image> ().color = Color.white;
		} else {
			RewardedBtn.interactable = false;
			RewardedBtn.GetComponent<Image> ().color = new Color (0.3f, 0.3f, 0.3f);
		}
		if (isIoS) {
			RewardedBtn.transform.localPosition = new Vector3 (0, RewardedBtn.transform.localPosition.y,
				RewardedBtn.transform.localPosition.z);
			OferwallBtn.gameObject.SetActive (false);
		}

    }
    private void OnDisable()
    {
        IsMenuActive = false;
    }
    public void ShowMe ()
	{
		isHiding = false;
		isShowing = true;
		gameObject.gameObject.SetActive (true);
	}
	public void HideMe ()
	{
		isHiding = true;
		isShowing = false;
		gameObject.gameObject.SetActive (false);
	}

	public void OnCloseBtn ()
	{
		HideMe ();
	}

	public void OnRewardedClick ()
	{
		Singleton<CommercialController>.Instance.ShowRewardVideo (OnRewardedEnd);
		HideMe ();
	}
	public void OnRewardedEnd (bool isOk)
	{
		if (isOk) {
			int newPotAmount = PlayerPrefs.GetInt ("Cpu_Serial");
			newPotAmount += rewardedPotion;
			
			PlayerPrefs.SetInt ("Cpu_Serial", newPotAmount);
			PlayerPrefs.Save ();

			if (GameObject.Find ("StatsDisplay") != null) {
				GameObject.Find ("StatsDisplay").BroadcastMessage ("UpdateMoney");
			}
            nGuiPopUp = (NewGuiPopUp)Instantiate(rewardedPopUpPrefab);
            nGuiPopUp.popOkCallback = PopUpCallBack;
            nGuiPopUp.popCancellCallback = PopUpCallBack;
            nGuiPopUp.popCloseCallback = PopUpCallBack;
            nGuiPopUp.ShowMe("Reward", "<color=#fcd44f>"+rewardedPotion+"</color> potion\nwere received!");
        }
	}

    void PopUpCallBack()
    {
        if (nGuiPopUp!=null)
        {
            Destroy(nGuiPopUp.gameObject);
        }
    }


	public void OnOferwallClick ()
	{
		Singleton<CommercialController>.Instance.ShowOfferWall ();
		HideMe ();
	}

	void Update ()
	{
		if (Input.GetKeyUp (KeyCode.Escape)) {
			OnCloseBtn ();
		}
	}
}

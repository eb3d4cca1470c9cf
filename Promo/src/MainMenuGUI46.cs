/*
 * Runs the main menu: it forwards menu button presses to TapControl by SendMessage and plays a
 * click sound for each one. It saves the music and sound switches in PlayerPrefs ("MusicOn",
 * "SoundOn") and applies them to the "Music" and "Sound" scene objects, greying the button when a
 * switch is off. On the platform that CharactersHolder reports, it also polls for the cross-promo
 * popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuGUI46 : MonoBehaviour {

	[SerializeField] GameObject TapControl;
	[SerializeField] Button musicBtn;
	[SerializeField] Button soundBtn;
	[SerializeField] UnityEngine.EventSystems.EventSystem mySystem;
	[SerializeField] CrossPromoPopUp 	crossPromoIconCheck;
	[SerializeField] Button[]		amazonDisableBtns;
	[SerializeField] Button			facebookBtn;
	[SerializeField] Button			leaderboardBtn;
	[SerializeField] Button			ggButton;
	[SerializeField] Button			freeChars;

	[SerializeField] Sprite			leaderBordBtnIOS;

	private bool				isCrossPromoInstaled = false;
	static private bool			isFirstCrossPromoShow = false;

	void Start () {
		// The first check runs 2.5 s after Start and then repeats every 2 s, so the popup can
		// appear well after the menu opens.
		InvokeRepeating ("CheckCrossPromo", 2.5f, 2f);
		if( !CharactersHolder.Instance.IsIosAwailable())
						freeChars.gameObject.SetActive( false);
	}

	void CheckCrossPromo()
	{
		if( CharactersHolder.Instance.IsIosAwailable())
		{
			// Once "InstallShowed" is 1, every later poll returns here without showing anything.
			if( PlayerPrefs.GetInt("InstallShowed") == 1) return;
			isFirstCrossPromoShow = true;
			bool isInstalled = Notification.Instance.IsAppInstaled ("com.TorriTix.SpiritRun");

		// The first poll ever shows the popup and marks it. After that, the popup appears only
		// once more, the first time the promoted app is reported installed, so there are at most
		// two automatic shows.
		if( PlayerPrefs.GetInt("isFirstCrossPromoShow") == 0)
		{
				PlayerPrefs.SetInt("isFirstCrossPromoShow", 1);
				OnCrossPromoShow();

		}
		else
			if( isInstalled && PlayerPrefs.GetInt("isCrossPromoShowed") == 0)
		{
			PlayerPrefs.SetInt("isCrossPromoShowed", 1);
			OnCrossPromoShow();
		}

		PlayerPrefs.Save ();
		isCrossPromoInstaled = isInstalled;
		}
	}
	void TryToFreeze()
	{
		Invoke ("EndDelayFreeeze", 1); 

	}
	void EndDelayFreeeze()
	{

	
	}
	void OnEnable()
	{
		// Passing false only re-applies the saved music state and does not toggle it. It still
		// goes through OnPlaySound, so enabling the menu plays a click.
		OnMusic(false);
		CrossPromoIconCheck ();
		// The stored int is compared against 0.5, so any positive value counts as on.
		if (PlayerPrefs.GetInt ("SoundOn") > 0.5f)
		{
			soundBtn.GetComponent<Image>().color = new Color(1,1,1,1);
			GameObject.Find("Sound").audio.enabled = true;
			GameObject.Find("Sound").SendMessage("SetSoundActive",true);
			GameObject.Find("Sound").audio.enabled = true;
		}
		else
		{
			soundBtn.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
			GameObject.Find("Sound").audio.enabled = false;
			GameObject.Find("Sound").SendMessage("SetSoundActive", false);
			GameObject.Find("Sound").audio.enabled = false;
		}

	}
	public void	CrossPromoIconCheck()
	{
	}
	public void OnCrossPromoShow()
	{
		// All commercials are ended before the popup is shown. The popup itself is activated only
		// on the iOS-available path.
		CommercialController.Instance.EndUpAllCommercial ();
		OnPlaySound ();
		if( CharactersHolder.Instance.IsIosAwailable())
					crossPromoIconCheck.gameObject.SetActive(true);
	}

	public void OnPlay() {
		CommercialController.Instance.EndUpAllCommercial ();
		TryToFreeze ();
	    OnPlaySound();
	    TapControl.SendMessage("OnPlay");
	}
	
	public void OnObjective() {
		TryToFreeze ();
	    OnPlaySound();
	    TapControl.SendMessage("OnObjective");
	}
	
	public void OnStats() {
		TryToFreeze ();
	    OnPlaySound();
	    TapControl.SendMessage("OnStats");
	}
	
	public void OnStore() {
		TryToFreeze ();
	    OnPlaySound();
	    TapControl.SendMessage("OnStore");
	}
	
	public void OnMusic() {
		OnMusic (true);
	}

	public void OnMusic(bool isChangeState) {
	    OnPlaySound();
	
	    // With true, a saved 1 turns music off and saves 0; otherwise music turns on and saves 1.
	    // With false nothing is saved: a saved 0 keeps it off, and a saved 1 turns it on and
	    // starts playback.
	    if (PlayerPrefs.GetInt("MusicOn") == (isChangeState?1:0)) {
	        if(isChangeState) {
	            PlayerPrefs.SetInt("MusicOn", 0);
	            PlayerPrefs.Save();
	        }
	        musicBtn.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	        GameObject.Find("Music").audio.enabled = false;
	        GameObject.Find("Music").SendMessage("SetSoundActive", false);
	    } else {
			if (isChangeState)
			{
	          	PlayerPrefs.SetInt("MusicOn", 1);
	         	print ("lookAt "+PlayerPrefs.GetInt("MusicOn"));
	         	PlayerPrefs.Save();
			}
	        musicBtn.GetComponent<Image>().color = new Color(1,1,1,1);
	        GameObject.Find("Music").audio.enabled = true;
	        GameObject.Find("Music").SendMessage("SetSoundActive", true);
	        GameObject.Find("Music").audio.Play();
	    }
	
	
	
	}
	
	public void OnSound() {
		OnSound (true);
	}

	public void OnSound(bool isChangeState) {
		OnPlaySound ();
		// Same pattern as OnMusic. The true overload flips "SoundOn" and saves it; the false
		// overload only reflects the stored value on the button and the "Sound" object.
		if (PlayerPrefs.GetInt ("SoundOn") > 0.5f) {
			if(isChangeState) {
			PlayerPrefs.SetInt ("SoundOn", 0);
			PlayerPrefs.Save ();
			}
			soundBtn.GetComponent<Image> ().color = new Color (0.5f, 0.5f, 0.5f, 0.5f);
			GameObject.Find ("Sound").audio.enabled = false;
			GameObject.Find ("Sound").SendMessage ("SetSoundActive", false);
			GameObject.Find ("Sound").audio.enabled = false;
		} else {
			if(isChangeState) {
				PlayerPrefs.SetInt ("SoundOn", 1);
				PlayerPrefs.Save ();
			}
			soundBtn.GetComponent<Image> ().color = new Color (1, 1, 1, 1);
			GameObject.Find ("Sound").audio.enabled = true;
			GameObject.Find ("Sound").SendMessage ("SetSoundActive", true);
			GameObject.Find ("Sound").audio.enabled = true;
			
			
		}
		
	}
	
		/// <summary>
		/// Cached "Sound" object used by OnPlaySound.
		/// </summary>
		GameObject soundObj;
	
	    public void OnPlaySound() {
			// The lookup is repeated only while the cache is null. If no "Sound" object exists,
			// the click is skipped without error.
			if(soundObj == null)
			{
		    soundObj = GameObject.Find("Sound");
			}
			if(soundObj != null)
			{
		   		soundObj.SendMessage("PlayManuClick");
			}
	    }
	
}

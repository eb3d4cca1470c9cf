/*
 * Start pins the logo, menu and sound holders to corners of the GUI camera's view, centres the
 * loading texture and enables audio from saved preferences. After 1.5 seconds it may open the
 * rating popup and counts visits for interstitials. FixedUpdate eases this camera and the menu
 * mesh toward targets set by device tilt, so the menu sways with the phone.
 */
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class MainmenuCamera : MonoBehaviour
{
	public Transform CamFocus;
	public Transform MenuMesh;
	public Camera Guicam;
	public Transform ZRLogoHolder;
	public Transform MenuHolder;
	public Transform SoundHolder;
	public GameObject SocialpopUp;
	[System.NonSerialized]
	public static int commercialCounter;

	static MainmenuCamera()
	{
		commercialCounter = 0;
	}

	  public virtual System.Collections.IEnumerator Start ()
	{
		// Viewport (1,1) is top right, (1,0) bottom right and (0,0) bottom left, each 0.5 units in
		// front of the GUI camera.
		ZRLogoHolder.localPosition = Guicam.ViewportToWorldPoint(new Vector3(1, 1, 0.5f));
		MenuHolder.localPosition = Guicam.ViewportToWorldPoint(new Vector3(1, 0, 0.5f));
		SoundHolder.localPosition = Guicam.ViewportToWorldPoint(new Vector3(0, 0, 0.5f));
		int GenerathionPreset = 2;
		if (GenerathionPreset == 1)
		{
			GameObject.Find("LOZA-down").transform.localPosition = new Vector3(0.124f, -0.189f, 0.059f);
			GameObject.Find("LOZA-up").transform.localPosition = new Vector3(0.048f, 0.289f, 0.067f);
			GameObject.Find("t-zombie-run").transform.localPosition = new Vector3(0.011f, 0.222f, 0.078f);
			GameObject.Find("t-play").transform.localPosition = new Vector3(-0.016f, 0.105f, 0.078f);
			GameObject.Find("t-play").transform.localScale = new Vector3(1.124142f, 1.124142f, 1.124142f);
			GameObject.Find("t-objectives").transform.localPosition = new Vector3(0.03f, -0.003f, 0.078f);
			GameObject.Find("t-stats").transform.localPosition = new Vector3(0.082f, -0.0598f, 0.078f);
			GameObject.Find("t-store").transform.localPosition = new Vector3(-0.018f, -0.0598f, 0.078f);
			GameObject.Find("t-more-games").transform.localPosition = new Vector3(0.028f, -0.113f, 0.078f);
			GameObject.Find("t-objectives").transform.localScale = new Vector3(1.134f, 1.134f, 1.134f);
			GameObject.Find("t-stats").transform.localScale = new Vector3(1.134f, 1.134f, 1.134f);
			GameObject.Find("t-store").transform.localScale = new Vector3(1.134f, 1.134f, 1.134f);
			GameObject.Find("t-more-games").transform.localScale = new Vector3(1.134f, 1.134f, 1.134f);
			GameObject.Find("GraficsBody").guiTexture.pixelInset = new Rect(33, 124, 256, 256);
			GameObject.Find("LOZA-down").transform.localScale = new Vector3(-0.8619839f, 0.8619839f, 0.8619839f);
		}
		Vector3 LoadingPos = camera.ViewportToScreenPoint(new Vector3(0.50f, 0.5f, 1));
		// z now holds the centre's x, which is half the screen width, and becomes the square's
		// side: on a 1136x640 screen the rect is (284, 36, 568, 568), centred on screen.
		LoadingPos.z = LoadingPos.x;
		((GUITexture)GameObject.Find("GraficsBody").GetComponent(typeof(GUITexture))).pixelInset = new Rect(LoadingPos.x - LoadingPos.z * 0.5f, LoadingPos.y - LoadingPos.z * 0.5f, LoadingPos.z, LoadingPos.z);
		if (PlayerPrefs.GetInt("MusicOn") == 1)
		{
			GameObject.Find("Music").audio.enabled = true;
			GameObject.Find("Music").audio.Play();
		}
		if (PlayerPrefs.GetInt("SoundOn") == 1)
		{
			GameObject.Find("Sound").audio.enabled = true;
			((SoundSc)GameObject.Find("Sound").GetComponent(typeof(SoundSc))).SoundActive = true;
		}
		yield return new WaitForSeconds(1.5f);
		// Only from the second boot on and only while not rated; each such visit counts, and
		// RatePopUpCall must exceed 4.
		if (PlayerPrefs.GetInt("bootCount") > 1 && PlayerPrefs.GetInt("Rated") == 0)
		{
			int ratepopupcall = PlayerPrefs.GetInt("RatePopUpCall");
			PlayerPrefs.SetInt("RatePopUpCall", ratepopupcall + 1);
			// The count is read before it is incremented, so the popup first opens on the sixth
			// qualifying visit (read value 5) and on each one after.
			if (ratepopupcall > 4) CallRatePopUp();
		}
		// The saved value is read only while the static counter is still 0.
		if (commercialCounter == 0) commercialCounter = PlayerPrefs.GetInt ("commercialCounter", 0);
		// Increment first, then test parity: the 2nd, 4th, 6th visit shows an interstitial unless
		// the menu was entered from a sub menu, which still counts.
		if ((commercialCounter += 1) % 2 == 0 && !CharactersHolder.Instance.isFromSubMenu)
			CommercialController.Instance.ShowUpInterstitial ();
		PlayerPrefs.SetInt ("commercialCounter", commercialCounter);
		CharactersHolder.Instance.isFromSubMenu = false;
		CommercialController.Instance.HideBanner ();
	}

	  public virtual void CallRatePopUp ()
	{
		((TouchControllerSc)GameObject.Find("TouchControl").GetComponent(typeof(TouchControllerSc))).LevelLoad = true;
		SocialpopUp.SetActive(true);
	}
	
	  public virtual void FixedUpdate ()
	{
		// Tilt clamped to ±0.3 and scaled by 4 gives a target x in [-1.2, 1.2]; Lerp by
		// Time.deltaTime closes that fraction of the gap each step, e.g. 2% at 0.02 s.
		float X = Mathf.Lerp(transform.localPosition.x, 0 + Mathf.Clamp(Input.acceleration.x, -0.3f, 0.3f) * 4, Time.deltaTime * 1);
		Vector3 localPos = transform.localPosition;
		localPos.x = X;
		transform.localPosition = localPos;
		float Y = Mathf.Lerp(transform.localPosition.y, 0 + Mathf.Clamp(Input.acceleration.y, -0.3f, 0.3f) * 8, Time.deltaTime * 1);
		localPos = transform.localPosition;
		localPos.y = Y;
		transform.localPosition = localPos;
		transform.LookAt(CamFocus);
		float yaw = Mathf.Lerp(MenuMesh.localEulerAngles.y, 180 + Mathf.Clamp(Input.acceleration.x, -0.3f, 0.3f) * 10, Time.deltaTime * 1);
		Vector3 meshAngles = MenuMesh.localEulerAngles;
		meshAngles.y = yaw;
		MenuMesh.localEulerAngles = meshAngles;
		// LerpAngle takes the short way round, so a pitch read back as 359 eases toward -1 rather
		// than sweeping through 180.
		float pitch = Mathf.LerpAngle(MenuMesh.localEulerAngles.x, 0 + Mathf.Clamp(Input.acceleration.y, -0.3f, 0.3f) * 4, Time.deltaTime * 1);
		meshAngles = MenuMesh.localEulerAngles;
		meshAngles.x = pitch;
		MenuMesh.localEulerAngles = meshAngles;
	}
	
	  public virtual void Main ()
	{
	}
}

/*
 * Runs a menu panel with two hat toggle buttons and places a hat on the chosen character. Start
 * runs as a coroutine and clears the ChristmasHat and HelloweenHat preferences once per run. It
 * then shows button 0 from November to January or button 1 in October, pins this object to the
 * top-left of TrgCam's view, and calls UpdateState after 0.1 s. Update polls both buttons every
 * frame; an active button plays a click, clears itself, flips its preference and calls
 * UpdateState. SetHellowHatPos and SetXmasHatPos read the ActiveChar preference and move, turn and
 * scale the Transform they are given.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public partial class Menu_HatselectorSc : MonoBehaviour
{
	/// <summary>
	/// Index 0 toggles the ChristmasHat preference and index 1 the HelloweenHat preference. Start
	/// and BtnsUpdate index both, so the array needs at least two entries or they throw
	/// IndexOutOfRangeException.
	/// </summary>
	public Menu_BtnSc[] BtnsSc;
	public GameObject[] BtnsGo;
	public bool ChristmasHatState = false;
	public bool HelloweenHatState = false;

	/// <summary>
	/// Used by Start to place this object, so it must be assigned before Start runs.
	/// </summary>
	public Camera TrgCam;

	public Transform[] hats;
	private Transform activeHat;
	public GameObject activeChar;

	/// <summary>
	/// Returns true whatever index it is given.
	/// </summary>
	public bool getHatTime(int hatIndex)
	{
		return true;
	}

	/// <summary>
	/// Reads ActiveChar, which is 0 when the key has never been set, applies a default pose, then
	/// overwrites it with the pose for that number. Each branch tests a different value, so at most
	/// one applies. Values 0 and 16, negatives and anything above 23 keep the default. For example,
	/// ActiveChar 4 ends at local position (0.02502129, -0.22005, 0) with rotation (320, 270, 0).
	/// All values are local to the hat's parent, and hat.transform is the same Transform as hat.
	/// </summary>
	public void SetHellowHatPos(Transform hat)
	{
		int t = PlayerPrefs.GetInt("ActiveChar");

		// The default sets position, rotation and scale, so no pose from an earlier call survives,
		// even when no branch below matches.
		hat.transform.localPosition = new Vector3(0.2177856f, -0.07975847f, 0f); // Отвечает за концевое смещение шапки
		hat.transform.localEulerAngles = new Vector3(321f, 270.0f, 0.0f);
		hat.localScale = new Vector3(1.49241f, 1.659438f, 1.5710141f);
		if (t == 1) {
			hat.transform.localPosition = new Vector3(0.1287404f, -0.02074069f, 0f); // Отвечает за концевое смещение шапки
			hat.transform.localEulerAngles = new Vector3(321f, 270.0f, 0.0f);
			hat.localScale = new Vector3(1.232623f, 1.370577f, 1.297545f);
		}
		if (t == 2) {
			hat.transform.localPosition = new Vector3(0.08173364f, -0.06210264f, 0f); // Отвечает за концевое смещение шапки
			hat.transform.localEulerAngles = new Vector3(321f, 270.0f, 0.0f);
			hat.localScale = new Vector3(1.402865f, 1.559871f, 1.476753f);
		}
		if (t == 3) {
			hat.transform.localPosition = new Vector3(0.1023849f, -0.04165198f, 0f); // Отвечает за концевое смещение шапки
			hat.transform.localEulerAngles = new Vector3(330f, 270.0f, 0.0f);
			hat.localScale = new Vector3(1.207889f, 1.343074f, 1.271508f);
		}
		if (t == 4) {
			hat.transform.localPosition = new Vector3(0.02502129f, -0.22005f, 0f); // Отвечает за концевое смещение шапки
			hat.transform.localEulerAngles = new Vector3(320f, 270.0f, 0.0f);
			hat.localScale = new Vector3(1.292441f, 1.437089f, 1.360513f);
		}
		if (t == 5) {
			hat.transform.localPosition = new Vector3(0.1912397f, 0.1100352f, 0f); // Отвечает за концевое смещение шапки
			hat.transform.localEulerAngles = new Vector3(353f, 270.0f, 0.0f);
			hat.localScale = new Vector3(1.797074f, 1.710241f, 1.891725f);
		}
		if (t == 6) {
			hat.transform.localPosition = new Vector3(0.1098367f, 0.01445568f, 0.00719214f); // Отвечает за концевое смещение шапки
			hat.transform.localEulerAngles = new Vector3(335f, 269.0f, 0.0f);
			hat.localScale = new Vector3(1.268548f, 1.410522f, 1.335362f);
		}
		// Same pose as character 6, and 11 likewise repeats 10, so a change to one does not carry
		// over to the other.
		if (t == 7) {
			hat.transform.localPosition = new Vector3(0.1098367f, 0.01445568f, 0.00719214f); // Отвечает за концевое смещение шапки
			hat.transform.localEulerAngles = new Vector3(335f, 269.0f, 0.0f);
			hat.localScale = new Vector3(1.268548f, 1.410522f, 1.335362f);
		}
		if (t == 8) {
			hat.transform.localPosition = new Vector3(0.1587053f, -0.2248422f, -0.00496854f); // Отвечает за концевое смещение шапки
			hat.transform.localEulerAngles = new Vector3(335f, 269.0f, 0.1674602f);
			hat.localScale = new Vector3(1.49241f, 1.659438f, 1.5710141f);
		}
		if (t == 9) {
			hat.transform.localPosition = new Vector3(0.2419619f, -0.1029756f, 0.006094844f); // Отвечает за концевое смещение шапки
			hat.transform.localEulerAngles = new Vector3(335f, 269.0f, 0.1674611f);
			hat.localScale = new Vector3(1.833082f, 2.038239f, 2.081118f);
		}
		if (t == 10) {
			hat.transform.localPosition = new Vector3(0.2023645f, 0.02246983f, 0.01712024f); // Отвечает за концевое смещение шапки
			hat.transform.localEulerAngles = new Vector3(335f, 269.0f, 0.167462f);
			hat.localScale = new Vector3(1.492275f, 1.47103f, 1.584043f);
		}
		if (t == 11) {
			hat.transform.localPosition = new Vector3(0.2023645f, 0.02246983f, 0.01712024f); // Отвечает за концевое смещение шапки
			hat.transform.localEulerAngles = new Vector3(335f, 269.0f, 0.167462f);
			hat.localScale = new Vector3(1.492275f, 1.47103f, 1.584043f);
		}
		if (t == 12) {
			hat.transform.localPosition = new Vector3(0.2590357f, 0.02406045f, 0.01773064f); // Отвечает за концевое смещение шапки
			hat.transform.localEulerAngles = new Vector3(335f, 269.0f, 0.1674639f);
			hat.localScale = new Vector3(1.984726f, 1.95647f, 2.106778f);
		}
		if (t == 13) {
			hat.transform.localPosition = new Vector3(0.1840188f, 0.01815f, 0.01494816f); // Отвечает за концевое смещение шапки
			hat.transform.localEulerAngles = new Vector3(342f, 269.0f, 0.3347339f);
			hat.localScale = new Vector3(1.536605f, 1.514727f, 1.631098f);
		}
		if (t == 14) {
			hat.transform.localPosition = new Vector3(0.1941542f, 0.01791793f, 0.01473133f); // Отвечает за концевое смещение шапки
			hat.transform.localEulerAngles = new Vector3(342f, 269.0f, 0.334734f);
			hat.localScale = new Vector3(2.264799f, 1.939418f, 2.088417f);
		}
		if (t == 15) {
			hat.transform.localPosition = new Vector3(0.1941542f, 0.01791815f, 0.01473128f); // Отвечает за концевое смещение шапки
			hat.transform.localEulerAngles = new Vector3(342f, 269.0f, 0.334734f);
			hat.localScale = new Vector3(1.756132f, 1.769559f, 1.905508f);
		}
		if (t == 17)
		{
			hat.transform.localPosition = new Vector3(0.157f, 0.205f, 0.001f);
			hat.transform.localEulerAngles = new Vector3(87.20333f, 93.00000f, 3.00000f);
			hat.localScale = new Vector3(1.492412f, 1.49241f, 1.5710141f);
		}
		// Characters 18 to 23 use uniform scales just under 1, unlike the per-axis scales above 1
		// used for 1 to 17. Character 20 repeats 18, and 21 to 23 share one pose.
		if (t == 18)
		{
			hat.transform.localPosition = new Vector3(0.038f, 0.005f, 0.01f);
			hat.transform.localEulerAngles = new Vector3(350.9638f, 267.9384f, 0.0f);
			hat.localScale = new Vector3(0.9586036f, 0.9586036f, 0.9586036f);
		}
		if (t == 19)
		{
			hat.transform.localPosition = new Vector3(0.10489f, -0.016136f, 0.0076683f);
			hat.transform.localEulerAngles = new Vector3(337.1f, 267.9383f, 0.0f);
			hat.localScale = new Vector3(0.9153997f, 0.9153997f, 0.9153997f);
		}
		if (t == 20)
		{
			hat.transform.localPosition = new Vector3(0.038f, 0.005f, 0.01f);
			hat.transform.localEulerAngles = new Vector3(350.9638f, 267.9384f, 0.0f);
			hat.localScale = new Vector3(0.9586036f, 0.9586036f, 0.9586036f);
		}
		if (t == 21)
		{
			hat.transform.localPosition = new Vector3(0.12f, 0.076f, 0.015f);
			hat.transform.localEulerAngles = new Vector3(350.9637f, 267.9383f, 0.0000f);
			hat.localScale = new Vector3(0.9586036f, 0.9586036f, 0.9586036f);
		}
		if (t == 22)
		{
			hat.transform.localPosition = new Vector3(0.12f, 0.076f, 0.015f);
			hat.transform.localEulerAngles = new Vector3(350.9637f, 267.9383f, 0.0000f);
			hat.localScale = new Vector3(0.9586036f, 0.9586036f, 0.9586036f);
		}
		if (t == 23)
		{
			hat.transform.localPosition = new Vector3(0.12f, 0.076f, 0.015f);
			hat.transform.localEulerAngles = new Vector3(350.9637f, 267.9383f, 0.0000f);
			hat.localScale = new Vector3(0.9586036f, 0.9586036f, 0.9586036f);
		}
	}

	/// <summary>
	/// Character 12 is skipped entirely. Every other value gets a default position and rotation but
	/// no default scale, so ActiveChar 9, negatives and values above 23 keep whatever scale the hat
	/// already had. Unlike SetHellowHatPos, character 0 has its own branch here. Each branch tests
	/// a different value, so at most one applies after the default.
	/// </summary>
	public void SetXmasHatPos(Transform SantaHat)
	{
		int t = PlayerPrefs.GetInt("ActiveChar");
		// For character 12, no position, rotation or scale is written, so the hat keeps its
		// current pose.
		if (t != 12) {
			SantaHat.transform.localPosition = new Vector3(-0.4f, -0.1f, 0f);
			SantaHat.transform.localEulerAngles = new Vector3(11f, 271.0f, 180.0f);
			if (t == 0) {
				SantaHat.transform.localPosition = new Vector3(-0.17f, -0.08f, 0f);
				SantaHat.transform.localEulerAngles = new Vector3(11f, 271.0f, 180.0f);
				SantaHat.localScale = new Vector3(0.7955446f, 0.7955446f, 0.7955446f);
			}
			if (t == 1) {
				SantaHat.transform.localPosition = new Vector3(-0.13f, -0.04f, 0f);
				SantaHat.transform.localEulerAngles = new Vector3(30f, 271f, 181f);
				SantaHat.localScale = new Vector3(0.52f, 0.52f, 0.52f);
			}
			if (t == 2) {
				SantaHat.transform.localPosition = new Vector3(-0.25f, -0.06f, 0f);
				SantaHat.transform.localEulerAngles = new Vector3(353f, 271f, 179f);
				SantaHat.localScale = new Vector3(0.37f, 0.5f, 0.42f);
			}
			if (t == 3) {
				SantaHat.transform.localPosition = new Vector3(-0.26f, -0.02f, 0f);
				SantaHat.transform.localEulerAngles = new Vector3(4f, 270f, 179f);
				SantaHat.localScale = new Vector3(0.51f, 0.57f, 0.48f);
			}
			if (t == 4) {
				SantaHat.transform.localPosition = new Vector3(-0.38f, -0.16f, 0f);
				SantaHat.transform.localEulerAngles = new Vector3(332f, 270f, 179f);
				SantaHat.localScale = new Vector3(0.6f, 0.67f, 0.56f);
			}
			if (t == 5) {
				SantaHat.transform.localPosition = new Vector3(-0.38f, -0.01f, 0f);
				SantaHat.transform.localEulerAngles = new Vector3(4.6f, 271f, 179f);
				SantaHat.localScale = new Vector3(1f, 0.96f, 0.96f);
			}
			if (t == 6) {
				SantaHat.transform.localPosition = new Vector3(-0.21f, 0f, 0f);
				SantaHat.transform.localEulerAngles = new Vector3(0.8f, 270f, 179f);
				SantaHat.localScale = new Vector3(0.59f, 0.66f, 0.68f);
			}
			if (t == 7) {
				SantaHat.transform.localPosition = new Vector3(-0.25f, 0f, 0f);
				SantaHat.transform.localEulerAngles = new Vector3(354f, 271f, 177f);
				SantaHat.localScale = new Vector3(0.63f, 0.63f, 0.63f);
			}
			if (t == 8) {
				SantaHat.transform.localPosition = new Vector3(-0.24f, -0.17f, 0f);
				SantaHat.transform.localEulerAngles = new Vector3(2f, 270f, 179f);
				SantaHat.localScale = new Vector3(0.82f, 0.86f, 0.86f);
			}
			// Repeats the default position and rotation and sets no scale, so the hat's previous
			// scale stays.
			if (t == 9) {
				SantaHat.transform.localPosition = new Vector3(-0.4f, -0.1f, 0f);
				SantaHat.transform.localEulerAngles = new Vector3(11f, 271.0f, 180.0f);
			}
			if (t == 10) {
				SantaHat.transform.localPosition = new Vector3(-0.14f, -0.03f, 0f);
				SantaHat.transform.localEulerAngles = new Vector3(5f, 271f, 180f);
				SantaHat.localScale = new Vector3(0.68f, 0.73f, 0.73f);
			}
			if (t == 11) {
				SantaHat.transform.localPosition = new Vector3(-0.17f, -0.03f, 0f);
				SantaHat.transform.localEulerAngles = new Vector3(11f, 271.0f, 180.0f);
				SantaHat.localScale = new Vector3(0.78f, 0.82f, 0.75f);
			}if (t == 13) {
				// Same pose as character 0.
				SantaHat.transform.localPosition = new Vector3(-0.17f, -0.08f, 0f);
				SantaHat.transform.localEulerAngles = new Vector3(11f, 271.0f, 180.0f);
				SantaHat.localScale = new Vector3(0.7955446f, 0.7955446f, 0.7955446f);
			}
			if (t == 14) {
				SantaHat.transform.localPosition = new Vector3(-0.309f, -0.125f, 0f);
				SantaHat.transform.localEulerAngles = new Vector3(11f, 271.0f, 180.0f);
				SantaHat.localScale = new Vector3(0.87f, 0.79f, 0.79f);
			}
			if (t == 15) {
				SantaHat.transform.localPosition = new Vector3(-0.17f, -0.03f, 0f);
				SantaHat.transform.localEulerAngles = new Vector3(11f, 271.0f, 180.0f);
				SantaHat.localScale = new Vector3(0.6316577f, 0.6640502f, 0.6073629f);
			}
			// Same pose as character 15, and 23 likewise repeats 22.
			if (t == 16) {
				SantaHat.transform.localPosition = new Vector3(-0.17f, -0.03f, 0f);
				SantaHat.transform.localEulerAngles = new Vector3(11f, 271.0f, 180.0f);
				SantaHat.localScale = new Vector3(0.6316577f, 0.6640502f, 0.6073629f);
			}
			// The only pose in this method with a positive x offset, and it has a much steeper x
			// rotation than the rest.
			if (t == 17) {
				SantaHat.transform.localPosition = new Vector3(0.101f, -0.239f, -0.009f);
				SantaHat.transform.localEulerAngles = new Vector3(56.04757f, 271f, 180.0001f);
				SantaHat.localScale = new Vector3(0.5882347f, 0.58823514f, 0.5882351f);
			}
			if (t == 18) {
				SantaHat.transform.localPosition = new Vector3(-0.212f, -0.04f, 0.005f);
				SantaHat.transform.localEulerAngles = new Vector3(8.33f, 270.52f, 181f);
				SantaHat.localScale = new Vector3(0.4f, 0.4f, 0.4f);
			}
			if (t == 19) {
				SantaHat.transform.localPosition = new Vector3(-0.141f, -0.057f, 0.003f);
				SantaHat.transform.localEulerAngles = new Vector3(6.62f, 270f, 181f);
				SantaHat.localScale = new Vector3(0.4f, 0.4f, 0.4f);
			}
			if (t == 20) {
				SantaHat.transform.localPosition = new Vector3(-0.125f, -0.031f, 0.005f);
				SantaHat.transform.localEulerAngles = new Vector3(6.62f, 270f, 181f);
				SantaHat.localScale = new Vector3(0.2209464f, 0.2209464f, 0.2209464f);
			}
			if (t == 21) {
				SantaHat.transform.localPosition = new Vector3(-0.107f, -0.066f, -0.007f);
				SantaHat.transform.localEulerAngles = new Vector3(23.07131f, 276.4315f, 175.0482f);
				SantaHat.localScale = new Vector3(0.61201066f, 0.4910387f, 0.4830747f);
			}
			if (t == 22) {
				SantaHat.transform.localPosition = new Vector3(-0.206f, 0.01f, 0.009f);
				SantaHat.transform.localEulerAngles = new Vector3(11f, 271.0f, 180.0f);
				SantaHat.localScale = new Vector3(0.6617587f, 0.60938597f, 0.6073629f);
			}
			if (t == 23) {
				SantaHat.transform.localPosition = new Vector3(-0.206f, 0.01f, 0.009f);
				SantaHat.transform.localEulerAngles = new Vector3(11f, 271.0f, 180.0f);
				SantaHat.localScale = new Vector3(0.6617587f, 0.60938597f, 0.6073629f);
			}
		}
	}

	/// <summary>
	/// Being static, it is shared by every instance and keeps its value across scene loads for the
	/// rest of the run.
	/// </summary>
	[System.NonSerialized]
	private static bool isHatCleared;

	public IEnumerator Start() {
		// Only the first instance to start in a run clears the two keys. Toggles made later
		// survive a return to this menu, while a fresh launch starts with both keys at 0.
		if (!isHatCleared) {
			PlayerPrefs.SetInt("ChristmasHat", 0);
			PlayerPrefs.SetInt("HelloweenHat", 0);
			isHatCleared = true;
		}
		// Month comes from the local clock as 1 to 12.
		int month = System.DateTime.Now.Month;
		Debug.Log("Month=" + month);
		// November, December and January show button 0 and hide button 1.
		if (month >= 11 || month <= 1) {
			BtnsSc[0].gameObject.SetActive(true);
			BtnsSc[1].gameObject.SetActive(false);
		}
		// Only October matches, since month is an integer; it shows button 1 and hides button 0.
		// From February to September neither branch runs, and both buttons keep the active state
		// they already had.
		if (month >= 10 && month < 11) {
			BtnsSc[0].gameObject.SetActive(false);
			BtnsSc[1].gameObject.SetActive(true);
		}
		// Viewport (0, 1) is the top-left corner of TrgCam's view, and z 0.5 is the distance in
		// world units in front of the camera.
		transform.position = TrgCam.ViewportToWorldPoint(new Vector3(0, 1, 0.5f));
		// This frame-rate target applies to the whole app, not only this scene.
		Application.targetFrameRate = 60;
		// The wait uses scaled time, so if Time.timeScale is 0 it never finishes and UpdateState
		// is not called.
		yield return new WaitForSeconds(0.1f);
		UpdateState();
	}

	/// <summary>
	/// The buttons are polled each frame here rather than calling this component themselves.
	/// </summary>
	public void Update () {
		BtnsUpdate();
	}

	/// <summary>
	/// Once the lookup succeeds, the result is cached here, and an Inspector assignment skips the
	/// search altogether.
	/// </summary>
	public GameObject soundObj;
	public void OnPlaySound() {
		// GameObject.Find searches active objects by name. While no active Sound object exists,
		// the search repeats on every click and nothing is sent.
		if (soundObj == null) soundObj = GameObject.Find("Sound");
		// SendMessage calls PlayManuClick on each component of that object that defines it.
		if (soundObj != null) soundObj.SendMessage("PlayManuClick");
	}

	/// <summary>
	/// Active is cleared first so BtnsUpdate does not call this again next frame; one press toggles
	/// once. A stored 1 becomes 0, and any other value, including a missing key read as 0, becomes
	/// 1.
	/// </summary>
	public void PressBtn0() {
		OnPlaySound();
		BtnsSc[0].Active = false;
		if (PlayerPrefs.GetInt("ChristmasHat") == 1) PlayerPrefs.SetInt("ChristmasHat", 0); else PlayerPrefs.SetInt("ChristmasHat", 1);
		UpdateState();
	}
	/// <summary>
	/// Same steps as PressBtn0, for button 1 and the HelloweenHat key.
	/// </summary>
	public void PressBtn1() {
		OnPlaySound();
		BtnsSc[1].Active = false;
		if (PlayerPrefs.GetInt("HelloweenHat") == 1) PlayerPrefs.SetInt("HelloweenHat", 0); else PlayerPrefs.SetInt("HelloweenHat", 1);
		UpdateState();
	}
	/// <summary>
	/// Button 0 is checked before button 1. If both are active in one frame, both toggles apply and
	/// UpdateState runs twice.
	/// </summary>
	public void BtnsUpdate() {
		if (BtnsSc[0].Active) PressBtn0();
		if (BtnsSc[1].Active) PressBtn1();
	}
}

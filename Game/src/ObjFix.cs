/*
 * One frame after start, gives myBtn the camera on the DeathStatsCamera object. When myBtn turns
 * active, Update clears it, sets CameFromObjMenu to 0 and loads the ObjTrans scene.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class ObjFix : MonoBehaviour
{
	public Menu_BtnSc myBtn;

	public IEnumerator Start () {
		yield return null;
		myBtn.GuiCam = GameObject.Find("DeathStatsCamera").camera;
		yield return new WaitForSeconds(2);
		Debug.Log("w " + myBtn.GuiCam);
	}
	public void Update () {
		if (myBtn.Active) {
			myBtn.Active = false;
			PlayerPrefs.SetInt("CameFromObjMenu", 0);
			Application.LoadLevel("ObjTrans");
		}
	}
}

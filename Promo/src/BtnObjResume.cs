/*
 * Button handlers that resume the game by messaging the TouchControl object and then play a menu
 * click.
 */
using UnityEngine;

public class BtnObjResume : MonoBehaviour {
	GameObject soundObj;

	public void OnResumeFromObjectives () {
		GameObject preScript = GameObject.Find ("TouchControl");
		if (preScript != null) {
			preScript.SendMessage ("ResumFromObjective");
			OnPlaySound();
		}
	}
	public void OnResumeFromStats () {
		GameObject preScript = GameObject.Find ("TouchControl");
		if (preScript != null) {
			preScript.SendMessage ("ResumeFromStats");
			OnPlaySound();
		}
	}
	/// <summary>
	/// Caches the sound target by trying Sound, then Main Camera. If neither exists, no click plays
	/// and the search runs again on the next call.
	/// </summary>
	public void OnPlaySound () {
		if (soundObj == null) {
			soundObj = GameObject.Find ("Sound");
		}
		if (soundObj == null) {
			soundObj = GameObject.Find ("Main Camera");
		}
		if (soundObj != null) {
			soundObj.SendMessage ("PlayManuClick");
		}
	}
}

/*
 * Start resets the time scale, waits one second, plays the door sound and starts both doors
 * swinging. Update eases TimeSpeed toward 1.2 while play is true, and toward 0.0005 otherwise.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class ActorControllerSc : MonoBehaviour
{
	public float TimeSpeed;
	public bool doors = false;
	public Transform door1;
	public Transform door2;
	public float doorTimer;
	public bool play = false;

	public IEnumerator Start () {
		Time.timeScale = 1.0f;
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
		yield return new WaitForSeconds(1);
		GameObject.Find("Sound").GetComponent<SoundSc>().PlayDoorBash();
		TimeSpeed = 1.2f;
		doorTimer = Time.time;
		doors = true;
	}
	public void Update () {
		// Each frame closes 3.4 × deltaTime of the remaining gap, which is about 6% per frame at
		// 60 fps.
		if (!play) TimeSpeed = Mathf.Lerp(TimeSpeed, 0.0005f, Time.deltaTime * 3.4f);
		else  TimeSpeed = Mathf.Lerp(TimeSpeed, 1.2f, Time.deltaTime * 3.4f);
		if (doors) {
			// LerpAngle clamps its factor to 0–1, so each door swings 105 degrees in 1/9 ≈ 0.11 s
			// and then stays there.
			float angle = Mathf.LerpAngle(178, 283, (Time.time - doorTimer) * 9);
			door2.localEulerAngles = new Vector3(door2.localEulerAngles.x, angle, door2.localEulerAngles.z);
			angle = Mathf.LerpAngle(0, -105, (Time.time - doorTimer) * 9);
			door1.localEulerAngles = new Vector3(door1.localEulerAngles.x, angle, door1.localEulerAngles.z);
		}
	}
}

/*
 * Pulls objects tagged "Pothion" that stay inside the trigger toward this object and hides them
 * once they are close. It also spins three circle transforms and loops the audio while the
 * "SoundOn" setting is 1, rechecking that setting every half second.
 */
using UnityEngine;

[System.Serializable]
public class MagnetSc : MonoBehaviour {

private float magPow;
public Transform Circle;
public Transform Circle2;
public Transform Circle3;

	public virtual void Start (){
		if (PlayerPrefs.GetInt("SoundOn") == 1) {
			audio.enabled = true;
			audio.loop = true;
			audio.Play();
		} else
		audio.enabled = false;
		
		
		InvokeRepeating("SecondaryUpdate", 0.0f,0.025f); 
		InvokeRepeating("SoundCheck", 0.0f,0.5f); 
	}
	
	public virtual void OnTriggerStay (Collider other){
		if (other.gameObject.tag == "Pothion") {
			// The pull strength falls from 3 at the centre to 0.1 at a squared distance of 250
			// (about 15.8 units); a squared distance of 125 gives 1.55.
			magPow = Mathf.Lerp(3, 0.1f, (other.transform.position - transform.position).sqrMagnitude * 0.004f);
			// The strength is cubed, so 1.55 gives about 3.72 times deltaTime.
			other.transform.position = Vector3.Lerp(other.transform.position, transform.position, Time.deltaTime * magPow * magPow * magPow);
			// Within about 3.16 units the object is only hidden, not destroyed.
			if ((other.transform.position - transform.position).sqrMagnitude < 10) other.gameObject.renderer.enabled = false;

		}
	}
	public virtual void SoundCheck (){
		if (PlayerPrefs.GetInt("SoundOn") == 1) {
			audio.enabled = true;
			audio.loop = true;
			if (!audio.isPlaying) audio.Play();
		} else
		audio.enabled = false;
	}


	/// <summary>
	/// Runs every 0.025 s at 5 degrees per call, which is 200 degrees per second; Circle2 turns the
	/// opposite way.
	/// </summary>
	public virtual void SecondaryUpdate (){
		var circleY = Circle.localEulerAngles.y +5; 
		Circle.localEulerAngles = new Vector3 (Circle.localEulerAngles.x, circleY, Circle.localEulerAngles.z);
		
		var circle2Y = Circle2.localEulerAngles.y -5; 
		Circle2.localEulerAngles = new Vector3 (Circle2.localEulerAngles.x, circle2Y, Circle2.localEulerAngles.z);
		
		var circle3Y = Circle3.localEulerAngles.y +5; 
		Circle3.localEulerAngles = new Vector3 (Circle3.localEulerAngles.x, circle3Y, Circle3.localEulerAngles.z);
	}
}

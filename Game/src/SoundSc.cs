/*
 * Plays the game's short sound effects through this object's AudioSource. Each Play method fires
 * its own clip, set in the inspector, with PlayOneShot, so repeated calls overlap instead of
 * cutting each other off. Every Play method does nothing while SoundActive is false. SoundActive
 * is taken from the saved "SoundOn" setting at Start and can be switched later through
 * SetSoundActive.
 */
using UnityEngine;

[System.Serializable]
public class SoundSc : MonoBehaviour {

	public AudioClip ManuClick;
	public AudioClip Chall;
	public AudioClip BrainMT;
	public AudioClip FullBrain;
	public AudioClip Daily;
	public AudioClip Turn;
	public AudioClip Hit;
	public AudioClip ResUsed;
	public AudioClip Res;
	public AudioClip Land;
	public AudioClip potPik;
	public AudioClip Fish;
	public AudioClip Bonus;
	public AudioClip Jump;
	public AudioClip Fall;
	public AudioClip DoorBash;
	public AudioClip Bird;
	public AudioClip Multy;
	public AudioClip Twee;
	/// <summary>
	/// This is the one switch that every Play method checks. Because it is public, other code can
	/// set it directly as well as through SetSoundActive.
	/// </summary>
	public System.Boolean SoundActive;

	public virtual void Start (){
		// Only a stored 1 turns sound on. Any other value, including the 0 that GetInt returns for
		// a missing key, leaves SoundActive as it was, so Start never turns sound off.
		if( PlayerPrefs.GetInt("SoundOn") == 1 ){
			SoundActive = true;
		}
	}

	/// <summary>
	/// This only sets the flag, so the change applies from the next Play call on. A clip that is
	/// already playing is not stopped.
	/// </summary>
	public virtual void SetSoundActive (bool value){
		SoundActive = value;
	}

	public virtual void PlayManuClick (){
		if( SoundActive ){
			audio.PlayOneShot(ManuClick);
		}
	}

	public virtual void PlayChall (){
		if( SoundActive ){
			audio.PlayOneShot(Chall);
		}
	}

	public virtual void PlayBrainMT (){
		if( SoundActive ){
			audio.PlayOneShot(BrainMT);
		}
	}

	public virtual void PlayFullBrain (){
		if( SoundActive ){
			audio.PlayOneShot(FullBrain);
		}
	}

	public virtual void PlayDaily (){
		if( SoundActive ){
			audio.PlayOneShot(Daily);
		}
	}

	public virtual void PlayTurn (){
		if( SoundActive ){
			audio.PlayOneShot(Turn);
		}
	}

	public virtual void PlayHit (){
		if( SoundActive ){
			audio.PlayOneShot(Hit);
		}
	}

	public virtual void PlayResUsed (){
		if( SoundActive ){
			audio.PlayOneShot(ResUsed);
		}
	}

	public virtual void PlayRes (){
		if( SoundActive ){
			audio.PlayOneShot(Res);
		}
	}

	public virtual void PlayLand (){
		if( SoundActive ){
			audio.PlayOneShot(Land);
		}
	}

	public virtual void PlaypotPik (){
		if( SoundActive ){
			audio.PlayOneShot(potPik);
		}
	}

	public virtual void PlayFish (){
		if( SoundActive ){
			audio.PlayOneShot(Fish);
		}
	}

	public virtual void PlayBonus (){
		if( SoundActive ){
			audio.PlayOneShot(Bonus);
		}
	}

	public virtual void PlayJump (){
		if( SoundActive ){
			audio.PlayOneShot(Jump);
		}
	}

	public virtual void PlayFall (){
		if( SoundActive ){
			audio.PlayOneShot(Fall);
		}
	}

	public virtual void PlayDoorBash (){
		if( SoundActive ){
			audio.PlayOneShot(DoorBash);
		}
	}

	public virtual void PlayBird (){
		if( SoundActive ){
			audio.PlayOneShot(Bird);
		}
	}

	public virtual void PlayMulty (){
		if( SoundActive ){
			audio.PlayOneShot(Multy);
		}
	}

	public virtual void PlayTwee (){
		if( SoundActive ){
			audio.PlayOneShot(Twee);
		}
	}
}

/*
 * Plays shop sounds through the attached AudioSource only if the SoundOn preference was 1 at
 * Start; each click raises the pitch by 0.008, and FixedUpdate resets it to 1 once 0.1 s pass
 * without a click.
 */
using UnityEngine;

[System.Serializable]
public class ShopSoundControlSc : MonoBehaviour {

	public AudioClip StoreClick;
	public AudioClip StoreBuy1;
	public AudioClip StoreBuy2;
	public AudioClip BtnClkk;
	private float coinTimer;
	public System.Boolean SoundActive;

	public virtual void Start (){
		if( PlayerPrefs.GetInt("SoundOn") == 1 ){
			SoundActive = true;
		}
	}

	public virtual void FixedUpdate (){
		// Zero means no click has happened yet, so the pitch is left alone.
		if( coinTimer != 0 ){
			if( !( coinTimer + 0.1f >= Time.time ) ){
				audio.pitch = 1.0f;
			}
		}
	}

	public virtual void PlayClick (){
		if( SoundActive ){
			audio.PlayOneShot(StoreClick);
		}
		coinTimer = Time.time;
		audio.pitch = audio.pitch + 0.008f;
	}

	public virtual void PlayBuy1 (){
		if( SoundActive ){
			audio.PlayOneShot(StoreBuy1);
		}
	}

	public virtual void PlayBuy2 (){
		if( SoundActive ){
			audio.PlayOneShot(StoreBuy2);
		}
	}

	public virtual void BtnClk (){
		if( SoundActive ){
			audio.PlayOneShot(BtnClkk);
		}
	}
}

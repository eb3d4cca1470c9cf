/*
 * Eases a menu button slightly along local z while the touch controller's target is this
 * transform, and eases it back to its starting depth otherwise. Sound and music toggle buttons
 * also pick their texture once at start from the saved on/off setting.
 */
using UnityEngine;

[System.Serializable]
public class BottonSc : MonoBehaviour {
	
	public Texture MainTexture;
	public Texture PushTexture;
	
	public int Type;
	public float MyZ;
	public bool MainMenu;
	public bool ThisIsSound;
	public bool ThisIsMusic;
	private TouchControllerSc TouchControl;
	
	public virtual void Start (){
		// The rest depth is captured once; Update then eases between MyZ and MyZ-0.01.
		MyZ = transform.localPosition.z;
		if (MainMenu) TouchControl = (TouchControllerSc) GameObject.Find("TouchControl").GetComponent(typeof(TouchControllerSc));
		
		if (ThisIsSound){
			if (PlayerPrefs.GetInt("SoundOn") == 1) renderer.material.SetTexture("_MainTex", MainTexture);
			else renderer.material.SetTexture("_MainTex", PushTexture);
		}
		
		if (ThisIsMusic){
			if (PlayerPrefs.GetInt("MusicOn") == 1) renderer.material.SetTexture("_MainTex", MainTexture);
			else renderer.material.SetTexture("_MainTex", PushTexture);
		}
	}
	
	public virtual void Update (){
		if (MainMenu) {
			// TouchControl is only looked up when MainMenu is set, so this branch depends on a
			// "TouchControl" object existing in the scene.
			if (TouchControl.ToushTarget == transform) {
				// The factor Time.deltaTime*3 is about 0.05 at 60 fps, so each frame closes
				// roughly 5% of the remaining gap.
				var easedZ = Mathf.Lerp(transform.localPosition.z, MyZ-0.01f, Time.deltaTime * 3); 
				transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, easedZ);
			} else {
				var easedZ = Mathf.Lerp(transform.localPosition.z, MyZ, Time.deltaTime * 3); 
				transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, easedZ);
			}
		}
	}
}

/*
 * On screens taller than 1.5 height-to-width, enables the border camera and shrinks this camera's
 * viewport vertically, keeping it centred.
 */
using UnityEngine;

public class AndroidCamPropSc : MonoBehaviour {
	public float Proporthion;
	float AdjustPow;

	public void Start () {
		GameObject BlackBordCam=GameObject.Find("BlackBordersCam");
		if (camera && BlackBordCam && BlackBordCam.camera){
			float CamW=(float)Screen.width;
			float CamH=(float)Screen.height;
			Proporthion=CamH/CamW;
			if (Proporthion>1.501f){
			// At 1080x1920 the ratio is 1.778, giving AdjustPow 0.194, viewport y 0.097 and height
			// 0.806.
			AdjustPow=(Proporthion-1.5f)*0.7f;
			BlackBordCam.camera.enabled=true;
			camera.rect=new Rect(0,0+AdjustPow*0.5f,1,1-AdjustPow);
			}
		}
	}
	
	public void Main () {
	}
}

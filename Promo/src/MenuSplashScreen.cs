/*
 * Fullscreen splash image that starts one second after Start. It moves its material's _Blend from
 * 16 toward 0, scaling itself to cover the screen each frame, and then hides itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MenuSplashScreen : MonoBehaviour
{
	private float anim;
	private Material material;
	private Image image;
	private bool isActivate;
	[SerializeField] private Material lightMaterial;

	private void Awake ()
	{
		image = GetComponent<Image> ();
		material = image.material;
		anim = 0;
		material.SetFloat ("_Blend", 16 * (1 - anim));
		updateScale ();
	}
	private void Start ()
	{
		CancelInvoke ();
		Invoke ("Activate", 1f);
	}
	protected virtual void updateScale ()
	{
		float scaleX = Screen.width / image.rectTransform.sizeDelta.x;
		float scaleY = Screen.height / image.rectTransform.sizeDelta.y;
		// The larger ratio makes the image cover the whole screen and crops the other axis. A
		// 1920x1080 screen over a 1000x1000 image gives 1.92 and 1.08, so the scale is 1.92.
		float neededScale = scaleX > scaleY ? scaleX : scaleY;
		image.rectTransform.localScale = new Vector3 (neededScale, neededScale, 1);

	}

	public void Activate ()
	{		
		isActivate = true;
		anim = 0f;
		material.SetFloat ("_Blend", 16 * (1 - anim));
	}


	private void Update ()
	{
		if (!isActivate) return;
		updateScale ();
		Debug.Log ((16 * (1 - anim)) + " anim=" + anim);
		if (anim < 1f) {
			// At 0.7 per second, anim reaches 1 after about 1.43 seconds.
			anim += Time.deltaTime * 0.7f;
			material.SetFloat ("_Blend", 16 * (1 - anim));
		} else {
			isActivate = false;
			material.SetFloat ("_Blend", 16);
			gameObject.SetActive (false);
		}		
	}

      
}

/*
 * At start, sets this Canvas's worldCamera to the Camera on childOfCamera's parent, if there is a
 * parent and it has one.
 */
using UnityEngine;

public class CheckParentCamera : MonoBehaviour {
	[SerializeField] GameObject childOfCamera;
	// Use this for initialization
	void Start () {
		if (childOfCamera.transform.parent != null ) {
			Camera cam = childOfCamera.transform.parent.GetComponent<Camera>();
			if (cam != null){
				GetComponent<Canvas>().worldCamera = cam;
			}
		}
	}

}

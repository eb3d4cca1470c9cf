/*
 * Turns the object every frame to face a point 35 units below "Main Camera", and destroys the
 * object once that camera is gone.
 */
using UnityEngine;

[System.Serializable]
public class LookAtSc : MonoBehaviour {
	private Transform target;
	private Transform MyTransform;
	
	public virtual void Start (){
		MyTransform = transform;
		target = GameObject.Find("Main Camera").transform;
	}
	
	public virtual void Update (){
		if (target) MyTransform.LookAt(target.position-new Vector3(0, 35, 0)); else Object.Destroy(gameObject);
	}
}

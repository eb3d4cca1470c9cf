/*
 * Links its parent rope to another rope end during its three frames of life: a trigger contact
 * 10.5 to 22.4 units away (squared 110 to 500) becomes the parent's Target2, unless that object
 * already has a Target2 of its own.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RopePortSearchSc : MonoBehaviour {

	bool Active;
	GameObject PerentSc;
	
	public	RopePortSearchSc()	// Constructor
	{
		Active 		 =  true;
	}
	
	public	virtual	IEnumerator Start ()
	{
		PerentSc = transform.parent.gameObject;
		yield return null;
		yield return null;
		yield return null;
		Destroy(gameObject);
	}
	
	public	virtual	IEnumerator OnTriggerStay(Collider other) {
		Transform otherTarget = null;
		if (Active == true)
		if ((transform.parent.position - other.transform.position).sqrMagnitude > 110)
		if ((transform.parent.position - other.transform.position).sqrMagnitude < 500)
		{
			float DegDiff;
			// The squared Euler angle difference is scaled by 0.01 and must lie between 50 and
			// 700.
			DegDiff = (transform.parent.eulerAngles - other.transform.eulerAngles).sqrMagnitude*0.01f;
			if (DegDiff > 50 && DegDiff < 700)
			{
				if (other.GetComponent(typeof(RopeRenderSc))) otherTarget = ((RopeRenderSc)other.GetComponent(typeof(RopeRenderSc))).Target2;
				if (!otherTarget)
				{
					((RopeRenderSc)PerentSc.GetComponent(typeof(RopeRenderSc))).Target2 = other.gameObject.transform;
					Active = false;
					yield return null;
					Destroy( this.gameObject );
				}
			}
		}
	}
}

/*
 * Enter and Stay run the same logic, keeping one object tagged PothionSnake as the target: its
 * contacts refresh Timer, and another object replaces it only once Timer is over half a second
 * old, or else has Destr called on it. The target is then marked Active, and SpawnBottle is called
 * only on that first activation.
 */
using UnityEngine;

[System.Serializable]
public class SeeUcubeSc : MonoBehaviour {

	private PothionSnakeSc TargetSc;
	private Transform Target;
	private float Timer;
	
	public virtual void OnTriggerEnter ( Collider other  ){
		if( other.tag == ("PothionSnake") ){
			if( !Target ){
				Target = other.transform;
				Timer = Time.time;
			}else {
				if( Target == other.transform ){
					Timer = Time.time;
				}else {
					// Example: with Timer at 3.0, a rival arriving at 3.4 gets Destr, while one at
					// 3.6 becomes the target.
					if( !( Timer + 0.5f >= Time.time ) ){
						Target = other.transform;
						Timer = Time.time;
					}else {
						(((PothionSnakeSc)(other.GetComponent(typeof(PothionSnakeSc))))).Destr();
					}
				}
			}
			TargetSc = (((PothionSnakeSc)(Target.GetComponent(typeof(PothionSnakeSc)))));
			if( !TargetSc.Active ){
				TargetSc.Active = true;
				TargetSc.SpawnBottle();
			}
		}
	}

	public virtual void OnTriggerStay ( Collider other  ){
		if( other.tag == ("PothionSnake") ){
			if( !Target ){
				Target = other.transform;
				Timer = Time.time;
			}else {
				if( Target == other.transform ){
					Timer = Time.time;
				}else {
					if( !( Timer + 0.5f >= Time.time ) ){
						Target = other.transform;
						Timer = Time.time;
					}else {
						(((PothionSnakeSc)(other.GetComponent(typeof(PothionSnakeSc))))).Destr();
					}
				}
			}
			TargetSc = (((PothionSnakeSc)(Target.GetComponent(typeof(PothionSnakeSc)))));
			if( !TargetSc.Active ){
				TargetSc.Active = true;
				TargetSc.SpawnBottle();
			}
		}
	}
}

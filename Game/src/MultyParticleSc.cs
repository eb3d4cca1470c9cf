/*
 * Each particle spins at a random rate while flying from its spawn point toward the "MultiCount"
 * object along the Anim curve; near the curve's end it adds one to the death objective's multi
 * count, plays the multi sound and destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class MultyParticleSc : MonoBehaviour
{
    public Vector3 Target;
    public float Timer;
    public AnimationCurve Anim;
    public Vector3 StartPos;
    
	private bool OffSwitch;
	private int RndRot;
	private NewDeathObjectiveSc DObjectC;
	
	public virtual void  Start ()
	{
		this.OffSwitch = true;
		this.DObjectC = (NewDeathObjectiveSc) GameObject.Find("DeathObj").GetComponent(typeof(NewDeathObjectiveSc));
		this.Target = GameObject.Find("MultiCount").transform.position;
		this.Timer = Time.time;
		this.StartPos = this.transform.position;
		// Degrees per second of spin about the forward axis; integer Range excludes the maximum,
		// so values run from -300 to 299.
		this.RndRot = UnityEngine.Random.Range(- 300, 300);
	}
	
	public virtual void  Update ()
	{
		this.transform.Rotate(Vector3.fwd * Time.deltaTime * this.RndRot);
		// Curve value 0 keeps StartPos and 1 reaches Target, sampled at seconds elapsed since
		// Start.
		this.transform.position = Vector3.Lerp(this.StartPos, this.Target, this.Anim.Evaluate(Time.time - this.Timer));
		if ((this.OffSwitch))
		{
			// Fires once elapsed time passes the last key's time minus 0.1; a last key at 1.0
			// fires after 0.9 seconds.
			if (!(this.Anim[Anim.length - 1].time >= Time.time - this.Timer + 0.1f))
			{
				// Cleared first so the count is added only once.
				this.OffSwitch = false;
				this.renderer.enabled = false;
				this.DObjectC.MultyCountAdd();
				((SoundSc) GameObject.Find("Main Camera").GetComponent(typeof(SoundSc))).PlayMulty();

                Destroy(this.gameObject);
			}
		}
	}
}

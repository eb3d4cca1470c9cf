/*
 * Draws a sagging rope with a LineRenderer from this object to Target2, working through numbered
 * steps held in Callculate. Step 1 snapshots both ends, step 2 adds joints for long ropes, step 3
 * prepares spacing and a sag centre, step 4 sets the curved points, and step 5 may hang lanterns.
 * Drawing stops for good once ZombieGodSc reports SimpleGen. This component removes itself after
 * 1.3 s if no Target2 was found.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RopeRenderSc : MonoBehaviour {
	Transform    Target1;
	public	Transform    Target2;
	Vector3      Tp1;
	Vector3      Tp2;
	public	Vector3      TpMid;
	public	int			Callculate;
	public	float 		Distance;
	public	Transform	ZombyGod;
	public	Material	Mat;
	int   lengthOfLineRenderer ;
	int DistCalc;
	public	float factor;
	public	int   JointCount;
	LineRenderer lineRenderer ;
	public	float LerpFactor;
	public	Vector3 GravityPoint;
	public	float DistanceFactor;
	public	float MagFactor;
	bool Active;
	public	float YHigh;
	public	Transform Lightern;
	public	bool DecorateLight;
	bool DrawingOff;
	public	bool AnimRope;
	
	public	RopeRenderSc() {
		lengthOfLineRenderer = 3;
		factor = 0.5f;
		JointCount = 4;	
	}
	
	public	virtual	IEnumerator Start () {
		Target1 = transform;
		ZombyGod = GameObject.Find("ZombieGod").transform;
		lineRenderer  = (LineRenderer) this.gameObject.AddComponent(typeof(LineRenderer));
		lineRenderer.renderer.enabled = false;
		lineRenderer.material = Mat;
		lineRenderer.SetWidth(0.17f, 0.17f);
		yield return new WaitForSeconds (1.3f);
		if (!Target2) Destroy(this);
	}
	
	public	virtual	void FixedUpdate () {
		if (!DrawingOff && ((ZombieGodSc)ZombyGod.GetComponent(typeof(ZombieGodSc))).SimpleGen == true)
			DrawingOff = true;
		if (!DrawingOff)
		{
		if (!Active && Target2) Active = true;
		if (Active && Target1 && Target2)
		{
			if (Callculate == 1)
			{
				Tp1 = Target1.position;
				Tp2 = Target2.position;
				Distance = (Tp1 - Tp2).sqrMagnitude;
				JointCount = 12;
				DistCalc = (int)Distance;
				Callculate = 2;
			}
			if (Callculate == 2)
			{
				collider.enabled = false;
				// Each FixedUpdate adds two joints per 150 of squared distance above 350, so 700
				// goes to 550, 400 and then 250, ending at 18 joints.
				if (DistCalc > 350)
				{
					DistCalc -= 150;
					JointCount+=2;
				}
				else
					Callculate = 3; 
			}
			if (Callculate == 3)
			{
				// TpMid is the offset of one segment, so joint i sits at Tp1 + TpMid*i.
				TpMid = Vector3.Lerp(Tp1,Tp2,1*(1/(JointCount-1f))) - Tp1;
				GravityPoint = Vector3.Lerp(Tp1,Tp2,0.5f);
				if (Mathf.Abs(GravityPoint.y) < 2) GravityPoint.y = 2;
				lineRenderer.SetVertexCount(JointCount);
				Callculate = 4;
			}
			if (Callculate == 4)
			{
				if (Distance > 175)
				{
					YHigh = 0.3f;
					// Lerp clamps its factor, which is 0 near 172.4 and 1 near 372.4, so MagFactor
					// falls from 2 to 0.8 over that span. A distance of exactly 175 leaves both
					// values unchanged.
					MagFactor = Mathf.Lerp(2f,0.8f,Distance*0.005f-0.861989f);
				}
				else
				if (Distance < 175)
				{
					MagFactor = Mathf.Lerp(3.9f,2,Distance*0.00565f);
					YHigh = Mathf.Lerp(0.2361f,0.27831f,Distance*0.00565f);
				}
				for (int i=0;i<(JointCount ) ;i++)
				{
					Vector3 Pos3; float YVal;
					Pos3 = (TpMid)*i+Tp1;
					// Sag is deepest, YHigh times |GravityPoint.y|, at the midpoint, and fades to
					// 0 once squared distance times MagFactor reaches 100.
					YVal = - Mathf.Lerp(YHigh,0,(Pos3 - GravityPoint).sqrMagnitude*MagFactor*0.01f);
					
					if (i == 0) lineRenderer.SetPosition(0,Tp1);
					else
					if (i == JointCount-2)
					{
						Pos3.y = Pos3.y + Mathf.Abs(GravityPoint.y)*YVal*0.85f;
						lineRenderer.SetPosition(JointCount-2,Pos3);
					}
					else
					if (i == 1)
					{
						Pos3.y = Pos3.y + Mathf.Abs(GravityPoint.y)*YVal*0.85f;
						lineRenderer.SetPosition(1,Pos3);
					}
					else
					if (i == JointCount-1)
					{
						lineRenderer.SetPosition(JointCount-1,Tp2);
					}
					else				
					{
						if (!AnimRope)
							Pos3.y = Pos3.y + Mathf.Abs(GravityPoint.y)*YVal;
						else
						{
							Pos3.x = Pos3.x + Mathf.Abs(GravityPoint.y)*YVal*0.08f*Mathf.PingPong(Time.time,1);
							Pos3.y = Pos3.y + (Mathf.Abs(GravityPoint.y)*YVal + 0.04f*Mathf.PingPong(Time.time,1));
						}
						lineRenderer.SetPosition(i, Pos3);
						lineRenderer.renderer.enabled = true;
					}
				}
				// AnimRope keeps step 4 running so the PingPong sway keeps updating. Otherwise
				// lanterns follow once, or the counter is cleared.
				if (AnimRope)
					Callculate = 4;
				else
					if (DecorateLight && !((ZombieGodSc)ZombyGod.GetComponent(typeof(ZombieGodSc))).ImprovedPerformance)
						Callculate = 5;
					else
						cleanup();
			}
			if (Callculate == 5)
			{
				// Lanterns hang 0.37 below every second joint and are parented to the
				// Lighternholder child.
				for (int i=2;i<JointCount;i+=2)
				{
					Vector3 Pos3; float YVal;
					Pos3 = (TpMid)*i+Tp1;
					YVal = - Mathf.Lerp(YHigh,0,(Pos3 - GravityPoint).sqrMagnitude*MagFactor*0.01f);
					Pos3.y = Pos3.y + (Mathf.Abs(GravityPoint.y)*YVal - 0.37f);
					Transform LightObj;
					LightObj = (Transform) Instantiate(Lightern, Pos3, transform.rotation);
					LightObj.parent = transform.Find("Lighternholder");
				}
				Callculate = 0;
			}
		}
		}
	}
	
	/// <summary>
	/// A rope without lanterns is drawn: the step counter is cleared, as after the lanterns, so step 4
	/// is not run again.
	/// </summary>
	public	virtual	void cleanup() {
		Callculate = 0;
	}
}

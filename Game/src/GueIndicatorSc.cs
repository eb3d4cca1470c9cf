/*
 * Draws a horizontal fill gauge each frame from two 0–100 inputs: Length stretches the frame
 * pieces, and Percentage fills the bar within that length. While the fill is above 20 percent,
 * bubble copies are spawned inside the filled part. They drift forward in z and are destroyed once
 * they pass z 1.2 or the end of the fill.
 */
using UnityEngine;

[System.Serializable]
public class GueIndicatorSc : MonoBehaviour
{
	public float Length = 0;
	public float Percentage = 0;
	
	public Transform GueCap;	
	
	public Transform MiddleSecthion;
	public Transform RightSection;
	
	public Transform Gue;
	public Transform GueCapPoint;
	
	public Transform Bubble;
	/// <summary>
	/// Holds every live bubble copy; Update both adds to it and removes from it.
	/// </summary>
	public UnityScript.Lang.Array BubbleArray = new UnityScript.Lang.Array();
	
	//-----------------------------------
	
	private float BubleTimer;

	
	//-------------------------------------------------------
	public void Start()
	{
			
	}
	
	public void Update()
	{		
		//Fix
		if(Length < 0) Length = 0;
		if(Length > 100) Length =  100; 
		
		
		if(Percentage < 0) Percentage = 0;
		if(Percentage > 100) Percentage =  100; 	
		
		
		// For example, Length 50 gives a maximum of 22.15, and Percentage 40 then scales the fill
		// to 8.86.
		var MaxLength = 1.6f + (Length * .411f);
		var GuePos = GueCapPoint.TransformPoint(GueCapPoint.localPosition);
		
		//Gue move
		var GueScale = Gue.localScale;
		GueScale.x = Mathf.Lerp(0, MaxLength, Percentage*.01f);
		Gue.localScale = GueScale;
		
		var RightPos = RightSection.localPosition;
		RightPos.x = -1.4f - Length;
		RightSection.localPosition = RightPos;
		
		var MiddleScale = MiddleSecthion.localScale;
		// The middle grows about 0.7128 per unit of Length, so Length 50 gives a scale of 36.64.
		MiddleScale.x = 1 + Length - (Length * .2872f);
		MiddleSecthion.localScale = MiddleScale;
		
		var CapPos = GueCap.position;
		CapPos.x = GueCapPoint.position.x - .05f;
		GueCap.position = CapPos;
		
		// The cap is hidden below 1 percent and shown above it; at exactly 1 it keeps its current
		// state.
		if(GueCap.renderer.enabled) if(Percentage < 1) GueCap.renderer.enabled = false;
		if(!GueCap.renderer.enabled) if(Percentage > 1) GueCap.renderer.enabled = true;
		
		
		if(Percentage > 20)
		if(BubleTimer < Time.time)
		if(BubbleArray.length < 1+(Length* .3f * Percentage * .01f))
		{
			// Bubbles then spawn at random intervals of 0.2 to 1.2 seconds.
			BubleTimer = Time.time + Random.Range(.2f, 1.2f);
			
			Transform BubbleCopy = (Transform)Instantiate(Bubble, transform.position, transform.rotation);
			BubbleCopy.parent = transform;
			
			var BubblePos = BubbleCopy.position;
			// Places the bubble inside the filled span, 0.2 units in from each end.
			BubblePos.x = Random.Range(Gue.position.x+.2f, GueCapPoint.position.x - .2f);
			BubbleCopy.position = BubblePos;
			
			var BubbleLocalPos = BubbleCopy.localPosition;
			BubbleLocalPos.y = .5f;
			BubbleCopy.localPosition = BubbleLocalPos;
			
			BubbleLocalPos = BubbleCopy.localPosition;
			BubbleLocalPos.z = -1;
			BubbleCopy.localPosition = BubbleLocalPos;
			
			var BubbleAngles = BubbleCopy.localEulerAngles;
			BubbleAngles.y = Random.Range(0, 360);
			BubbleCopy.localEulerAngles = BubbleAngles;
			
			BubbleCopy.localScale = new Vector3(1,1,1);
			
			BubbleArray.Add(BubbleCopy);			
		}
		
		for(var i = 0; i < BubbleArray.length; i++)
		{
			Transform Bubl = (Transform)BubbleArray[i];
			var BublPos = Bubl.localPosition;
			// The bubble eases toward z 2 by a quarter of the remaining distance per second. This
			// lets it cross 1.2 and be removed.
			BublPos.z = Mathf.Lerp(Bubl.localPosition.z, 2, Time.deltaTime* .25f);
			Bubl.localPosition = BublPos;
			
			if(Bubl) if(Bubl.localPosition.z > 1.2f)
			{
				BubbleArray.RemoveAt(i);
				Destroy(Bubl.gameObject);
				// Stepping back after RemoveAt keeps the next bubble, which has shifted into index
				// i, from being skipped.
				i--;
				continue;
			}
			
			// Removes bubbles left beyond the end of the fill when Percentage drops.
			if(Bubl) if(Bubl.position.x > GueCapPoint.position.x)
			{
				BubbleArray.RemoveAt(i);
				Destroy(Bubl.gameObject);
				i--;
			}
		}
	}
}

/*
 * Drives the "_AllMask" shader float of up to eleven slot renderers from the single value Test. It
 * also scales up to two glow transforms from zero up to their starting size by the same value.
 * Start records the glow sizes and applies everything once, then FixedUpdate reapplies it every
 * physics step, so changes to Test show on the next step.
 */
using UnityEngine;

[System.Serializable]
public class InAppShopMaskControlSc : MonoBehaviour {
	
	public Transform Slot1;
	public Transform Slot2;
	public Transform Slot3;
	public Transform Slot4;
	public Transform Slot5;
	public Transform Slot6;
	public Transform Slot7;
	public Transform Slot8;
	public Transform Slot9;
	public Transform Slot10;
	public Transform Slot11;

	public Transform GlowSlot1;
	/// <summary>
	/// Starting x scale of the first glow, used as its full uniform size.
	/// </summary>
	private float GlowSlot1Mem;
	private float GlowSlot1float;
		
	public Transform GlowSlot2;
		private float GlowSlot2Mem;
	private float GlowSlot2float;

	
	public float Test;
	
	public virtual void Start (){
		// Only x is read, so a glow with a non-uniform starting scale becomes uniform.
		if (GlowSlot1) GlowSlot1Mem = GlowSlot1.transform.localScale.x;
		if (GlowSlot2) GlowSlot2Mem = GlowSlot2.transform.localScale.x;
		
		// Applies the values at once so the first frame already matches Test.
		FixedUpdate();		
	}
	
	public virtual void FixedUpdate (){
		if (GlowSlot1) {
			// The renderer is switched back on every step.
			if (GlowSlot1.renderer.enabled == false) GlowSlot1.renderer.enabled = true;
			// Mathf.Lerp clamps Test to 0..1; with Test 0.5 and a stored scale of 2, the glow gets
			// scale 1 on all axes.
			GlowSlot1float = Mathf.Lerp(0, GlowSlot1Mem, Test);
			GlowSlot1.localScale = new Vector3(GlowSlot1float, GlowSlot1float, GlowSlot1float);
		}
		
		if (GlowSlot2) {
			if (GlowSlot2.renderer.enabled == false) GlowSlot2.renderer.enabled = true;
			GlowSlot2float = Mathf.Lerp(0, GlowSlot2Mem, Test);
			GlowSlot2.localScale = new Vector3(GlowSlot2float, GlowSlot2float, GlowSlot2float);
		}
		
		// Unassigned slots are skipped.
		if (Slot1) Slot1.renderer.material.SetFloat ("_AllMask", Test);
		if (Slot2) Slot2.renderer.material.SetFloat ("_AllMask", Test);
		if (Slot3) Slot3.renderer.material.SetFloat ("_AllMask", Test);
		if (Slot4) Slot4.renderer.material.SetFloat ("_AllMask", Test);
		if (Slot5) Slot5.renderer.material.SetFloat ("_AllMask", Test);
		if (Slot6) Slot6.renderer.material.SetFloat ("_AllMask", Test);
		if (Slot7) Slot7.renderer.material.SetFloat ("_AllMask", Test);
		if (Slot8) Slot8.renderer.material.SetFloat ("_AllMask", Test);
		if (Slot9) Slot9.renderer.material.SetFloat ("_AllMask", Test);
		if (Slot10) Slot10.renderer.material.SetFloat ("_AllMask", Test);
		if (Slot11) Slot11.renderer.material.SetFloat ("_AllMask", Test);
	}
}

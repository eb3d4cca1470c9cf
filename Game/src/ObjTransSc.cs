/*
 * Shows a fading splash texture centred on screen and an animated loading caption while the
 * objectives scene is requested. Start sizes the texture and requests the load. Update fades the
 * texture in, and once its alpha passes 0.4 it cycles the caption's dots every 0.3 seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjTransSc : MonoBehaviour
{
	public UnityEngine.Texture Tut;

	public UnityEngine.Texture Load;

	public UnityEngine.Transform TextHolder;

	private float LerpSlot;

	private bool TextAppear;

	private int LoadingSign;

	private float LoadingSigntimer;

	public UnityEngine.Transform LoadingHolder;

	public virtual void Start()
	{
		// The viewport centre maps to half the screen size, and x is copied into z so the inset is
		// a centred square half the screen wide. For example, 1280x720 gives p=(640,360) and an
		// inset of (320, 40, 640, 640).
		UnityEngine.Vector3 p = camera.ViewportToScreenPoint(new UnityEngine.Vector3(0.5f, 0.5f, 1)) ;
		p.z = p.x;
		((UnityEngine.GUITexture)TextHolder.GetComponent(typeof(UnityEngine.GUITexture))).pixelInset = new UnityEngine.Rect(p.x - (p.z * 0.5f), p.y - (p.z * 0.5f), p.z, p.z);
		UnityEngine.Resources.UnloadUnusedAssets();
		UnityEngine.Application.LoadLevel("ObjectivesEpScene");
	}

	public virtual void Update()
	{
		if (TextHolder)
		{
			// Alpha eases from 0 toward 0.5, so it passes 0.4 only after a delay, and TextAppear
			// makes the caption start just once.
			LerpSlot = UnityEngine.Mathf.Lerp(LerpSlot, 0.5f, UnityEngine.Time.smoothDeltaTime * 1);
			UnityEngine.Color color = TextHolder.guiTexture.color;
			color.a = LerpSlot;
			TextHolder.guiTexture.color = color;
			if (!TextAppear && !(LerpSlot <= 0.4f))
			{
				TextAppear = true;
				LoadingSign = 1;
			}
		}
		if (LoadingSign == 1)
		{
			LoadingSigntimer = UnityEngine.Time.time + 0.3f;
			LoadingHolder.guiText.text = "Loading...";
			LoadingSign = 2;
		}
		// States 2 to 5 show two, one and zero dots and then three again, each held for 0.3
		// seconds. State 1 sets the first timer, so state 2 cannot advance in the same frame.
		if (LoadingSign == 2 && !(LoadingSigntimer >= UnityEngine.Time.time))
		{
			LoadingSigntimer = UnityEngine.Time.time + 0.3f;
			LoadingSign = 3;
			LoadingHolder.guiText.text = "Loading..";
		}
		if (LoadingSign == 3 && !(LoadingSigntimer >= UnityEngine.Time.time))
		{
			LoadingSigntimer = UnityEngine.Time.time + 0.3f;
			LoadingSign = 4;
			LoadingHolder.guiText.text = "Loading.";
		}
		if (LoadingSign == 4 && !(LoadingSigntimer >= UnityEngine.Time.time))
		{
			LoadingSigntimer = UnityEngine.Time.time + 0.3f;
			LoadingSign = 5;
			LoadingHolder.guiText.text = "Loading";
		}
		if (LoadingSign == 5 && !(LoadingSigntimer >= UnityEngine.Time.time))
		{
			LoadingSigntimer = UnityEngine.Time.time + 0.3f;
			LoadingSign = 2;
			LoadingHolder.guiText.text = "Loading...";
		}
	}
}

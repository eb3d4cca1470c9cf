/*
 * Turns a click on this object's collider into a one-frame Active signal, raycast through GuiCam,
 * or OverrideCam when it is set at Start. A press must start and end over the collider without
 * moving past the drag limit. The Escape key can also fire it when ActiveByQuitBtn is set. Each
 * firing plays a click sound through PlayBtnClick.
 */
using System;

[Serializable]
public class Menu_BtnSc : UnityEngine.MonoBehaviour
{
	public UnityEngine.Camera GuiCam;
	UnityEngine.Vector2 MouseStart;
	Boolean MouseMovement;
	public Boolean Pressed;
	public Boolean Active;
	public Boolean ActiveByQuitBtn;
	public UnityEngine.Camera OverrideCam;
	public Boolean InAppMenuBlock;
	public Boolean isUsedBy4ip;
	
	
	public void Start()
	{
		if (OverrideCam)
		{
			GuiCam = OverrideCam;
		}
	}
	
	public void Update()
	{
		if (isUsedBy4ip)
		{
			return;
		}
		// Active lasts one frame: it is cleared here on the frame after it was set.
		if (Active)
		{
			Active = false;
		}
		UnityEngine.Ray ray;
		UnityEngine.RaycastHit hit = new UnityEngine.RaycastHit();
		if (UnityEngine.Input.GetButtonDown("Fire1"))
		{
			ray = GuiCam.ScreenPointToRay(UnityEngine.Input.mousePosition);
			if (collider.Raycast(ray, out hit, 100f))
			{
				UnityEngine.Debug.DrawLine(ray.origin, hit.point);
				Pressed = true;
				MouseStart = ((UnityEngine.Vector2)(UnityEngine.Input.mousePosition));
				MouseMovement = false;
			}
		}
		if (Pressed)
		{
			// A squared distance above 5000 (about 70.7 pixels) marks a drag and blocks the
			// release. For example, moving 60 by 50 pixels gives 3600 + 2500 = 6100.
			if (!((MouseStart - ((UnityEngine.Vector2)UnityEngine.Input.mousePosition)).sqrMagnitude <= 5000f))
			{
				MouseMovement = true;
			}
		}
		if (Pressed && UnityEngine.Input.GetButtonUp("Fire1") && !MouseMovement)
		{
			Pressed = false;
			ray = GuiCam.ScreenPointToRay(UnityEngine.Input.mousePosition);
			if (collider.Raycast(ray, out hit, 100f))
			{
				Active = true;
				PlayBtnClick();
			}
		}
		if (ActiveByQuitBtn && UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
		{
			Active = true;
			PlayBtnClick();
		}
	}
	
	public void PlayBtnClick()
	{
		if (UnityEngine.GameObject.Find("Main Camera") != null)
		{
			UnityEngine.Debug.Log("DEDASDASDASDADS " + ((SoundSc)UnityEngine.GameObject.Find("Main Camera").GetComponent(typeof(SoundSc))));
		}
		if ((UnityEngine.GameObject.Find("Main Camera") != null) && (((SoundSc)UnityEngine.GameObject.Find("Main Camera").GetComponent(typeof(SoundSc)))) != null)
		{
			((SoundSc)UnityEngine.GameObject.Find("Main Camera").GetComponent(typeof(SoundSc))).PlayManuClick();
		}
	}
}

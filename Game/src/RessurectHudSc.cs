/*
 * Shows a resurrect prompt with the stored "Sk_7" count. While active, pressing "r" or tapping the
 * "RessurectControl" collider spends one and starts CC.Resurection. After five seconds without
 * input, RessFalse starts CC.RessurectionFalse instead. Update pulses the back plate and scrolls
 * the skull mask from Timer.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class RessurectHudSc : MonoBehaviour
{
	private Camera MainCam;

	private CharacterControlerSc CC;

	private float AnimState;

	private bool AnimStateSwitch;

	public LayerMask LayerMas;

	public Renderer BackPlate;

	public Renderer Skull;

	public TextMesh SkullText;

	public float Timer;

	public bool Active;

	public bool testClick;

	public virtual void Start()
	{
		MainCam = GameObject.Find("Main Camera").camera;
		CC = (CharacterControlerSc)GameObject.Find("MainZombie").GetComponent(typeof(CharacterControlerSc));
	}

	public virtual void RessActive()
	{
		BackPlate.enabled = true;
		Skull.enabled = true;
		SkullText.renderer.enabled = true;
		Active = true;
		SkullText.text = RuntimeServices.op_Addition("x", PlayerPrefs.GetInt("Sk_7").ToString());
		Timer = Time.time;
		collider.enabled = true;
	}

	public virtual void RessTrue()
	{
		// Takes one from the stored count before hiding the prompt and starting the resurrection
		// coroutine.
		PlayerPrefs.SetInt("Sk_7", PlayerPrefs.GetInt("Sk_7") - 1);
		BackPlate.enabled = false;
		Skull.enabled = false;
		SkullText.renderer.enabled = false;
		Active = false;
		StartCoroutine(CC.Resurection());
		collider.enabled = false;
	}

	public virtual void RessFalse()
	{
		Active = false;
		StartCoroutine(CC.RessurectionFalse());
		collider.enabled = false;
	}

	public virtual void Update()
	{
		if (Active)
		{
			if (Input.GetButton("r"))
			{
				RessTrue();
			}
			if (AnimStateSwitch)
			{
				// Lerping toward 1.3 rather than 1 lets AnimState actually pass 0.99 and flip
				// direction. Likewise, the -0.3 target lets it pass 0.01.
				AnimState = Mathf.Lerp(AnimState, 1.3f, Time.deltaTime * 2);
				if (AnimState > 0.99f)
				{
					AnimStateSwitch = false;
				}
			}
			if (!AnimStateSwitch)
			{
				AnimState = Mathf.Lerp(AnimState, -0.3f, Time.deltaTime * 3);
				if (AnimState < 0.01f)
				{
					AnimStateSwitch = true;
				}
			}
			BackPlate.material.SetFloat("_BlendValue", AnimState);
			// The mask offset starts at -7 and rises 1.3 per second, reaching -0.5 at the
			// five-second timeout.
			Skull.material.SetTextureOffset("_Mask", new Vector2(0, -7f + (Time.time - Timer) * 1.3f));
			if (Time.time - Timer > 5f)
			{
				RessFalse();
			}
			if (Input.touchCount == 1)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Began)
				{
					Ray ray = MainCam.camera.ScreenPointToRay((Vector3)Input.GetTouch(0).position);
					RaycastHit hit;
					// A tap counts only on its first frame, and only if the ray hits
					// "RessurectControl" within 5 units on LayerMas.
					if (Physics.Raycast(ray, out hit, 5, LayerMas) && hit.collider && hit.collider.name == "RessurectControl")
					{
						RessTrue();
					}
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}

/*
 * Makes this collider a press-and-release button for the main camera. A press that hits it arms
 * it, holding it brightens the material's _Lerp value, and releasing over it runs the action
 * chosen by MyType. When is4ip is set, both Start and Update return at once, so Mat is never
 * fetched or used.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class QuickBtnSc : MonoBehaviour
{
	/// <summary>
	/// Values 1 to 3 move the camera, 4 leaves the scene, and 5 and 8 handle daily cells. Any other
	/// value only animates the highlight.
	/// </summary>
	public int MyType;

	private Material Mat;

	private float LerpFloat;

	private float LerpFloatF;

	private RaycastHit hit;

	private bool ButtnTrigger;

	private bool QuickActhion5Switch;

	public bool is4ip;

	public virtual void Start()
	{
		if (is4ip)
		{
			return;
		}
		Mat = transform.renderer.material;
	}

	public virtual void Update()
	{
		if (is4ip)
		{
			return;
		}
		if (UnityEngine.Camera.main && UnityEngine.Input.GetButtonDown("Fire1"))
		{
			Ray ray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
			// A press arms the button only if the ray from the pointer hits this object within 30
			// units. Only types 1 to 4 play the click sound from the parent's SoundSc.
			if (UnityEngine.Physics.Raycast(ray, out hit, 30) && hit.collider.gameObject == transform.gameObject)
			{
				ButtnTrigger = true;
				if (MyType == 1 || MyType == 2 || MyType == 3 || MyType == 4)
				{
					((SoundSc)transform.parent.GetComponent(typeof(SoundSc))).PlayManuClick();
					UnityEngine.MonoBehaviour.print(((SoundSc)transform.parent.GetComponent(typeof(SoundSc))));
				}
			}
		}
		if (ButtnTrigger && UnityEngine.Input.GetButton("Fire1"))
		{
			Ray ray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
			if (UnityEngine.Physics.Raycast(ray, out hit, 30) && hit.collider.gameObject == transform.gameObject)
			{
				// The value grows on every held frame over the button, including the press frame
				// itself.
				LerpFloat += 0.075f;
			}
		}
		if (ButtnTrigger && UnityEngine.Input.GetButtonUp("Fire1"))
		{
			// Any release disarms the button, but the action runs only if the pointer is still
			// over it.
			ButtnTrigger = false;
			Ray ray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
			if (UnityEngine.Physics.Raycast(ray, out hit, 30) && hit.collider.gameObject == transform.gameObject)
			{
				if (MyType == 1)
				{
					QuickActhion1();
				}
				else
				{
					if (MyType == 2)
					{
						QuickActhion2();
					}
					else
					{
						if (MyType == 3)
						{
							QuickActhion3();
						}
						else
						{
							if (MyType == 4)
							{
								QuickActhion4();
							}
							else
							{
								if (MyType == 5)
								{
									StartCoroutine(QuickActhion5());
								}
								else
								{
									if (MyType == 8)
									{
										QuickActhion8();
									}
								}
							}
						}
					}
				}
			}
		}
		// With the arguments in this order, the call returns LerpFloat when it is below 0.6 and
		// 0.6 otherwise, which caps the highlight. The next line then decays it by about 7% per
		// frame at 60 fps.
		LerpFloat = UnityEngine.Mathf.Clamp(0.6f, 0f, LerpFloat);
		LerpFloat = UnityEngine.Mathf.Lerp(LerpFloat, 0f, UnityEngine.Time.deltaTime * 4);
		Mat.SetFloat("_Lerp", LerpFloat);
	}

	public virtual void QuickActhion1()
	{
		UnityEngine.Vector3 p = UnityEngine.Camera.main.transform.position;
		p.x = 0;
		UnityEngine.Camera.main.transform.position = p;
	}

	public virtual void QuickActhion2()
	{
		UnityEngine.Vector3 p = UnityEngine.Camera.main.transform.position;
		p.x = 100;
		UnityEngine.Camera.main.transform.position = p;
	}

	public virtual void QuickActhion3()
	{
		UnityEngine.Vector3 p = UnityEngine.Camera.main.transform.position;
		p.x = 200;
		UnityEngine.Camera.main.transform.position = p;
	}

	public virtual void QuickActhion4()
	{
		// A stored value of 1 goes to the main menu. Any other value, including the default 0 when
		// the key is unset, goes to the statistics scene.
		int cameFrom = UnityEngine.PlayerPrefs.GetInt("CameFromObjMenu", 0);
		if (cameFrom == 1)
		{
			UnityEngine.Application.LoadLevel("mainMenu");
		}
		else
		{
			UnityEngine.Application.LoadLevel("StatScene");
		}
	}

	public virtual IEnumerator QuickActhion5()
	{
		NewDeathObjectiveSc objHolder = (NewDeathObjectiveSc)UnityEngine.GameObject.Find("DeathObj").GetComponent(typeof(NewDeathObjectiveSc));
		bool dailyNotOpen = false;
		int cellIndex = 0;
		while (cellIndex < objHolder.CellArray.length)
		{
			object item = objHolder.CellArray[cellIndex];
			if (!(item is UnityEngine.Transform))
			{
				item = RuntimeServices.Coerce(item, typeof(UnityEngine.Transform));
			}
			UnityEngine.Transform cell = (UnityEngine.Transform)item;
			// Every closed daily cell is opened in one pass, and the flag makes this click stop
			// there, so a later click moves on.
			if (cell.name == "DailyCell(Clone)" && !((CellAnimatroSc)cell.GetComponent(typeof(CellAnimatroSc))).Open)
			{
				dailyNotOpen = true;
				((CellAnimatroSc)cell.GetComponent(typeof(CellAnimatroSc))).OpenCellDaily();
			}
			cellIndex++;
		}
		if (!dailyNotOpen)
		{
			// Both coroutines are started through this component, so they run under this button
			// object.
			StartCoroutine(((WhiteBodySc)UnityEngine.GameObject.Find("WhiteBody").GetComponent(typeof(WhiteBodySc))).White());
			yield return new UnityEngine.WaitForSeconds(0.3f);
			StartCoroutine(((DeathStatSc)UnityEngine.GameObject.Find("DeathStat").GetComponent(typeof(DeathStatSc))).iniAfterObj());
		}
		else
		{
			((SoundSc)UnityEngine.GameObject.Find("Main Camera").GetComponent(typeof(SoundSc))).PlayDaily();
		}
	}

	public virtual void QuickActhion8()
	{
		CellAnimatroSc cell = (CellAnimatroSc)transform.parent.GetComponent(typeof(CellAnimatroSc));
		if (!cell.DailyOpen)
		{
			cell.OpenCellDaily();
			// Disabling the collider stops later raycasts from hitting this button, so it cannot
			// trigger again.
			collider.enabled = false;
			((SoundSc)UnityEngine.GameObject.Find("Main Camera").GetComponent(typeof(SoundSc))).PlayDaily();
		}
	}
}

/*
 * On any trigger entry, the component shows tutorial message Msg through the GUI camera's
 * coroutine, then destroys its own object so it fires once.
 */
using System;
using UnityEngine;

[Serializable]
public class TutTriggerSc : MonoBehaviour
{
	public int Msg;

	public virtual void OnTriggerEnter()
	{
		NewGuiControlsSc Gui = (NewGuiControlsSc)UnityEngine.GameObject.Find("GuiCamera").GetComponent(typeof(NewGuiControlsSc));
		Gui.StartCoroutine(Gui.ShowTutMassage(Msg));
		UnityEngine.Object.Destroy(gameObject);
	}
}

using UnityEngine;

/// <summary>
/// On "TutorialMessageHolder". TheFirstIni counts the run starts; from the fourth on, MainMenuSc
/// asks here for the next hint, which NewGuiControlsSc shows, as for the tutorial triggers.
/// </summary>
[System.Serializable]
public class Tutorial : MonoBehaviour {
	public static int TheFirstIni;
	int Msg;
	//--------------CUSTOM METHODS--------------
	public virtual void NextMessage () {
		Msg++;
		StartCoroutine(((NewGuiControlsSc)GameObject.Find("GuiCamera").GetComponent(typeof(NewGuiControlsSc))).ShowTutMassage(Msg));
	}
}

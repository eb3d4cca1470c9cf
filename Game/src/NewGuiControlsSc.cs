using UnityEngine;
using System.Collections;

/// <summary>
/// On "GuiCamera": shows the tutorial hints. Hint n (TutTriggerSc.Msg, Tutorial.NextMessage) is
/// TutMassages[n]; it shows for 3 seconds.
/// </summary>
[System.Serializable]
public class NewGuiControlsSc : MonoBehaviour {
	public GameObject[] TutMassages;

	public virtual IEnumerator ShowTutMassage (int Msg) {
		TutMassages[Msg].SetActive(true);
		yield return new WaitForSeconds(3f);
		TutMassages[Msg].SetActive(false);
	}
}

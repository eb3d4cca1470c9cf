using UnityEngine;

/// <summary>
/// The seasonal share popup (CharacterControlerSc.santaPromoPopUp): after a final death in the
/// Christmas season, months 11, 12 and 1 as for the Christmas hat (HatControlSc.getHatTime), it
/// shows itself; its button shares the run (ShareHelper).
/// </summary>
[System.Serializable]
public class StinkyLeo : MonoBehaviour {
	public virtual void ShowSantaShareJS () {
		int month = System.DateTime.Now.Month;
		if (month >= 11 || month <= 1) gameObject.SetActive(true);
	}
}

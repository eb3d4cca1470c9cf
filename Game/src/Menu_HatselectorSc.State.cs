using UnityEngine;

public partial class Menu_HatselectorSc
{
	/// <summary>
	/// Reads both hat choices and shows each toggle's on mark: BtnsGo[0] for the Christmas hat,
	/// BtnsGo[1] for the Halloween hat.
	/// </summary>
	public void UpdateState() {
		ChristmasHatState = PlayerPrefs.GetInt("ChristmasHat") == 1;
		HelloweenHatState = PlayerPrefs.GetInt("HelloweenHat") == 1;
		BtnsGo[0].SetActive(ChristmasHatState);
		BtnsGo[1].SetActive(HelloweenHatState);
	}
}

using UnityEngine;

/// <summary>
/// On "SimStat": the coins counted for the special shops. MainMenuSc builds them again at each run
/// start, which starts the count over.
/// </summary>
[System.Serializable]
public class SimStatSc : MonoBehaviour {
	public int CoinCount;
	//--------------CUSTOM METHODS--------------
	public virtual void BuildAgain () {
		CoinCount = 0;
	}
}

using UnityEngine;

/// <summary>
/// On "SceneStatHolder": set in the scene when the shop is reached from the stats screen; the
/// shop's way back reads it.
/// </summary>
[System.Serializable]
public class StatHolderSc : MonoBehaviour {
	public bool ComeFromStats;
}

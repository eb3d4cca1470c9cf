using UnityEngine;

[System.Serializable]
public class ChangeColors_MasterUIScript : MonoBehaviour
{
	// The menu screen the UI shows; 1 is the daily challenge screen, where DayMiniCSc loads the current daily task.
	public static int GUI_Location;
}

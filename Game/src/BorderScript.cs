using UnityEngine;

/// <summary>
/// The border on "Border": hidden over the menu and shown once MainMenuSc starts the run.
/// </summary>
[System.Serializable]
public class BorderScript : MonoBehaviour {
	//--------------CUSTOM METHODS--------------
	public virtual void Ini () {
		renderer.enabled = true;
	}
}

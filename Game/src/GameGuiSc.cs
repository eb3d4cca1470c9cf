using UnityEngine;

/// <summary>
/// The run's HUD counter on the GUI holder: shows the coins taken this run (indi) on "GUI_Pothion",
/// flashes it in the colour of the potion just taken, and fills the brain for a bonus brain.
/// GenPrefab is the HUD layout preset GuiIniSc chose.
/// </summary>
[System.Serializable]
public class GameGuiSc : MonoBehaviour
{
	public int GenPrefab;
	public int indi;
	private GUIText PothionText;

	public virtual void Start () {
		PothionText = GameObject.Find("GUI_Pothion").guiText;
	}

	public virtual void Update () {
		PothionText.text = indi.ToString();
		PothionText.color = Color.Lerp(PothionText.color, Color.white, Time.deltaTime * 4);
	}

	public virtual void guicoin () {
		PothionText.color = Color.green;
	}

	public virtual void guicoinB () {
		PothionText.color = Color.blue;
	}

	public virtual void guicoinR () {
		PothionText.color = Color.red;
	}

	/// <summary>
	/// One more brain piece, up to the full brain (level 4); UpdateLevel shows it and adds its bonus.
	/// </summary>
	public virtual void BrainAdd () {
		GuiBrainControlSc Brain = (GuiBrainControlSc)GameObject.Find("BrainHolder").GetComponent(typeof(GuiBrainControlSc));
		if (Brain.Brainlevel < 4) Brain.Brainlevel = Brain.Brainlevel + 1;
		StartCoroutine(Brain.UpdateLevel());
	}
}

using UnityEngine;

[System.Serializable] // Для отображения переменых в окне редактора:
public class SelectorSc : MonoBehaviour {
	// Public:
	public bool selected;
	//--------------CUSTOM METHODS--------------
	public virtual void Select () {
		// Toggles between selected (yellow) and unselected (red) by writing the "_Main" colour on
		// this object's material.
		if (selected) {transform.renderer.material.SetColor("_Main", Color.red); selected = false;}
		else {transform.renderer.material.SetColor("_Main", Color.yellow); selected = true;}
	}
}

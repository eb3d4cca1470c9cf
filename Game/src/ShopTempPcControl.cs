using UnityEngine;

[System.Serializable] // Для отображения переменых в окне редактора: 
public class ShopTempPcControl : MonoBehaviour {
	//--------------UPDATES--------------
	public virtual void Update () {
		// Test control that moves the object along its local x using the Horizontal input axis,
		// 0.03 units per unit of input each frame.
		transform.Translate(Input.GetAxis("Horizontal")*0.03f, 0, 0);
	}
}

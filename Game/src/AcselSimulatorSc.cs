/*
 * A component whose per-frame Update does nothing.
 */
using UnityEngine;

[System.Serializable]
public class AcselSimulatorSc : MonoBehaviour
{
	public void Update () {

	}
}

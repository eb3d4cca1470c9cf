/*
 * Holds two prefab references assigned in the inspector; no behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class PrefabHolderSc : MonoBehaviour
{
	public Transform ObjectivesPrefab;

	public Transform StatsPrefab;

	public virtual void Main()
	{
	}
}

/*
 * Unity component whose Start, Update and Main methods have empty bodies.
 */
using UnityEngine;

[System.Serializable]
public class HaloSelectorSc : MonoBehaviour
{
	public HaloSelectorSc() {}
	  public virtual void Start ()
	{
	}
	  public virtual void Update ()
	{
	}
	  public virtual void Main ()
	{
	}
}

/*
 * Unity component whose Start and Main methods have empty bodies.
 */
using UnityEngine;

[System.Serializable]
public class Iphone5FixSc : MonoBehaviour
{
	public Iphone5FixSc() {}
	  public virtual void Start ()
	{
	}
	  public virtual void Main ()
	{
	}
}

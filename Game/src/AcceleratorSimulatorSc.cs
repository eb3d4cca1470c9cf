/*
 * Unity component holding simulated acceleration input values; on Start it caches the scene object
 * named MainZombie.
 */
using System;
using UnityEngine;

[Serializable]
public class AcceleratorSimulatorSc : MonoBehaviour
{
	private float hSliderValueX;
	
	private float hSliderValueY;
	
	public float AccelerationInputX;
	
	public float AccelerationInputY;
	
	public Vector3 AccelerationInput;
	
	public string textFieldString;
	
	public bool Jitter;
	
	private GameObject MainZombie;
	
	public AcceleratorSimulatorSc()
	{
		hSliderValueX = 0.1f;
		hSliderValueY = 0.5f;
		textFieldString = "text field";
	}

	public virtual void Start()
	{
		// Find matches only active objects; with no match MainZombie stays null.
		MainZombie = GameObject.Find("MainZombie");
	}

	public virtual void Main()
	{
	}
}

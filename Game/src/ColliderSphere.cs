/*
 * Each frame, turns this object to face the object named "Main Camera", found once at start.
 */
using UnityEngine;

public class ColliderSphere : MonoBehaviour {
	
	Transform MainCamera;
	public void Start()
	{
		MainCamera=GameObject.Find("Main Camera").transform;
	}
	
	public void Update()
	{
		if (MainCamera)transform.LookAt(MainCamera);
	}

	public void Main()
	{
	}
}

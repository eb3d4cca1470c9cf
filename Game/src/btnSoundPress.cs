/*
 * Forwards a button press to the menu click sound on the camera's SoundSc component.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using System.Runtime.CompilerServices;

[Serializable]
public class btnSoundPress : MonoBehaviour
{
	public virtual void PlaySound()
	{
		// Does nothing when either lookup fails; Find runs again for each use.
		if (UnityEngine.GameObject.Find("Main Camera") != null && (SoundSc)(UnityEngine.GameObject.Find("Main Camera")).GetComponent(typeof(SoundSc)) != null)
		{
			((SoundSc)(UnityEngine.GameObject.Find("Main Camera")).GetComponent(typeof(SoundSc))).PlayManuClick();
		}
	}

	public virtual void Main()
	{
	}
}

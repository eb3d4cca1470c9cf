/*
 * Boot coroutine: sets a 60 fps target and low background loading priority, resets the
 * interstitial flag, increments the saved boot count and seeds first-run defaults. After 0.2
 * seconds it warms all shaders and loads the main menu scene.
 */
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class IniScriptSc : MonoBehaviour
{
	  public virtual System.Collections.IEnumerator Start ()
	{
		Application.targetFrameRate = 60;
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		PlayerPrefs.SetInt("interstitialShown", 0);
		// GetInt yields 0 for a missing key, so the first boot stores and logs 1.
		int bootCount = PlayerPrefs.GetInt("bootCount");
		PlayerPrefs.SetInt("bootCount", bootCount + 1);
		Debug.Log(RuntimeServices.op_Addition("bootCount ", bootCount + 1));
		GenerathionPreset = 2;
		if (PlayerPrefs.GetInt("FirstTimeLoad") == 0)
		{
			PlayerPrefs.SetInt("Ch_1", 1);
			PlayerPrefs.SetInt("SoundOn", 1);
			PlayerPrefs.SetInt("MusicOn", 1);
			PlayerPrefs.SetInt("FirstTimeLoad", 1);
			PlayerPrefs.SetInt("ActiveChar", 6);
			PlayerPrefs.SetInt("Sk_7", 3);
		}
		yield return new WaitForSeconds(0.2f);
		if (GenerathionPreset == 1)
		{
			print(GenerathionPreset);
			yield return new WaitForSeconds(0.10f);
		}
		Shader.WarmupAllShaders();
		Application.LoadLevel("mainMenu");
	}
	
	  public virtual void Main ()
	{
	}
	
	public IniScriptSc() {}
	  int GenerathionPreset;
}

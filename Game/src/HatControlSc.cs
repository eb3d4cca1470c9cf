/*
 * Decides whether a seasonal hat should be shown, spawns it onto the character's head and fits it
 * to the selected character. HatRequest reads two hat flags from PlayerPrefs and clears any flag
 * whose month window is not current, using getHatTime. It then instantiates the matching prefab
 * from hats, parents it under the object named "Base HumanHead" and hands it to SetXmasHatPos or
 * SetHellowHatPos. Both fitting methods read the "ActiveChar" preference and apply fixed local
 * position, rotation and scale values for that value. Start and Update are empty, so nothing
 * happens until HatRequest is called.
 */
using System;

[Serializable]
public class HatControlSc : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Set by HatRequest from the "ChristmasHat" preference and then cleared outside its month
	/// window. Any value set in the inspector is overwritten on each request.
	/// </summary>
	public Boolean ChristmasHatState;
	/// <summary>
	/// Same as ChristmasHatState, driven by the "HelloweenHat" preference and the October window.
	/// </summary>
	public Boolean HelloweenHatState;
	/// <summary>
	/// Hat prefabs: index 0 is instantiated for the Christmas hat and index 1 for the Halloween
	/// hat. The array needs an entry at the index of whichever hat is shown.
	/// </summary>
	public UnityEngine.Transform[] hats;
	/// <summary>
	/// Holds the hat instance most recently created by HatRequest.
	/// </summary>
	UnityEngine.Transform activeHat;
	
	
	public void Start()
	{
	}
	
	public void Update()
	{
	}
	
	/// <summary>
	/// Recomputes both flags from scratch on every call, so the result reflects the stored
	/// preferences and the current month at that moment. A missing preference key reads as 0
	/// through PlayerPrefs.GetInt and therefore counts as off.
	/// </summary>
	public void HatRequest()
	{
		if (UnityEngine.PlayerPrefs.GetInt("HelloweenHat") == 1)
		{
			HelloweenHatState = true;
		}
		else
		{
			HelloweenHatState = false;
		}
		if (UnityEngine.PlayerPrefs.GetInt("ChristmasHat") == 1)
		{
			ChristmasHatState = true;
		}
		else
		{
			ChristmasHatState = false;
		}
		// The season check runs after the preferences are read, so a flag stored as 1 is still
		// dropped out of season. The Christmas window (months 11, 12, 1) and the Halloween window
		// (month 10) do not overlap. At most one flag survives these two checks, which is what
		// lets the single Instantiate below choose between the two prefabs.
		if (!getHatTime(0) && ChristmasHatState)
		{
			ChristmasHatState = false;
		}
		if (!getHatTime(1) && HelloweenHatState)
		{
			HelloweenHatState = false;
		}
		// The head is located by this exact object name. The check below skips spawning when the
		// found transform does not evaluate true.
		UnityEngine.Transform head = UnityEngine.GameObject.Find("Base HumanHead").transform;
		if (head)
		{
			if (ChristmasHatState || HelloweenHatState)
			{
				// Christmas takes hats[0]. Otherwise the Halloween flag must be the true one, so
				// hats[1] is used.
				UnityEngine.Transform hat = ((UnityEngine.Transform)(UnityEngine.Object.Instantiate((!ChristmasHatState) ? hats[1] : hats[0])));
				activeHat = hat;
				// Parenting happens before fitting, so the local position, rotation and scale
				// written by the fitting methods are relative to the head.
				hat.parent = head;
				// Only one of these two branches can run, per the season checks above.
				if (ChristmasHatState)
				{
					SetXmasHatPos(hat);
				}
				if (HelloweenHatState)
				{
					SetHellowHatPos(hat);
				}
			}
		}
	}
	
	/// <summary>
	/// Returns whether the hat at hatIndex is in season by the device's local month (1-12). Index 0
	/// is true for November, December and January: month 12 passes month &gt;= 11, and month 1
	/// passes month &lt;= 1. Index 1 is true only for October, since month &gt;= 10 &amp;&amp;
	/// month &lt; 11 admits just 10. Any other index returns false.
	/// </summary>
	public Boolean getHatTime(Int32 hatIndex)
	{
		Int32 month = System.DateTime.Now.Month;
		return (hatIndex == 0) ? (month >= 11 || month <= 1) : ((hatIndex == 1) ? (month >= 10 && month < 11) : false);
	}
	
	/// <summary>
	/// Sets the Halloween hat's offset, rotation and scale by ActiveChar. The block that follows is
	/// the default, used for ActiveChar 0, 16 and any value with no branch of its own.
	/// </summary>
	public void SetHellowHatPos(UnityEngine.Transform hat)
	{
		// Every branch below replaces all three of position, rotation and scale, and each tests a
		// distinct value. At most one branch overrides the default set just above.
		Int32 activeChar = UnityEngine.PlayerPrefs.GetInt("ActiveChar");
		hat.transform.localPosition = new UnityEngine.Vector3(0.2177856f, -0.07975847f, 0f);
		hat.transform.localEulerAngles = new UnityEngine.Vector3(321f, 270f, 0.0f);
		hat.localScale = new UnityEngine.Vector3(1.49241f, 1.659438f, 1.571014f);
		if (activeChar == 1)
		{
			hat.transform.localPosition = new UnityEngine.Vector3(0.1287404f, -0.02074069f, 0f);
			hat.transform.localEulerAngles = new UnityEngine.Vector3(321f, 270f, 0.0f);
			hat.localScale = new UnityEngine.Vector3(1.232623f, 1.370577f, 1.297545f);
		}
		if (activeChar == 2)
		{
			hat.transform.localPosition = new UnityEngine.Vector3(0.08173364f, -0.06210264f, 0f);
			hat.transform.localEulerAngles = new UnityEngine.Vector3(321f, 270f, 0.0f);
			hat.localScale = new UnityEngine.Vector3(1.402865f, 1.559871f, 1.476753f);
		}
		if (activeChar == 3)
		{
			hat.transform.localPosition = new UnityEngine.Vector3(0.1023849f, -0.04165198f, 0f);
			hat.transform.localEulerAngles = new UnityEngine.Vector3(330f, 270f, 0.0f);
			hat.localScale = new UnityEngine.Vector3(1.207889f, 1.343074f, 1.271508f);
		}
		if (activeChar == 4)
		{
			hat.transform.localPosition = new UnityEngine.Vector3(0.02502129f, -0.22005f, 0f);
			hat.transform.localEulerAngles = new UnityEngine.Vector3(320f, 270f, 0.0f);
			hat.localScale = new UnityEngine.Vector3(1.292441f, 1.437089f, 1.360513f);
		}
		if (activeChar == 5)
		{
			hat.transform.localPosition = new UnityEngine.Vector3(0.1912397f, 0.1100352f, 0f);
			hat.transform.localEulerAngles = new UnityEngine.Vector3(353f, 270f, 0.0f);
			hat.localScale = new UnityEngine.Vector3(1.797074f, 1.710241f, 1.891725f);
		}
		if (activeChar == 6)
		{
			hat.transform.localPosition = new UnityEngine.Vector3(0.1098367f, 0.01445568f, 0.00719214f);
			hat.transform.localEulerAngles = new UnityEngine.Vector3(335f, 269f, 0.0f);
			hat.localScale = new UnityEngine.Vector3(1.268548f, 1.410522f, 1.335362f);
		}
		// 7 repeats 6's values exactly. Likewise 11 repeats 10, 20 repeats 18, and 22 and 23
		// repeat 21. Each is a separate copy, so editing one leaves its twin unchanged.
		if (activeChar == 7)
		{
			hat.transform.localPosition = new UnityEngine.Vector3(0.1098367f, 0.01445568f, 0.00719214f);
			hat.transform.localEulerAngles = new UnityEngine.Vector3(335f, 269f, 0.0f);
			hat.localScale = new UnityEngine.Vector3(1.268548f, 1.410522f, 1.335362f);
		}
		if (activeChar == 8)
		{
			hat.transform.localPosition = new UnityEngine.Vector3(0.1587053f, -0.2248422f, -0.00496854f);
			hat.transform.localEulerAngles = new UnityEngine.Vector3(335f, 269f, 0.1674602f);
			hat.localScale = new UnityEngine.Vector3(1.49241f, 1.659438f, 1.571014f);
		}
		if (activeChar == 9)
		{
			hat.transform.localPosition = new UnityEngine.Vector3(0.2419619f, -0.1029756f, 0.006094844f);
			hat.transform.localEulerAngles = new UnityEngine.Vector3(335f, 269f, 0.1674611f);
			hat.localScale = new UnityEngine.Vector3(1.833082f, 2.038239f, 2.081118f);
		}
		if (activeChar == 10)
		{
			hat.transform.localPosition = new UnityEngine.Vector3(0.2023645f, 0.02246983f, 0.01712024f);
			hat.transform.localEulerAngles = new UnityEngine.Vector3(335f, 269f, 0.167462f);
			hat.localScale = new UnityEngine.Vector3(1.492275f, 1.47103f, 1.584043f);
		}
		if (activeChar == 11)
		{
			hat.transform.localPosition = new UnityEngine.Vector3(0.2023645f, 0.02246983f, 0.01712024f);
			hat.transform.localEulerAngles = new UnityEngine.Vector3(335f, 269f, 0.167462f);
			hat.localScale = new UnityEngine.Vector3(1.492275f, 1.47103f, 1.584043f);
		}
		if (activeChar == 12)
		{
			hat.transform.localPosition = new UnityEngine.Vector3(0.2590357f, 0.02406045f, 0.01773064f);
			hat.transform.localEulerAngles = new UnityEngine.Vector3(335f, 269f, 0.1674639f);
			hat.localScale = new UnityEngine.Vector3(1.984726f, 1.95647f, 2.106778f);
		}
		if (activeChar == 13)
		{
			hat.transform.localPosition = new UnityEngine.Vector3(0.1840188f, 0.01815f, 0.01494816f);
			hat.transform.localEulerAngles = new UnityEngine.Vector3(342f, 269f, 0.3347339f);
			hat.localScale = new UnityEngine.Vector3(1.536605f, 1.514727f, 1.631098f);
		}
		if (activeChar == 14)
		{
			hat.transform.localPosition = new UnityEngine.Vector3(0.1941542f, 0.01791793f, 0.01473133f);
			hat.transform.localEulerAngles = new UnityEngine.Vector3(342f, 269f, 0.334734f);
			hat.localScale = new UnityEngine.Vector3(2.264799f, 1.939418f, 2.088417f);
		}
		if (activeChar == 15)
		{
			hat.transform.localPosition = new UnityEngine.Vector3(0.1941542f, 0.01791815f, 0.01473128f);
			hat.transform.localEulerAngles = new UnityEngine.Vector3(342f, 269f, 0.334734f);
			hat.localScale = new UnityEngine.Vector3(1.756132f, 1.769559f, 1.905508f);
		}
		if (activeChar == 17)
		{
			hat.transform.localPosition = new UnityEngine.Vector3(0.157f, 0.205f, 0.001f);
			hat.transform.localEulerAngles = new UnityEngine.Vector3(87.20333f, 93f, 3f);
			hat.localScale = new UnityEngine.Vector3(1.492412f, 1.49241f, 1.571014f);
		}
		if (activeChar == 18)
		{
			hat.transform.localPosition = new UnityEngine.Vector3(0.038f, 0.005f, 0.01f);
			hat.transform.localEulerAngles = new UnityEngine.Vector3(350.9638f, 267.9384f, 0.0f);
			hat.localScale = new UnityEngine.Vector3(0.9586036f, 0.9586036f, 0.9586036f);
		}
		if (activeChar == 19)
		{
			hat.transform.localPosition = new UnityEngine.Vector3(0.10489f, -0.016136f, 0.0076683f);
			hat.transform.localEulerAngles = new UnityEngine.Vector3(337.1f, 267.9383f, 0.0f);
			hat.localScale = new UnityEngine.Vector3(0.9153997f, 0.9153997f, 0.9153997f);
		}
		if (activeChar == 20)
		{
			hat.transform.localPosition = new UnityEngine.Vector3(0.038f, 0.005f, 0.01f);
			hat.transform.localEulerAngles = new UnityEngine.Vector3(350.9638f, 267.9384f, 0.0f);
			hat.localScale = new UnityEngine.Vector3(0.9586036f, 0.9586036f, 0.9586036f);
		}
		if (activeChar == 21)
		{
			hat.transform.localPosition = new UnityEngine.Vector3(0.12f, 0.076f, 0.015f);
			hat.transform.localEulerAngles = new UnityEngine.Vector3(350.9637f, 267.9383f, 0.0f);
			hat.localScale = new UnityEngine.Vector3(0.9586036f, 0.9586036f, 0.9586036f);
		}
		if (activeChar == 22)
		{
			hat.transform.localPosition = new UnityEngine.Vector3(0.12f, 0.076f, 0.015f);
			hat.transform.localEulerAngles = new UnityEngine.Vector3(350.9637f, 267.9383f, 0.0f);
			hat.localScale = new UnityEngine.Vector3(0.9586036f, 0.9586036f, 0.9586036f);
		}
		if (activeChar == 23)
		{
			hat.transform.localPosition = new UnityEngine.Vector3(0.12f, 0.076f, 0.015f);
			hat.transform.localEulerAngles = new UnityEngine.Vector3(350.9637f, 267.9383f, 0.0f);
			hat.localScale = new UnityEngine.Vector3(0.9586036f, 0.9586036f, 0.9586036f);
		}
	}
	
	/// <summary>
	/// Fits the Christmas hat in two stages. First, for every value except 12, a default position
	/// and rotation is applied and may be replaced by a branch for 0 to 15. Then the branches for
	/// 16 to 23 run regardless. Scale is only written inside branches. A value with no branch (such
	/// as 9, 24 or a negative one) gets the default position and rotation and keeps the scale the
	/// hat had after parenting. For 12, nothing is assigned, so it keeps all local values from
	/// parenting.
	/// </summary>
	public void SetXmasHatPos(UnityEngine.Transform SantaHat)
	{
		Int32 activeChar = UnityEngine.PlayerPrefs.GetInt("ActiveChar");
		// Values 16 to 23 also pass this test and receive the default first. The branches after
		// this block then overwrite all three properties for them, so the test only changes the
		// outcome for 12.
		if (activeChar != 12)
		{
			SantaHat.transform.localPosition = new UnityEngine.Vector3(-0.4f, -0.1f, 0f);
			SantaHat.transform.localEulerAngles = new UnityEngine.Vector3(11f, 271f, 180.0f);
			if (activeChar == 0)
			{
				SantaHat.transform.localPosition = new UnityEngine.Vector3(-0.17f, -0.08f, 0f);
				SantaHat.transform.localEulerAngles = new UnityEngine.Vector3(11f, 271f, 180.0f);
				SantaHat.localScale = new UnityEngine.Vector3(0.7955446f, 0.7955446f, 0.7955446f);
			}
			if (activeChar == 1)
			{
				SantaHat.transform.localPosition = new UnityEngine.Vector3(-0.13f, -0.04f, 0f);
				SantaHat.transform.localEulerAngles = new UnityEngine.Vector3(30f, 271f, 181f);
				SantaHat.localScale = new UnityEngine.Vector3(0.52f, 0.52f, 0.52f);
			}
			if (activeChar == 2)
			{
				SantaHat.transform.localPosition = new UnityEngine.Vector3(-0.25f, -0.06f, 0f);
				SantaHat.transform.localEulerAngles = new UnityEngine.Vector3(353f, 271f, 179f);
				SantaHat.localScale = new UnityEngine.Vector3(0.37f, 0.5f, 0.42f);
			}
			if (activeChar == 3)
			{
				SantaHat.transform.localPosition = new UnityEngine.Vector3(-0.26f, -0.02f, 0f);
				SantaHat.transform.localEulerAngles = new UnityEngine.Vector3(4f, 270f, 179f);
				SantaHat.localScale = new UnityEngine.Vector3(0.51f, 0.57f, 0.48f);
			}
			if (activeChar == 4)
			{
				SantaHat.transform.localPosition = new UnityEngine.Vector3(-0.38f, -0.16f, 0f);
				SantaHat.transform.localEulerAngles = new UnityEngine.Vector3(332f, 270f, 179f);
				SantaHat.localScale = new UnityEngine.Vector3(0.6f, 0.67f, 0.56f);
			}
			if (activeChar == 5)
			{
				SantaHat.transform.localPosition = new UnityEngine.Vector3(-0.38f, -0.01f, 0f);
				SantaHat.transform.localEulerAngles = new UnityEngine.Vector3(4.6f, 271f, 179f);
				SantaHat.localScale = new UnityEngine.Vector3(1f, 0.96f, 0.96f);
			}
			if (activeChar == 6)
			{
				SantaHat.transform.localPosition = new UnityEngine.Vector3(-0.21f, 0f, 0f);
				SantaHat.transform.localEulerAngles = new UnityEngine.Vector3(0.8f, 270f, 179f);
				SantaHat.localScale = new UnityEngine.Vector3(0.59f, 0.66f, 0.68f);
			}
			if (activeChar == 7)
			{
				SantaHat.transform.localPosition = new UnityEngine.Vector3(-0.25f, 0f, 0f);
				SantaHat.transform.localEulerAngles = new UnityEngine.Vector3(354f, 271f, 177f);
				SantaHat.localScale = new UnityEngine.Vector3(0.63f, 0.63f, 0.63f);
			}
			if (activeChar == 8)
			{
				SantaHat.transform.localPosition = new UnityEngine.Vector3(-0.24f, -0.17f, 0f);
				SantaHat.transform.localEulerAngles = new UnityEngine.Vector3(2f, 270f, 179f);
				SantaHat.localScale = new UnityEngine.Vector3(0.82f, 0.86f, 0.86f);
			}
			// 9 restates the default position and rotation and sets no scale.
			if (activeChar == 9)
			{
				SantaHat.transform.localPosition = new UnityEngine.Vector3(-0.4f, -0.1f, 0f);
				SantaHat.transform.localEulerAngles = new UnityEngine.Vector3(11f, 271f, 180.0f);
			}
			if (activeChar == 10)
			{
				SantaHat.transform.localPosition = new UnityEngine.Vector3(-0.14f, -0.03f, 0f);
				SantaHat.transform.localEulerAngles = new UnityEngine.Vector3(5f, 271f, 180.0f);
				SantaHat.localScale = new UnityEngine.Vector3(0.68f, 0.73f, 0.73f);
			}
			if (activeChar == 11)
			{
				SantaHat.transform.localPosition = new UnityEngine.Vector3(-0.17f, -0.03f, 0f);
				SantaHat.transform.localEulerAngles = new UnityEngine.Vector3(11f, 271f, 180.0f);
				SantaHat.localScale = new UnityEngine.Vector3(0.78f, 0.82f, 0.75f);
			}
			if (activeChar == 13)
			{
				// 13 uses the same values as 0.
				SantaHat.transform.localPosition = new UnityEngine.Vector3(-0.17f, -0.08f, 0f);
				SantaHat.transform.localEulerAngles = new UnityEngine.Vector3(11f, 271f, 180.0f);
				SantaHat.localScale = new UnityEngine.Vector3(0.7955446f, 0.7955446f, 0.7955446f);
			}
			if (activeChar == 14)
			{
				SantaHat.transform.localPosition = new UnityEngine.Vector3(-0.309f, -0.125f, 0f);
				SantaHat.transform.localEulerAngles = new UnityEngine.Vector3(11f, 271f, 180.0f);
				SantaHat.localScale = new UnityEngine.Vector3(0.87f, 0.79f, 0.79f);
			}
			if (activeChar == 15)
			{
				SantaHat.transform.localPosition = new UnityEngine.Vector3(-0.17f, -0.03f, 0f);
				SantaHat.transform.localEulerAngles = new UnityEngine.Vector3(11f, 271f, 180.0f);
				SantaHat.localScale = new UnityEngine.Vector3(0.6316577f, 0.6640502f, 0.6073629f);
			}
		}
		// 16 uses the same values as 15, and 23 the same as 22.
		if (activeChar == 16)
		{
			SantaHat.transform.localPosition = new UnityEngine.Vector3(-0.17f, -0.03f, 0f);
			SantaHat.transform.localEulerAngles = new UnityEngine.Vector3(11f, 271f, 180.0f);
			SantaHat.localScale = new UnityEngine.Vector3(0.6316577f, 0.6640502f, 0.6073629f);
		}
		if (activeChar == 17)
		{
			SantaHat.transform.localPosition = new UnityEngine.Vector3(0.101f, -0.239f, -0.009f);
			SantaHat.transform.localEulerAngles = new UnityEngine.Vector3(56.04757f, 271f, 180.0001f);
			SantaHat.localScale = new UnityEngine.Vector3(0.5882347f, 0.58823514f, 0.5882351f);
		}
		if (activeChar == 18)
		{
			SantaHat.transform.localPosition = new UnityEngine.Vector3(-0.212f, -0.04f, 0.005f);
			SantaHat.transform.localEulerAngles = new UnityEngine.Vector3(8.33f, 270.52f, 181f);
			SantaHat.localScale = new UnityEngine.Vector3(0.4f, 0.4f, 0.4f);
		}
		if (activeChar == 19)
		{
			SantaHat.transform.localPosition = new UnityEngine.Vector3(-0.141f, -0.057f, 0.003f);
			SantaHat.transform.localEulerAngles = new UnityEngine.Vector3(6.62f, 270f, 181f);
			SantaHat.localScale = new UnityEngine.Vector3(0.4f, 0.4f, 0.4f);
		}
		if (activeChar == 20)
		{
			SantaHat.transform.localPosition = new UnityEngine.Vector3(-0.125f, -0.031f, 0.005f);
			SantaHat.transform.localEulerAngles = new UnityEngine.Vector3(6.62f, 270f, 181f);
			SantaHat.localScale = new UnityEngine.Vector3(0.2209464f, 0.2209464f, 0.2209464f);
		}
		if (activeChar == 21)
		{
			SantaHat.transform.localPosition = new UnityEngine.Vector3(-0.107f, -0.066f, -0.007f);
			SantaHat.transform.localEulerAngles = new UnityEngine.Vector3(23.07131f, 276.4315f, 175.0482f);
			SantaHat.localScale = new UnityEngine.Vector3(0.61201066f, 0.4910387f, 0.4830747f);
		}
		if (activeChar == 22)
		{
			SantaHat.transform.localPosition = new UnityEngine.Vector3(-0.206f, 0.01f, 0.009f);
			SantaHat.transform.localEulerAngles = new UnityEngine.Vector3(11f, 271f, 180.0f);
			SantaHat.localScale = new UnityEngine.Vector3(0.6617587f, 0.60938597f, 0.6073629f);
		}
		if (activeChar == 23)
		{
			SantaHat.transform.localPosition = new UnityEngine.Vector3(-0.206f, 0.01f, 0.009f);
			SantaHat.transform.localEulerAngles = new UnityEngine.Vector3(11f, 271f, 180.0f);
			SantaHat.localScale = new UnityEngine.Vector3(0.6617587f, 0.60938597f, 0.6073629f);
		}
	}
}

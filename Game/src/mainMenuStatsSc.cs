/*
 * Fills the main menu's statistics labels from PlayerPrefs integers when the object starts. The
 * stored high score gets comma separators every three digits from the right; distances get an m
 * suffix and the other counts are shown as plain numbers.
 */
using System;
using UnityEngine;

using RuntimeServices = Boo.Lang.Runtime.RuntimeServices;

[Serializable]
public class mainMenuStatsSc : MonoBehaviour
{
	public UnityEngine.TextMesh HigestScore;

	public UnityEngine.TextMesh LongestRun;

	public UnityEngine.TextMesh MostCoins;

	public UnityEngine.TextMesh Multicount;

	public UnityEngine.TextMesh PresentCointCount;

	public UnityEngine.TextMesh TotalDistence;

	public UnityEngine.TextMesh TotalCoins;

	public UnityEngine.TextMesh TotalGames;

	public virtual void Start()
	{
		// GetInt returns 0 for a missing key, so an empty save shows 0 without separators.
		var hS = UnityEngine.PlayerPrefs.GetInt("Sta_HS").ToString();
		var strLength = hS.Length;
		string b1 = null;
		string b2 = null;
		string b3 = null;
		string b4 = null;
		// Digit groups are cut from the end: 1234567 has length 7, giving b1 567, b2 234, b3 1 and
		// the text 1,234,567.
		if (strLength > 9)
		{
			b1 = hS.Substring(strLength - 3, 3);
			b2 = hS.Substring(strLength - 6, 3);
			b3 = hS.Substring(strLength - 9, 3);
			b4 = hS.Substring(0, strLength - 9);
			hS = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(b4, ","), b3), ","), b2), ","), b1);
		}
		else
		{
			if (strLength > 6)
			{
				b1 = hS.Substring(strLength - 3, 3);
				b2 = hS.Substring(strLength - 6, 3);
				b3 = hS.Substring(0, strLength - 6);
				hS = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(b3, ","), b2), ","), b1);
			}
			else
			{
				// Four to six digits take one comma, so 4500 becomes 4,500; three or fewer stay as
				// they are.
				if (strLength > 3)
				{
					b1 = hS.Substring(strLength - 3, 3);
					b2 = hS.Substring(0, strLength - 3);
					hS = RuntimeServices.op_Addition(RuntimeServices.op_Addition(b2, ","), b1);
				}
			}
		}
		HigestScore.text = hS;
		var LRun = UnityEngine.PlayerPrefs.GetInt("Sta_LR").ToString();
		LongestRun.text = RuntimeServices.op_Addition(LRun, "m");
		var Most = UnityEngine.PlayerPrefs.GetInt("Sta_MC").ToString();
		MostCoins.text = Most;
		var total = UnityEngine.PlayerPrefs.GetInt("Sta_GR").ToString();
		TotalDistence.text = RuntimeServices.op_Addition(total, "m");
		var tc = UnityEngine.PlayerPrefs.GetInt("Sta_GC").ToString();
		TotalCoins.text = tc;
		var tg = UnityEngine.PlayerPrefs.GetInt("Sta_GG").ToString();
		TotalGames.text = tg;
		var multi = UnityEngine.PlayerPrefs.GetInt("Sta_GM").ToString();
		Multicount.text = multi;
		// The key Cpu_Serial feeds the present coin count label.
		var coins = UnityEngine.PlayerPrefs.GetInt("Cpu_Serial").ToString();
		PresentCointCount.text = coins;
	}

	public virtual void Main()
	{
	}
}

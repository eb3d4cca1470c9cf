/*
 * Checks the boot script. On a first launch it writes the default preferences, sets bootCount to
 * 1, clears interstitialShown and asks for the main menu only between frame 12 and frame 14. A
 * later launch keeps the changed ActiveChar, raises bootCount to 2 and clears interstitialShown
 * again.
 */
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void FirstLaunchWritesDefaultsOnceThenLaterLaunchesKeepChanges ()
	{
		TestScene.Reset();
		PlayerPrefs.SetInt("interstitialShown", 1);
		TestScene.Add<IniScriptSc>("IniScript");
		PlayerLoop.Run(12);
		Assert.Null(PlayerLoop.RequestedScene);
		PlayerLoop.Run(2);
		Assert.Equal("mainMenu", PlayerLoop.RequestedScene);
		foreach (var (key, value) in new[] { ("Ch_1", 1), ("SoundOn", 1), ("MusicOn", 1), ("FirstTimeLoad", 1), ("ActiveChar", 6), ("Sk_7", 3), ("bootCount", 1), ("interstitialShown", 0) })
			Assert.Equal(value, PlayerPrefs.GetInt(key));

		PlayerPrefs.SetInt("ActiveChar", 3);
		PlayerPrefs.SetInt("interstitialShown", 1);
		PlayerPrefs.Save();
		PlayerLoop.Reset();
		TestScene.Add<IniScriptSc>("IniScript");
		PlayerLoop.Run(1);
		Assert.Equal(2, PlayerPrefs.GetInt("bootCount"));
		Assert.Equal(3, PlayerPrefs.GetInt("ActiveChar"));
		Assert.Equal(0, PlayerPrefs.GetInt("interstitialShown"));
	}
}

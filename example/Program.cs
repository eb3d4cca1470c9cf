using System;
using UnityEngine;

// The host's part for the first scene: the scene holds one object with IniScriptSc; frames run until
// the game asks for the next scene; quitting saves the prefs (playerprefs.txt), so a second run shows the second boot.
PlayerLoop.Reset();
new GameObject("IniScript").AddComponent<IniScriptSc>();
while (PlayerLoop.RequestedScene == null)
	PlayerLoop.Frame();
PlayerPrefs.Save();
Console.WriteLine("boot count: " + PlayerPrefs.GetInt("bootCount"));
foreach (string key in new[] { "Ch_1", "SoundOn", "MusicOn", "FirstTimeLoad", "ActiveChar", "Sk_7" })
	Console.WriteLine(key + " = " + PlayerPrefs.GetInt(key));
Console.WriteLine("scene asked for: " + PlayerLoop.RequestedScene + " after " + Time.time.ToString("0.00") + " s");

using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Shared set-up: a fresh player loop with prefs kept in a test file.</summary>
public static class TestScene
{
	public static readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "tests-playerprefs-" + Environment.ProcessId + ".txt");

	public static void Reset ()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", PrefsFile);
		File.Delete(PrefsFile);
		PlayerLoop.Reset();
	}

	/// <summary>A scene object with the given name and component, as the scene file would hold it.</summary>
	public static T Add<T> (string name) where T : Component { return new GameObject(name).AddComponent<T>(); }
}

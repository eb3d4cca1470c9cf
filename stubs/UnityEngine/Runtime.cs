// Stand-in for the Unity engine's runtime services: Time, Application, PlayerPrefs, Debug, Resources, Input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum ThreadPriority { Low, BelowNormal, Normal, High }

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		/// <summary>
		/// No smoothing in this stub: it is just deltaTime, where Unity filters it over recent
		/// frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;

		internal static void Reset ()
		{
			time = deltaTime = realtimeSinceStartup = timeSinceLevelLoad = 0;
			frameCount = 0;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}

		internal static void Advance (float frame)
		{
			frameCount++;
			deltaTime = frame * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			// Real time is the unscaled simulated step here, not the wall clock that Unity reads.
			realtimeSinceStartup += frame;
		}

		internal static void LevelLoaded () { timeSinceLevelLoad = 0; }
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static ThreadPriority backgroundLoadingPriority;
		public static string loadedLevelName = "";

		/// <summary>
		/// Fixed to false, as in a built player; Unity gives true when run in the Editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		/// <summary>The links the game opened, in order.</summary>
		public static readonly List<string> openedURLs = new List<string>();
		/// <summary>Set when the game asks to quit.</summary>
		public static bool quitRequested;

		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

		public static string persistentDataPath { get { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "persistent")).FullName; } }

		public static void LoadLevel (string name) { PlayerLoop.LoadLevel(name); }

		public static AsyncOperation LoadLevelAsync (string name)
		{
			PlayerLoop.LoadLevel(name);
			return new AsyncOperation();
		}

		/// <summary>
		/// Only records the link; Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL (string url) { openedURLs.Add(url); }

		/// <summary>
		/// Only sets the flag, which the host reads; Unity quits the player.
		/// </summary>
		public static void Quit () { quitRequested = true; }
	}

	public enum SystemLanguage { English = 10, French = 14, German = 15, Russian = 30, Spanish = 34 }

	public class AsyncOperation : YieldInstruction { }

	public static class RenderSettings
	{
		public static float fogStartDistance;
		public static float fogEndDistance;
	}

	/// <summary>Reads a local file (file:// URL); there is no network here.</summary>
	public class WWW
	{
		public readonly string text;

		public WWW (string url)
		{
			Uri uri = new Uri(url);
			text = uri.IsFile && File.Exists(uri.LocalPath) ? File.ReadAllText(uri.LocalPath) : "";
		}

		/// <summary>
		/// Always true, as the constructor has already read the file; Unity's stays false until the
		/// download ends.
		/// </summary>
		public bool isDone { get { return true; } }

		public void Dispose () { }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine(message); }
		public static void LogWarning (object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError (object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException (Exception exception) { Console.Error.WriteLine(exception); }
		/// <summary>
		/// Both overloads draw nothing here.
		/// </summary>
		public static void DrawLine (Vector3 start, Vector3 end) { }
		public static void DrawLine (Vector3 start, Vector3 end, Color color, float duration) { }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; } }

		// Kept in a file: one "key<TAB>type<TAB>value" line each, read on first use and written by Save.
		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							string[] parts = line.Split('\t');
							if (parts.Length != 3)
								continue;
							string key = Uri.UnescapeDataString(parts[0]), text = Uri.UnescapeDataString(parts[2]);
							values[key] = parts[1] == "i" ? int.Parse(text, CultureInfo.InvariantCulture) : parts[1] == "f" ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
						}
				}
				return values;
			}
		}

		internal static void Reset () { values = null; }

		public static int GetInt (string key) { return GetInt(key, 0); }
		public static int GetInt (string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat (string key) { return GetFloat(key, 0f); }
		public static float GetFloat (string key, float defaultValue) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString (string key) { return GetString(key, ""); }
		public static string GetString (string key, string defaultValue) { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt (string key, int value) { Values[key] = value; }
		public static void SetFloat (string key, float value) { Values[key] = value; }
		public static void SetString (string key, string value) { Values[key] = value; }

		public static void Save ()
		{
			File.WriteAllLines(FilePath, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t"
				+ Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		// A TextAsset from Resources/<path>.txt beside the program; anything else is missing art or a prefab
		// that isn't in the repo: a blank placeholder of the asked type, named after the path.
		public static Object Load (string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (File.Exists(file))
				return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			return Load(path, typeof(Texture2D));
		}

		public static Object Load (string path, Type systemTypeInstance)
		{
			if (systemTypeInstance == typeof(TextAsset))
				return Load(path) as TextAsset;
			if (systemTypeInstance == typeof(GameObject) || typeof(Component).IsAssignableFrom(systemTypeInstance))
			{
				GameObject prefab = GameObject.Asset(Path.GetFileName(path));
				return systemTypeInstance == typeof(GameObject) ? prefab : systemTypeInstance == typeof(Transform) ? prefab.transform : prefab.AddComponent(systemTypeInstance);
			}
			Object asset = (Object)Activator.CreateInstance(systemTypeInstance);
			asset.name = Path.GetFileName(path);
			return asset;
		}

		public static T Load<T> (string path) where T : Object { return (T)Load(path, typeof(T)); }

		static readonly List<GameObject> prefabs = new List<GameObject>();

		/// <summary>Host: a prefab of the Resources folder that isn't in the repo (e.g. a character), for LoadAll.</summary>
		public static GameObject AddPrefab (string name)
		{
			GameObject prefab = GameObject.Asset(name);
			prefabs.Add(prefab);
			return prefab;
		}

		internal static void Reset () { prefabs.Clear(); }

		// The components of type T on the prefabs the host added; no other assets are in the repo.
		public static T[] LoadAll<T> (string path) where T : Object { return prefabs.Select(p => p.GetComponent(typeof(T))).OfType<T>().ToArray(); }

		/// <summary>
		/// Does nothing in this stub.
		/// </summary>
		public static void UnloadUnusedAssets () { }
	}

	/// <summary>
	/// Only these keys exist, and their numbers differ from Unity's KeyCode, so only the names
	/// carry over.
	/// </summary>
	public enum KeyCode { None, Space, Escape, B, H, I, J, K, L, N, O, P, R, T, U, Y }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>Input comes from the host (a test or the example) through the setters here; nothing reads a device.</summary>
	public static class Input
	{
		static readonly Dictionary<string, int> downFrame = new Dictionary<string, int>(), upFrame = new Dictionary<string, int>();
		static readonly HashSet<string> held = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }
		public static Touch[] touches { get; set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch (int index) { return touches[index]; }

		internal static void Reset ()
		{
			downFrame.Clear();
			upFrame.Clear();
			held.Clear();
			axes.Clear();
			mousePosition = acceleration = Vector3.zero;
			touches = new Touch[0];
		}

		/// <summary>Host: presses or releases a key or a named button before the next frame.</summary>
		public static void SetButton (string name, bool down)
		{
			if (down && held.Add(name))
				downFrame[name] = Time.frameCount + 1;
			if (!down && held.Remove(name))
				upFrame[name] = Time.frameCount + 1;
		}

		public static void SetKey (KeyCode key, bool down) { SetButton(key.ToString(), down); }

		public static void SetAxis (string name, float value) { axes[name] = value; }

		/// <summary>
		/// Any name works here; Unity throws for a button or axis not set up in the Input Manager.
		/// </summary>
		public static bool GetButton (string name) { return held.Contains(name); }
		public static bool GetButtonDown (string name) { return downFrame.TryGetValue(name, out int f) && f == Time.frameCount; }
		public static bool GetButtonUp (string name) { return upFrame.TryGetValue(name, out int f) && f == Time.frameCount; }
		public static bool GetKeyDown (KeyCode key) { return GetButtonDown(key.ToString()); }
		public static bool GetKeyUp (KeyCode key) { return GetButtonUp(key.ToString()); }
		public static float GetAxis (string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }
	}

}

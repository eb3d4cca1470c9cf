// Stand-in for the Unity engine's player loop: the host calls Frame() to run one simulated frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingFor;
		internal float resumeAt;
		internal bool done;
		internal int frame = -1;
	}

	public static class PlayerLoop
	{
		/// <summary>
		/// Every frame advances by this one step rather than by measured real time as in Unity; at
		/// timeScale 1 and the default fixedDeltaTime of 0.02, FixedUpdate runs at most once a
		/// frame, first in frame 2 at a time of about 0.033.
		/// </summary>
		const float FrameTime = 1f / 60f;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static string pendingLevel;
		static float fixedTime;

		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float at, rate;
		}

		/// <summary>The scene the game asked for last (Application.LoadLevel), for the host.</summary>
		public static string RequestedScene { get; private set; }

		/// <summary>Clears objects, time, input, prefs and what the game asked of the host, for a new run or test.</summary>
		public static void Reset ()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				go.components.ForEach(c => c.destroyed = true);
			}
			objects.Clear();
			routines.Clear();
			invokes.Clear();
			destroys.Clear();
			pendingLevel = RequestedScene = null;
			fixedTime = 0;
			Time.Reset();
			Input.Reset();
			Resources.Reset();
			PlayerPrefs.Reset();
			Application.loadedLevelName = "";
			Application.openedURLs.Clear();
			Social.leaderboardsShown = 0;
			Application.quitRequested = false;
			AndroidJavaObject.calls.Clear();
			Random.seed = 0;
		}

		public static void Run (int frames)
		{
			for (int i = 0; i < frames; i++)
				Frame();
		}

		public static void Frame ()
		{
			Time.Advance(FrameTime);
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && IsLive(b))
				{
					b.started = true;
					Call(b, "Start");
				}
			if (Time.fixedDeltaTime > 0)
				while (fixedTime + Time.fixedDeltaTime <= Time.time)
				{
					fixedTime += Time.fixedDeltaTime;
					foreach (MonoBehaviour b in Behaviours())
						if (b.started && IsLive(b))
							Call(b, "FixedUpdate");
				}
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && IsLive(b))
					Call(b, "Update");
			foreach (Coroutine c in routines.ToList())
				if (!c.done && c.frame < Time.frameCount && !(c.waitingFor is WaitForEndOfFrame) && Ready(c))
					Advance(c);
			foreach (Invocation i in invokes.ToList())
				while (invokes.Contains(i) && i.at <= Time.time)
				{
					if (i.rate < 0)
						invokes.Remove(i);
					else
						i.at += Math.Max(i.rate, 1e-4f);
					// As in Unity, an invoke is called on a disabled or inactive behaviour too, until it is destroyed.
					if (!i.owner.destroyed)
						Call(i.owner, i.method);
				}
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && IsLive(b))
					Call(b, "LateUpdate");
			foreach (Coroutine c in routines.ToList())
				if (!c.done && c.waitingFor is WaitForEndOfFrame)
					Advance(c);
			routines.RemoveAll(c => c.done);
			foreach (KeyValuePair<Object, float> d in destroys.ToList())
				if (d.Value <= Time.time)
				{
					destroys.Remove(d);
					DestroyNow(d.Key);
				}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				foreach (GameObject go in objects.ToList())
					if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad)
						DestroyNow(go);
				Application.loadedLevelName = level;
				Time.LevelLoaded();
			}
		}

		internal static void LoadLevel (string name)
		{
			RequestedScene = pendingLevel = name;
		}

		internal static void Register (GameObject go) { objects.Add(go); }

		internal static List<GameObject> Objects () { return objects.Where(g => !g.destroyed).ToList(); }

		static List<MonoBehaviour> Behaviours ()
		{
			return objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.awoken).ToList();
		}

		static bool IsLive (MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		internal static void Awaken (Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake");
			}
			if (c is Behaviour b && b.enabled && !c.destroyed)
				Call(c, "OnEnable");
		}

		internal static void Activate (GameObject go)
		{
			foreach (Transform t in go.transform.Tree().ToList())
				if (t.gameObject.activeInHierarchy)
					foreach (Component c in t.gameObject.components.ToList())
						Awaken(c);
		}

		internal static void Deactivate (Component c)
		{
			if (c is Behaviour b && b.enabled && c.awoken)
				Call(c, "OnDisable");
			if (c is MonoBehaviour m)
				StopCoroutines(m, null);
		}

		internal static void ScheduleDestroy (Object obj, float at) { destroys.Add(new KeyValuePair<Object, float>(obj, at)); }

		internal static void DestroyNow (Object obj)
		{
			if (obj == null)
				return;
			if (obj is GameObject go)
			{
				foreach (Transform t in go.transform.Tree().ToList())
				{
					foreach (Component c in t.gameObject.components.ToList())
						Remove(c, t.gameObject.activeInHierarchy);
					t.gameObject.destroyed = true;
				}
				go.transform.SetParent(null, false);
				objects.RemoveAll(g => g.destroyed);
			}
			else if (obj is Component c)
			{
				Remove(c, c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove(c);
			}
			else
				obj.destroyed = true;
		}

		static void Remove (Component c, bool active)
		{
			if (active)
				Deactivate(c);
			if (c.awoken)
				Call(c, "OnDestroy");
			c.destroyed = true;
			if (c is MonoBehaviour m)
				CancelInvoke(m);
		}

		internal static MethodInfo FindMethod (Type type, string name, object value)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo[] found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
				MethodInfo withArg = found.FirstOrDefault(m => m.GetParameters().Length == 1 && (value == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
				MethodInfo plain = found.FirstOrDefault(m => m.GetParameters().Length == 0);
				if (withArg != null || plain != null)
					return value != null ? withArg ?? plain : plain ?? withArg;
			}
			return null;
		}

		// Calls a message method with no argument, as the engine does; an IEnumerator result runs as a coroutine.
		internal static void Call (Component c, string name)
		{
			MethodInfo m = FindMethod(c.GetType(), name, null);
			if (m == null || m.GetParameters().Length != 0)
				return;
			object result = Invoke(m, c, new object[0]);
			// Any message returning an IEnumerator starts a coroutine here, Update included; Unity
			// allows this for Start but refuses it for Update.
			if (result is IEnumerator routine && c is MonoBehaviour mb)
				StartCoroutine(mb, routine);
		}

		internal static object Invoke (MethodInfo m, object target, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, root = routine };
			c.stack.Push(routine);
			routines.Add(c);
			Advance(c);
			return c;
		}

		static bool Ready (Coroutine c)
		{
			if (c.waitingFor is WaitForSeconds)
				return Time.time >= c.resumeAt;
			if (c.waitingFor is Coroutine inner)
				return inner.done;
			// Any other yielded value, an AsyncOperation included, resumes on the next frame here;
			// Unity holds a coroutine on an AsyncOperation until it completes.
			return true;
		}

		static void Advance (Coroutine c)
		{
			c.waitingFor = null;
			c.frame = Time.frameCount;
			while (!c.done)
			{
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
				{
					c.done = true;
					return;
				}
				IEnumerator top = c.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					c.done = true;
					return;
				}
				if (!more)
				{
					c.stack.Pop();
					c.done = c.stack.Count == 0;
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested)
				{
					c.stack.Push(nested);
					continue;
				}
				if (current is Coroutine inner && inner.done)
					continue;
				c.waitingFor = current;
				if (current is WaitForSeconds w)
					c.resumeAt = Time.time + w.seconds;
				return;
			}
		}

		internal static void StopCoroutines (MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine c in routines)
				if (c.owner == (object)owner && (routine == null || c.root == routine))
					c.done = true;
		}

		internal static void AddInvoke (MonoBehaviour owner, string method, float time, float rate)
		{
			invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time, rate = rate });
		}

		internal static void CancelInvoke (MonoBehaviour owner) { invokes.RemoveAll(i => i.owner == (object)owner); }

		internal static void CancelInvoke (MonoBehaviour owner, string method) { invokes.RemoveAll(i => i.owner == (object)owner && i.method == method); }
	}
}

// Stand-in for the Unity engine's Android bridge: there is no Android here, so each call returns its type's default
// (the partner-app check answers "not installed") or, for a Java object, a stand-in one; the calls are recorded for the host.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		/// <summary>Every constructor and call made through the bridge, as "Class.method(args)".</summary>
		public static readonly List<string> calls = new List<string>();
		readonly string className;

		public AndroidJavaObject (string className, params object[] args)
		{
			this.className = className;
			Record("<init>", args);
		}

		AndroidJavaObject (string className, bool record) { this.className = className; }

		// A Java object comes back as a stand-in named after the call, so calls made on it are recorded too.
		T Result<T> (string name) { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + name, false) : default(T); }

		void Record (string method, object[] args) { calls.Add(className + "." + method + "(" + string.Join(", ", args.Select(a => a is AndroidJavaObject j ? j.className : a)) + ")"); }

		public void Call (string methodName, params object[] args) { Record(methodName, args); }

		public T Call<T> (string methodName, params object[] args)
		{
			Record(methodName, args);
			return Result<T>(methodName);
		}

		public void CallStatic (string methodName, params object[] args) { Record(methodName, args); }

		public T CallStatic<T> (string methodName, params object[] args)
		{
			Record(methodName, args);
			return Result<T>(methodName);
		}

		public T GetStatic<T> (string fieldName)
		{
			Record(fieldName, new object[0]);
			return Result<T>(fieldName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base(className) { }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return "stand-in-device"; } }
	}
}

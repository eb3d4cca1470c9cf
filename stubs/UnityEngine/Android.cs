// Stand-in for the Unity engine's Android bridge: there is no Android here, so each call returns its type's default
// (the partner-app check answers "not installed"); the calls are recorded for the host.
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

		void Record (string method, object[] args) { calls.Add(className + "." + method + "(" + string.Join(", ", args.Select(a => a is AndroidJavaObject j ? j.className : a)) + ")"); }

		public void Call (string methodName, params object[] args) { Record(methodName, args); }

		public T Call<T> (string methodName, params object[] args)
		{
			Record(methodName, args);
			return default(T);
		}

		public void CallStatic (string methodName, params object[] args) { Record(methodName, args); }

		public T CallStatic<T> (string methodName, params object[] args)
		{
			Record(methodName, args);
			return default(T);
		}

		public T GetStatic<T> (string fieldName)
		{
			Record(fieldName, new object[0]);
			return default(T);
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

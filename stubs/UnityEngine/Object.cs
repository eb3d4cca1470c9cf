// Stand-in for the Unity engine's UnityEngine.Object: a named object that is "null" once destroyed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;
		static int nextId;
		readonly int id = ++nextId;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public override string ToString () { return name + " (" + GetType().Name + ")"; }

		static bool IsNull (Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static implicit operator bool (Object o) { return !IsNull(o); }

		public static bool operator == (Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		public override bool Equals (object other) { return other is Object o ? this == o : other == null && IsNull(this); }

		public override int GetHashCode () { return id; }

		public static void Destroy (Object obj) { Destroy(obj, 0f); }

		public static void Destroy (Object obj, float t)
		{
			if (!IsNull(obj))
				PlayerLoop.ScheduleDestroy(obj, Time.time + t);
		}

		public static void DontDestroyOnLoad (Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// Unity ignores a GameObject that isn't a root, with a warning; this stub marks the
			// root of its hierarchy instead, so the whole tree survives a level load.
			if (go != null)
				go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate (Object original) { return Clone(original); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Clone(original);
			GameObject go = copy as GameObject ?? (copy as Component)?.gameObject;
			if (go != null)
			{
				go.transform.position = position;
				go.transform.rotation = rotation;
			}
			return copy;
		}

		public static T Instantiate<T> (T original) where T : Object { return (T)Clone(original); }

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation);
		}

		static Object Clone (Object original)
		{
			if (original is Component c)
			{
				GameObject copy = GameObject.CloneTree(c.gameObject);
				return copy.GetComponents<Component>()[Array.IndexOf(c.gameObject.GetComponents<Component>(), c)];
			}
			if (original is GameObject g)
				return GameObject.CloneTree(g);
			Object o = (Object)original.MemberwiseClone();
			o.objectName = original.name + "(Clone)";
			return o;
		}

		internal Object ShallowCopy () { return (Object)MemberwiseClone(); }

		public static T FindObjectOfType<T> () where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType (Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

		public static Object[] FindObjectsOfType (Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in PlayerLoop.Objects())
			{
				if (!go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled))
						found.Add(c);
			}
			return found.ToArray();
		}

		public static T[] FindObjectsOfType<T> () where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
	}
}

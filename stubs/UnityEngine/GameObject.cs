// Stand-in for the Unity engine's GameObject: a live-object registry with components, tags, activation and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad, isAsset;
		bool activeSelfValue = true;
		Transform transformValue;

		/// <summary>
		/// Any string is taken here, unlike Unity, which rejects a tag that is not defined.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject () : this("New Game Object") { }

		public GameObject (string name) : this(name, true) { }

		public GameObject (string name, params Type[] components) : this(name, true)
		{
			foreach (Type t in components)
				AddComponent(t);
		}

		GameObject (string name, bool register)
		{
			this.name = name;
			transformValue = new Transform();
			transformValue.gameObject = this;
			this.components.Add(transformValue);
			if (register)
				PlayerLoop.Register(this);
		}

		// A prefab or loaded asset: not in the scene, so nothing on it runs until it is instantiated.
		internal static GameObject Asset (string name)
		{
			GameObject go = new GameObject(name, false);
			go.isAsset = true;
			return go;
		}

		public Transform transform { get { return transformValue; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activeSelfValue; } }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public bool activeInHierarchy
		{
			get { return !destroyed && !isAsset && activeSelfValue && (transformValue.parent == null || transformValue.parent.gameObject.activeInHierarchy); }
		}

		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive (bool value)
		{
			if (value == activeSelfValue)
				return;
			List<Component> before = transformValue.Tree().Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components).ToList();
			activeSelfValue = value;
			if (value)
				PlayerLoop.Activate(this);
			else
				foreach (Component c in before)
					PlayerLoop.Deactivate(c);
		}

		public Component AddComponent (Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy)
				PlayerLoop.Awaken(c);
			return c;
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent (Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }

		public T GetComponent<T> () { return (T)(object)GetComponent(typeof(T)); }

		public Component[] GetComponents (Type type) { return components.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray(); }

		public T[] GetComponents<T> () { return GetComponents(typeof(T)).Cast<T>().ToArray(); }

		public Component GetComponentInChildren (Type type)
		{
			return transformValue.Tree().Where(t => t.gameObject.activeInHierarchy).Select(t => t.gameObject.GetComponent(type)).FirstOrDefault(c => c != null);
		}

		public T GetComponentInChildren<T> () { return (T)(object)GetComponentInChildren(typeof(T)); }

		public void SendMessage (string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

		public void SendMessage (string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		public void SendMessage (string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage (string methodName, object value, SendMessageOptions options)
		{
			// Messages are not sent to inactive objects.
			if (!activeInHierarchy)
				return;
			bool received = false;
			foreach (Component c in components.ToList())
				received |= Deliver(c, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage (string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }

		public void BroadcastMessage (string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }

		public void BroadcastMessage (string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

		/// <summary>
		/// The options argument is ignored, and each object is sent the message without requiring a
		/// receiver. So no error is logged when nothing in the tree receives it, unlike Unity with
		/// RequireReceiver.
		/// </summary>
		public void BroadcastMessage (string methodName, object parameter, SendMessageOptions options)
		{
			foreach (Transform t in transformValue.Tree().Where(t => t.gameObject.activeInHierarchy).ToList())
				t.gameObject.SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
		}

		// Calls a public or private method of that name on the component, starting an IEnumerator result as a coroutine.
		static bool Deliver (Component c, string methodName, object value)
		{
			if (!(c is MonoBehaviour mb) || c.destroyed)
				return false;
			MethodInfo m = PlayerLoop.FindMethod(c.GetType(), methodName, value);
			if (m == null)
				return false;
			object[] args = m.GetParameters().Length == 0 ? new object[0] : new object[] { value };
			object result = m.Invoke(c, args);
			if (result is IEnumerator routine)
				mb.StartCoroutine(routine);
			return true;
		}

		public static GameObject Find (string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.Trim('/').Split('/');
				GameObject root = PlayerLoop.Objects().FirstOrDefault(g => g.activeInHierarchy && g.transformValue.parent == null && g.name == parts[0]);
				Transform found = root == null ? null : root.transformValue.Find(string.Join("/", parts.Skip(1)));
				return found != null && found.gameObject.activeInHierarchy ? found.gameObject : null;
			}
			return PlayerLoop.Objects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return PlayerLoop.Objects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}

		// Copies the object with its children and components; references into the copied tree point at the copies.
		internal static GameObject CloneTree (GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (Object o in map.Values)
				if (o is Component c && !(c is Transform))
					Remap(c, map);
			foreach (Transform t in copy.transformValue.Tree().ToList())
				PlayerLoop.Register(t.gameObject);
			if (copy.activeInHierarchy)
				PlayerLoop.Activate(copy);
			return copy;
		}

		static GameObject CopyTree (GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(original.name, false);
			go.tag = original.tag;
			go.layer = original.layer;
			go.activeSelfValue = original.activeSelfValue;
			map[original] = go;
			Transform ot = original.transformValue, t = go.transformValue;
			map[ot] = t;
			t.SetParent(parent, false);
			t.localPosition = ot.localPosition;
			t.localRotation = ot.localRotation;
			t.localScale = ot.localScale;
			foreach (Component c in original.components)
			{
				if (c is Transform || c.destroyed)
					continue;
				Component cc = (Component)c.ShallowCopy();
				cc.gameObject = go;
				cc.ResetState();
				go.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in ot.children.ToList())
				CopyTree(child.gameObject, t, map);
			return go;
		}

		static void Remap (Component c, Dictionary<Object, Object> map)
		{
			// Every instance field is remapped here, private ones without SerializeField included,
			// while Unity remaps only the references it serializes.
			for (Type type = c.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
			{
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(c);
					if (value is Object o && map.TryGetValue(o, out Object mapped))
						f.SetValue(c, mapped);
					else if (value is Array array && !(value is string))
					{
						Array copy = (Array)array.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object me))
								copy.SetValue(me, i);
						f.SetValue(c, copy);
					}
					else if (value is IList list && value.GetType().IsGenericType && f.FieldType.IsGenericType)
					{
						IList copy = (IList)Activator.CreateInstance(value.GetType());
						foreach (object e in list)
							copy.Add(e is Object eo && map.TryGetValue(eo, out Object me) ? me : e);
						f.SetValue(c, copy);
					}
				}
			}
		}
	}
}

// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour, with the Unity 4 component shortcuts.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;

		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		internal virtual void ResetState () { awoken = started = false; }

		public Component GetComponent (Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T> () { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T> () { return gameObject.GetComponentInChildren<T>(); }
		public void SendMessage (string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage (string methodName, object value) { gameObject.SendMessage(methodName, value); }
		public void SendMessage (string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }
		public void BroadcastMessage (string methodName) { gameObject.BroadcastMessage(methodName); }
		public void BroadcastMessage (string methodName, object parameter) { gameObject.BroadcastMessage(methodName, parameter); }
	}

	public class Behaviour : Component
	{
		bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (value == enabledValue)
					return;
				enabledValue = value;
				if (awoken && gameObject.activeInHierarchy)
					PlayerLoop.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine (IEnumerator routine) { return PlayerLoop.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine_Auto (IEnumerator routine) { return StartCoroutine(routine); }

		public void StopCoroutine (IEnumerator routine) { PlayerLoop.StopCoroutines(this, routine); }

		public void StopAllCoroutines () { PlayerLoop.StopCoroutines(this, null); }

		public void Invoke (string methodName, float time) { PlayerLoop.AddInvoke(this, methodName, time, -1f); }

		public void InvokeRepeating (string methodName, float time, float repeatRate) { PlayerLoop.AddInvoke(this, methodName, time, repeatRate); }

		public void CancelInvoke () { PlayerLoop.CancelInvoke(this); }

		public void CancelInvoke (string methodName) { PlayerLoop.CancelInvoke(this, methodName); }

		public static void print (object message) { Debug.Log(message); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored, and AddComponent in this stub adds no required components, unlike
		/// Unity, which adds them along with the script.
		/// </summary>
		public RequireComponent (Type type) { }
	}
}

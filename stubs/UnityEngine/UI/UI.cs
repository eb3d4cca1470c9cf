// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.Events): plain data; a button keeps and invokes its listeners.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener (UnityAction call) { listeners.Add(call); }

		public void Invoke ()
		{
			foreach (UnityAction call in listeners.ToArray())
				call();
		}
	}
}

namespace UnityEngine
{
	public class RectTransform : Component
	{
		public Vector2 sizeDelta;
		/// <summary>
		/// Here RectTransform is a separate component that forwards its scale to the object's
		/// Transform. In Unity, RectTransform is itself the object's Transform.
		/// </summary>
		public Vector3 localScale { get { return transform.localScale; } set { transform.localScale = value; } }
	}
}

namespace UnityEngine.UI
{
	public class Button : Behaviour
	{
		public class ButtonClickedEvent : UnityEngine.Events.UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public bool interactable = true;
	}

	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public Material material;

		public RectTransform rectTransform { get { return GetComponent<RectTransform>() ?? gameObject.AddComponent<RectTransform>(); } }
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic { }

	public class GraphicRaycaster : Behaviour { }
}

// Stand-in for the Unity engine's UI event system (UnityEngine.EventSystems): no pointer is ever over the UI here.
namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
		public static EventSystem current { get { return Object.FindObjectOfType<EventSystem>(); } }

		public bool IsPointerOverGameObject (int pointerId) { return false; }
	}
}

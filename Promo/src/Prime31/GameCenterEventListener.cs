/*
 * Declares an empty component in the Prime31 namespace, with no members.
 */
using UnityEngine;


namespace Prime31
{
	public class GameCenterEventListener : MonoBehaviour
	{
	}
}

/*
 * Empty component that declares no fields, methods or Unity event handlers.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;


public class GameCenterIOSManager : MonoBehaviour
{


}

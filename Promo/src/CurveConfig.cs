/*
 * Loads an AnimationCurve stored on a prefab. The prefab is fetched from Resources by path, and
 * the curve is read from its CurveConfig component. A missing prefab or a missing component logs
 * an error and yields null.
 */
using UnityEngine;

public class CurveConfig : MonoBehaviour
{
    [SerializeField]
    public AnimationCurve curve;

    public static AnimationCurve LoadCurveConfig(string iLocation)
    {
        GameObject curveConfigsResource = Resources.Load(iLocation) as GameObject;
        if (curveConfigsResource == null)
        {
            Debug.LogError("CoinSpawnerController: Unable to laod SideStepMovement config at " + iLocation);

            return null;
        }

        CurveConfig curveConfig = curveConfigsResource.GetComponent<CurveConfig>();
        if (curveConfig == null)
        {
            Debug.LogError("CoinSpawnerController: Unable to get config component for SideStepMovement config at " + iLocation);
            return null;
        }

        return curveConfig.curve;
    }
}

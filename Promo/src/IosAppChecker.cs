/*
 * IsAppExist returns defaultValue unchanged for any scheme, so it returns false unless told
 * otherwise.
 */
using UnityEngine;

public class IosAppChecker : MonoBehaviour {

    public static bool IsAppExist(string theAppSCheme, bool defaultValue=false)
    {
		return defaultValue;
    }
}

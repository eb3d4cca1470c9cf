/*
 * Singleton that registers its instance by calling InitInstance in Awake and does nothing else.
 */
using UnityEngine;

public class SplashHolder : Singleton<SplashHolder>
{
    public override void AfterInitInstance ()
    {
    }

    void Awake ()
    {
        InitInstance ();
    }
}

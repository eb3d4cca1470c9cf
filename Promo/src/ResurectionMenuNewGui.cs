/*
 * Button handlers for skip, resurrect and reward presses, each with an empty body.
 */
using UnityEngine;

public class ResurectionMenuNewGui : MonoBehaviour
{
    public void OnSkipPress ()
    {

    }

    public void OnResPress ()
    {

    }

    public void OnRewPress ()
    {

    }
}

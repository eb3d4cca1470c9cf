/*
 * Holds the display name, icons, description and PlayerPrefs key for one objective.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjectiveSc : MonoBehaviour
{
    public string ObjectiveName;

    public Texture ObjectiveIcon;

    public Texture ObjectiveIconTrue;

    public string ObjectiveKey;

    public string ObjectiveDisc;
}

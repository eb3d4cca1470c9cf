/*
 * Scene-wide singleton that lazily indexes character assets by a numeric id parsed from their
 * names, and reports whether the first touch is over a UI element.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.EventSystems;

public class CharactersHolder : Singleton<CharactersHolder>
{
    private Dictionary<int, Transform> characterById = new Dictionary<int, Transform> ();

    private Animation[] charcaters;

    public static string promoLink = "market://details?id=com.TorriTix.SpiritRun";

    public static string rateLink = "market://details?id=com.torritix.ZombieRHD";

    public DateTime dateToStartCheckBtn = new DateTime (2015, 11, 20);

    public bool IsPointOverGUI ()
    {
        // Only the first touch is checked; with no EventSystem or no touches it returns false.
        return EventSystem.current != null && Input.touches.Length > 0 && EventSystem.current.IsPointerOverGameObject (Input.touches [0].fingerId);
    }

    public Transform GetCharacter (int charID)
    {
        if (charcaters == null) {
            // An empty path makes Resources.LoadAll load every Animation under all Resources
            // folders; this happens once, on the first call.
            charcaters = Resources.LoadAll<Animation> (string.Empty);
            foreach (Animation c in charcaters) {
                string s = c.name;
                int pos = s.IndexOf ("_", 0);
                if (pos != -1) {
                    // A name such as "12_run" gives id 12; a name without '_' is skipped.
                    string id = s.Substring (0, pos);
                    
                    Debug.Log ("c_id=" + id);
                    try {
                        // A non-numeric prefix throws FormatException and a repeated id makes Add
                        // throw; both are swallowed, so the first asset seen with an id wins.
                        int parsedId = int.Parse (id);
                        characterById.Add (parsedId, c.GetComponent<Transform> ());
                    } catch (System.Exception ex) {
                    }
                }
            }
        }
        Transform tr = null;
        // An unknown id leaves tr null, so the caller gets null.
        characterById.TryGetValue (charID, out tr);
        return tr;
    }

    public bool isFromSubMenu; 

    public bool IsIosAwailable ()
    {
        return true;
    }

    public override void AfterInitInstance ()
    {
    }

    void Awake ()
    {
        InitInstance ();
    }



}

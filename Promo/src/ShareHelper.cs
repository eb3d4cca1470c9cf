/*
 * Attaches a share action to its canvas's button once the canvas has a camera. Sharing builds a
 * message with the last score and hands it to a DataSender on the stats or main camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShareHelper : MonoBehaviour
{
    private Canvas c;

    private Camera statCamera;

    private Camera mCamera;

    [SerializeField]
    private bool isUseShare = true;

    void Start ()
    {
        c = GetComponent<Canvas> ();
        TryToSetCamera ();
    }

    void TryToSetCamera ()
    {
        c = GetComponent<Canvas> ();
        if (c.worldCamera == null) {
            // Assigns the camera and retries in 0.5 s; the retry finds it set and takes the else
            // branch, so the listener is added once.
            c.worldCamera = GameObject.Find ("PauseCamera").GetComponent<Camera> ();
            Invoke ("TryToSetCamera", 0.5f);
        } else if (isUseShare) {
            Button b = GetComponentInChildren<Button> ();
            b.onClick.AddListener (
                () => {
                ShareScreen ();
            }
            );
        }
    }

    void ShareScreen ()
    {
        // Defaults to 0 when the key is missing.
        int score = PlayerPrefs.GetInt ("Chal_LastScore", 0);
        string link = "https://goo.gl/ZbCFjd";
        // Unity's int Random.Range(0, 3) yields 0, 1 or 2, so the score message is picked about
        // one time in three.
        string message = UnityEngine.Random.Range (0, 3) == 0 ? 
            "Died and risen in Zombie Run with " + score + " score. #zombierun " + link + " " 
                : "Zombies are awesome! #zombierun " + link + " ";
        GameObject dsObj = GameObject.Find ("DeathStatsCamera");
        if (statCamera == null && dsObj != null) {
            statCamera = dsObj.GetComponent<Camera> ();
        }
        if (mCamera == null) {
            mCamera = GameObject.Find ("Main Camera").GetComponent<Camera> ();
        }
        // The death-stats camera is preferred and is prepared with PreMakeScreenShoot(false)
        // first; otherwise the main camera's sender is used.
        if (statCamera != null) {
            statCamera.GetComponent<DataSender> ().PreMakeScreenShoot (false);
            statCamera.GetComponent<DataSender> ().SendScreen (message);
        } else {
            mCamera.GetComponent<DataSender> ().SendScreen (message);
        }
    }

    void Update ()
    {

    }
}

/*
 * A generic popup with title and description text. When shown, it draws above earlier popups. On
 * OK, Cancel or Close (Escape also closes) it plays a click sound, hides itself and then runs the
 * matching callback. A static counter tracks how many popups are enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewGuiPopUp : MonoBehaviour
{
    [SerializeField]
    private Text titleText;

    [SerializeField]
    private Text descrText;

    public delegate void PopCallback();

    public PopCallback popOkCallback;

    public PopCallback popCancellCallback;

    public PopCallback popCloseCallback;

    /// <summary>
    /// Raised in OnEnable and lowered in OnDisable, never below zero, so it reads as the number of
    /// enabled popups.
    /// </summary>
    public static int IsMenuActive;

    private GameObject soundObj;

    /// <summary>
    /// Handed out and then incremented on each ShowMe: the first popup gets order 1 and the next 2,
    /// so later popups draw on top. It is never reset.
    /// </summary>
    public static int showOrderShare = 1;

    public void ShowMe (string title, string desc)
    {
        GetComponent<Canvas> ().sortingOrder = showOrderShare;
        showOrderShare ++;
        titleText.text = title;
        descrText.text = desc;
        gameObject.SetActive (true);
    }

    public void ShowMe (string title, string desc, float yPos)
    {
        ShowMe (title, desc);
        // Only the description moves, to y = yPos in its parent's space, after ShowMe has set the
        // text.
        descrText.transform.localPosition = new Vector3 (0, yPos, 0);
    }

    void OnEnable ()
    {
        IsMenuActive ++;
    }

    void OnDisable ()
    {
        IsMenuActive --;
        if (IsMenuActive < 0) {
            IsMenuActive = 0;
        }
    }

    public virtual void OnOkPress ()
    {
        OnPlaySound ();
        // Hiding first runs OnDisable before the callback, so the callback sees the counter
        // already lowered and may show the popup again.
        gameObject.SetActive (false);
        if (popOkCallback != null) {
            popOkCallback ();
        }
    }

    public virtual void OnCancellPress ()
    {
        OnPlaySound ();
        gameObject.SetActive (false);
        if (popCancellCallback != null) {
            popCancellCallback ();
        }
    }

    public virtual void OnClosePress ()
    {
        OnPlaySound ();
        gameObject.SetActive (false);
        if (popCloseCallback != null) {
            popCloseCallback ();
        }
    }

    public void OnPlaySound ()
    {
        if (soundObj == null) {
            soundObj = GameObject.Find ("Sound");
        }
        if (soundObj == null) {
            soundObj = GameObject.Find ("Main Camera");
        }
        if (soundObj != null) {
            // SendMessage here requires a receiver, so a found object without a PlayManuClick
            // method logs an error.
            soundObj.SendMessage ("PlayManuClick");
        }

    }


    void Update ()
    {
        // Update runs only while the popup is active, so Escape closes only visible popups.
        if (Input.GetKeyUp (KeyCode.Escape)) {
            OnClosePress ();
        }
    }
}

/*
 * Shows the Facebook like button with its animation one second after load, unless the
 * FaceBookLiked preference is already 1. It then checks that preference every second and hides the
 * button once it is set, which DataSender does when it grants the like reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class FacebookLikeBtn : MonoBehaviour
{
    private Animation myAnimation;
    private bool isShow = true;

    void Awake()
    {
        myAnimation = GetComponent<Animation>();
        if (PlayerPrefs.GetInt("FaceBookLiked") == 1)
        {
            gameObject.SetActive(false);
        }
        else
        {
            Invoke("ShowWithDelay", 1f);
        }
        InvokeRepeating("Check", 1f, 1f);
    }

    private void ShowWithDelay()
    {
        myAnimation.Play(PlayMode.StopAll);
    }

    void Check()
    {
        if (PlayerPrefs.GetInt("FaceBookLiked") == 1)
        {
            gameObject.SetActive(false);
        }
        else
        {
            // The image, button and animation are turned back on and replayed only when isShow is
            // false.
            if (!isShow)
            {
                isShow = true;
                gameObject.GetComponent<Image>().enabled = true;
                gameObject.GetComponent<Button>().enabled = true;
                myAnimation.enabled = true;
                myAnimation.Play(PlayMode.StopAll);
            }
        }
    }
}

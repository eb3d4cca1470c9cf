// ReSharper disable once CheckNamespace

using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Android sharing and promotion component. It renders a camera into a RenderTexture, copies that
/// into a Texture2D, saves it as a PNG and hands it to the system share chooser. It also rewards a
/// visit to the Facebook page with potions, judged by how long the app stayed in the background.
/// </summary>
public class DataSender : MonoBehaviour
{
    /// <summary>
    /// Gets false from ShareCancelEvent or true from ShareSucseesEvent; whichever runs first clears
    /// _confirmReturn, so the callback fires at most once per share.
    /// </summary>
    public delegate void ConfirmReturn(bool isSucceed);

    public Texture2D watermark;

    /// <summary>
    /// Set by PreMakeScreenShoot to the texture it rendered into, and set back to null by
    /// SendTWMess after each share.
    /// </summary>
    public RenderTexture lastPreMakeRenderTex;
    protected ConfirmReturn _confirmReturn;


    [SerializeField]
    public Camera _camera;


    [SerializeField]
    private RenderTexture renderTexure;

    [SerializeField]
    private Texture2D screenShot;
    [SerializeField]
    private NewGuiPopUp dataSenderPopUp;
    private string _text = string.Empty;
    /// <summary>
    /// Potions added to the Cpu_Serial preference per rewarded like: with 500 stored, a reward
    /// leaves 2500.
    /// </summary>
    protected int freePotion = 2000;

    private Button faceBookLikeBtn;
    /// <summary>
    /// Seconds the player must stay away after FaceBookLikePage for the return to count as a like.
    /// </summary>
    private float timeToConfirmLike = 7f;
    private bool isStartRate, isShareCheck;
    private DateTime dt;
    private bool isFaceBook, isTwitter, isScreenRendered, isMakePreShoot;

    private void Awake()
    {
        // Falls back to a Camera on the same GameObject when none was assigned in the Inspector.
        if (_camera == null)
        {
            _camera = GetComponent<Camera>();
        }
    }

    private void Start()
    {
        if (renderTexure == null)
        {
            renderTexure = new RenderTexture(Screen.width, Screen.height, 24);
        }
        if (screenShot == null)
        {
            // Without a camera, the full viewport is assumed.
            Rect cameraRect = _camera != null ? _camera.rect : new Rect(0, 0, 1, 1);

            // Height follows the camera viewport: on a 1920-pixel-high screen with rect height
            // 0.5, the texture has 960 rows.
            screenShot = new Texture2D(Screen.width, (int)(Screen.height * cameraRect.height),
                TextureFormat.RGB24, false);
        }

        // TryFB is still 1 only if FaceBookLikePage ran and OnApplicationPause never settled it,
        // for example when the app was closed while the page was open; the reward is then granted
        // 2 seconds after startup.
        if (PlayerPrefs.GetInt("TryFB") == 1)
        {
            PlayerPrefs.SetInt("TryFB", 0);
            Invoke("CallStartFBLike", 2f);
        }
    }

    void CallStartFBLike()
    {
        int cpu_Serial = PlayerPrefs.GetInt("Cpu_Serial");
        cpu_Serial += freePotion;
        PlayerPrefs.SetInt("Cpu_Serial", cpu_Serial);
        PlayerPrefs.SetInt("FaceBookLiked", 1);
        PlayerPrefs.Save();

        // Any component under StatsDisplay with an UpdateMoney method refreshes its displayed
        // total.
        if (GameObject.Find("StatsDisplay") != null)
        {
            GameObject.Find("StatsDisplay").BroadcastMessage("UpdateMoney");
        }
        dataSenderPopUp.ShowMe(string.Empty,
              "Facebook Page Was Liked\n+" + freePotion + " potions");

        Debug.Log("gems added for like");
    }

    public void ShareToTwitter(string text, ConfirmReturn confirmReturn = null, bool newScreenTex = false)
    {
        // A new call replaces any callback still waiting from an earlier share.
        _confirmReturn = confirmReturn;
        _text = text;
        isTwitter = true;
        // SendTWMess opens the generic Android share chooser with this text and the screenshot,
        // not one specific app.
        SendTWMess(newScreenTex);
    }

    public void PreMakeScreenShoot(bool newRenderTex = false)
    {
        if (newRenderTex)
        {
            // The old texture is destroyed before a new one is assigned, so it is released rather
            // than left unreferenced.
            if (renderTexure != null)
                Destroy(renderTexure);

            renderTexure = new RenderTexture(Screen.width, Screen.height, 24);
        }
        else if (renderTexure == null)
        {
            renderTexure = new RenderTexture(Screen.width, Screen.height, 24);
        }

        // The target is set only for this one Render call and cleared afterwards, so the camera
        // goes back to drawing to the screen.
        _camera.targetTexture = renderTexure;
        _camera.Render();
        _camera.targetTexture = null;

        lastPreMakeRenderTex = renderTexure;
    }

    private void RateTheGame(string androidId, string iosID)
    {
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        // Opens the Play Store details page for androidId through an ACTION_VIEW intent.
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "market://details?id=" + androidId);
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_VIEW"));
        intentObject.Call<AndroidJavaObject>("setData", uriObject);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }

    public void SendScreen(string text)
    {
        // Renders a fresh frame first, so GetScreenshot reads the current view.
        PreMakeScreenShoot();
        /* From now on Share and Send MUST use the same code */
        ShareToTwitter(text, null, true);
    }

    public void FaceBookLikePage(Button faceBookLikeBtn)
    {
        // Saved before leaving the app, so Start can still grant the reward if the app never comes
        // back through OnApplicationPause.
        PlayerPrefs.SetInt("TryFB", 1);
        PlayerPrefs.Save();
        this.faceBookLikeBtn = faceBookLikeBtn;
        // Start time for the away-duration check in OnApplicationPause.
        dt = DateTime.Now;

        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "https://www.facebook.com/torritix");
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_VIEW"));
        intentObject.Call<AndroidJavaObject>("setData", uriObject);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
        // Both flags arm OnApplicationPause; isStartRate is cleared once the result is decided, so
        // only the first return is judged.
        isStartRate = true;
        isShareCheck = true;
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Trace: returning 3 seconds after FaceBookLikePage is under timeToConfirmLike (7) and
        // shows the failure popup; returning after 10 seconds hides the button and grants the
        // reward.
        TimeSpan tt = DateTime.Now - dt;

        // focus lost without rating, 0.1 is unrealistic timeout so use it for emulator case!!!
        if (isShareCheck && !pauseStatus &&
            tt.TotalSeconds > 0.1f && isStartRate)
        {
            // Cleared in both outcomes, so Start does not grant the reward again on the next
            // launch.
            PlayerPrefs.SetInt("TryFB", 0);
            PlayerPrefs.Save();
            if (tt.TotalSeconds < timeToConfirmLike)
            {
                isStartRate = false;
                dataSenderPopUp.ShowMe(string.Empty,
                       "Facebook Page Failed");
                Debug.Log("gems NOT added for like. NO LIKE");
            }
            else
            {
                isStartRate = false;
                if (faceBookLikeBtn != null)
                {
                    faceBookLikeBtn.gameObject.SetActive(false);
                }
                CallStartFBLike();
                Debug.Log("gems added for like");
            }
        }
    }

    private void SendTWMess(bool newScreenTex)
    {
        // Reads whatever renderTexure last received, so PreMakeScreenShoot must have rendered into
        // it first.
        Texture2D scrShare = GetScreenshot(newScreenTex);

        // !!! Not REMOVE: Screenshot must be created ONLY ONCE
        lastPreMakeRenderTex = null;
        //  ^^^ Not REMOVE: Screenshot must be created ONLY ONCE ^^^

        byte[] dataToSave = scrShare.EncodeToPNG();
        string destination = ScreenShotName();
        // Each share overwrites the same screen.png.
        File.WriteAllBytes(destination, dataToSave);


        // Scheduled before the chooser opens; after 1.5 seconds the caller is answered with false
        // unless ShareSucseesEvent answered first.
        Invoke("ShareCancelEvent", 1.5f);

        var uriClass = new AndroidJavaClass("android.net.Uri");
        var uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file:///" + destination);

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("putExtra",
            intentClass.GetStatic<string>("EXTRA_SUBJECT"), _text);
        intentObject.Call<AndroidJavaObject>("putExtra",
            intentClass.GetStatic<string>("EXTRA_TEXT"), _text);
        intentObject.Call<AndroidJavaObject>("putExtra",
            intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);

        intentObject.Call<AndroidJavaObject>("setType", "image/*");

        var unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var unityActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");

        // createChooser always shows the app picker, even when a default app for sharing is set.
        var chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser",
            intentObject, "share via");
        unityActivity.Call("startActivity",
            chooser);
    }

    /// <summary>
    /// No way to detect the cancel event of popup so simulate confirmation with
    /// external trigger. Invoke alert return if it was an sign post action (like pag on FB)
    /// </summary>
    private void ShareCancelEvent()
    {
        if (_confirmReturn != null)
        {
            _confirmReturn(false);
            _confirmReturn = null;
        }
    }

    private void ShareSucseesEvent(string type)
    {
        if (_confirmReturn != null)
        {
            _confirmReturn(true);//Invoke to post sucessed popup
            _confirmReturn = null;
        }
    }

    /// <summary>
    /// Filename for message attachment
    /// </summary>
    /// <returns></returns>
    public string ScreenShotName()
    {
        // The file sits inside the data folder.
        return Path.Combine(Application.persistentDataPath, "screen.png");
    }

    /// <summary>
    /// Call physical snapshot from camera and return new TextureShot
    /// </summary>
    public Texture2D GetScreenshot(bool newScreenTex)
    {
        // The Render Texture in RenderTexture.active is the one
        // that will be read by ReadPixels.
        RenderTexture.active = renderTexure;
        // Trace with Screen.height 1000 and a full-screen rect (y 0, height 1): the read starts at
        // row 10 and covers 990 rows, written from the bottom-left corner of screenShot.
        var cameraRect = _camera.rect;

        // Cuts 1% of the screen height off the bottom of the camera area, and reads the rest of
        // it from the render texture.
        screenShot.ReadPixels(new Rect(0, (cameraRect.y + 0.01f) * Screen.height,
            Screen.width, (cameraRect.height - 0.01f) * Screen.height), 0, 0);
        // Apply uploads the pixels just read to the GPU copy of the texture.
        screenShot.Apply();
        RenderTexture.active = null; // added to avoid errors

        return screenShot;
    }
}

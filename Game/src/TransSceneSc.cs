/*
 * Shows a loading screen while the "Main" scene loads in the background. Start chooses the splash
 * texture from a launch counter stored in PlayerPrefs, then sizes and places the splash and the
 * loading label, then starts the asynchronous load. Update fades the splash alpha up toward 0.5.
 * Once the alpha passes 0.4, a small state machine in LoadingSign cycles the label text every 0.3
 * seconds until the scene switches.
 */
using System;
[Serializable]
public class TransSceneSc : UnityEngine.MonoBehaviour
{
    public UnityEngine.Texture Tut;
    public UnityEngine.Texture Load;
    public UnityEngine.Transform TextHolder;
    /// <summary>
    /// Current splash alpha, eased toward 0.5 each frame. Starting from 0 at a steady frame rate,
    /// it passes 0.4 after about 1.6 seconds.
    /// </summary>
    private float LerpSlot;
    private bool TextAppear;
    /// <summary>
    /// 0 means idle and 1 starts the label cycle. 2 to 5 step through the four label texts, and 5
    /// loops back to 2.
    /// </summary>
    private int LoadingSign;
    private float LoadingSigntimer;
    public UnityEngine.Transform LoadingHolder;
    public TransSceneSc()
    {
    }
    public virtual void Start()
    {
        UnityEngine.Application.backgroundLoadingPriority = UnityEngine.ThreadPriority.Low;
        int tutLoadCount = UnityEngine.PlayerPrefs.GetInt("tutLoad");
        // The first three launches always show Tut and increase the counter. After that,
        // Random.Range(1, 5) returns an int from 1 to 4, so Tut shows only on a 4, one time in
        // four.
        if (tutLoadCount >= 3)
        {
            if (UnityEngine.Random.Range(1, 5) > 3) TextHolder.guiTexture.texture = Tut;
            else TextHolder.guiTexture.texture = Load;
        }
        else
        {
            UnityEngine.PlayerPrefs.SetInt("tutLoad", (tutLoadCount + 1));
            TextHolder.guiTexture.texture = Tut;
        }
        LoadingHolder.position = camera.ViewportToWorldPoint(new UnityEngine.Vector3(0.5f, 0.3f, 1));
        UnityEngine.Vector3 SC = camera.ViewportToScreenPoint(new UnityEngine.Vector3(0.5f, 0.5f, 1));
        // The splash is a square whose side is half the screen width, centred on screen. At
        // 1280x720, SC is (640, 360) and the inset becomes (320, 40, 640, 640).
        SC.z = SC.x;
        ((UnityEngine.GUITexture) TextHolder.GetComponent (typeof(UnityEngine.GUITexture))).pixelInset = new UnityEngine.Rect(SC.x - SC.z * 0.5f, SC.y - SC.z * 0.5f, SC.z, SC.z);
        Singleton<CommercialController>.Instance.ShowBanner();
        UnityEngine.Resources.UnloadUnusedAssets();
        // LoadLevelAsync switches scenes only once loading completes, so this screen and its
        // Update keep running until then.
        UnityEngine.Application.LoadLevelAsync("Main");
    }
    public virtual void Update()
    {
        if (TextHolder)
        {
            LerpSlot = UnityEngine.Mathf.Lerp(LerpSlot, 0.5f, UnityEngine.Time.smoothDeltaTime * 1);
            UnityEngine.Color textcolor = TextHolder.guiTexture.color;
            textcolor.a = LerpSlot;
            TextHolder.guiTexture.color = textcolor;
            // This fires once: TextAppear latches, so LoadingSign is set to 1 only on the first
            // frame the alpha exceeds 0.4.
            if (!TextAppear && !(LerpSlot <= 0.4f))
            {
                TextAppear = true;
                LoadingSign = 1;
            }
        }
        if (LoadingSign == 1)
        {
            LoadingSigntimer = UnityEngine.Time.time + 0.3f;
            ((UnityEngine.TextMesh) LoadingHolder.GetComponent (typeof(UnityEngine.TextMesh))).text = "Loading...";
            LoadingSign = 2;
        }
        // Each step needs the 0.3 second timer to have passed, and each step resets it. So at most
        // one text change happens per frame, even though the checks run in sequence.
        if (LoadingSign == 2 && !(LoadingSigntimer >= UnityEngine.Time.time))
        {
            LoadingSigntimer = UnityEngine.Time.time + 0.3f;
            LoadingSign = 3;
            ((UnityEngine.TextMesh) LoadingHolder.GetComponent (typeof(UnityEngine.TextMesh))).text = "Loading..";
        }
        if (LoadingSign == 3 && !(LoadingSigntimer >= UnityEngine.Time.time))
        {
            LoadingSigntimer = UnityEngine.Time.time + 0.3f;
            LoadingSign = 4;
            ((UnityEngine.TextMesh) LoadingHolder.GetComponent (typeof(UnityEngine.TextMesh))).text = "Loading.";
        }
        if (LoadingSign == 4 && !(LoadingSigntimer >= UnityEngine.Time.time))
        {
            LoadingSigntimer = UnityEngine.Time.time + 0.3f;
            LoadingSign = 5;
            ((UnityEngine.TextMesh) LoadingHolder.GetComponent (typeof(UnityEngine.TextMesh))).text = "Loading";
        }
        if (LoadingSign == 5 && !(LoadingSigntimer >= UnityEngine.Time.time))
        {
            LoadingSigntimer = UnityEngine.Time.time + 0.3f;
            LoadingSign = 2;
            ((UnityEngine.TextMesh) LoadingHolder.GetComponent (typeof(UnityEngine.TextMesh))).text = "Loading...";
        }
    }
}

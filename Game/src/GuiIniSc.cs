/// <summary>
/// Sets up the game screen layout for a generation preset when the object starts. The preset number
/// is passed to GameGuiSc.GenPrefab and ZombieGodSc.Genpreset. A matching set of fixed positions,
/// scales and pixel rectangles is then applied to the three slots, this object's own transform, the
/// distance display and the stop button, and for some presets to objects looked up by name.
/// GameGuiHolder and ZombyGod must be assigned before Start runs, because their components are read
/// without null checks.
/// </summary>
[System.Serializable]
public class GuiIniSc : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform BrainHolder;
    public UnityEngine.Transform GuiSlot1;
    public UnityEngine.Transform GuiSlot2;
    public UnityEngine.Transform GuiSlot3;
    public UnityEngine.Transform GuiStopButtn;
    public UnityEngine.Transform Gui_Distance;
    public UnityEngine.Transform ZombyGod;
    public UnityEngine.Transform GameGuiHolder;
    /// <summary>
    /// Cached from GameGuiHolder in Start and used to pass the preset number on.
    /// </summary>
    private GameGuiSc GameGui;
    
    /// <summary>
    /// Selects which layout block Start applies. Blocks exist for 1, 2 and 3, and any other value
    /// leaves every transform unchanged. Start replaces the inspector value with 2 before checking
    /// it.
    /// </summary>
    public int GenerathionPreset = 0;
    
    public void Start()
    {
        // GetComponent returns null if GameGuiHolder has no GameGuiSc, and the GenPrefab write
        // below would then throw.
        this.GameGui = ((GameGuiSc)(this.GameGuiHolder.GetComponent(typeof(GameGuiSc))));
        // Fixed at 2 here, so on this path only the preset 2 block below runs.
        this.GenerathionPreset = 2;
        if ((this.GenerathionPreset == 2)) {
            this.GameGui.GenPrefab = 2;
            ((ZombieGodSc)(this.ZombyGod.GetComponent(typeof(ZombieGodSc)))).Genpreset = 2;
            // Local positions are relative to each slot's parent. Compared with presets 1 and 3,
            // the slot values differ mainly on the x axis.
            this.GuiSlot1.localPosition = new UnityEngine.Vector3(-1.849f, 1.603f, 5.919f);
            this.GuiSlot2.localPosition = new UnityEngine.Vector3(0.134f, 4.08f, 8.09f);
            this.GuiSlot3.localPosition = new UnityEngine.Vector3(-2.485f, 2.242f, 8.1f);
            this.transform.localPosition = new UnityEngine.Vector3(-2.059f, 3f, 6.06f);
            this.transform.localScale = new UnityEngine.Vector3(0.942f, 0.942f, 0.942f);
            this.Gui_Distance.localPosition = new UnityEngine.Vector3(0.051f, 4.53f, 6.34f);
            this.Gui_Distance.localScale = new UnityEngine.Vector3(2.322f, 1.5f, 1.57f);
            // pixelInset is in screen pixels. Here the button starts at 603,27 with a size of
            // 165x104, which is larger than preset 1's 97x62.
            this.GuiStopButtn.guiTexture.pixelInset = new UnityEngine.Rect(603, 27, 165, 104);
        }
        if ((this.GenerathionPreset == 1)) {
            ((ZombieGodSc)(this.ZombyGod.GetComponent(typeof(ZombieGodSc)))).Genpreset = 1;
            ((ZombieGodSc)(this.ZombyGod.GetComponent(typeof(ZombieGodSc)))).ImprovedPerformance = true;
            this.GameGui.GenPrefab = 1;
            // GameObject.Find searches by name on each call and returns null when no active object
            // matches, so a missing or inactive object makes this line throw.
            UnityEngine.GameObject.Find("loading-separate02").guiTexture.pixelInset = new UnityEngine.Rect(-59, 62, 128, 128);
            this.GuiSlot1.localPosition = new UnityEngine.Vector3(-1.55f, 1.59f, 5.919f);
            this.GuiSlot2.localPosition = new UnityEngine.Vector3(-0.274f, 4.07f, 8.09f);
            this.GuiSlot3.localPosition = new UnityEngine.Vector3(-2.116f, 2.242f, 8.1f);
            this.transform.localPosition = new UnityEngine.Vector3(-1.752f, 3.008f, 6.06f);
            this.transform.localScale = new UnityEngine.Vector3(0.942f, 0.942f, 0.942f);
            this.Gui_Distance.localPosition = new UnityEngine.Vector3(0.154f, 4.47f, 6.34f);
            this.Gui_Distance.localScale = new UnityEngine.Vector3(2.322f, 1.5f, 1.57f);
            this.GuiStopButtn.guiTexture.pixelInset = new UnityEngine.Rect(223, 12, 97, 62);
            // Shifts the score and potion text by a few pixels so they line up with this preset's
            // layout.
            UnityEngine.GameObject.Find("GUI_Score").guiText.pixelOffset = new UnityEngine.Vector2(14, 4);
            UnityEngine.GameObject.Find("GUI_Pothion").guiText.pixelOffset = new UnityEngine.Vector2(16, 8);
            UnityEngine.GameObject.Find("SkullIndi").transform.localPosition = new UnityEngine.Vector3(2.07f, 2.14f, 5.91f);
        }
        if ((this.GenerathionPreset == 3)) {
            ((ZombieGodSc)(this.ZombyGod.GetComponent(typeof(ZombieGodSc)))).Genpreset = 3;
            this.GameGui.GenPrefab = 3;
            UnityEngine.GameObject.Find("loading-separate02").guiTexture.pixelInset = new UnityEngine.Rect(-59, 62, 128, 128);
            this.GuiSlot1.localPosition = new UnityEngine.Vector3(-1.55f, 1.59f, 5.919f);
            this.GuiSlot2.localPosition = new UnityEngine.Vector3(-0.15f, 4.07f, 8.09f);
            this.GuiSlot3.localPosition = new UnityEngine.Vector3(-2.2f, 2.242f, 8.1f);
            this.transform.localPosition = new UnityEngine.Vector3(-1.752f, 3.008f, 6.06f);
            this.transform.localScale = new UnityEngine.Vector3(0.942f, 0.942f, 0.942f);
            this.Gui_Distance.localPosition = new UnityEngine.Vector3(0.154f, 4.47f, 6.34f);
            this.Gui_Distance.localScale = new UnityEngine.Vector3(2.322f, 1.5f, 1.57f);
            this.GuiStopButtn.guiTexture.pixelInset = new UnityEngine.Rect(525, 21, 130, 87);
            UnityEngine.GameObject.Find("GUI_Score").guiText.pixelOffset = new UnityEngine.Vector2(25, 2);
            UnityEngine.GameObject.Find("GUI_Pothion").guiText.pixelOffset = new UnityEngine.Vector2(25, 10);
            // Both indicator backgrounds get the same rectangle, 44 pixels wide and 526 tall,
            // starting 456 pixels up.
            UnityEngine.GameObject.Find("Gui_Indi_Back").guiTexture.pixelInset = new UnityEngine.Rect(-3, 456, 44, 526);
            UnityEngine.GameObject.Find("Gui_Indi_BackBack").guiTexture.pixelInset = new UnityEngine.Rect(-3, 456, 44, 526);
            UnityEngine.GameObject.Find("SkullIndi").transform.localPosition = new UnityEngine.Vector3(2.07f, 2.14f, 5.91f);
        }
    }
    
    public void Main()
    {
    }
}

/*
 * Each frame this component reads debug keys, numeric command codes and single-finger touch, and
 * then runs one branch chosen by TouchControlType. Mode 1 turns swipes, taps and screen zones into
 * movement codes, pause and head-start on the main character. Modes 2 and 5 raycast through
 * StatCamera to press and release tagged buttons. Modes 3 and 4 scroll a horizontal or vertical
 * list and keep sliding it with decaying inertia after the finger lifts. A released button goes
 * through BottonRelease, which acts on its BottonSc.Type. ObjectivesIni/Off and
 * StatsiniIni/StatsOff swap cameras and overlays and set a new TouchControlType, which takes
 * effect on the next Update.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class TouchControllerSc : MonoBehaviour
{
    /// <summary>
    /// Horizontal drag in pixels, summed from deltaPosition since the current touch began. It is
    /// reset to zero on Began, and in mode 1 whenever there is not exactly one touch.
    /// </summary>
    float tochx;

    /// <summary>
    /// Vertical counterpart of tochx. The two are added together to judge whether a drag has
    /// cancelled a pressed button.
    /// </summary>
    float tochy;

    /// <summary>
    /// Kept between frames so that the Ended step and the no-touch inertia branch of modes 3 and 4
    /// can still read the last frame's finger movement after the touch is gone.
    /// </summary>
    Vector2 touchDeltaPosition;

    // External Links
    CharacterControlerSc MainZombie;

    /// <summary>
    /// Must be assigned in the inspector for mode 1, because Start reads SecondControl from this
    /// transform.
    /// </summary>
    public Transform CharMesh;

    bool toshUsed;

    /// <summary>
    /// Its CornerControl flag decides whether a long horizontal swipe also starts side damage on
    /// the main character.
    /// </summary>
    SecondCharControlerSc SecondControl;

    /// <summary>
    /// Kept as a field so that the mode 3 Ended step can read the collider that the ray hit back at
    /// Began.
    /// </summary>
    RaycastHit hit;

    /// <summary>
    /// Button pressed at touch Began. It is cleared when the drag passes the cancel threshold, so
    /// Ended releases it only when the finger stayed roughly still. BottonRelease reads it.
    /// </summary>
    public Transform ToushTarget;

    bool target;

    /// <summary>
    /// Time.time deadline, 0.3 s after the latest tap began. Once it passes, tap drops by one per
    /// frame.
    /// </summary>
    float taptimer;

    /// <summary>
    /// Count of recent taps in mode 1. For example, two taps inside 0.3 s give 2, and two frames
    /// after the deadline it is back to 0.
    /// </summary>
    int tap;

    /// <summary>
    /// Selects the input branch in Update: 1 gameplay, 2 stats overlay buttons, 3 horizontal
    /// stats/shop lists, 4 objectives list, 5 GUI buttons. Start uses it once to look up
    /// references, and the overlay methods change it at runtime.
    /// </summary>
    public int TouchControlType;

    /// <summary>
    /// Camera used to turn touches into rays in modes 2, 4 and 5. FromMainMenu also compares it
    /// with the stats camera to tell whether the stats overlay is open.
    /// </summary>
    public Transform StatCamera;

    /// <summary>
    /// realtimeSinceStartup deadline, so it still counts down while Time.timeScale is zero. The
    /// pause menu cannot be opened again until 1.5 s after it was last opened.
    /// </summary>
    float pouseTimer;

    /// <summary>
    /// True while the current touch began on a "MenuScrolebl" collider. Moves then scroll the list
    /// instead of tracking a button.
    /// </summary>
    public bool ActiveTarget;

    /// <summary>
    /// Time.time at the first frame without a single touch after a scroll. It is the starting point
    /// of the inertia decay.
    /// </summary>
    float timet;

    /// <summary>
    /// Marks timet as recorded. Clearing it makes the next no-touch frame store a fresh release
    /// time.
    /// </summary>
    bool timetSet;

    /// <summary>
    /// Inertia applied per frame after release. In mode 3 it is in world units; in mode 4 it is in
    /// pixels and scaled by 0.002 when it is applied.
    /// </summary>
    float SlidePow;

    /// <summary>
    /// Becomes true once the drag passes a small threshold. A tap on a stats cell selects it only
    /// while this is false, and inertia runs only while it is true.
    /// </summary>
    bool wasMoved;

    StatDisplaySc StatsDisplay;

    /// <summary>
    /// Command code written from outside. Update acts on the matching value and resets it to 0
    /// first, so each command runs once.
    /// </summary>
    public int TestBottonClitck;

    /// <summary>
    /// Vertical list scrolled in mode 4. It is found lazily by name on the first mode 4 frame.
    /// </summary>
    Transform ObjMassive;

    /// <summary>
    /// Arms the pause at Began so that Ended opens the pause menu only if the touch both started
    /// and ended inside the pause zone.
    /// </summary>
    bool PouseSvitch;

    Transform AbilityStatsMassive;

    /// <summary>
    /// CharactersStatsMassive, AbilityStatsMassive and ShopCellMassive are the three horizontal
    /// lists of mode 3. Each one has its own scroll limits and speed.
    /// </summary>
    public Transform CharactersStatsMassive;

    public Transform ShopCellMassive;

    /// <summary>
    /// The list that mode 3 drags and slides. Tab buttons, keys and CallShop switch it among the
    /// three lists above.
    /// </summary>
    public Transform ActiveMassive;

    int GenPreset;

    /// <summary>
    /// Set before a scene load or a popup so that repeated taps do not start a second load. Most
    /// level-changing buttons check it first.
    /// </summary>
    public bool LevelLoad;

    /// <summary>
    /// Pause corner in screen pixels. A touch counts when x &gt; PouseZone.x and y &lt;
    /// PouseZone.y; because touch y grows upward from the bottom, that is the bottom-right area.
    /// </summary>
    public Vector2 PouseZone;

    /// <summary>
    /// HeadZone1 and HeadZone2 bound a rectangle: x between HeadZone1.x and HeadZone2.x, and y
    /// between HeadZone2.y and HeadZone1.y.
    /// </summary>
    public Vector2 HeadZone1;

    public Vector2 HeadZone2;

    /// <summary>
    /// Where the current first touch began. Swipe direction is measured against it.
    /// </summary>
    Vector2 TouchStartPos;

    Touch ActiveTouch;

    /// <summary>
    /// Makes one touch produce at most one swipe. It is cleared on each Began.
    /// </summary>
    bool TouchConsumed;

    /// <summary>
    /// When true, the upgrade button (type 7) does not add a level.
    /// </summary>
    public bool isUseButtonLocked;

    /// <summary>
    /// Confirmation popup that FromMainMenu shows before quitting, with quitGame as its OK
    /// callback.
    /// </summary>
    public NewGuiPopUp quitGamePopUp;

    public MainMenuSc mainMenuSc;

    #region Initialyze

    /// <summary>
    /// Only modes 1, 2 and 5 resolve references here. Modes 3 and 4 look theirs up lazily in
    /// Update. The mode 1 touch code dereferences MainZombie and SecondControl without checks, so
    /// both scene objects must exist when mode 1 starts.
    /// </summary>
    public virtual void Start()
    {
        if (TouchControlType == 1)
        {
            MainZombie = (CharacterControlerSc)GameObject.Find("MainZombie").GetComponent(typeof(CharacterControlerSc));
            SecondControl = (SecondCharControlerSc)CharMesh.GetComponent(typeof(SecondCharControlerSc));

            // Copies the preset number held by the "ZombieGod" object.
            GenPreset = ((ZombieGodSc)GameObject.Find("ZombieGod").GetComponent(typeof(ZombieGodSc))).Genpreset;
        }

        if (TouchControlType == 2)
        {
            StatCamera = GameObject.Find("Main Camera").transform;
        }

        if (TouchControlType == 5)
        {
            StatCamera = GameObject.Find("GUI Camera").transform;
        }
    }
    #endregion

    #region Input
    /// <summary>
    /// Debug keys are handled first and still work while the pointer is over the GUI. After the GUI
    /// check come the numeric commands, and then exactly one TouchControlType branch runs.
    /// </summary>
    public virtual void Update()
    {
        #region key binding

        // P through B are keyboard shortcuts that mirror button or touch actions, such as loading
        // TransScene, opening stats, adding a level or opening the shop.
        if (Input.GetKeyDown(KeyCode.P))
        {
            Application.LoadLevel("TransScene");
        }

        if (Input.GetKeyDown(KeyCode.O))
        {
            StatsiniIni();
        }
        
        if (Input.GetKeyDown(KeyCode.I))
        {
            ((StatDisplaySc)GameObject.Find("StatsDisplay").GetComponent(typeof(StatDisplaySc))).TempCallingControl = 1;
            this.ActiveMassive = this.CharactersStatsMassive;
        }

        if (Input.GetKeyDown(KeyCode.U))
        {
            ((StatDisplaySc)GameObject.Find("StatsDisplay").GetComponent(typeof(StatDisplaySc))).AddLevel();
        }
        
        if (Input.GetKeyDown(KeyCode.H))
        {
            StartCoroutine(this.Shopini());
        }
        
        if (Input.GetKeyDown(KeyCode.Y))
        {
            // Same effect as tapping the pause zone: it starts the 1.5 s cooldown and sets the
            // menu selection to 7.
            pouseTimer = Time.realtimeSinceStartup + 1.5f;
            ((MainMenuSc)GameObject.Find("MainMenu").transform.FindChild("MainMenuGroup").GetComponent(typeof(MainMenuSc))).menuSelection = 7;
        }

        if (Input.GetKeyDown(KeyCode.T))
        {
            // The character controller is taken from the parent of the "Char" object rather than
            // from MainZombie, so this works in any mode.
            SecondCharControlerSc secondChar = (SecondCharControlerSc)GameObject.Find("Char").GetComponent(typeof(SecondCharControlerSc));
            CharacterControlerSc character = (CharacterControlerSc)secondChar.transform.parent.GetComponent(typeof(CharacterControlerSc));

            character.PothionMagnet();
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            SecondCharControlerSc secondChar = (SecondCharControlerSc)GameObject.Find("Char").GetComponent(typeof(SecondCharControlerSc));
            secondChar.StoneSkin();
        }

        if (Input.GetKeyDown(KeyCode.J))
        {
            ((StatDisplaySc)GameObject.Find("StatsDisplay").GetComponent(typeof(StatDisplaySc))).TempCallingControl = 1;
            this.ActiveMassive = this.CharactersStatsMassive;
        }

        if (Input.GetKeyDown(KeyCode.K))
        {
            ((StatDisplaySc)GameObject.Find("StatsDisplay").GetComponent(typeof(StatDisplaySc))).AddLevel();
        }
        
        if (Input.GetKeyDown(KeyCode.L))
        {
            ((StatDisplaySc)GameObject.Find("StatsDisplay").GetComponent(typeof(StatDisplaySc))).TempCallingControl = 2;
            this.ActiveMassive = this.AbilityStatsMassive;
        }

        if (Input.GetKeyDown(KeyCode.N))
        {
            StartCoroutine(((StatDisplaySc)GameObject.Find("StatsDisplay").GetComponent(typeof(StatDisplaySc))).CallInAppShop());
            ActiveMassive = ShopCellMassive;
        }

        if (Input.GetKeyDown(KeyCode.B))
        {
            // MainZombie is set only by the mode 1 Start path, so this key assumes the gameplay
            // controller.
            StartCoroutine(MainZombie.HeadStart());
            ((ObjectiveHolderSc)GameObject.Find("ObjectiveHolder").GetComponent(typeof(ObjectiveHolderSc))).HeadStartUsed = true;
        }

        #endregion

        // When the pointer is over the GUI, the frame stops here. Pending TestBottonClitck
        // commands and all touch handling then wait for a later frame.
        if (Singleton<CharactersHolder>.Instance.IsPointOverGUI())
        {
            return;
        }

        if (TestBottonClitck == 555)
        {
            TestBottonClitck = 0;
            ((StatDisplaySc)GameObject.Find("StatsDisplay").GetComponent(typeof(StatDisplaySc))).AddLevel();
        }

        if (TestBottonClitck == 2)
        {
            TestBottonClitck = 0;
            ((MainMenuSc)GameObject.Find("MainMenu").transform.FindChild("MainMenuGroup").GetComponent(typeof(MainMenuSc))).menuSelection = 7;
        }

        if (TestBottonClitck == 3)
        {
            TestBottonClitck = 0;
            // LevelLoad is raised after the load call so that the button-driven loads that check
            // it do not start another load.
            Application.LoadLevel("TransScene");
            LevelLoad = true;
        }

        if (TestBottonClitck == 6)
        {
            TestBottonClitck = 0;

            // Loads StatScene only when the holder says the player came from stats. Otherwise the
            // code is simply consumed.
            if (((StatHolderSc)GameObject.Find("SceneStatHolder").GetComponent(typeof(StatHolderSc))).ComeFromStats)
            {
                Application.LoadLevel("StatScene");
            }
        }

        // Code 7 is cleared without any action.
        if (TestBottonClitck == 7)
        {
            TestBottonClitck = 0;
        }

        if (TestBottonClitck == 10)
        {
            TestBottonClitck = 0;
            StartCoroutine(((StatDisplaySc)GameObject.Find("StatsDisplay").GetComponent(typeof(StatDisplaySc))).CallInAppShop());
            ActiveMassive = ShopCellMassive;
        }

        if (TestBottonClitck == 44)
        {
            TestBottonClitck = 0;
            ((MainMenuSc)GameObject.Find("MainMenu").transform.FindChild("MainMenuGroup").GetComponent(typeof(MainMenuSc))).menuSelection = 7;
        }

        if (TestBottonClitck == 43)
        {
            TestBottonClitck = 0;
            ((MainMenuSc)GameObject.Find("MainMenu").transform.FindChild("MainMenuGroup").GetComponent(typeof(MainMenuSc))).menuSelection = 8;
        }
        
        // Gameplay mode. touchActive codes are 1 for a swipe up, 4 for down, and 2 and 3 for the
        // two horizontal directions, all as seen by the character controller.
        if (TouchControlType == 1)
        {
            int touchCount = Input.touchCount;

            // Tap decay. While the deadline has passed, one tap is removed per frame.
            if (tap > 0)
            {
                if (taptimer < Time.time)
                {
                    tap--;
                }
            }

            #region swipes

            // Swipes read the first touch even when several fingers are down. The tap code below
            // requires exactly one touch.
            if (Input.touchCount > 0)
            {
                ActiveTouch = Input.GetTouch(0);

                if (ActiveTouch.phase == TouchPhase.Began)
                {
                    TouchStartPos = ActiveTouch.position;
                    TouchConsumed = false;
                }

                // Start minus current, so moving the finger left makes x positive. Multiplying by
                // 100/dpi converts pixels to hundredths of an inch: at 320 dpi, a 112 px move left
                // gives swipe.x = 35.
                Vector2 directionPositon = TouchStartPos - ActiveTouch.position;
                Vector2 swipe = new Vector2(100 * (directionPositon.x / Screen.dpi), 100 * (directionPositon.y / Screen.dpi));

                if (ActiveTouch.phase == TouchPhase.Moved)
                {
                    if (!TouchConsumed)
                    {
                        // The swipe must pass 0.25 inch horizontally or 0.16 inch vertically, and
                        // the raw pixel distance squared must exceed 120 (about 11 px).
                        if (Mathf.Abs(swipe.x) > 25 || Mathf.Abs(swipe.y) > 16)
                        {
                            if ((TouchStartPos - ActiveTouch.position).sqrMagnitude > 10 * 12)
                            {
                                TouchConsumed = true;

                                // Horizontal when |x|*1.4 > |y|. Both this test and the vertical
                                // one below can pass. For x=30 and y=27, 42 > 27 and 30 < 32.4, so
                                // the vertical result is written last and wins.
                                if (Mathf.Abs(swipe.x) * 1.4f > Mathf.Abs(swipe.y))
                                {
                                    // Past 0.35 inch the swipe also starts SideDam and records the
                                    // side, unless the character is in corner control. Between the
                                    // thresholds, only the direction is set by sign.
                                    if (swipe.x > 35)
                                    {
                                        MainZombie.touchActive = 2;

                                        if (!SecondControl.CornerControl)
                                        {
                                            StartCoroutine(MainZombie.SideDam());
                                            MainZombie.SideDamage = 1;
                                        }
                                    }
                                    else
                                    {
                                        if (swipe.x < -35)
                                        {
                                            MainZombie.touchActive = 3;

                                            if (!SecondControl.CornerControl)
                                            {
                                                StartCoroutine(MainZombie.SideDam());
                                                MainZombie.SideDamage = 2;
                                            }
                                        }
                                        else
                                        {
                                            if (swipe.x < 0)
                                            {
                                                MainZombie.touchActive = 3;
                                            }
                                            else
                                            {
                                                MainZombie.touchActive = 2;
                                            }
                                        }
                                    }
                                }

                                // swipe.y < 0 means the finger moved up, which maps to code 1; a
                                // downward move maps to 4.
                                if (Mathf.Abs(swipe.x) < Mathf.Abs(swipe.y) * 1.2f)
                                {
                                    if (swipe.y < 0)
                                    {
                                        MainZombie.touchActive = 1;
                                    }
                                    else
                                    {
                                        MainZombie.touchActive = 4;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            #endregion

            if (touchCount == 1)
            {
                Touch touch = Input.GetTouch(0);

                if (touch.phase == TouchPhase.Began)
                {
                    this.PouseSvitch = false;

                    // At Began the pause is only armed, when the touch is in the corner, the
                    // character is alive and the cooldown has expired. Opening waits for Ended.
                    if (touch.position.x > PouseZone.x)
                    {
                        if (touch.position.y < PouseZone.y)
                        {
                            if (!MainZombie.Dead)
                            {
                                if (pouseTimer < Time.realtimeSinceStartup)
                                {
                                    this.PouseSvitch = true;
                                }
                            }
                        }
                    }

                    // Head start fires at Began, with no release check, while the character is
                    // alive and HeadStartGSwich allows it.
                    if (touch.position.x > HeadZone1.x)
                    {
                        if (touch.position.x < HeadZone2.x)
                        {
                            if (touch.position.y > HeadZone2.y)
                            {
                                if (touch.position.y < HeadZone1.y)
                                {
                                    if (!MainZombie.Dead)
                                    {
                                        if (MainZombie.HeadStartGSwich)
                                        {
                                            StartCoroutine(MainZombie.HeadStart());
                                            ((ObjectiveHolderSc)GameObject.Find("ObjectiveHolder").GetComponent(typeof(ObjectiveHolderSc))).HeadStartUsed = true;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    taptimer = Time.time + 0.3f;
                    tap++;

                    toshUsed = false;

                    tochx = 0;
                    tochy = 0;
                }

                if (touch.phase == TouchPhase.Moved)
                {
                    this.touchDeltaPosition = Input.GetTouch(0).deltaPosition;
                    tochx += this.touchDeltaPosition.x;
                    tochy += this.touchDeltaPosition.y;
                }

                // Pause opens only if the finger also lifts inside the corner and the same
                // conditions still hold. It then restarts the 1.5 s cooldown.
                if (touch.phase == TouchPhase.Ended)
                {
                    if (this.PouseSvitch)
                    {
                        if (touch.position.x > PouseZone.x)
                        {
                            if (touch.position.y < PouseZone.y)
                            {
                                if (!MainZombie.Dead)
                                {
                                    if (pouseTimer < Time.realtimeSinceStartup)
                                    {
                                        this.pouseTimer = Time.realtimeSinceStartup + 1.5f;
                                        ((MainMenuSc)GameObject.Find("MainMenu").transform.FindChild("MainMenuGroup").GetComponent(typeof(MainMenuSc))).menuSelection = 7;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // With zero or several touches, the drag sums are cleared.
                tochx = 0;
                tochy = 0;
            }

            // Held input buttons write the same movement codes every frame they are down, after
            // the touch code, so they override a swipe from the same frame.
            if (Input.GetButton("X"))
            {
                MainZombie.touchActive = 3;
                tochx = 0;
            }

            if (Input.GetButton("Z"))
            {
                MainZombie.touchActive = 2;
                tochx = 0;
            }

            if (Input.GetButton("Jump"))
            {
                MainZombie.touchActive = 1;
                tochy = 0;
            }

            if (Input.GetButton("C"))
            {
                MainZombie.touchActive = 4;
                tochy = 0;
            }
        }

        // Button mode for the stats overlay, raycasting through StatCamera.
        if (TouchControlType == 2)
        {
            int touchCount = Input.touchCount;

            if (touchCount == 1)
            {

                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    ToushTarget = null;
					tochx = 0;
					tochy = 0;

                    Ray ray = StatCamera.camera.ScreenPointToRay(Input.GetTouch(0).position);

                    if (Physics.Raycast(ray, out hit))
                    {
                        #region touch botton
                        if (hit.collider)
                        {
                            // A click sound plays only when the loaded scene is "Main" or
                            // "StatScene".
                            if (hit.collider.tag == "Botton")
                            {
                                if (Application.loadedLevelName == "Main")
                                {
                                    ((SoundSc)GameObject.Find("Main Camera").GetComponent(typeof(SoundSc))).PlayManuClick();
                                }

                                if (Application.loadedLevelName == "StatScene")
                                {
                                    ((SoundSc)GameObject.Find("Main Camera").GetComponent(typeof(SoundSc))).PlayManuClick();
                                }
                                ToushTarget = hit.transform;

                                // Ordinary buttons show PushTexture while held. Types 51 and 52
                                // flip between MainTexture and PushTexture instead, because their
                                // texture shows an on/off state that BottonRelease later sets from
                                // PlayerPrefs.
                                if (((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type != 51 && ((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type != 52)
                                {
                                    ToushTarget.renderer.material.SetTexture("_MainTex", ((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).PushTexture);
                                }
                                
                                if (((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type == 51 || ((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type == 52)
                                {
                                    if (ToushTarget.renderer.material.GetTexture("_MainTex") == ((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).MainTexture)
                                    {
                                        ToushTarget.renderer.material.SetTexture("_MainTex", ((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).PushTexture);
                                    }
                                    else
                                    {
                                        ToushTarget.renderer.material.SetTexture("_MainTex", ((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).MainTexture);
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                }
                
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    this.touchDeltaPosition = Input.GetTouch(0).deltaPosition;
                    tochx += this.touchDeltaPosition.x;
                    tochy += this.touchDeltaPosition.y;

                    if (ToushTarget)
                    {
                        // Cancel uses the absolute value of the sum, not the distance. For
                        // example, +50 px in x and −50 px in y sum to 0, so the button stays
                        // pressed.
                        if (Mathf.Abs(tochx + tochy) > 40)
                        {
                            // On cancel, ordinary buttons go back to MainTexture and types 51/52
                            // flip once more, which undoes the flip made at Began.
                            if (((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type != 51 && ((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type != 52)
                            {
                                ToushTarget.renderer.material.SetTexture("_MainTex", ((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).MainTexture);
                            }
                            
                            if (((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type == 51 || ((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type == 52)
                            {
                                if (ToushTarget.renderer.material.GetTexture("_MainTex") == ((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).MainTexture)
                                {
                                    ToushTarget.renderer.material.SetTexture("_MainTex", ((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).PushTexture);
                                }
                                else
                                {
                                    ToushTarget.renderer.material.SetTexture("_MainTex", ((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).MainTexture);
                                }
                            }
                            
                            // With the target cleared, the Ended step below does nothing for this
                            // touch.
                            ToushTarget = null;
                        }
                    }
                }

                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    if (ToushTarget)
                    {
                        StartCoroutine(BottonRelease());
                    }
				}
            }
        }

        // Horizontal list mode. The lists and display are looked up by name each frame until
        // found. SelectedCell is cleared once, when the display is first found.
        if (TouchControlType == 3)
        {
            if (!AbilityStatsMassive)
            {
                AbilityStatsMassive = GameObject.Find("AbilityStatsMassive").transform;
            }
            
            if (!CharactersStatsMassive)
            {
                CharactersStatsMassive = GameObject.Find("CharactersMassive").transform;
            }
            
            if (!ShopCellMassive)
            {
                ShopCellMassive = GameObject.Find("InAppShopMassive").transform;
            }

            // With no list chosen yet, the ability list is used.
            if (!ActiveMassive)
            {
                ActiveMassive = AbilityStatsMassive;
            }

            if (!StatsDisplay)
            {
                StatsDisplay = (StatDisplaySc)GameObject.Find("StatsDisplay").GetComponent(typeof(StatDisplaySc));
                StatsDisplay.SelectedCell = null;
            }

            int touchCount = Input.touchCount;

            if (touchCount == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    ToushTarget = null;
                    StatsDisplay.SelectedCell = null;

                    // This mode raycasts through Camera.main, not StatCamera.
                    Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);

                    if (Physics.Raycast(ray, out hit))
                    {
                        // A touch on the scrollable area stops any running inertia and starts a
                        // new drag. Any other hit, including a button, sends the rest of the touch
                        // to the else branch below.
                        if (hit.collider.tag == "MenuScrolebl")
                        {
                            wasMoved = false;
                            SlidePow = 0;
                            touchDeltaPosition.y = 0;
                            ActiveTarget = true;
                            StatsDisplay.SelectedCell = null;
                        }
                        else
                        {
                            ActiveTarget = false;
                        }

                        // A button hit shows its pressed texture and plays the shop click sound
                        // right away.
                        if (hit.collider.tag == "Botton")
                        {
                            ToushTarget = hit.transform;
                            ToushTarget.renderer.material.SetTexture("_MainTex", ((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).PushTexture);
                            ((ShopSoundControlSc)GameObject.Find("Main Camera").GetComponent(typeof(ShopSoundControlSc))).BtnClk();
                        }
                    }
                }

                if (ActiveTarget)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
                        if (this.ActiveMassive)
                        {
                            // Scrolling is ignored while the stats display has control disabled.
                            if (StatsDisplay.ControlActive)
                            {
                                this.touchDeltaPosition = Input.GetTouch(0).deltaPosition;

                                // Step in world units is the fraction of the screen width times
                                // 5.5 for the shop or 8 for the others. For example, 108 px on a
                                // 1080 px wide screen moves a stats list 0.8 units.
                                float step = 0f;

                                if (this.ActiveMassive == this.ShopCellMassive)
                                {
                                    step = (touchDeltaPosition.x / Screen.width) * 5.5f;
                                }
                                else
                                {
                                    step = (touchDeltaPosition.x / Screen.width) * 8;
                                }

                                // Limits are checked before each move, so a step can end beyond
                                // them. The ability list is held between −1.75 and 1.07 local x,
                                // and the character list between −7.3 and 1.07.
                                if (this.ActiveMassive == this.AbilityStatsMassive)
                                {
                                    if (touchDeltaPosition.x > 0)
                                    {
                                        if (this.ActiveMassive.localPosition.x < 1.07f)
                                        {
                                            this.ActiveMassive.Translate(step, 0, 0);
                                        }
                                    }
                                    else
                                    {
                                        if (this.ActiveMassive.localPosition.x > -1.75f)
                                        {
                                            this.ActiveMassive.Translate(step, 0, 0);
                                        }
                                    }
                                }

                                if (this.ActiveMassive == this.CharactersStatsMassive)
                                {
                                    if (touchDeltaPosition.x > 0)
                                    {
                                        if (this.ActiveMassive.localPosition.x < 1.07f)
                                        {
                                            this.ActiveMassive.Translate(step, 0, 0);
                                        }
                                    }
                                    else
                                    {
                                        if (this.ActiveMassive.localPosition.x > -7.3f)
                                        {
                                            this.ActiveMassive.Translate(step, 0, 0);
                                        }
                                    }
                                }

                                // The shop list has no scroll limits.
                                if (this.ActiveMassive == this.ShopCellMassive)
                                {
                                    this.ActiveMassive.Translate(step, 0, 0);
                                }

                                if (!wasMoved)
                                {
                                    // More than half a pixel of movement in one frame turns the
                                    // touch into a drag, so lifting it no longer counts as a tap.
                                    if (Mathf.Abs(touchDeltaPosition.x) > 0.5f)
                                    {
                                        wasMoved = true;
                                    }
                                }
                            }
                        }
                    }

                    if (Input.GetTouch(0).phase == TouchPhase.Ended)
                    {
                        // Clearing timetSet makes the next frame without a touch record the
                        // release time for the decay.
                        timetSet = false;
                        ActiveTarget = false;

                        // The flick speed is half of the last frame's step. A last delta of 2 px
                        // or less gives no inertia and zeroes the stored delta, which also removes
                        // its extra hold time from the decay.
                        if (Mathf.Abs(touchDeltaPosition.x) > 2)
                        {
                            if (this.ActiveMassive == this.ShopCellMassive)
                            {
                                SlidePow = (touchDeltaPosition.x / Screen.width) * 5.5f * 0.5f;
                            }
                            else
                            {
                                SlidePow = (touchDeltaPosition.x / Screen.width) * 8 * 0.5f;
                            }
                        }
                        else
                        {
                            SlidePow = 0;
                            touchDeltaPosition.x = 0;
                        }

                        if (!wasMoved)
                        {
                            if (ToushTarget)
                            {
                                StartCoroutine(BottonRelease());
                            }

                            // A tap with no drag selects the stats cell whose collider the ray hit
                            // at Began. The selection goes by the collider's name.
                            if (hit.collider.name == "StatsCell")
                            {
                                if (StatsDisplay)
                                {
                                    StatsDisplay.SelectedCell = hit.collider.transform;
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
                        if (!wasMoved)
                        {
                            if (Mathf.Abs(touchDeltaPosition.x) > 3f)
                            {
                                wasMoved = true;
                            }
                        }
                    }

                    // Buttons in this mode are released whenever a target is still set. Drag
                    // distance does not cancel them here.
                    if (Input.GetTouch(0).phase == TouchPhase.Ended)
                    {
                        if (ToushTarget)
                        {
                            StartCoroutine(BottonRelease());
                        }
                    }
                }
            }
            else
            {
                // Inertia branch, which runs on every frame without exactly one touch.
                if (!timetSet)
                {
                    timetSet = true;
                    timet = Time.time;
                }

                if (timetSet)
                {
                    if (wasMoved)
                    {
                        // Mathf.Lerp clamps t to 0..1. SlidePow stays unchanged until t turns
                        // positive, then shrinks by the fraction t each frame and is zero once t
                        // reaches 1. For example, a last delta of 100 px holds full speed for 0.2
                        // s, and at 0.7 s each frame halves it.
                        SlidePow = Mathf.Lerp(SlidePow, 0f, Time.time - (timet + (Mathf.Abs(touchDeltaPosition.x * 0.002f))));

                        // The same per-list limits as the drag above, chosen by the sign of
                        // SlidePow.
                        if (this.ActiveMassive == this.AbilityStatsMassive)
                        {
                            if (SlidePow > 0)
                            {
                                if (this.ActiveMassive.localPosition.x < 1.07f)
                                {
                                    this.ActiveMassive.Translate(SlidePow, 0, 0);
                                }
                            }
                            else
                            {
                                if (this.ActiveMassive.localPosition.x > -1.75f)
                                {
                                    this.ActiveMassive.Translate(SlidePow, 0, 0);
                                }
                            }
                        }

                        if (this.ActiveMassive == this.CharactersStatsMassive)
                        {
                            if (SlidePow > 0)
                            {
                                if (this.ActiveMassive.localPosition.x < 1.07f)
                                {
                                    this.ActiveMassive.Translate(SlidePow, 0, 0);
                                }
                            }
                            else
                            {
                                if (this.ActiveMassive.localPosition.x > -7.3f)
                                {
                                    this.ActiveMassive.Translate(SlidePow, 0, 0);
                                }
                            }
                        }

                        if (this.ActiveMassive == this.ShopCellMassive)
                        {
                            this.ActiveMassive.Translate(SlidePow, 0, 0);
                        }
                    }
                }
            }
        }

        // Objectives mode. On the frame the list is first found, any scroll or inertia state is
        // reset.
        if (TouchControlType == 4)
        {
            if (!ObjMassive)
            {
                ObjMassive = GameObject.Find("ObjMassiveHolder").transform;
                timetSet = false;
                ActiveTarget = false;
            }

            int touchCount = Input.touchCount;

            if (touchCount == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    ToushTarget = null;
                    tochx = 0;
                    tochy = 0;
                    // StatCamera is expected to be the objectives camera that ObjectivesIni set.
                    Ray ray = StatCamera.camera.ScreenPointToRay(Input.GetTouch(0).position);

                    if (Physics.Raycast(ray, out hit))
                    {
                        if (hit.collider.tag == "MenuScrolebl")
                        {
                            // timetSet is cleared here rather than on Ended, so the first frame
                            // without a touch after this drag records the release time.
                            timetSet = false;
                            wasMoved = false;
                            SlidePow = 0;
                            touchDeltaPosition.y = 0;
                            ActiveTarget = true;
                        }

                        if (hit.collider.tag == "Botton")
                        {
                            ToushTarget = hit.transform;
                            ToushTarget.renderer.material.SetTexture("_MainTex", ((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).PushTexture);
                        }
                    }
                }

                if (ActiveTarget)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
                        this.touchDeltaPosition = Input.GetTouch(0).deltaPosition;

                        if (ObjMassive)
                        {
                            // Each pixel of vertical drag moves the list 0.006 units, so 50 px
                            // moves it 0.3. Upward moves stop at local y 16 and downward moves at
                            // 1.4.
                            if (touchDeltaPosition.y > 0)
                            {
                                if (ObjMassive.localPosition.y < 16)
                                {
                                    ObjMassive.Translate(0f, touchDeltaPosition.y * 0.006f, 0f);
                                }
                            }
                        }

                        if (ObjMassive)
                        {
                            if (touchDeltaPosition.y < 0)
                            {
                                if (ObjMassive.localPosition.y > 1.4f)
                                {
                                    ObjMassive.Translate(0f, touchDeltaPosition.y * 0.006f, 0f);
                                }
                            }
                        }

                        if (!wasMoved)
                        {
                            if (Mathf.Abs(touchDeltaPosition.y) > 3f)
                            {
                                // More than 3 px in one frame marks the touch as a drag, which
                                // later allows inertia.
                                wasMoved = true;
                            }
                        }
                    }
                    if (Input.GetTouch(0).phase == TouchPhase.Ended)
                    {
                        // The flick keeps the raw last-frame pixel delta. A slow release of 2 px
                        // or less leaves SlidePow at the value set at Began.
                        if (Mathf.Abs(touchDeltaPosition.y) > 2)
                        {
                            SlidePow = touchDeltaPosition.y;
                        }

                        ActiveTarget = false;
                    }
                }
                else
                {
                    // A touch that did not start on the list tracks a button, cancelling it after
                    // 40 px of summed drag just as in mode 2.
                    if (Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
                        this.touchDeltaPosition = Input.GetTouch(0).deltaPosition;
                        tochx += this.touchDeltaPosition.x;
                        tochy += this.touchDeltaPosition.y;
                        if (ToushTarget)
                        {
                            if (Mathf.Abs(tochx + tochy) > 40)
                            {
                                ToushTarget.renderer.material.SetTexture("_MainTex", ((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).MainTexture);
                                ToushTarget = null;
                            }
                        }
                    }
                    
                    if (Input.GetTouch(0).phase == TouchPhase.Ended)
                    {
                        if (ToushTarget)
                        {
                            StartCoroutine(BottonRelease());
                        }
                    }
                }
            }
            else
            {
                if (!timetSet)
                {
                    timetSet = true;
                    timet = Time.time;
                }

                if (timetSet)
                {
                    if (wasMoved)
                    {
                        // The same clamped decay as in mode 3, but driven by the vertical delta.
                        SlidePow = Mathf.Lerp(SlidePow, 0f, Time.time - (timet + (Mathf.Abs(touchDeltaPosition.y * 0.002f))));

                        if (ObjMassive)
                        {
                            if (SlidePow > 0)
                            {
                                if (ObjMassive.localPosition.y < 16)
                                {
                                    // SlidePow is in pixels here, so a 20 px flick first moves the
                                    // list 0.04 units per frame.
                                    ObjMassive.Translate(0f, SlidePow * 0.002f, 0f);
                                }
                            }
                        }

                        if (ObjMassive)
                        {
                            if (SlidePow < 0)
                            {
                                if (ObjMassive.localPosition.y > 1.4f)
                                {
                                    ObjMassive.Translate(0f, SlidePow * 0.002f, 0f);
                                }
                            }
                        }
                    }
                }
            }
        }

        // General GUI button mode. Unlike mode 2, it plays the click through the "Sound" object,
        // checks that BottonSc exists before changing textures, and does not flip types 51/52 on
        // press.
        if (TouchControlType == 5)
        {
            int touchCount = Input.touchCount;

            if (touchCount == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    ToushTarget = null;
                    tochx = 0;
                    tochy = 0;

                    Ray ray = StatCamera.camera.ScreenPointToRay(Input.GetTouch(0).position);

                    if (Physics.Raycast(ray, out hit))
                    {
                        #region touch botton
                        if (hit.collider)
                        {
                            if (hit.collider.tag == "Botton")
                            {
                                ((SoundSc)GameObject.Find("Sound").GetComponent(typeof(SoundSc))).PlayManuClick();
                                ToushTarget = hit.transform;

                                if (ToushTarget.GetComponent(typeof(BottonSc)))
                                {
                                    ToushTarget.renderer.material.SetTexture("_MainTex", ((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).PushTexture);
                                }
                            }
                        }
                        #endregion
                    }
                }

                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    this.touchDeltaPosition = Input.GetTouch(0).deltaPosition;
                    tochx += this.touchDeltaPosition.x;
                    tochy += this.touchDeltaPosition.y;

                    if (ToushTarget)
                    {
                        if (Mathf.Abs(tochx + tochy) > 40)
                        {
                            if (ToushTarget.GetComponent(typeof(BottonSc)))
                            {
                                ToushTarget.renderer.material.SetTexture("_MainTex", ((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).MainTexture);
                            }

                            ToushTarget = null;
                        }
                    }
                }

                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    if (ToushTarget)
                    {
                        StartCoroutine(BottonRelease());
                    }
                }
            }
        }
    }
    #endregion

    #region Buttons Hightlite
    /// <summary>
    /// Coroutine started on release. It reads the BottonSc.Type of ToushTarget and runs every block
    /// that matches; these are separate if statements, not a chain, so type 10 runs two blocks.
    /// Only type 3 waits; every other type finishes inside the StartCoroutine call. Callers check
    /// ToushTarget before starting it.
    /// </summary>
    public virtual IEnumerator BottonRelease()
    {
        BottonSc btcs = (BottonSc)ToushTarget.GetComponent(typeof(BottonSc));

        // A target without BottonSc gets no release handling.
        if (btcs == null)
        {
            yield break;
        }
        else
        {
            // Ordinary buttons return to their idle texture. Types 51/52 get theirs from the audio
            // state below.
            if (btcs.Type != 51 && btcs.Type != 52)
            {
                ToushTarget.renderer.material.SetTexture("_MainTex", btcs.MainTexture);
            }
                
            if (btcs.Type == 51)
            {
                // Toggles music from the stored flag and saves it at once. PlayerPrefs.GetInt
                // returns 0 for a missing key, so the first press turns music on; stored values
                // other than 0 or 1 change nothing. PushTexture marks the muted state.
                if (PlayerPrefs.GetInt("MusicOn") == 1)
                {
                    PlayerPrefs.SetInt("MusicOn", 0);
                    PlayerPrefs.Save();

                    ToushTarget.renderer.material.SetTexture("_MainTex", ((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).PushTexture);

                    GameObject.Find("Music").audio.enabled = false;
                    ((MusicControlSc)GameObject.Find("Music").GetComponent(typeof(MusicControlSc))).Active = false;
                }
                else if (PlayerPrefs.GetInt("MusicOn") == 0)
                {
                    PlayerPrefs.SetInt("MusicOn", 1);
                    print("lookAt " + PlayerPrefs.GetInt("MusicOn"));
                    PlayerPrefs.Save();

                    ToushTarget.renderer.material.SetTexture("_MainTex", ((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).MainTexture);

                    GameObject.Find("Music").audio.enabled = true;
                    ((MusicControlSc)GameObject.Find("Music").GetComponent(typeof(MusicControlSc))).Active = true;
                    GameObject.Find("Music").audio.Play();
                }
            }
            
            if (((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type == 52)
            {
                // The int is compared with 0.5, so any positive stored value counts as on and is
                // switched off, while 0 or a negative value is switched on.
                if (PlayerPrefs.GetInt("SoundOn") > 0.5f)
                {
                    PlayerPrefs.SetInt("SoundOn", 0);
                    PlayerPrefs.Save();

                    ToushTarget.renderer.material.SetTexture("_MainTex", ((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).PushTexture);

                    // In the "Main" scene every named audio source, and the magnet clone if one
                    // exists, is muted. In other scenes only the "Sound" object is.
                    if (Application.loadedLevelName == "Main")
                    {
                        GameObject.Find("Main Camera").audio.enabled = false;
                        ((SoundSc)GameObject.Find("Main Camera").GetComponent(typeof(SoundSc))).SoundActive = false;

                        GameObject.Find("Footsteps").audio.enabled = false;
                        GameObject.Find("Slide").audio.enabled = false;
                        GameObject.Find("Sound").audio.enabled = false;

                        ((SoundSc)GameObject.Find("Sound").GetComponent(typeof(SoundSc))).SoundActive = false;

                        GameObject.Find("Sound").audio.enabled = false;
                        GameObject magnet = GameObject.Find("Magnet(Clone)");

                        if (magnet)
                        {
                            magnet.audio.enabled = false;
                        }
                    }
                    else
                    {
                        GameObject.Find("Sound").audio.enabled = false;
                        ((SoundSc)GameObject.Find("Sound").GetComponent(typeof(SoundSc))).SoundActive = false;
                    }
                }
                else if (PlayerPrefs.GetInt("SoundOn") < 0.5f)
                {
                    PlayerPrefs.SetInt("SoundOn", 1);
                    PlayerPrefs.Save();

                    ToushTarget.renderer.material.SetTexture("_MainTex", ((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).MainTexture);

                    // Turning sound back on in "Main" also restarts the footstep and slide loops,
                    // since they were disabled rather than paused.
                    if (Application.loadedLevelName == "Main")
                    {
                        GameObject.Find("Main Camera").audio.enabled = true;
                        ((SoundSc)GameObject.Find("Main Camera").GetComponent(typeof(SoundSc))).SoundActive = true;

                        GameObject.Find("Footsteps").audio.enabled = true;
                        GameObject.Find("Footsteps").audio.Play();

                        GameObject.Find("Slide").audio.enabled = true;
                        GameObject.Find("Slide").audio.Play();

                        GameObject.Find("Sound").audio.enabled = true;
                        ((SoundSc)GameObject.Find("Sound").GetComponent(typeof(SoundSc))).SoundActive = true;

                        GameObject.Find("Sound").audio.enabled = true;
                        GameObject magnet = GameObject.Find("Magnet(Clone)");

                        if (magnet)
                        {
                            magnet.audio.enabled = true;
                        }
                    }
                    else
                    {
                        GameObject.Find("Sound").audio.enabled = true;
                        ((SoundSc)GameObject.Find("Sound").GetComponent(typeof(SoundSc))).SoundActive = true;
                    }
                }
            }
            
            //MainMenu
            if (((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type == 10)
            {
                // The first type 10 block plays a click through any SoundSc it finds before
                // opening menu selection 8. The later type 10 block sets the same selection again.
                SoundSc SoundScTemp = (SoundSc)GameObject.FindObjectOfType(typeof(SoundSc));

                if (SoundScTemp != null)
                {
                    SoundScTemp.PlayManuClick();
                }

                ((MainMenuSc)GameObject.Find("MainMenu").transform.FindChild("MainMenuGroup").GetComponent(typeof(MainMenuSc))).menuSelection = 8;
            }

            //Play
            if (((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type == 1)
            {
                // Flags the character holder as coming from a sub-menu before loading "Main".
                if (!LevelLoad)
                {
                    Singleton<CharactersHolder>.Instance.isFromSubMenu = true;
                    Application.LoadLevel("Main");
                    LevelLoad = true;
                }
            }

            //Store
            if (((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type == 2)
            {
                if (!LevelLoad)
                {
                    // LevelLoad is set first so that a repeated press during the fade does
                    // nothing.
                    LevelLoad = true;

                    // In the "Main" scene the fade object is set to black first and then to half
                    // white.
                    if (Application.loadedLevelName == "Main")
                    {
                        ((WhiteBodySc)GameObject.Find("WhiteBody").GetComponent(typeof(WhiteBodySc))).imblack();
                    }

                    ((WhiteBodySc)GameObject.Find("WhiteBody").GetComponent(typeof(WhiteBodySc))).HalfWayWhite();
                    ((WhiteBodySc)GameObject.Find("loading-separate02").GetComponent(typeof(WhiteBodySc))).FullMed();

                    PlayerPrefs.SetInt("CameFromStat", 1);
                    Application.LoadLevel("ShopTransScene");
                }
            }
            
            //Buy Buttons
            if (((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type == 222)
            {
                if (!LevelLoad)
                {
                    LevelLoad = true;

                    if (Application.loadedLevelName == "Main")
                    {
                        ((WhiteBodySc)GameObject.Find("WhiteBody").GetComponent(typeof(WhiteBodySc))).imblack();
                    }

                    ((WhiteBodySc)GameObject.Find("WhiteBody").GetComponent(typeof(WhiteBodySc))).HalfWayWhite();

                    PlayerPrefs.SetInt("CameFromStat", 1);
                    // Same route as the store button, plus a flag that tells the shop scene to
                    // open the in-app section.
                    PlayerPrefs.SetInt("ShoptoInapp", 1);
                    Application.LoadLevel("ShopTransScene");                    
                }
            }

            //try again
            if (((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type == 3)
            {
                StartCoroutine(((WhiteBodySc)GameObject.Find("WhiteBody").GetComponent(typeof(WhiteBodySc))).White());

                // The white fade starts first and runs for 0.3 s before DeathStat restarts. No later
                // block is for this button, and Update may have changed ToushTarget meanwhile.
                yield return new WaitForSeconds(0.30f);

                StartCoroutine(((DeathStatSc)GameObject.Find("DeathStat").GetComponent(typeof(DeathStatSc))).iniAfterObj());
                yield break;
            }

            //Stats Tab
            if (((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type == 4)
            {
                // Tabs switch only while the stats display accepts input. Type 4 selects the
                // ability list with calling control 2, and type 5 the character list with 1.
                if (((StatDisplaySc)GameObject.Find("StatsDisplay").GetComponent(typeof(StatDisplaySc))).ControlActive)
                {
					((StatDisplaySc)GameObject.Find("StatsDisplay").GetComponent(typeof(StatDisplaySc))).TempCallingControl = 2;
					ActiveMassive = AbilityStatsMassive;
				}
			}

            //Ch Tab
            if (((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type == 5)
            {
                if (((StatDisplaySc)GameObject.Find("StatsDisplay").GetComponent(typeof(StatDisplaySc))).ControlActive)
                {
                    ((StatDisplaySc)GameObject.Find("StatsDisplay").GetComponent(typeof(StatDisplaySc))).TempCallingControl = 1;
                    ActiveMassive = CharactersStatsMassive;
                }
			}

            //Back
            if (((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type == 6)
            {
                if (!LevelLoad)
                {
                    if (((StatDisplaySc)GameObject.Find("StatsDisplay").GetComponent(typeof(StatDisplaySc))).ControlActive)
                    {
                        // 0 returns to "mainMenu" and 1 to "StatScene". Any other value loads
                        // nothing but still disables control and sets LevelLoad, so the button
                        // stops responding.
                        int CameFrom = PlayerPrefs.GetInt("CameFromStat");

                        ((WhiteBodySc)GameObject.Find("BlackBody").GetComponent(typeof(WhiteBodySc))).HalfWayWhite();
                        ((StatDisplaySc)GameObject.Find("StatsDisplay").GetComponent(typeof(StatDisplaySc))).ControlActive = false;

                        if (CameFrom == 0)
                        {
                            Singleton<CharactersHolder>.Instance.isFromSubMenu = true;
                            Application.LoadLevel("mainMenu");
                        }

                        if (CameFrom == 1)
                        {
                            Application.LoadLevel("StatScene");
                        }

                        LevelLoad = true;
                    }
                }
            }

            //Upgrade
            if (((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type == 7)
            {
                // The upgrade adds a level unless isUseButtonLocked is set.
                if (!isUseButtonLocked)
                {
                    ((StatDisplaySc)GameObject.Find("StatsDisplay").GetComponent(typeof(StatDisplaySc))).AddLevel();
                }
			}
            
            //In App shop from Stats
            if (((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type == 8)
            {
                // Same as CallShop, but only while the display accepts input.
                if (((StatDisplaySc)GameObject.Find("StatsDisplay").GetComponent(typeof(StatDisplaySc))).ControlActive)
                {
                    StartCoroutine(((StatDisplaySc)GameObject.Find("StatsDisplay").GetComponent(typeof(StatDisplaySc))).CallInAppShop());
                    ActiveMassive = ShopCellMassive;
                }
            }

            //GC
            if (((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type == 9)
            {
                if (!LevelLoad)
                {
                    // Opens the leaderboard through Unity's Social API.
                    Social.ShowLeaderboardUI();
                }
            }

            //Social
            if (((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type == 10)
            {
                ((MainMenuSc)GameObject.Find("MainMenu").transform.FindChild("MainMenuGroup").GetComponent(typeof(MainMenuSc))).menuSelection = 8;
            }
            
            //FB
            if (((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type == 11)
            {
                // OK on the Facebook popup hides it, clears the LevelLoad that type 41 set, and
                // starts the Facebook flow.
                LevelLoad = false;
                GameObject socPopUp = GameObject.Find("SocialpopUp");

                socPopUp.renderer.enabled = false;

                socPopUp.transform.FindChild("SocOk").renderer.enabled = false;
                socPopUp.transform.FindChild("SocOk").collider.enabled = false;
                socPopUp.transform.FindChild("SocNo").renderer.enabled = false;
                socPopUp.transform.FindChild("SocNo").collider.enabled = false;
                socPopUp.transform.FindChild("PopUpText").renderer.enabled = false;

                ((mySocialControlSc)GameObject.Find("FacebookEventListener").GetComponent(typeof(mySocialControlSc))).FaceBookIni();
            }
            
            //Tweet
            if (((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type == 12)
            {
                // Same popup teardown as type 11, followed by the tweet coroutine.
                LevelLoad = false;
                GameObject socPopUp = GameObject.Find("SocialpopUp");


                socPopUp.renderer.enabled = false;
                socPopUp.transform.FindChild("SocOk").renderer.enabled = false;
                socPopUp.transform.FindChild("SocOk").collider.enabled = false;
                socPopUp.transform.FindChild("SocNo").renderer.enabled = false;
                socPopUp.transform.FindChild("SocNo").collider.enabled = false;
                socPopUp.transform.FindChild("PopUpText").renderer.enabled = false;

                StartCoroutine(((mySocialControlSc)GameObject.Find("FacebookEventListener").GetComponent(typeof(mySocialControlSc))).Tweet());
            }

            //MainMenu from desth screen or fast pouse menu
            if (((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type == 13)
            {
                if (!LevelLoad)
                {
                    LevelLoad = true;
                    SoundSc SoundScTemp = (SoundSc)GameObject.FindObjectOfType(typeof(SoundSc));

                    if (SoundScTemp != null)
                    {
                        SoundScTemp.PlayManuClick();
                    }

                    Application.LoadLevel("mainMenu");
                }
            }

            //MainMenu from Game
            if (((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type == 14)
            {
                // No LevelLoad guard here. The pause-deactivation coroutine is started on the menu
                // group after the load call.
                Singleton<CharactersHolder>.Instance.isFromSubMenu = true;
                SoundSc SoundScTemp = (SoundSc)GameObject.FindObjectOfType(typeof(SoundSc));

                if (SoundScTemp != null)
                {
                    SoundScTemp.PlayManuClick();
                }

                Application.LoadLevel("Main");
                StartCoroutine(((MainMenuSc)GameObject.Find("MainMenu").transform.FindChild("MainMenuGroup").GetComponent(typeof(MainMenuSc))).PouseDeac());
            }

            //In app sho CALL!!
            if (((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type == 21)
            {
                if (!LevelLoad)
                {
                    LevelLoad = true;
                    // LevelLoad is set before the shop coroutine's 0.66 s wait, so the button
                    // cannot queue a second shop load.
                    StartCoroutine(Shopini());
                }
            }

            //Objectives
            if (((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type == 22)
            {
                if (!LevelLoad)
                {
                    Application.LoadLevel("TransScene");
                    LevelLoad = true;
                }
            }

            //Objectives
            if (((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type == 23)
            {
                if (!LevelLoad)
                {
                    // Records that the objectives scene was entered from the menu before loading
                    // its transition scene.
                    PlayerPrefs.SetInt("CameFromObjMenu", 1);

                    Application.LoadLevel("ObjTrans");
                    LevelLoad = true;
                }
            }

            //Objectives - from Stats
            if (((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type == 24)
            {
                // Closes the objectives overlay and returns to GUI mode 5.
                ObjectivesOff();
            }
            
            //Stats CALL!!
            if (((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type == 25)
            {
                if (!LevelLoad)
                {
                    StatsiniIni();
                }
            }
            
            //Stats - from Stats
            if (((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type == 26)
            {
                // Plays the click and then closes the stats overlay, the same as ResumeFromStats.
                SoundSc SoundScTemp = (SoundSc)GameObject.Find("Sound").GetComponent(typeof(SoundSc));
                SoundScTemp.PlayManuClick();

                StatsOff();
            }

            //Back from Stats to MainMenu
            if (((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type == 31)
            {
                if (!LevelLoad)
                {
                    Singleton<CharactersHolder>.Instance.isFromSubMenu = true;
                    // Ends the commercial controller's ads and mutes the music before going back
                    // to "Main".
                    Singleton<CommercialController>.Instance.EndUpAllCommercial();

                    GameObject.Find("Music").audio.mute = true;
                    Application.LoadLevel("Main");
                    LevelLoad = true;
                }
            }

            //FB POPUP
            if (((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type == 41)
            {
                // Shows the shared social popup and retargets its OK button to type 11 (Facebook)
                // or, in the next block, 12 (tweet). The same child button therefore performs
                // whichever action opened the popup. LevelLoad stays set until one of the closing
                // types clears it.
                if (!LevelLoad)
                {
                    LevelLoad = true;
                    GameObject socPopUp = GameObject.Find("SocialpopUp");


                    socPopUp.renderer.enabled = true;
                    socPopUp.transform.FindChild("SocOk").renderer.enabled = true;
                    socPopUp.transform.FindChild("SocOk").collider.enabled = true;
                    ((BottonSc)socPopUp.transform.FindChild("SocOk").GetComponent(typeof(BottonSc))).Type = 11;
                    socPopUp.transform.FindChild("SocNo").renderer.enabled = true;
                    socPopUp.transform.FindChild("SocNo").collider.enabled = true;
                    socPopUp.transform.FindChild("PopUpText").renderer.enabled = true;
                }
            }

            //tweet POPUP
            if (((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type == 42)
            {
                if (!LevelLoad)
                {
                    LevelLoad = true;
                    GameObject socPopUp = GameObject.Find("SocialpopUp");


                    socPopUp.renderer.enabled = true;
                    socPopUp.transform.FindChild("SocOk").renderer.enabled = true;
                    socPopUp.transform.FindChild("SocOk").collider.enabled = true;
                    ((BottonSc)socPopUp.transform.FindChild("SocOk").GetComponent(typeof(BottonSc))).Type = 12;
                    socPopUp.transform.FindChild("SocNo").renderer.enabled = true;
                    socPopUp.transform.FindChild("SocNo").collider.enabled = true;
                    socPopUp.transform.FindChild("PopUpText").renderer.enabled = true;
                }
            }
            
            //off rate POPUP
            if (((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type == 43)
            {
                // Closes the popup without rating, hides the stars if present and clears the
                // rate-popup flag.
                GameObject socPopUp = GameObject.Find("SocialpopUp");

                LevelLoad = false;

                socPopUp.renderer.enabled = false;
                socPopUp.transform.FindChild("SocOk").renderer.enabled = false;
                socPopUp.transform.FindChild("SocOk").collider.enabled = false;
                socPopUp.transform.FindChild("SocNo").renderer.enabled = false;
                socPopUp.transform.FindChild("SocNo").collider.enabled = false;
                socPopUp.transform.FindChild("PopUpText").renderer.enabled = false;

                Transform Stars = socPopUp.transform.FindChild("Stars");
                
                if (Stars) Stars.renderer.enabled = false;

                PlayerPrefs.SetInt("RatePopUpCall", 0);
            }

            // rate the game
            if (((BottonSc)ToushTarget.GetComponent(typeof(BottonSc))).Type == 55)
            {
                // This path expects the popup to have a "Stars" child. It then opens the store
                // rating link and records that the player rated.
                GameObject socPopUp = GameObject.Find("SocialpopUp");

                LevelLoad = false;

                socPopUp.renderer.enabled = false;
                socPopUp.transform.FindChild("SocOk").renderer.enabled = false;
                socPopUp.transform.FindChild("SocOk").collider.enabled = false;
                socPopUp.transform.FindChild("SocNo").renderer.enabled = false;
                socPopUp.transform.FindChild("SocNo").collider.enabled = false;
                socPopUp.transform.FindChild("PopUpText").renderer.enabled = false;
                socPopUp.transform.FindChild("Stars").renderer.enabled = false;
                Application.OpenURL(CharactersHolder.rateLink);
                PlayerPrefs.SetInt("Rated", 1);
            }
        }
        
        yield break;
    }
    #endregion

    #region Objective Calls
    /// <summary>
    /// Opens the objectives overlay. The main camera is turned off, and any previous "Obj" instance
    /// is destroyed and replaced by a fresh prefab at the objectives camera's origin. The camera
    /// becomes the raycast camera, and mode 4 starts on the next Update. Destroy takes effect later
    /// in the frame, so the old and new objects briefly share the name.
    /// </summary>
    public virtual void ObjectivesIni()
    {
        GameObject.Find("Main Camera").camera.enabled = false;

        Transform ObjCamera = GameObject.Find("ObjCamera").transform;

        GameObject ObjTemp = GameObject.Find("Obj");

        if (ObjTemp)
        {
            Destroy(ObjTemp);
        }

        Transform ObjTransform = null;
        ObjTransform = (Transform)Instantiate(((PrefabHolderSc)GameObject.Find("MainMenuPrefabHolder").GetComponent(typeof(PrefabHolderSc))).ObjectivesPrefab, transform.position, transform.rotation);

        ObjTransform.name = "Obj";
        ObjTransform.parent = ObjCamera;

        ObjTransform.transform.localPosition = new Vector3(0f, 0f, 0f);

        ObjCamera.camera.enabled = true;

        this.StatCamera = ObjCamera;

        this.TouchControlType = 4;
    }
    
    /// <summary>
    /// Reverses ObjectivesIni and hands input to GUI mode 5 through the GUI camera.
    /// </summary>
    public virtual void ObjectivesOff()
    {
        GameObject.Find("ObjCamera").camera.enabled = false;
        Destroy(GameObject.Find("Obj"));
        GameObject.Find("Main Camera").camera.enabled = true;

        StatCamera = GameObject.Find("GUI Camera").transform;

        this.TouchControlType = 5;
    }
    #endregion

    #region Stats Calls
    /// <summary>
    /// Opens the stats overlay. It turns off both the main and GUI cameras, instantiates the stats
    /// prefab under the stats camera, and switches to button mode 2 with that camera.
    /// </summary>
    public virtual void StatsiniIni()
    {
        GameObject.Find("Main Camera").camera.enabled = false;
        Transform StatsCamera = GameObject.Find("StatsCamera").transform;
        Transform StatsTransform = null;
        StatsTransform = (Transform)Instantiate(((PrefabHolderSc)GameObject.Find("MainMenuPrefabHolder").GetComponent(typeof(PrefabHolderSc))).StatsPrefab, transform.position, transform.rotation);

        StatsTransform.name = "Stats";
        StatsTransform.parent = StatsCamera;
        StatsTransform.transform.localPosition = new Vector3(0f, 0f, 0f);

        StatsCamera.camera.enabled = true;
        GameObject.Find("GUI Camera").camera.enabled = false;

        StatCamera = StatsCamera;

        this.TouchControlType = 2;
    }
    
    /// <summary>
    /// Reverses StatsiniIni. It destroys the overlay, re-enables both cameras and returns to mode
    /// 5.
    /// </summary>
    public virtual void StatsOff()
    {
        GameObject.Find("StatsCamera").camera.enabled = false;
        Destroy(GameObject.Find("Stats"));
        GameObject.Find("Main Camera").camera.enabled = true;
        GameObject.Find("GUI Camera").camera.enabled = true;

        StatCamera = GameObject.Find("GUI Camera").transform;

        this.TouchControlType = 5;
    }
    #endregion

    #region Shop Call
    public virtual IEnumerator Shopini()
    {
        // Any failure while finding the fade objects is swallowed, so the wait and the store load
        // still happen. The yield sits outside the try because C# does not allow yield inside a
        // try that has a catch.
        try
        {
            PlayerPrefs.SetInt("CameFromStat", 0);
            ((WhiteBodySc)GameObject.Find("BlackBody").GetComponent(typeof(WhiteBodySc))).Full();
            ((WhiteBodySc)GameObject.Find("GraficsBody").GetComponent(typeof(WhiteBodySc))).FullMed();
        }
        catch (System.Exception) { }
        yield return new WaitForSeconds(0.66f);
        Application.LoadLevel("StoreKitTestScene33");
    }
    #endregion

    #region Public Functions
    /// <summary>
    /// Opens the in-app shop through the stats display and makes the shop list the one mode 3
    /// scrolls.
    /// </summary>
    public virtual void CallShop()
    {
        StartCoroutine(((StatDisplaySc)GameObject.Find("StatsDisplay").GetComponent(typeof(StatDisplaySc))).CallInAppShop());
        ActiveMassive = ShopCellMassive;
    }

    public virtual void ToMainMenuFromShop()
    {
        // Returns to StatScene when the holder flags it. Otherwise it follows the same
        // CameFromStat routing as the back button, but without the LevelLoad guard.
        if (((StatHolderSc)GameObject.Find("SceneStatHolder").GetComponent(typeof(StatHolderSc))).ComeFromStats)
        {
            Application.LoadLevel("StatScene");
        }
        else
        {
            if (((StatDisplaySc)GameObject.Find("StatsDisplay").GetComponent(typeof(StatDisplaySc))).ControlActive)
            {
                int CameFrom = PlayerPrefs.GetInt("CameFromStat");

                ((WhiteBodySc)GameObject.Find("BlackBody").GetComponent(typeof(WhiteBodySc))).HalfWayWhite();

                ((StatDisplaySc)GameObject.Find("StatsDisplay").GetComponent(typeof(StatDisplaySc))).ControlActive = false;

                if (CameFrom == 0)
                {
                    Singleton<CharactersHolder>.Instance.isFromSubMenu = true;
                    Application.LoadLevel("mainMenu");
                }

                if (CameFrom == 1)
                {
                    Application.LoadLevel("StatScene");
                }

                LevelLoad = true;
            }
        }
    }

    /// <summary>
    /// Guarded return to the main menu, marking the return as coming from a sub-menu.
    /// </summary>
    public virtual void ToMainMenuFromDieMenu()
    {
        if (!LevelLoad)
        {
            LevelLoad = true;
            Singleton<CharactersHolder>.Instance.isFromSubMenu = true;
            Application.LoadLevel("mainMenu");
        }
    }

    public virtual void FromMainMenu()
    {
        // Having StatCamera on the stats camera means the stats overlay is open, so the menu
        // action closes it. Otherwise it asks to quit the game.
        Transform StatsCamera = GameObject.Find("StatsCamera").transform;

        if (StatCamera == StatsCamera)
        {
            StatsOff();
        }
        else
        {
            quitGamePopUp.popOkCallback = quitGame;
            quitGamePopUp.ShowMe(string.Empty, "Are you sure you\nwant to quit?");
        }
    }

    public virtual void ResumFromObjective()
    {
        // The calling control changes only while the display accepts input, but the ability list
        // becomes active in either case.
        if (((StatDisplaySc)GameObject.Find("StatsDisplay").GetComponent(typeof(StatDisplaySc))).ControlActive)
        {
			((StatDisplaySc)GameObject.Find("StatsDisplay").GetComponent(typeof(StatDisplaySc))).TempCallingControl = 2;
        }

        ActiveMassive = AbilityStatsMassive;
    }

    public virtual void ResumeFromStats()
    {
        SoundSc SoundScTemp = (SoundSc)GameObject.Find("Sound").GetComponent(typeof(SoundSc));
        SoundScTemp.PlayManuClick();

        StatsOff();
    }

    public virtual void ToPauseFromGame()
    {
    }

    public virtual void quitGame()
    {
        // Saves PlayerPrefs before quitting so the latest toggles and flags persist.
        PlayerPrefs.Save();
        Application.Quit();
    }

    #endregion

    # region Connection with Maine menu group
    /// <summary>
    /// These entry points for the main menu group match button types 22, 23, 25 and 21, but they
    /// skip the LevelLoad check.
    /// </summary>
    public virtual void OnPlay()
    {
        Application.LoadLevel("TransScene");
        LevelLoad = true;
    }

    public virtual void OnObjective()
    {
        PlayerPrefs.SetInt("CameFromObjMenu", 1);

        Application.LoadLevel("ObjTrans");
        LevelLoad = true;
    }

    public virtual void OnStats()
    {
        StatsiniIni();
    }

    public virtual void OnStore()
    {
        LevelLoad = true;
        StartCoroutine(Shopini());
    }

    public virtual void Main()
    {
    }
    #endregion
}

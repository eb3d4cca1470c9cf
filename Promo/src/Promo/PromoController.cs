/*
 * Shows a full-screen promo overlay drawn by its own orthographic camera on layer 5. Enabling it
 * builds textured planes for borders, a rotating background slide, an action button and a close
 * button, then lays them out against the view edges. Each frame while enabled, a capped state
 * timer drives curve-based intro animations, and a touch released on either button hides the
 * overlay again. Start must run before DisplayPromo, because layout and input use the camera and
 * input processor it creates. State changes go through the state property, which toggles the
 * GameObject and rebuilds on enable.
 */
using System;
using UnityEngine;

namespace Promo
{
    public class PromoController : MonoBehaviour
    {
        /// <summary>
        /// Seconds over which the action button curves are sampled; elapsed state time is divided
        /// by it to get curve time.
        /// </summary>
        private const float     ButtonAnimationTime     = 0.7f;
        /// <summary>
        /// Layer shared by the camera, this object and every plane; the camera's culling mask
        /// renders only this layer.
        /// </summary>
        private const int       Layer                   = 5;

        public Texture2D[]      backgroundTextures      = null;
        public Texture2D        actionButtonTexture     = null;
        public Texture2D        closeButtonTexture      = null;
        public Texture2D        blackBordersTexture     = null;

        public Mesh             planeMesh               = null;
        public Material         guiMaterial             = null;

        public CurveConfig      actionButtonAnimationsScaleY = null;
        public CurveConfig      actionButtonAnimationsScaleX = null;
        public CurveConfig      closeButtonAnimations        = null;

        private Promo.InputProcessorTouch   mInputProcessor;

        private Camera          mCamera;
        private State           mState;
        private float           mStateTime;
        private GameObject      mBackground;
        private GameObject      mBlackBorders;

        private GameObject      mActionButton;
        private BoxCollider     mActionButtonCollider;
        private GameObject      mCloseButton;
        private BoxCollider     mCloseButtonCollider;

        float mActionButtonAnimation;

        /// <summary>
        /// Scale the action button gets from its texture aspect when first created; each build
        /// restores it before layout.
        /// </summary>
        Vector3 mActionButtonOriginalScale;
        /// <summary>
        /// Scale after fitting to the view width; the intro animation multiplies its x and z by
        /// curve values.
        /// </summary>
        Vector3 mActionButtonOptimizedScale;
        /// <summary>
        /// Resting world position of the close button, computed in layout; its slide animation ends
        /// here.
        /// </summary>
        Vector3 mCloseButtonAnchorPosition;

        /// <summary>
        /// Set on the first Began phase and cleared only on a Canceled phase; while it is set,
        /// further Began phases leave mInitialTouchPosition unchanged.
        /// </summary>
        private bool            mTouchBegan;
        private Vector2         mInitialTouchPosition;

        #region External calls

        private enum State
        {
            None,
            Disabled,
            Enabled
        }

        public bool     isEnable
        {
            get
            {
                return (state == State.Enabled);
            }
        }

        /// <summary>
        /// A new value resets the state timer and activates the GameObject only for Enabled;
        /// entering Enabled rebuilds all planes and layout. Start moves from None to Disabled, so
        /// the object stays hidden until DisplayPromo.
        /// </summary>
        private State   state
        {
            get
            {
                return mState;
            }
            set
            {
                if (value == mState)
                {
                    return; // State is the same - no need to process the change.
                }

                mState = value;
                this.gameObject.SetActive(value == State.Enabled);
                mStateTime = 0.0f;

                if (value == State.Enabled)
                {
                    BuildPromo();
                }

            }
        }

        float actionButtonAnimation
        {
            get
            {
                return mActionButtonAnimation;
            }
            set
            {
                if (mActionButtonAnimation == value)
                {
                    return; // State is the same - no need to process the change.
                }

                mActionButtonAnimation = value;
            }
        }

        #endregion External calls

        #region Init

        /// <summary>
        /// The camera must exist before any change to Enabled, because the layout run by BuildPromo
        /// reads it.
        /// </summary>
        public void Start()
        {
            this.gameObject.layer = Layer;

            mInputProcessor = new InputProcessorTouch();

            mCamera = CreateCamera(this.gameObject, "Promo Camera");

            state = State.Disabled;
        }

        #endregion Init

        #region Loop

        public void Update()
        {
            if (state != State.Enabled)
            {
                return; // Needn't to update
            }

            // Each frame adds at most 0.016 s, so a 0.05 s hitch advances the animations by only
            // 0.016 s instead of skipping ahead.
            mStateTime += Mathf.Clamp(Time.deltaTime, 0.0f, 0.016f);
            UpdateAnimation(mStateTime);
            UpdateInput();
        }

        private void UpdateAnimation(float iStateTime)
        {
            // Process Close button animation
            {
                // The close button slides from 0.2 units above its anchor down to the anchor as
                // the curve goes from 0 to 1; Vector3.Lerp clamps the ratio, so curve overshoot is
                // flattened at either end.
                float ratio = closeButtonAnimations.curve.Evaluate(iStateTime);
                mCloseButton.transform.position = Vector3.Lerp(mCloseButtonAnchorPosition + new Vector3(0, 0.2f, 0), mCloseButtonAnchorPosition, ratio);
            }

            // Process Action Button animation
            {
                // Curve time is normalised: at 0.35 s of state time the scale curves are sampled
                // at 0.5.
                float animationTime = iStateTime / ButtonAnimationTime;

                float scaleRatioY = actionButtonAnimationsScaleY.curve.Evaluate(animationTime);
                float scaleRatioX = actionButtonAnimationsScaleX.curve.Evaluate(animationTime);

                // The planes are rotated 90 degrees about x, so local z is the on-screen vertical
                // axis; that is why the Y curve scales z while local y keeps the fitted value.
                mActionButton.transform.localScale = new Vector3(mActionButtonOptimizedScale.x * scaleRatioX, mActionButtonOptimizedScale.y, mActionButtonOptimizedScale.z * scaleRatioY);
            }
        }

        #endregion Loop

        #region State

        public void DisplayPromo()
        {
            state = State.Enabled;
            // Entering Enabled has already rebuilt the layout; this extra Update applies the first
            // animation frame, setting the button scale and close-button position before the next
            // render.
            Update(); // We want immediate update to set some positions.
        }

        #endregion State

        #region Intup

        private void UpdateInput()
        {
            // We can't work without camera
            if (mCamera == null)
            {
                return;
            }

            // Используем Input для отладки в editorе
            if (Application.isEditor)
            {
                if (Input.GetKeyUp(KeyCode.Space))
                {
                    // Editor-only shortcut: releasing Space hides the overlay.
                    state = State.Disabled;
                }
            }

            Touch touch = mInputProcessor.GetTouch();

            if (touch.phase == TouchPhase.Canceled)
            {
                mTouchBegan = false;
            }
            else
            {
                // World space Ray through the touch position.
                Ray touchRay = mCamera.ScreenPointToRay(touch.position);

                // Records where the touch started in viewport coordinates, 0..1 across the camera
                // view.
                if (touch.phase == TouchPhase.Began && mTouchBegan == false)
                {
                    Vector3 touchViewportPosition = mCamera.ScreenToViewportPoint(touch.position);
                    mInitialTouchPosition = new Vector2(touchViewportPosition.x, touchViewportPosition.y);
                    mTouchBegan = true;
                }
                else if (touch.phase == TouchPhase.Ended)
                {
                    Vector3 touchViewportPosition = mCamera.ScreenToViewportPoint(touch.position);
                    // A click is resolved on release, by raycasting the touch ray against the
                    // button colliders.
                    OnInputClick(touchRay);
                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    // NOP
                }
            }

        }

        private void OnInputClick(Ray iTouchRay)
        {
            RaycastHit hit;

            // The action button is tested first, so where the two colliders overlap the action
            // wins; each raycast stops at 100 units.
            if (mActionButtonCollider.Raycast(iTouchRay, out hit, 100.0f))
            {
                state = State.Disabled;

                // Opens a store page, then stores 1 under a PlayerPrefs key to record the click.
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.torritix.ZombieRun2");
                PlayerPrefs.SetInt("ZR2PromoClick", 1);
            }
            else if (mCloseButtonCollider.Raycast(iTouchRay, out hit, 100.0f))
            {
                state = State.Disabled;
            }
        }

        #endregion Intup

        #region Plane
        /// <summary>
        /// Runs each time the overlay is enabled. Black borders and both buttons are created once
        /// and reused, while the background is destroyed and recreated so the next slide can be
        /// shown.
        /// </summary>
        private void BuildPromo()
        {
            // Background black
            if (mBlackBorders == null)
            {
                mBlackBorders = CreatePlaneGOFromTexture(blackBordersTexture, "Black Borders");
                // Ten times the texture-aspect scale, so the border plane reaches well past the
                // view behind the other planes.
                mBlackBorders.transform.localScale = Vector3.one * 10.0f;
            }

            // Background
            {
                // Clear texture
                if (mBackground != null)
                {
                    // Reading renderer.material gave this plane its own material instance, which
                    // is not freed with the GameObject, so it is destroyed explicitly.
                    GameObject.Destroy(mBackground.renderer.material);
                    GameObject.Destroy(mBackground);
                    mBackground = null;
                }

                // Load texture
                int iterator = PlayerPrefs.GetInt("Zr2PromoSlide");
                // Cycles through the slides across sessions: the stored index picks this slide and
                // index plus one is saved. With three textures, a stored 3 wraps to 0 and 1 is
                // saved; a missing key reads as 0.
                if (iterator >= backgroundTextures.Length)
                {
                    iterator = 0;
                }
                PlayerPrefs.SetInt("Zr2PromoSlide", iterator + 1);

                mBackground = CreatePlaneGOFromTexture(backgroundTextures[iterator], "Background");

                float backgroundAspect = 0.5625f;
                // Gives the background a scale of (1.125, 2, 2), replacing the texture-aspect
                // scale set at creation.
                mBackground.transform.localScale = new Vector3(backgroundAspect, 1.0f, 1.0f) * 2.0f;
            }

            // Action button
            if (mActionButton == null)
            {
                mActionButton = CreatePlaneGOFromTexture(actionButtonTexture, "Action Button");
                mActionButtonCollider = mActionButton.AddComponent<BoxCollider>();

                // Captured after CreatePlaneGOFromTexture applied the texture aspect, for example
                // (2, 1, 1) for a 512x256 texture.
                mActionButtonOriginalScale = mActionButton.transform.localScale;
            }
            // Restored on every build because layout and animation overwrite the scale; layout
            // then measures the collider bounds at this scale.
            mActionButton.transform.localScale = mActionButtonOriginalScale;

            // Close button
            if (mCloseButton == null)
            {
                mCloseButton = CreatePlaneGOFromTexture(closeButtonTexture, "Close Button");
                mCloseButtonCollider = mCloseButton.AddComponent<BoxCollider>();

                // Set once; the close button is animated only in position, never in scale.
                mCloseButton.transform.localScale = new Vector3(0.14f, 0.0f, 0.144f);
            }

            // Layout must run after all planes exist, since it reads their collider bounds.
            UpdateGuiPositions();
        }

        private void UpdateGuiPositions()
        {
            ///////////////////////////////////////////////////////////////////////////
            // Установка являющихся общими для нескольких элементов величин
            {
                // Allign camera
                mCamera.transform.localPosition = Vector3.zero;

                // AlignBlackBorders
                mBlackBorders.transform.localPosition = new Vector3(0.0f, 0.0f, 0.99f);

                // AlignBackground
                mBackground.transform.localPosition = new Vector3(0.0f, 0.0f, 0.5f);
            }

            // With z at 0, these are the world positions of the view's bottom-left and top-right
            // corners at the camera plane.
            Vector3 worldBottomLeftCorner       = mCamera.ViewportToWorldPoint(new Vector3(0.0f, 0.0f, 0));
            Vector3 worldTopRightCorner         = mCamera.ViewportToWorldPoint(new Vector3(1.0f, 1.0f, 0));

            // Gap in world units between the close button and the top and right view edges.
            const float margin = 0.02f;

            // AlignActionButton
            {
                Bounds bounds = mActionButton.GetComponent<Collider>().bounds;

                // With the camera at world x 0, the left corner x is minus half the view width, so
                // the view width is twice its negation.
                float screenWidth = -worldBottomLeftCorner.x * 2;

                // A button that fits keeps its size; a wider one is shrunk to the view width.
                mActionButtonOptimizedScale = mActionButtonOriginalScale;
                // The test compares the original x scale, while the ratio uses the measured
                // collider width. For a view 1.125 wide and a button 1.5 wide, the ratio is 0.75
                // and all three axes shrink by it.
                if (mActionButtonOriginalScale.x > screenWidth)
                {
                    float ratio = Mathf.Abs(screenWidth / bounds.size.x);

                    mActionButtonOptimizedScale = mActionButtonOriginalScale * ratio;
                }

                mActionButton.transform.localScale = mActionButtonOptimizedScale;
                // Bounds are read again at the fitted scale, so the vertical placement uses the
                // final height.
                bounds = mActionButton.GetComponent<Collider>().bounds;

                // Collapsed to zero so the button stays invisible until UpdateAnimation scales it
                // up from the curves.
                mActionButton.transform.localScale = Vector3.zero;

                // позиция по Y
                mActionButton.transform.position = new Vector3(0, worldBottomLeftCorner.y + bounds.extents.y, 0);
            }

            {
                // Align Close Button
                Bounds bounds = mCloseButton.GetComponent<Collider>().bounds;

                // Moves in from the top-right corner by half the button size plus the margin, so
                // the button's edges sit 0.02 units inside both view edges.
                mCloseButtonAnchorPosition = worldTopRightCorner + new Vector3(-bounds.extents.x - margin, -bounds.extents.y - margin, 0);
            }
        }

        #endregion Plane

        #region Aux

        private Camera CreateCamera(GameObject iRoot, string iName)
        {
            GameObject cameraGo = new GameObject()
            {
                name = iName
            };
            Camera camera = cameraGo.AddComponent<Camera>();
            cameraGo.transform.parent = iRoot.transform;
            cameraGo.layer = Layer;

            // Clearing only depth draws the overlay over what cameras of lower depth rendered;
            // depth 15 orders it after them.
            camera.clearFlags = CameraClearFlags.Depth;
            camera.backgroundColor = new Color(0, 0, 0, 0);
            camera.orthographic = true;
            camera.cullingMask = 1 << Layer;
            // An event mask of 0 stops this camera from sending mouse events to objects;
            // UpdateInput does its own raycasts instead.
            camera.eventMask = 0;
            camera.orthographicSize = 1.0f;
            camera.farClipPlane = 1.0f;
            // With orthographic size 1, the view is two units tall, and the clip range -1..1
            // around the camera holds the planes placed at z 0, 0.5 and 0.99.
            camera.nearClipPlane = -1.0f;
            camera.depth = 15.0f;

            return camera;
        }

        /// <summary>
        /// Creates a plane on layer 5 under this object, using the shared planeMesh and guiMaterial
        /// with iTexture set. The x scale is the texture's width over its height, so a 512x256
        /// texture gives (2, 1, 1); a null texture leaves the scale at one. The rotation (90, 180,
        /// 0) turns the local z axis vertical relative to the camera, which shares this parent.
        /// </summary>
        private GameObject CreatePlaneGOFromTexture(Texture2D iTexture, string iName = "Assembled GameObject")
        {
            GameObject assembledGO = new GameObject(iName);
            assembledGO.transform.parent = this.gameObject.transform;
            assembledGO.gameObject.layer = Layer;

            MeshFilter meshFilter = assembledGO.AddComponent<MeshFilter>();
            meshFilter.mesh = planeMesh;

            MeshRenderer meshRenderer = assembledGO.AddComponent<MeshRenderer>();
            meshRenderer.material = guiMaterial;
            // Reading material here makes a per-plane instance, so each plane keeps its own
            // texture.
            meshRenderer.material.SetTexture("_MainTex", iTexture);

            // Scale plane propertionally to texture
            if (iTexture != null)
            {
                float textureAspect = (float)iTexture.width / (float)iTexture.height;
                assembledGO.transform.localScale = new Vector3(textureAspect, 1.0f, 1.0f);
            }

            assembledGO.transform.localEulerAngles = new Vector3(90.0f, 180.0f, 0.0f);

            return assembledGO;
        }

        #endregion Aux
    }

}

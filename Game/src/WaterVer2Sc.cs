/*
 * Keeps a water plane under the camera and scrolls its textures. Start destroys the object when
 * iosWater is set and records the starting height. LateUpdate copies the camera's x and z, fixes
 * the rotation, and builds a texture offset from the camera position plus a running clock. Outside
 * the main menu that clock runs on real time. In the menu it advances at a rate set by the actor
 * controller's TimeSpeed, which also sets the "WaterValves" animation speed. The ground flag drops
 * the time scroll, the reflection offset and the raised height.
 */
using System;
[Serializable]
public class WaterVer2Sc : UnityEngine.MonoBehaviour
{
    public bool ground;
    private UnityEngine.GameObject Character;
    private UnityEngine.GameObject MainCamera;
    private float Timer;
    public float test2;
    public UnityEngine.Vector2 test;
    public bool MainMenu;
    private ActorControllerSc AC;
    private float CostumTime;
    public UnityEngine.Material lightWater;
    public bool useSimpleWater;
    public bool iosWater;
    private float lastframeRT;
    private float curTime;
    private float baseY;
    public WaterVer2Sc()
    {
    }
    public virtual void Awake()
    {
    }
    public virtual void Start()
    {
        // Destroy takes effect at the end of the frame, so the rest of Start still runs on this
        // object.
        if (iosWater) UnityEngine.Object.Destroy(gameObject);
        // Character and MainCamera both point at the camera object, so the offsets below follow
        // the camera.
        Character = UnityEngine.GameObject.Find("Main Camera");
        MainCamera = UnityEngine.GameObject.Find("Main Camera");
        renderer.enabled = true;
        baseY = transform.position.y;
        // AC is looked up only in the main menu, and LateUpdate reads it only on that branch.
        if (MainMenu) AC = (ActorControllerSc) UnityEngine.GameObject.Find ("ActorControl").GetComponent (typeof(ActorControllerSc));
    }
    public virtual void LateUpdate()
    {
        UnityEngine.Vector2 offset = new UnityEngine.Vector2();
        if (!MainMenu)
        {
            // Real time keeps the scroll going when Time.timeScale changes. lastframeRT starts at
            // 0, so the first frame adds all the real time since startup.
            float timedelta = UnityEngine.Time.realtimeSinceStartup - lastframeRT;
            lastframeRT = UnityEngine.Time.realtimeSinceStartup;
            curTime += timedelta;
            transform.eulerAngles = new UnityEngine.Vector3(0, 90, 0);
            UnityEngine.Vector3 posX = transform.position;
            posX.x = MainCamera.transform.position.x;
            transform.position = posX;
            UnityEngine.Vector3 posZ = transform.position;
            posZ.z = MainCamera.transform.position.z;
            transform.position = posZ;
            if (!ground)
            {
                UnityEngine.Vector3 posY = transform.position;
                posY.y = baseY + 2;
                transform.position = posY;
                test = new UnityEngine.Vector2(Character.transform.position.z * 0.1335f, Character.transform.position.x * 0.1335f);
                if (MainCamera) renderer.material.SetTextureOffset("_Reflect", new UnityEngine.Vector2(MainCamera.transform.position.z * 0.055f, MainCamera.transform.position.x * -0.055f));
                // Casting the Vector4 to Vector2 drops its z and w.
                offset = new UnityEngine.Vector2(test.x, -test.y) + (UnityEngine.Vector2) new UnityEngine.Vector4(curTime * 0.08f, curTime * 0.03f);
            }
            else
            {
                test = new UnityEngine.Vector2(Character.transform.position.z * 0.1335f, Character.transform.position.x * 0.1335f);
                offset = new UnityEngine.Vector2(test.x, -test.y);
            }
        }
        else
        {
            // The clock runs at between 15% and 100% of game time; at TimeSpeed 0.5 it gains 0.575
            // of each deltaTime.
            CostumTime += UnityEngine.Mathf.Lerp(UnityEngine.Time.deltaTime * 0.15f, UnityEngine.Time.deltaTime, AC.TimeSpeed);
            animation["WaterValves"].speed = UnityEngine.Mathf.Lerp(0.15f, 1.3f, AC.TimeSpeed);
            transform.eulerAngles = new UnityEngine.Vector3(0, 90, 0);
            UnityEngine.Vector3 posX = transform.position;
            posX.x = MainCamera.transform.position.x;
            transform.position = posX;
            UnityEngine.Vector3 posZ = transform.position;
            posZ.z = MainCamera.transform.position.z;
            transform.position = posZ;
            if (!ground)
            {
                UnityEngine.Vector3 posY = transform.position;
                posY.y = baseY + 2;
                transform.position = posY;
                test = new UnityEngine.Vector2(Character.transform.position.z * 0.1335f, Character.transform.position.x * 0.1335f);
                if (MainCamera) renderer.material.SetTextureOffset("_Reflect", new UnityEngine.Vector2(MainCamera.transform.position.z * 0.055f, MainCamera.transform.position.x * -0.055f));
                offset = new UnityEngine.Vector2(test.x, -test.y) + new UnityEngine.Vector2(CostumTime * 0.08f, CostumTime * 0.03f);
            }
            else
            {
                test = new UnityEngine.Vector2(Character.transform.position.z * 0.1335f, Character.transform.position.x * 0.1335f);
                offset = new UnityEngine.Vector2(test.x, -test.y);
            }
        }
        // Example: a camera at x 10, z 20 with a clock of 5 gives test (2.67, 1.335) and offset
        // (3.07, -1.185). The final main texture offset is then (0.614, -0.237).
        renderer.material.mainTextureOffset = offset * 0.2f;
    }
}

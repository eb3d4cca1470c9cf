/*
 * Keeps a water surface under the camera each frame and scrolls its material's texture coordinates
 * so the water appears to move past. Start caches the camera, the base height and, in menu mode,
 * the ActorControllerSc whose TimeSpeed LateUpdate reads. In play mode the scroll runs on unscaled
 * real time; in menu mode a custom clock runs at a speed set by TimeSpeed. With ground set, only
 * the camera-following offset is applied.
 */
using System;
using UnityEngine;

[Serializable]
public class WaterVer2ScIOS : MonoBehaviour
{
    public bool ground = false;
    private GameObject Character;
    private GameObject MainCamera;
    private float Timer = 0f;
    public float test2;
    public Vector2 test;
    public bool MainMenu = false;
    private ActorControllerSc AC;
    private float CostumTime = 0f;
    public bool iosWater = false;
    private float lastframeRT;
    private float curTime;
    private float baseY;

    public virtual void Start()
    {
        // Unity's Destroy takes effect after the current frame, so the rest of Start still runs.
        if (iosWater) Destroy(gameObject);
        Character = GameObject.Find("Main Camera");
        MainCamera = GameObject.Find("Main Camera");
        renderer.enabled = true;
        baseY = transform.position.y;
        // AC is assigned only in menu mode, and the menu branch of LateUpdate is the only reader.
        if (MainMenu) AC = (ActorControllerSc)GameObject.Find("ActorControl").GetComponent(typeof(ActorControllerSc));
    }

    public virtual void LateUpdate()
    {
        Vector3 pos;
        if (!MainMenu)
        {
            // realtimeSinceStartup ignores Time.timeScale, so the water keeps scrolling while the
            // game is paused or slowed. lastframeRT starts at 0, so the first frame's dT equals
            // the whole time since startup.
            var dT = Time.realtimeSinceStartup - lastframeRT;
            lastframeRT = Time.realtimeSinceStartup;
            curTime += dT;
            // The rotation is fixed, and x and z follow the camera while y is left alone, so the
            // plane stays under the view.
            transform.eulerAngles = new Vector3(0f, 90f, 0f);
            pos = transform.position;
            pos.x = MainCamera.transform.position.x;
            transform.position = pos;
            pos = transform.position;
            pos.z = MainCamera.transform.position.z;
            transform.position = pos;

            if (!ground)
            {
                pos = transform.position;
                pos.y = baseY + 2;
                transform.position = pos;
                // With the camera at x=10 and z=20, test is (2.67, 1.335), giving a base UV offset
                // of (2.67, -1.335).
                test = new Vector2(Character.transform.position.z * .1335f, Character.transform.position.x * .1335f);
                if (MainCamera) renderer.material.SetTextureOffset("_Reflect", new Vector2(MainCamera.transform.position.z * .055f, MainCamera.transform.position.x * -.055f));
                // After curTime=10, _uv1 gains (0.8, 0.3) and _uv2 loses (1.0, 0.1), so the two
                // layers drift in opposite directions.
                renderer.material.SetVector("_uv1", new Vector4(test.x, -test.y, 0, 0) + new Vector4(curTime * .08f, curTime * .03f, 0, 0));
                renderer.material.SetVector("_uv2", new Vector4(test.x, -test.y, 0, 0) - new Vector4(curTime * .1f, curTime * .01f, 0, 0));
            }
            else
            {
                test = new Vector2(Character.transform.position.z * .1335f, Character.transform.position.x * .1335f);
                renderer.material.SetVector("_uv1", new Vector4(test.x, -test.y, 0, 0));
                renderer.material.SetVector("_uv2", new Vector4(test.x, -test.y, 0, 0));
            }
        }
        else
        {
            // Mathf.Lerp clamps TimeSpeed to 0..1. At 0 the clock runs at 15% of deltaTime, and at
            // 1 it runs at full deltaTime.
            CostumTime = CostumTime + Mathf.Lerp((Time.deltaTime * .15f), Time.deltaTime, AC.TimeSpeed);
            // The valve animation speed scales with TimeSpeed, from 0.15 up to 1.3.
            animation["WaterValves"].speed = Mathf.Lerp(.15f, 1.3f, AC.TimeSpeed);
            transform.eulerAngles = new Vector3(0f, 90f, 0f);
            pos = transform.position;
            pos.x = MainCamera.transform.position.x;
            transform.position = pos;
            pos = transform.position;
            pos.z = MainCamera.transform.position.z;
            transform.position = pos;

            if (!ground)
            {
                pos = transform.position;
                pos.y = baseY + 2;
                transform.position = pos;
                test = new Vector2(Character.transform.position.z * .1335f, Character.transform.position.x * .1335f);
                if (MainCamera) renderer.material.SetTextureOffset("_Reflect", new Vector2(MainCamera.transform.position.z * .055f, MainCamera.transform.position.x * -.055f));
                renderer.material.SetVector("_uv1", new Vector4(test.x, -test.y, 0, 0) + new Vector4(CostumTime * .08f, CostumTime * .03f, 0, 0));
                renderer.material.SetVector("_uv2", new Vector4(test.x, -test.y, 0, 0) - new Vector4(CostumTime * .1f, CostumTime * .01f, 0, 0));
            }
            else
            {
                // As in play mode, ground water tracks only the camera, with no time scroll and no
                // reflection offset.
                test = new Vector2(Character.transform.position.z * .1335f, Character.transform.position.x * .1335f);
                renderer.material.SetVector("_uv1", new Vector4(test.x, -test.y, 0, 0));
                renderer.material.SetVector("_uv2", new Vector4(test.x, -test.y, 0, 0));
            }
        }
    }

    public virtual void Main()
    {
    }
}

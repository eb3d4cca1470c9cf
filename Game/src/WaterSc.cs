/*
 * Animates a water material each frame. The reflection texture offset follows the camera's x and
 * z, and two shader vectors scroll with time in opposite directions.
 */
using System;
[Serializable]
public class WaterSc : UnityEngine.MonoBehaviour
{
    private UnityEngine.GameObject Character;
    private UnityEngine.GameObject MainCamera;
    private float Timer;
    public WaterSc()
    {
    }
    public virtual void Start()
    {
        Character = UnityEngine.GameObject.Find("MainZombie");
        MainCamera = UnityEngine.GameObject.Find("Main Camera");
        renderer.enabled = true;
    }
    public virtual void Update()
    {
        // The two negations cancel on the first component, so the offset is (z * 0.0182, -x *
        // 0.0182). A camera at x 10, z 20 gives (0.364, -0.182).
        renderer.material.SetTextureOffset("_Reflect", -new UnityEngine.Vector2(-(MainCamera.transform.position.z * 0.0182f), MainCamera.transform.position.x * 0.0182f));
        renderer.material.SetVector("_uv1", new UnityEngine.Vector4(UnityEngine.Time.time * 0.08f, UnityEngine.Time.time * 0.03f, 0, 0));
        renderer.material.SetVector("_uv2", -new UnityEngine.Vector4(UnityEngine.Time.time * 0.1f, UnityEngine.Time.time * 0.01f, 0, 0));
    }
}

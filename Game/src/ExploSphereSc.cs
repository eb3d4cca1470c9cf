/*
 * Moves a camera-facing sphere in two phases. Start tints and enlarges it, sets a nearby hover
 * point, then after 3 s retargets it to the object named CollideSphere(Clone). Update eases it
 * toward the target each frame, and in phase two, once close, it enlarges that object and destroys
 * itself.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class ExploSphereSc : MonoBehaviour
{
    Transform MainCamera;
    public Vector3 crPos;
    float timer;
    public float rendfl;
    int stage;
    Transform sfCollider;
    public Vector3 vec1;
    public Vector3 vec2;
    public IEnumerator Start()
    {
        renderer.material.SetColor("_FresnelColor", new Color(Random.value, Random.value, Random.value) * 1.5f);
        // This is the float overload of Range, so the scale ends up 1 to 2 times its prefab value.
        transform.localScale = transform.localScale + transform.localScale * Random.Range(0, 1.0f);
        rendfl = Random.Range(-0.1f, 0.1f);
        MainCamera = GameObject.Find("Main Camera").transform;
        stage = 1;
        timer = Time.time;
        // Integer ranges exclude their maximum, so the x and z offsets are -5..4 and y is 1..5.
        crPos = transform.position + new Vector3(Random.Range(-5, 5), Random.Range(1, 6), Random.Range(-5, 5));
        yield return new WaitForSeconds(3);
        sfCollider = GameObject.Find("CollideSphere(Clone)").transform;
        crPos = sfCollider.transform.position;
        stage = 2;
        timer = Time.time;
    }
    public void Update()
    {
        if (MainCamera) transform.LookAt(MainCamera);
        if (stage == 1)
        {
            // SmoothStep clamps its factor to 0–1 and restarts from the current position each
            // frame. At 1 s the factor 0.1 moves 3·0.01−2·0.001 = 2.8% of the gap, and from 10 s
            // after timer on, x and z equal the target.
            float xSm = Mathf.SmoothStep(transform.position.x, crPos.x, (Time.time - timer) * 0.1f);
            transform.position = new Vector3(x: xSm, y: transform.position.y, z: transform.position.z);
            // PingPong adds 0 to 0.3+rendfl (0.2–0.4) on top of the smoothed height each frame.
            float ySm = Mathf.SmoothStep(transform.position.y, crPos.y, (Time.time - timer) * 0.1f) + Mathf.PingPong(Time.time * 0.3f + rendfl, 0.3f + rendfl);
            transform.position = new Vector3(x: transform.position.x, y: ySm, z: transform.position.z);
            float zSm = Mathf.SmoothStep(transform.position.z, crPos.z, (Time.time - timer) * 0.1f);
            transform.position = new Vector3(x: transform.position.x, y: transform.position.y, z: zSm);
        }
        if (stage == 2)
        {
            float xSm = Mathf.SmoothStep(transform.position.x, crPos.x, (Time.time - timer) * 0.1f);
            transform.position = new Vector3(x: xSm, y: transform.position.y, z: transform.position.z);
            float ySm = Mathf.SmoothStep(transform.position.y, crPos.y, (Time.time - timer) * 0.1f) + Mathf.PingPong(Time.time * 0.3f + rendfl, 0.3f + rendfl);
            transform.position = new Vector3(x: transform.position.x, y: ySm, z: transform.position.z);
            float zSm = Mathf.SmoothStep(transform.position.z, crPos.z, (Time.time - timer) * 0.1f);
            transform.position = new Vector3(x: transform.position.x, y: transform.position.y, z: zSm);
            // A squared distance under 20 means within about 4.47 units; a sphere of scale 1.5
            // then adds 0.3 per axis to the collider.
            if ((transform.position - crPos).sqrMagnitude < 20)
            {
                sfCollider.localScale = sfCollider.localScale + transform.localScale * 0.2f;
                Destroy(gameObject);
            }
        }
    }

}

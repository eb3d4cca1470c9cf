/*
 * Plays a two-step dissolve on this object's material, then removes it. For one second _Pow rises
 * from 1 to 10. Then the shader is swapped, 2 or 3 copies of the ZombieGod's Sphere are scattered
 * within 2 units, and _mask falls from 1 to 0 over one second. Finally the parent object, if any,
 * and this object are destroyed. Start sets stage and timer, and Update reads them every frame to
 * drive the fades.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TransSc : MonoBehaviour
{
    GameObject Sphere;

    float timer;
    int stage;

    public virtual IEnumerator Start()
    {
        Sphere = ((ZombieGodSc)GameObject.Find("ZombieGod").GetComponent(typeof(ZombieGodSc))).Sphere;
        stage = 1;
        timer = Time.time;
        yield return new WaitForSeconds(1);
        stage = 2;
        timer = Time.time;
        transform.renderer.material.shader = Shader.Find("ExplMat");
        transform.renderer.material.SetFloat("_mask", 1);
        // The bound is rolled again on every pass, yet the count still comes out as 2 or 3: the
        // third pass runs only if that roll gives 3, so each count happens half the time.
        for (int t = 0; t < Random.Range(2, 4); t++) Instantiate(Sphere, transform.position + new Vector3(Random.Range(-2f, 2f), 0, Random.Range(-2f, 2f)), transform.rotation);
        yield return new WaitForSeconds(1);
        // Destroying the parent also removes this object and its siblings.
        if (transform.parent) Destroy(transform.parent.gameObject);
        Destroy(gameObject);
    }

    public virtual void Update()
    {
        if (stage == 1) transform.renderer.material.SetFloat("_Pow", Mathf.Lerp(1, 10, Time.time - timer));
        if (stage == 2) transform.renderer.material.SetFloat("_mask", Mathf.Lerp(1, 0, Time.time - timer));
    }
    public virtual void Main()
    {
    }
}

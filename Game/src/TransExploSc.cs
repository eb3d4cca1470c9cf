/*
 * An expanding trigger: it spawns an offset copy of ZombieGod's SphCollider, grows every physics
 * step, attaches TransSc to touched objects using the MyDiffuse shader, and destroys itself after
 * 2 s.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class TransExploSc : MonoBehaviour
{
    public IEnumerator Start()
    {
        Transform colliderClone;
        colliderClone = (Transform)Object.Instantiate(((ZombieGodSc)GameObject.Find("ZombieGod").GetComponent(typeof(ZombieGodSc))).SphCollider.transform, transform.position, transform.rotation);
        colliderClone.Translate(35 * Vector3.right);
        yield return new WaitForSeconds(2);
        Destroy(gameObject);
    }
    /// <summary>
    /// Each fixed step multiplies the scale by 1.2, so ten steps give about 6.19 times.
    /// </summary>
    public void FixedUpdate() { transform.localScale = transform.localScale + transform.localScale * 0.2f; }
    public void Update() { }

    public void OnTriggerEnter(Collider other)
    {
        if (other.renderer && other.renderer.material.shader == Shader.Find("MyDiffuse"))
        {
            other.gameObject.AddComponent(typeof(TransSc));
        }
    }
}

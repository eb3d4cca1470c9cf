/*
 * Spawns one of three prefabs where this object stands, then removes the spawner. Start parents a
 * collider-check clone to itself, waits 0.2 s, instantiates the prefab picked by a roll of 1–3,
 * randomises that copy's scale and yaw, and destroys itself along with the child clone.
 */
using System.Collections;
using UnityEngine;
[System.Serializable]
public class AddGreenSpawnerSc1 : MonoBehaviour
{
    public Transform TreeMesh;
    public Transform TreeMesh2;
    public Transform Bush;
    Transform InstObj;
    int GenSeed;
    bool RandomRot = true;
    bool RandomScale;
    public Transform ColliderCheck;
    public IEnumerator Start()
    {
        // Integer Random.Range excludes its maximum, so the roll is 1, 2 or 3.
        GenSeed = UnityEngine.Random.Range(1, 4);
        InstObj = (Transform)Object.Instantiate(ColliderCheck, transform.position, transform.rotation);
        InstObj.parent = transform;
        yield return new WaitForSeconds(0.2f);
        if (GenSeed == 1)
        {
            if (TreeMesh)
            {
                RandomRot = true;
                RandomScale = true;
                InstObj = (Transform)Object.Instantiate(TreeMesh, transform.position, transform.rotation);
            }
        }
        if (GenSeed == 2)
        {
            if (TreeMesh2)
            {
                RandomRot = true;
                RandomScale = true;
                InstObj = (Transform)Object.Instantiate(TreeMesh2, transform.position, transform.rotation);
            }
        }
        if (GenSeed == 3)
        {
            if (Bush)
            {
                RandomRot = true;
                RandomScale = true;
                InstObj = (Transform)Object.Instantiate(Bush, transform.position, transform.rotation);
            }
        }
        if (RandomScale)
        {
            float RS = UnityEngine.Random.Range(0.8f, 1.2f);
            InstObj.localScale = new Vector3(RS, RS, RS);
        }
        // If the rolled field is empty, RandomScale stays false and InstObj is still the
        // collider-check clone, so only that clone is turned before being destroyed.
        if (RandomRot)
        {
            if (InstObj) InstObj.eulerAngles = new Vector3(0, UnityEngine.Random.Range((float)0, (float)360), 0);
        }
        Object.Destroy(gameObject);
    }
}

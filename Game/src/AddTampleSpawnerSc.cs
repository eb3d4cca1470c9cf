/*
 * Rolls a number and replaces this spawner with the matching prefab from ten fields, or with
 * nothing. Start first adds a ColliderCheck copy as its child, pauses 0.3 s, then instantiates the
 * rolled prefab at its own pose without parenting it. That copy gets a random size and heading,
 * and the spawner then destroys itself and its child.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class AddTampleSpawnerSc : MonoBehaviour
{
    public Transform TreeMesh;
    public Transform TreeMesh2;
    public Transform Bush;
    public Transform islandRock;
    public Transform Rock1;
    public Transform Rock2;
    public Transform treeTrunk;
    public Transform treeTrunk2;
    public Transform RockSand_1;
    public Transform RockSand_2;
    Transform InstObj;
    int GenSeed;
    bool RandomRot;
    bool RandomScale;
    public Transform ColliderCheck;
    public IEnumerator Start()
    {
        // Random.Range with ints excludes the upper bound, so results run 0–10; since no branch
        // tests 0, about one roll in eleven leaves the spot empty.
        GenSeed = UnityEngine.Random.Range(0, 11);
        // The collider-check clone stays in InstObj unless a later branch spawns a prefab.
        InstObj = (Transform)Object.Instantiate(ColliderCheck, transform.position, transform.rotation);
        InstObj.parent = transform;
        // The field defaults to false here, so this line is what enables the yaw step even when
        // nothing is spawned.
        RandomRot = true;
        yield return new WaitForSeconds(0.3f);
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
        if (GenSeed == 4)
        {
            if (islandRock)
            {
                RandomRot = true;
                RandomScale = true;
                InstObj = (Transform)Object.Instantiate(islandRock, transform.position, transform.rotation);
            }
        }
        if (GenSeed == 5)
        {
            if (Rock1)
            {
                RandomRot = true;
                RandomScale = true;

                InstObj = (Transform)Object.Instantiate(Rock1, transform.position, transform.rotation);
            }
        }
        if (GenSeed == 6)
        {
            if (Rock2)
            {
                RandomRot = true;
                RandomScale = true;
                InstObj = (Transform)Object.Instantiate(Rock2, transform.position, transform.rotation);
            }
        }
        if (GenSeed == 7)
        {
            if (treeTrunk)
            {
                RandomRot = true;
                RandomScale = true;
                InstObj = (Transform)Object.Instantiate(treeTrunk, transform.position, transform.rotation);
            }
        }
        if (GenSeed == 8)
        {
            if (treeTrunk2)
            {
                RandomRot = true;
                RandomScale = true;
                InstObj = (Transform)Object.Instantiate(treeTrunk2, transform.position, transform.rotation);
            }
        }
        if (GenSeed == 9)
        {
            if (RockSand_1)
            {
                RandomRot = true;
                RandomScale = true;

                InstObj = (Transform)Object.Instantiate(RockSand_1, transform.position, transform.rotation);
            }
        }
        if (GenSeed == 10)
        {
            if (RockSand_2)
            {
                RandomRot = true;
                RandomScale = true;
                InstObj = (Transform)Object.Instantiate(RockSand_2, transform.position, transform.rotation);
            }
        }
        // Only a spawned prefab sets RandomScale, so the scale step never reaches the
        // collider-check clone; for example, RS = 0.9 shrinks the copy to 90% on all axes.
        if (RandomScale)
        {
            float RS = UnityEngine.Random.Range(0.8f, 1.2f);
            InstObj.localScale = new Vector3(RS, RS, RS);
        }
        if (RandomRot)
        {
            // The yaw is drawn from 0–360 degrees, and pitch and roll are forced to zero,
            // replacing the rotation inherited from the spawner.
            if (InstObj) InstObj.eulerAngles = new Vector3(0, UnityEngine.Random.Range((float)0, (float)360), 0);
        }
        // Destroy removes this spawner and its child clone; the unparented prop stays in the
        // scene.
        Object.Destroy(gameObject);
    }
}

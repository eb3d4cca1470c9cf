/*
 * Replaces this spawner with one prefab chosen at random from ten fields. Start clones
 * ColliderCheck as a child, waits 0.3 s, then instantiates the field matching a roll, unparented,
 * at the spawner's position and rotation. The last steps scale and turn whatever InstObj last
 * refers to, and destroying the spawner takes the child clone with it.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class AddRockSpawnerSc : MonoBehaviour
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
        // Range(0, 11) gives 0 through 10; a 0 matches no branch, so that roll spawns nothing.
        GenSeed = UnityEngine.Random.Range(0, 11);
        // InstObj holds this clone until a branch below finds its prefab assigned and overwrites
        // it.
        InstObj = (Transform)Object.Instantiate(ColliderCheck, transform.position, transform.rotation);
        InstObj.parent = transform;
        // RandomRot is false by default in this class, so it is turned on here before any branch
        // runs.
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
        // RandomScale becomes true only when a prefab was instantiated, keeping the collider-check
        // clone unscaled; an RS of 1.1, for example, makes the copy 10% larger on every axis.
        if (RandomScale)
        {
            float RS = UnityEngine.Random.Range(0.8f, 1.2f);
            InstObj.localScale = new Vector3(RS, RS, RS);
        }
        if (RandomRot)
        {
            // Setting world Euler angles to (0, yaw, 0) drops any tilt copied from the spawner's
            // rotation; when no prefab was spawned, the collider-check clone is the one turned.
            if (InstObj) InstObj.eulerAngles = new Vector3(0, UnityEngine.Random.Range(0f, 360f), 0);
        }
        // The spawned prop has no parent, so it outlives the spawner, while the parented
        // collider-check clone is destroyed with it.
        Object.Destroy(gameObject);
    }
}

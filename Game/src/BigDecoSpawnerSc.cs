/*
 * Picks one random decoration prefab and spawns it where this spawner stands, then removes the
 * spawner. Start runs as a coroutine: it rolls GenSeed and waits a short random delay. It then
 * places a ColliderCheck copy as a child and waits 0.3 s. Next it instantiates the prefab matching
 * the roll, turns it to a random heading, and destroys itself. InstObj and RandomRot carry the
 * spawned object and its "was anything spawned" flag from the matching branch to the final
 * rotation step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BigDecoSpawnerSc : MonoBehaviour
{
    public Transform TreeMesh;
    public Transform TreeMesh2;
    public Transform Rock;
    public Transform Rock2;
    public Transform RockyIslend;
    public Transform SkullPeaks;
    public Transform TreeTrunck;
    public Transform TreeTrunck2;
    public Transform Boat;
    public Transform Grave;
    public Transform Building_1;
    public Transform Building_2;
    public Transform Building_3;
    public Transform Building_4;

    /// <summary>
    /// Holds the ColliderCheck copy first, then is replaced by the decoration if one is spawned.
    /// </summary>
    Transform InstObj;
    int GenSeed;
    /// <summary>
    /// Set only when a decoration was spawned, so the rotation step never turns the ColliderCheck
    /// copy.
    /// </summary>
    bool RandomRot;
    
    public Transform ColliderCheck;

    /// <summary>
    /// Widens the roll so that Grave becomes much more likely.
    /// </summary>
    public bool Frreach;

    public virtual IEnumerator Start()
    {
        // The int overload excludes the upper bound, so this gives 0..13 and the else branch gives
        // 0..19; a roll of 0 matches no branch and spawns nothing.
        if (!Frreach) GenSeed = Random.Range(0, 14);
        else GenSeed = Random.Range(0, 20);
        // Float overload, so each spawner waits anywhere from 0 to 0.1 s, which spreads out
        // spawners that start on the same frame.
        yield return new WaitForSeconds(Random.Range(0, 0.1f));
        InstObj = (Transform)Instantiate(ColliderCheck, transform.position, transform.rotation);
        // Parenting ties the check object to the spawner, so the Destroy at the end removes it
        // too.
        InstObj.parent = transform;
        yield return new WaitForSeconds(0.3f);
        // Each branch also needs its prefab slot filled; with an empty slot the roll falls
        // through, nothing is spawned and RandomRot stays false.
        if (GenSeed == 1 && TreeMesh)
        {
            RandomRot = true;
            InstObj = (Transform)Instantiate(TreeMesh, transform.position, transform.rotation);
        }
        if (GenSeed == 2 && Rock)
        {
            RandomRot = true;
            InstObj = (Transform)Instantiate(Rock, transform.position, transform.rotation);
        }
        if (GenSeed == 3 && Rock2)
        {
            RandomRot = true;
            InstObj = (Transform)Instantiate(Rock2, transform.position, transform.rotation);
        }
        if (GenSeed == 4 && RockyIslend)
        {
            RandomRot = true;
            InstObj = (Transform)Instantiate(RockyIslend, transform.position, transform.rotation);
        }
        if (GenSeed == 5 && SkullPeaks)
        {
            RandomRot = true;
            InstObj = (Transform)Instantiate(SkullPeaks, transform.position, transform.rotation);
        }
        if (GenSeed == 6 && TreeTrunck)
        {
            RandomRot = true;
            InstObj = (Transform)Instantiate(TreeTrunck, transform.position, transform.rotation);
        }
        if (GenSeed == 7 && TreeTrunck2)
        {
            RandomRot = true;
            InstObj = (Transform)Instantiate(TreeTrunck2, transform.position, transform.rotation);
        }
        if (GenSeed == 8 && Building_1)
        {
            RandomRot = true;
            InstObj = (Transform)Instantiate(Building_1, transform.position, transform.rotation);
        }
        if (GenSeed == 9 && Building_2)
        {
            RandomRot = true;
            InstObj = (Transform)Instantiate(Building_2, transform.position, transform.rotation);
        }
        if (GenSeed == 10 && Building_3)
        {
            RandomRot = true;
            InstObj = (Transform)Instantiate(Building_3, transform.position, transform.rotation);
        }
        if (GenSeed == 11 && Building_4)
        {
            RandomRot = true;
            InstObj = (Transform)Instantiate(Building_4, transform.position, transform.rotation);
        }
        if (GenSeed == 12 && TreeMesh2)
        {
            RandomRot = true;
            InstObj = (Transform)Instantiate(TreeMesh2, transform.position, transform.rotation);
        }
        if (GenSeed == 13 && Boat)
        {
            RandomRot = true;
            InstObj = (Transform)Instantiate(Boat, transform.position, transform.rotation);
        }
        // Catches every roll from 14 to 19, which only the Frreach range can produce, so with
        // Frreach about 6 of 20 rolls give a Grave.
        if (GenSeed >= 14 && Grave)
        {
            RandomRot = true;
            InstObj = (Transform)Instantiate(Grave, transform.position, transform.rotation);
        }
        // Int overload of Random.Range, so the yaw is a whole number of degrees from 0 to 359;
        // pitch and roll are reset to zero.
        if (RandomRot) InstObj.eulerAngles = new Vector3(0, Random.Range(0, 360), 0);
        Destroy(gameObject);
    }
    public virtual void Main()
    {
    }
}

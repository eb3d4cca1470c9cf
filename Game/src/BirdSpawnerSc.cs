/*
 * After a one-second delay, spawns birds at this spawner's points if the ZombieGod object's
 * BirdActive flag is set. The spawner clears that flag first, so a single activation is used up by
 * whichever spawner gets there first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BirdSpawnerSc : MonoBehaviour
{
    private GameObject ZombieGod;

    public Transform Bird;
    public Transform SpawnPoint1;
    public Transform SpawnPoint2;
    public Transform SpawnPoint3;

    public Transform addSpawnPoint1;
    public Transform addSpawnPoint2;

    public virtual IEnumerator Start()
    {
        yield return new WaitForSeconds(1);
        ZombieGod = GameObject.Find("ZombieGod");
        // Needs a scene object named "ZombieGod" carrying ZombieGodSc; without it this line fails.
        if (((ZombieGodSc)ZombieGod.GetComponent(typeof(ZombieGodSc))).BirdActive)
        {
            ((ZombieGodSc)ZombieGod.GetComponent(typeof(ZombieGodSc))).BirdActive = false;
            // Yields 0..3 and 0 spawns nothing, so with all points set a main bird appears 3 times
            // in 4.
            int RandomPoint = Random.Range(0, 4);
            if (RandomPoint == 1 && SpawnPoint1) Instantiate(Bird, SpawnPoint1.position, SpawnPoint1.rotation);
            else if (RandomPoint == 2 && SpawnPoint2) Instantiate(Bird, SpawnPoint2.position, SpawnPoint2.rotation);
            else if (RandomPoint == 3 && SpawnPoint3) Instantiate(Bird, SpawnPoint3.position, SpawnPoint3.rotation);

            // Only a roll of 4 passes, so the extra bird is tried 1 time in 5.
            if (Random.Range(0, 5) > 3)
            {
                // Yields 0..2 and 0 spawns nothing, so this gives at most one extra bird, in 2 of
                // 3 tries.
                RandomPoint = Random.Range(0, 3);
                if (RandomPoint == 1 && addSpawnPoint1) Instantiate(Bird, addSpawnPoint1.position, addSpawnPoint1.rotation);
                if (RandomPoint == 2 && addSpawnPoint2) Instantiate(Bird, addSpawnPoint2.position, addSpawnPoint2.rotation);
            }
        }
    }
    public virtual void Main()
    {
    }
}

/*
 * Any collision with this object starts the Death coroutine of the scene object named MainZombie.
 */
using UnityEngine;
using System;

[Serializable]
public class LowBarrier : MonoBehaviour
{
    private GameObject MainZombie;

    public LowBarrier() {}

    public virtual void Start() =>
        MainZombie = GameObject.Find("MainZombie");

    /// <summary>
    /// Whatever collides, the MainZombie found in Start dies, and the coroutine runs on this
    /// barrier's component.
    /// </summary>
    public virtual void OnCollisionEnter(Collision collision) =>
        StartCoroutine(((CharacterControlerSc)MainZombie.GetComponent(typeof(CharacterControlerSc))).Death());

    public virtual void Main() {}
}

/*
 * Moves the camera according to State. State 0 copies Track exactly. States 1 and 3 let the camera
 * coast forward and up, slowing from the character's speed to a stop. State 2 eases it back onto
 * Track while slow motion fades out. ResCamera runs the sequence 1, 2, 0, and DeathCamera switches
 * to 3 and stays there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CameraFollow : MonoBehaviour
{

    public Transform Track;
    public float LerpControl = 35;
    public Transform mainZomby;
    private CharacterControlerSc MainControl;
    public int State;
    float Timer;
    float Timer2;

    Vector3 PosSlot;
    float FollowFactor;

    float Speed;

    public virtual void Start()
    {
        MainControl = (CharacterControlerSc)mainZomby.GetComponent(typeof(CharacterControlerSc));
    }

    public virtual void Update()
    {
        if (State == 0)
        {
            transform.position = Track.position;
            transform.rotation = Track.rotation;
        }
        if (State == 1)
        {
            // Lerp clamps its factor, so the coasting speed falls to zero after 1 s and stays
            // there.
            FollowFactor = Mathf.Lerp(Speed, 0, (Time.time - Timer) * 1);
            // Translate works in local axes, so the camera drifts along its own forward direction
            // with a 0.4 upward component.
            transform.Translate(FollowFactor * new Vector3(0, 0.4f, 1) * Time.smoothDeltaTime);
        }
        if (State == 2)
        {
            // Time.time is scaled, so under the slowed time scale this 0.67 s ramp lasts much
            // longer in real seconds.
            FollowFactor = Mathf.Lerp(0, 1, (Time.time - Timer) * 1.5f);
            transform.position = Vector3.Lerp(transform.position, Track.position, FollowFactor);
            transform.eulerAngles = Vector3.Slerp(transform.eulerAngles, Track.eulerAngles, FollowFactor);
            // Real time is used so that the slow motion ramps from 0.1 back to 1 over 4 real
            // seconds no matter how slow the game runs.
            Time.timeScale = Mathf.Lerp(0.1f, 1, (Time.realtimeSinceStartup - Timer2) * 0.25f);
            // Keeps physics at the default 0.02 s step per real second while time is scaled.
            Time.fixedDeltaTime = 0.02f * Time.timeScale;
        }
        if (State == 3)
        {
            // Same coast as State 1 but stopping twice as fast, within 0.5 s.
            FollowFactor = Mathf.Lerp(Speed, 0, (Time.time - Timer) * 2);
            transform.Translate(FollowFactor * new Vector3(0, 0.4f, 1) * Time.smoothDeltaTime);
        }
        // A floor at y = 5.5 that applies in every state.
        if (transform.position.y < 5.5f) transform.position = (new Vector3(transform.position.x, 5.5f, transform.position.z));

    }


    public virtual IEnumerator ResCamera()
    {
        State = 1;
        Timer = Time.time;
        Speed = MainControl.Speed;
        yield return new WaitForSeconds(0.75f);
        Timer2 = Time.realtimeSinceStartup;
        Timer = Time.time;
        Time.timeScale = 0.1f;
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
        State = 2;
        // This wait counts scaled time, so with the ramp above it lasts roughly 3.8 real seconds,
        // since 0.1t + 0.1125t² reaches 2 near t = 3.8. It then forces normal time.
        yield return new WaitForSeconds(2);
        State = 0;
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
    }

    public virtual void DeathCamera()
    {
        Speed = MainControl.Speed;
        State = 3;
        Timer = Time.time;
    }
    public virtual void Main()
    {
    }
}

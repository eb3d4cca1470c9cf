/*
 * A bird that idles until the character touches its trigger. It then flies off under a constant
 * random force, turning to follow its velocity, and is destroyed after 3 s or once it rises above
 * y = 25.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BirdSc : MonoBehaviour
{
    public float rotationSpeed;
    bool Fly;
    float Timer;
    Vector3 dir = Vector3.zero;
    Vector3 MoveVector;
    public bool StartapBird;

    public virtual void Start()
    {
        // Int ranges give x and z from -40 to 38 and y from 40 to 48 after doubling, so the push
        // is always upward with a random sideways drift.
        MoveVector = new Vector3(Random.Range(-20, 20), Random.Range(20, 25), Random.Range(-20, 20)) * 2;
        animation.Play("idle");
        animation["idle"].speed = 0.1f;
    }

    public virtual void FixedUpdate()
    {
        // Whichever comes first, this height limit or the 3 s timer in OnTriggerEnter, removes the
        // bird.
        if (transform.position.y > 25) Destroy(gameObject);
        if (Fly)
        {
            rigidbody.AddForce(MoveVector);
            // Wing speed eases from 1.8 down to 1 during the first second after takeoff and then
            // stays at 1.
            animation["Fly"].speed = Mathf.Lerp(1.8f, 1, Time.time - Timer);
            dir = rigidbody.velocity;
            // Only long vectors are normalised; Slerp needs just a direction, and a zero velocity
            // is skipped below because LookRotation cannot use it.
            if (dir.sqrMagnitude > 1) dir.Normalize();
            if (dir != Vector3.zero)
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(-dir), Time.deltaTime * rotationSpeed);
        }

    }

    public virtual IEnumerator OnTriggerEnter(Collider other)
    {
        // Only a collider named "Char" starts the flight; the sound is skipped for birds flagged
        // StartapBird.
        if (other.collider.name == "Char")
        {
            if (!StartapBird) ((SoundSc)GameObject.Find("Main Camera").GetComponent(typeof(SoundSc))).PlayBird();
            Fly = true;
            animation.Play("Fly");
            animation["Fly"].speed = 1;
            Timer = Time.time;

            yield return new WaitForSeconds(3);

            Destroy(gameObject);
        }
    }
    public virtual void Main()
    {
    }
}

/*
 * Keeps the camera at Track's local z and blends its height toward a target that depends on
 * CameraState. State 0 follows half the track height plus 8.3. A slide drops it to track height +
 * 4 with a flat pitch of 5 (state 1), then eases back up to the 25.07 pitch over one second (state
 * 2). An optional short shake jitters y and z around that target. The ZombieGod's Genpreset value
 * of 1 turns off the slide view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CameraTrack : MonoBehaviour
{
    public Transform Track;
    public bool TestSeitch;
    public int CameraState;

    Transform MyTrack;
    Transform MyTransform;


    Vector3 MyNextLoc;
    Vector3 BasePos;
    Vector3 MyNextLocShake;
    public int ShakePow;
    bool cameraShake;

    float cameraTimer;
    Vector3 camShackeSlot;
    public int camShakeStep;
    public SecondCharControlerSc Character;
    float SlideTimer;
    ZombieGodSc zombieGod;

    public virtual void Start()
    {
        zombieGod = (ZombieGodSc)GameObject.Find("ZombieGod").GetComponent(typeof(ZombieGodSc));
        MyTransform = transform;
        MyTrack = Track;
        Character = (SecondCharControlerSc)Track.GetComponent(typeof(SecondCharControlerSc));
        // Only z is taken from the track; the x and y set in the scene are kept as the starting
        // target.
        MyTransform.localPosition = new Vector3(MyTransform.localPosition.x, MyTransform.localPosition.y, MyTrack.localPosition.z);
        MyNextLoc = MyTransform.localPosition;
        if (zombieGod.Genpreset == 1) collider.enabled = false;//игнор камере в пре сете
    }

    public virtual void Update()
    {
        // Inspector toggle that fires one shake and resets itself.
        if (TestSeitch)
        {
            TestSeitch = false;
            StartCoroutine(CamShacke());
        }

        MyNextLoc.z = MyTrack.localPosition.z;

        // Called every frame while sliding in shadow, so SlideTimer keeps getting pushed back and
        // state 1 lasts until 0.8 s after the slide ends.
        if (Character.InShadow == 1 && Character.slide) SlideCam();

        if (CameraState == 0) MyNextLoc.y = Mathf.Lerp(MyNextLoc.y, MyTrack.position.y * 0.5f + 8.3f, Time.deltaTime * 4);

        if (CameraState == 1)
        {
            MyNextLoc.y = Mathf.Lerp(MyNextLoc.y, MyTrack.position.y + 4, Time.deltaTime * 8);
            MyTransform.eulerAngles = new Vector3(Mathf.Lerp(MyTransform.eulerAngles.x, 5, Time.deltaTime * 6), MyTransform.eulerAngles.y, MyTransform.eulerAngles.z);
            // When state 1 times out, state 2 gets its own 1 s window before returning to state 0.
            if (SlideTimer < Time.time)
            {
                CameraState = 2;
                SlideTimer = Time.time + 1;
            }
        }

        if (CameraState == 2)
        {
            MyNextLoc.y = Mathf.Lerp(MyNextLoc.y, MyTrack.position.y * 0.5f + 8.3f, Time.deltaTime * 6);
            MyTransform.eulerAngles = new Vector3(Mathf.Lerp(MyTransform.eulerAngles.x, 25.07452f, Time.deltaTime * 6), MyTransform.eulerAngles.y, MyTransform.eulerAngles.z);
            if (SlideTimer < Time.time) CameraState = 0;
        }

        if (cameraShake)
        {
            if (Time.time > cameraTimer)
            {
                // A new random offset is drawn every camShakeStep hundredths of a second; with
                // ShakePow 10, y moves up to ±0.1 and z up to ±0.2.
                cameraTimer = Time.time + camShakeStep * 0.01f;
                camShackeSlot = new Vector3(MyNextLoc.x, MyNextLoc.y + Random.Range(-0.1f, 0.1f) * 0.1f * ShakePow, MyNextLoc.z + Random.Range(-0.1f, 0.1f) * 0.2f * ShakePow);
            }
            // Only a fraction of the offset is applied, about 8% at 60 fps, which softens the
            // jitter.
            MyNextLocShake = Vector3.Lerp(MyNextLoc, camShackeSlot, Time.deltaTime * 5);
            MyTransform.localPosition = MyNextLocShake;
        }
        else
        {
            MyTransform.localPosition = MyNextLoc;
        }
    }

    public virtual IEnumerator CamShacke()
    {
        cameraShake = true;
        yield return new WaitForSeconds(0.2f);
        // The shake lasts 0.2 s, after which Update writes the unshaken target again.
        cameraShake = false;
        MyNextLoc.z = MyTrack.localPosition.z;
    }

    public virtual void SlideCam()
    {
        if (zombieGod.Genpreset != 1)
        {
            CameraState = 1;
            SlideTimer = Time.time + 0.8f;
        }
    }
    public virtual void Main()
    {
    }
}

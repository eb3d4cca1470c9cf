/*
 * Controls a group of three running villagers that slide in, follow the character's depth and
 * height, can jump, and hide themselves. Start randomises each villager's animation, whether its
 * Vila renderer shows and whether it is mirrored, then starts Deactive after 2.7 seconds. The
 * state field picks how FixedUpdate moves the group along local x: 2 slides toward -5, 1 toward 0,
 * and 0 follows the character's CornerControl when corner is set. AActive, Deactive and
 * FallDeactive switch Active, the animations and the VILLAGER renderers. The jump coroutine starts
 * a physics hop that FixedUpdate and OnCollisionEnter end.
 */
using System;
using System.Collections;
[Serializable]
public class VillagePeople : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform Vilager1;
    public UnityEngine.Transform Vilager2;
    public UnityEngine.Transform Vilager3;
    public UnityEngine.Transform Vila1;
    public UnityEngine.Transform Vila2;
    public UnityEngine.Transform Vila3;
    public UnityEngine.Transform Character;
    public bool Active = true;
    private float posFix;
    /// <summary>
    /// True from launch until the group drops below its baseline height or hits something. While it
    /// is false, FixedUpdate pins the height.
    /// </summary>
    private bool jumpi;
    /// <summary>
    /// 0 is idle or corner-following, 1 slides in toward x 0, and 2 slides out toward x -5. Only
    /// the coroutines set it.
    /// </summary>
    private int state;
    private SecondCharControlerSc SecondControl;
    private bool corner;
    public virtual System.Collections.IEnumerator Start()
    {
        SecondControl = (SecondCharControlerSc) Character.GetComponent (typeof(SecondCharControlerSc));
        // Random.Range(1, 10) with ints returns 1 to 9, so each of these checks passes for 6 to 9,
        // four times in nine. On a pass the Vila renderer is hidden and "Run" plays from a random
        // point; otherwise only the "RunVilla" clip's time is randomised.
        if (UnityEngine.Random.Range(1, 10) > 5)
        {
            Vila1.renderer.enabled = false;
            Vilager1.animation.Play("Run");
            Vilager1.animation["Run"].time = UnityEngine.Random.Range(0f, 1f);
        }
        else Vilager1.animation["RunVilla"].time = UnityEngine.Random.Range(0f, 1f);
        // A local x scale of -1 mirrors this villager, again four times in nine.
        if (UnityEngine.Random.Range(1, 10) > 5) Vilager1.localScale = new UnityEngine.Vector3(-1, 1, 1);
        if (UnityEngine.Random.Range(1, 10) > 5)
        {
            Vila2.renderer.enabled = false;
            Vilager2.animation.Play("Run");
            Vilager2.animation["Run"].time = UnityEngine.Random.Range(0f, 1f);
        }
        else Vilager2.animation["RunVilla"].time = UnityEngine.Random.Range(0f, 1f);
        if (UnityEngine.Random.Range(1, 10) > 5) Vilager2.localScale = new UnityEngine.Vector3(-1, 1, 1);
        if (UnityEngine.Random.Range(1, 10) > 5)
        {
            Vila3.renderer.enabled = false;
            Vilager3.animation.Play("Run");
            Vilager3.animation["Run"].time = UnityEngine.Random.Range(0f, 1f);
        }
        else Vilager3.animation["RunVilla"].time = UnityEngine.Random.Range(0f, 1f);
        if (UnityEngine.Random.Range(1, 10) > 5) Vilager3.localScale = new UnityEngine.Vector3(-1, 1, 1);
        yield return new UnityEngine.WaitForSeconds(0.2f);
        yield return new UnityEngine.WaitForSeconds(2.5f);
        // The two waits add up to 2.7 seconds before the group begins sliding out.
        StartCoroutine_Auto(Deactive());
    }
    public virtual void FixedUpdate()
    {
        if (Active)
        {
            // In FixedUpdate, Time.deltaTime is the fixed step. With a 0.02 second step, this
            // covers 3% of the remaining gap each step (0.02 * 1.5).
            if (state == 0 && corner && SecondControl.CornerControl)
            {
                UnityEngine.Vector3 localPosition = transform.localPosition;
                localPosition.x = UnityEngine.Mathf.Lerp(transform.localPosition.x, -5, UnityEngine.Time.deltaTime * 1.5f);
                transform.localPosition = localPosition;
            }
            else
            {
                if (state == 0 && corner && !SecondControl.CornerControl)
                {
                    UnityEngine.Vector3 localPosition = transform.localPosition;
                    localPosition.x = UnityEngine.Mathf.Lerp(transform.localPosition.x, 0, UnityEngine.Time.deltaTime * 2.5f);
                    transform.localPosition = localPosition;
                }
            }
            if (state == 2)
            {
                UnityEngine.Vector3 localPosition = transform.localPosition;
                localPosition.x = UnityEngine.Mathf.Lerp(transform.localPosition.x, -5, UnityEngine.Time.deltaTime);
                transform.localPosition = localPosition;
            }
            if (state == 1)
            {
                UnityEngine.Vector3 localPosition = transform.localPosition;
                localPosition.x = UnityEngine.Mathf.Lerp(transform.localPosition.x, 0, UnityEngine.Time.deltaTime * 2);
                transform.localPosition = localPosition;
            }
            // While not jumping, world y is pinned to 3.6 plus the character's HighFix. This also
            // holds the group up during the 0.1 second wait in jump, even though gravity is
            // already on.
            if (!jumpi)
            {
                UnityEngine.Vector3 position = transform.position;
                position.y = 3.6f + SecondControl.HighFix;
                transform.position = position;
            }
            UnityEngine.Vector3 depthPosition = transform.localPosition;
            // Local z tracks 30% of the character's local z; for example, 10 becomes 3.
            depthPosition.z = 0 + Character.localPosition.z * 0.3f;
            transform.localPosition = depthPosition;
            // Ends a jump once the group falls below the baseline: gravity and the collider go off
            // and vertical velocity is zeroed. From the next step, y is pinned again.
            if (this != null) if (!(transform.position.y >= 3.6f + SecondControl.HighFix))
                {
                    jumpi = false;
                    rigidbody.useGravity = false;
                    collider.enabled = false;
                    UnityEngine.Vector3 velocity = rigidbody.velocity;
                    velocity.y = 0;
                    rigidbody.velocity = velocity;
                }
        }
    }
    /// <summary>
    /// Does nothing while inactive or already jumping. Otherwise it waits one frame, turns on
    /// gravity and the collider, waits 0.1 seconds, then marks the jump and sets an upward velocity
    /// of 23.5.
    /// </summary>
    public virtual System.Collections.IEnumerator jump()
    {
        if (Active && !jumpi)
        {
            yield return null;
            rigidbody.useGravity = true;
            collider.enabled = true;
            yield return new UnityEngine.WaitForSeconds(0.1f);
            jumpi = true;
            UnityEngine.Vector3 velocity = rigidbody.velocity;
            velocity.y = 23.5f;
            rigidbody.velocity = velocity;
        }
    }
    public virtual void OnCollisionEnter(UnityEngine.Collision collision)
    {
        // Any collision during a jump ends it the same way as dropping below the baseline does in
        // FixedUpdate.
        if (jumpi)
        {
            jumpi = false;
            rigidbody.useGravity = false;
            collider.enabled = false;
            UnityEngine.Vector3 velocity = rigidbody.velocity;
            velocity.y = 0;
            rigidbody.velocity = velocity;
        }
    }
    /// <summary>
    /// Slides the group out for 2 seconds, then stops movement and hides and freezes every
    /// villager. FixedUpdate does nothing until AActive runs.
    /// </summary>
    public virtual System.Collections.IEnumerator Deactive()
    {
        state = 2;
        yield return new UnityEngine.WaitForSeconds(2f);
        state = 0;
        Active = false;
        Vilager1.animation.enabled = false;
        Vilager2.animation.enabled = false;
        Vilager3.animation.enabled = false;
         ((UnityEngine.Renderer) Vilager1.Find ("VILLAGER").gameObject.GetComponent (typeof(UnityEngine.Renderer))).enabled = false;
         ((UnityEngine.Renderer) Vilager2.Find ("VILLAGER").gameObject.GetComponent (typeof(UnityEngine.Renderer))).enabled = false;
         ((UnityEngine.Renderer) Vilager3.Find ("VILLAGER").gameObject.GetComponent (typeof(UnityEngine.Renderer))).enabled = false;
    }
    /// <summary>
    /// Shows and animates the villagers, slides them in for 2 seconds, holds them for 5 more, then
    /// hands over to Deactive. Each activation therefore lasts about 9 seconds before the villagers
    /// are hidden.
    /// </summary>
    public virtual System.Collections.IEnumerator AActive()
    {
        Active = true;
        Vilager1.animation.enabled = true;
        Vilager2.animation.enabled = true;
        Vilager3.animation.enabled = true;
         ((UnityEngine.Renderer) Vilager1.Find ("VILLAGER").gameObject.GetComponent (typeof(UnityEngine.Renderer))).enabled = true;
         ((UnityEngine.Renderer) Vilager2.Find ("VILLAGER").gameObject.GetComponent (typeof(UnityEngine.Renderer))).enabled = true;
         ((UnityEngine.Renderer) Vilager3.Find ("VILLAGER").gameObject.GetComponent (typeof(UnityEngine.Renderer))).enabled = true;
        state = 1;
        yield return new UnityEngine.WaitForSeconds(2f);
        state = 0;
        yield return new UnityEngine.WaitForSeconds(5f);
        StartCoroutine_Auto(Deactive());
    }
    public virtual System.Collections.IEnumerator FallDeactive()
    {
        // Detaching from the parent leaves the group where it is in the world. State is not
        // changed, so FixedUpdate keeps moving the group for the 2 seconds before it is hidden.
        transform.parent = null;
        yield return new UnityEngine.WaitForSeconds(2f);
        Active = false;
        Vilager1.animation.enabled = false;
        Vilager2.animation.enabled = false;
        Vilager3.animation.enabled = false;
         ((UnityEngine.Renderer) Vilager1.Find ("VILLAGER").gameObject.GetComponent (typeof(UnityEngine.Renderer))).enabled = false;
         ((UnityEngine.Renderer) Vilager2.Find ("VILLAGER").gameObject.GetComponent (typeof(UnityEngine.Renderer))).enabled = false;
         ((UnityEngine.Renderer) Vilager3.Find ("VILLAGER").gameObject.GetComponent (typeof(UnityEngine.Renderer))).enabled = false;
    }
}

/*
 * Drives fades of a full-screen GUITexture overlay. Each public method sets State, records a start
 * time in timer and usually enables the texture, and Update then rewrites only the alpha channel
 * every frame with a Lerp over the time elapsed since timer. State 1 fades in and then hands off
 * to 2, and 10 hands off to 20. States 3, 6 and 8 ramp up to a level and hold it. States 4, 7 and
 * 20 fade out and then hide the texture themselves.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WhiteBodySc : MonoBehaviour
{
    /// <summary>
    /// Ticking this in the inspector runs FullOff once on the next frame, and the flag then clears
    /// itself.
    /// </summary>
    public  bool    test       	    = false;
    private int 	State   		= 0;
    private float 	timer 		    = 0;
    public  bool 	StartWhite      = false;

    public virtual void Start ()
    {
        // With StartWhite set, the scene opens in state 7, so alpha starts at 0.7 and reaches 0
        // after 0.5 s, when the texture is hidden.
        if (StartWhite)
        {
            guiTexture.enabled   = true;
            timer               = Time.time;
            State               = 7;
        }
    }
    
    public virtual void Update ()
    {
        if (test == true)
        {
            test = false;
            FullOff ();
        }

        if (State == 1)
        {
            // This test reads the previous frame's alpha. At factor 3 the Lerp reaches 1 after
            // about 0.33 s, so the switch to state 2 comes one frame later. State 2 then fades
            // back to 0 over another 0.33 s but never hides the texture or returns to 0.
            if (guiTexture.color.a >= 0.99f)
            {
                State   = 2;
                timer   = Time.time;
            }

            float a = Mathf.Lerp (0, 1, (Time.time - timer) * 3);
            Color color = guiTexture.color;
            color.a = a;
            guiTexture.color = color;
        }

        if (State == 2)
        {
            float a = Mathf.Lerp (1, 0, (Time.time - timer) * 3);
            Color color = guiTexture.color;
            color.a = a;
            guiTexture.color = color;
        }

		// This is the same pair as states 1 and 2, but it is timed by realtimeSinceStartup, which
		// Time.timeScale does not affect. The flash therefore still plays while the game is
		// paused.
		if (State == 10)
		{
			if (guiTexture.color.a >= 0.99f)
			{
				State   = 20;
				timer   = Time.realtimeSinceStartup;
			}

			float a = Mathf.Lerp (0, 1, (Time.realtimeSinceStartup - timer) * 3);
			Color color = guiTexture.color;
			color.a = a;
			guiTexture.color = color;
		}
		if (State == 20)
		{
			float a = Mathf.Lerp (1, 0, (Time.realtimeSinceStartup - timer) * 3);
			Color color = guiTexture.color;
			color.a = a;
			guiTexture.color = color;

			if (guiTexture.color.a < 0.01f)
			{
				guiTexture.enabled = false;
				State = 0;
			}
		}

        if (State == 3)
        {
            // The alpha climbs to 0.25 after 0.5 s and then holds there until HalfWayWhiteOff is
            // called.
            float a = Mathf.Lerp (0, 0.25f, (Time.time - timer) * 2);
            Color color = guiTexture.color;
            color.a = a;
            guiTexture.color = color;
        }

        if (State == 4)
        {
            if (guiTexture.color.a < 0.03f)
            {
                State = 0;
                Color cleared = guiTexture.color; 
                cleared.a = 0; 
                guiTexture.color = cleared;


                guiTexture.enabled = false;
            }

            // The fade always starts from 0.25, whatever the alpha was when HalfWayWhiteOff was
            // called.
            float a = Mathf.Lerp (0.25f, 0, (Time.time - timer) * 2);
            Color color = guiTexture.color;
            color.a = a;
            guiTexture.color = color;
        }

        if (State == 6)
        {
            float a = Mathf.Lerp (0, 1, (Time.time - timer) * 3);
            Color color = guiTexture.color;
            color.a = a;
            guiTexture.color = color;
        }

        if (State == 8)
        {
            float a = Mathf.Lerp (0, 0.4f, (Time.time - timer) * 2);
            Color color = guiTexture.color;
            color.a = a;
            guiTexture.color = color;
        }

        if (State == 7)
        {
            // The fade starts at 0.7, so an overlay that was fully opaque from Full drops to 0.7
            // in the first frame.
            float a = Mathf.Lerp (0.7f, 0, (Time.time - timer) * 2);
            Color color = guiTexture.color;
            color.a = a;
            guiTexture.color = color;


            if (guiTexture.color.a < 0.01f)
            {
                guiTexture.enabled   = false;
                State               = 0;
            }
        }
    }

    //Публичные команды не на один кадр

    public virtual void HalfWayWhite ()
    {
        guiTexture.enabled   = true;
        timer               = Time.time;
        State               = 3;
    }
    public virtual void HalfWayWhiteOff ()
    {
        timer               = Time.time;
        State               = 4;
    }

    //One Way White

    public virtual IEnumerator White ()
    {
        guiTexture.enabled = true;
        timer = Time.time;
        State = 1;
        // This must be run through StartCoroutine. The fade in and out takes about 0.67 s, and
        // after 1 s the overlay is forced to idle and hidden.
        yield return new WaitForSeconds(1);
        State = 0;
        guiTexture.enabled = false;
    }

    public virtual void WhiteSuper ()
    {
        guiTexture.enabled   = true;
        timer               = Time.realtimeSinceStartup;
        State               = 10;
    }

    public virtual void OneWayWhite ()
    {
        guiTexture.enabled   = true;
        timer               = Time.time;
        State               = 1;
    }

    /// <summary>
    /// This hides the overlay at once, with no fade.
    /// </summary>
    public virtual void OneWayWhiteOff ()
    {
        timer               = Time.time;
        State               = 0;
        guiTexture.enabled   = false;
    }

    //Только Full

    public virtual void Full ()
    {
        guiTexture.enabled   = true;
        timer               = Time.time;
        State               = 6;
    }
    public virtual void FullOff ()
    {
        timer               = Time.time;
        State               = 7;
    }

    public virtual void imblack()
    {
        // Color.black has alpha 1, and later fades change only alpha. The overlay therefore stays
        // black from then on.
        guiTexture.color = Color.black;
    }
    public virtual void FullMed()
    {
        // Alpha is zeroed first so the ramp from 0 to 0.4 does not flash the old alpha for a
        // frame. It reaches 0.4 after 0.5 s and holds.
        Color color = guiTexture.color; 
        color.a = 0; 
        guiTexture.color = color;
        timer = Time.time;
        State = 8;
        guiTexture.enabled = true;
    }
}

/*
 * Plays audio clips in the order listed in LoopOrder, starting the next one when the current clip
 * nears its end or has stopped, while Active is set.
 */
using UnityEngine;

public class MusicControlSc : MonoBehaviour {
  public int[] LoopOrder;
  private int order			= 0;
  public AudioClip loop1;
  public AudioClip loop2;
  public AudioClip loop3;
  public AudioClip loop4;
  public AudioClip loop5;
  private float Samples;
  public bool Active   		= false;
  
  public void Update () {
    // Samples starts at 0, so the first active frame always starts a clip (timeSamples > -215);
    // after that the switch happens 215 samples before the current clip ends.
    if (Active) if (audio.timeSamples > Samples-215 || !audio.isPlaying) {
      if (LoopOrder[order] == 1) audio.clip = loop1; if (LoopOrder[order] == 2) audio.clip = loop2; if (LoopOrder[order] == 3) audio.clip = loop3; if (LoopOrder[order] == 4) audio.clip = loop4; if (LoopOrder[order] == 5) audio.clip = loop5;    
      audio.Play();
      order ++;
      // Entries 0–10 play once; after entry 22 the index returns to 11, so entries 11–22 repeat
      // and LoopOrder needs at least 23 entries.
      if (order >= 23) order = 11;
      Samples = audio.clip.samples;
      }
    }
    public void SetSoundActive (bool value) { Active = value; }
}

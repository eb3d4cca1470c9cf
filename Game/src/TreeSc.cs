/*
 * Drives the looping "Take 001" animation of a tree. Outside the main menu it sets the animation
 * once, or disables it when ZombieGod's Genpreset is 1, and then removes itself. In the main menu
 * it keeps scaling playback speed with the actor controller's TimeSpeed.
 */
using System;
[Serializable]
public class TreeSc : UnityEngine.MonoBehaviour
{
    public bool mainmenu;
    public int mainmenuspeed;
    private ActorControllerSc ActorCont;
    public TreeSc()
    {
    }
    public virtual void Start()
    {
        if (!mainmenu)
        {
            if ( ((ZombieGodSc) UnityEngine.GameObject.Find ("ZombieGod").GetComponent (typeof(ZombieGodSc))).Genpreset == 1) animation.enabled = false;
            else
            {
                animation["Take 001"].speed = 0.1f;
                animation["Take 001"].wrapMode = UnityEngine.WrapMode.Loop;
            }
            UnityEngine.Object.Destroy(this);
        }
        else
        {
            ActorCont = (ActorControllerSc) UnityEngine.GameObject.Find ("ActorControl").GetComponent (typeof(ActorControllerSc));
            animation["Take 001"].speed = mainmenuspeed * 0.01f;
            animation["Take 001"].wrapMode = UnityEngine.WrapMode.Loop;
        }
    }
    public virtual void Update()
    {
        // Lerp clamps TimeSpeed to 0..1. With mainmenuspeed 50 and TimeSpeed 0.5, the speed is
        // 0.01 + 0.49 * 0.5 = 0.255.
        if (mainmenu) animation["Take 001"].speed = UnityEngine.Mathf.Lerp(0.01f, mainmenuspeed * 0.01f, ActorCont.TimeSpeed);
    }
}

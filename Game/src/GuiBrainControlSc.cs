/*
 * Drives a GUI overlay built from three pieces: a brain model, a distance banner and a bonus-score
 * label. The brain is made of five part transforms plus a full-brain transform, each shown or
 * hidden by its flag and swayed by device tilt. Start places the banner relative to the top centre
 * of GuiCam's view and schedules SlowUpdate every 0.1 s. SlowUpdate reads the accelerometer into
 * AccelInput, which Update also uses every frame to move Spec. The coroutines UpdateLevel,
 * DistenceGui and ScoreShow set flags and state numbers, which SlowUpdate and Update turn into
 * motion and visibility, and reset them after timed waits.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GuiBrainControlSc : MonoBehaviour
{
	/// <summary>
	/// Written only by SlowUpdate as the accelerometer x reading negated and times 2.2, so x = -0.5
	/// gives 1.1; it changes in 0.1 s steps.
	/// </summary>
	private float AccelInput;

	public Transform FullBrain;
    public bool FullBrainActive;
    private float BrainNextPos;
	private float BrainNextRot;
    
	public Transform Brainbubble;
	private bool ManyBubbl;

   
	 
	public Transform Part1Brain;
	public bool Part1BrainActive;
	private float Part1BrainNextPos;
	private float Part1BrainNextRot;
	private Vector3 Part1BasePos;
	
	public Transform Part2Brain;
	public bool Part2BrainActive;
	private float Part2BrainNextPos;
	private float Part2BrainNextRot;
	private Vector3 Part2BasePos;
	
	public Transform Part3Brain;
	public bool Part3BrainActive;
	private float Part3BrainNextPos;
	private float Part3BrainNextRot;
	private Vector3 Part3BasePos;
	 
	public Transform Part4Brain;
	public bool Part4BrainActive;
	private float Part4BrainNextPos;
	private float Part4BrainNextRot;
	private Vector3 Part4BasePos;
	
	public Transform Part5Brain;
	public bool Part5BrainActive;
	private float Part5BrainNextPos;
	private float Part5BrainNextRot;
	private Vector3 Part5BasePos;
	
	public Transform Spec;
	public Transform Spec2;
	
	public float testRange;
 
    float BubbleTimer;
	
	 
	private Transform slot;
	public int Brainlevel;
  
    public Transform DistenceHolder;
    public Transform DistenceText;
    public int DistenceShow;
    /// <summary>
    /// 0 leaves the banner where it is, 1 eases it down to HolderPos.y, and 2 eases it back to 0.6
    /// above that; only DistenceGui changes it.
    /// </summary>
    int HolderState;
	
	public Transform objectiveHolder;
	
	public Transform BrainScore;
	private float BrainScoreTimer;
	/// <summary>
	/// 1 makes Update grow and slide BrainScore, and 0 freezes it; set by ScoreShow.
	/// </summary>
	private int ScoreState;
	
	private float Scale;
	
	public Camera GuiCam;
	
	private Vector3 HolderPos;
	
	
	/// <summary>
	/// Runs as a coroutine: the banner y is set to 3, one frame is waited, and then y is set to 5.5
	/// before the real rest position is computed.
	/// </summary>
	public IEnumerator Start () {
    	
	    DistenceHolder.localPosition = new Vector3(DistenceHolder.localPosition.x, 3, DistenceHolder.localPosition.z);
		yield return null;
		DistenceHolder.localPosition = new Vector3(DistenceHolder.localPosition.x, 5.5f, DistenceHolder.localPosition.z);
		
		
		// Viewport (0.5, 1) is the top centre of GuiCam's view at depth 0.5; the result is stored
		// and assigned as a local position.
		HolderPos = GuiCam.ViewportToWorldPoint( new Vector3(0.5f, 1, 0.5f));
    	// The banner rests 0.6 above HolderPos, the same height HolderState 2 returns it to.
    	DistenceHolder.localPosition = HolderPos + new Vector3(0,0.6f, 0);
		
		InvokeRepeating("SlowUpdate", 0, 0.1f);
	}
	
	
    public void Update () {
    	
    	
    	// Offset is (-0.016, 0, -0.016) per unit of tilt; at AccelInput 1 the position is (-0.091,
    	// 0.145, 0.057) and the yaw below is 13 degrees.
    	Spec.localPosition = new Vector3(-0.075f, 0.145f, 0.073f) + new Vector3(-0.02f, 0, -0.02f)*0.8f * AccelInput;
    	
    	
    	Spec.localEulerAngles = new Vector3(Spec.localEulerAngles.x, 0+ 13 * AccelInput, Spec.localEulerAngles.z);
    	
    	 
    	if(HolderState == 1){
    		// Moving a fraction deltaTime*3 of the remaining gap each frame gives an ease-out that
    		// slows as it nears the target and never quite reaches it.
    		DistenceHolder.localPosition = new Vector3(DistenceHolder.localPosition.x, Mathf.Lerp(DistenceHolder.localPosition.y, HolderPos.y, Time.deltaTime*3), DistenceHolder.localPosition.z);
    	}
    	if(HolderState == 2){
   			DistenceHolder.localPosition = new Vector3(DistenceHolder.localPosition.x, Mathf.Lerp(DistenceHolder.localPosition.y, HolderPos.y +0.6f, Time.deltaTime*3), DistenceHolder.localPosition.z);
    	}
   

    	

    	if(ScoreState == 1){
   			
   			// Mathf.Lerp clamps its fraction to 0..1, so Scale grows from 0 to 0.7 over the 2 s
   			// after ScoreShow starts the timer and then holds.
   			Scale = Mathf.Lerp(0, 0.7f, (Time.time - BrainScoreTimer)  * 0.5f );
   			
   			// The fraction is Scale*1.5, so at 1 s Scale is 0.35 and x is 1 - 8*0.525 = -3.2; by 2
   			// s the fraction 1.05 is clamped and x is -7.
   			BrainScore.localPosition = new Vector3(Mathf.Lerp(1, -7, Scale * 1.5f), BrainScore.localPosition.y, BrainScore.localPosition.z);
   			// Visible scale is half of Scale, at most 0.35.
   			BrainScore.localScale = new Vector3(Scale,Scale,Scale) * 0.5f;
    	}
    	
    }
    

    /// <summary>
    /// Called every 0.1 s through InvokeRepeating, so each part eases by a fraction of the current
    /// frame's deltaTime per call, not per frame.
    /// </summary>
    public void SlowUpdate () {
    	
    	AccelInput = -Input.acceleration.x*2.2f;

		// Each part follows the same pattern: its renderer is switched only when its state differs
		// from the flag, and it eases its x toward its own base plus 0.028 per unit of tilt. Its
		// yaw eases toward its own base plus 15 degrees per unit. An inactive part is hidden but
		// keeps its last pose.
		if(Part1BrainActive){
			if(Part1Brain.renderer.enabled == false)Part1Brain.renderer.enabled = true;
			Part1BrainNextPos = -0.102f + 0.028f * AccelInput;
			// At AccelInput 1, Part1 targets x -0.074 and yaw 8 degrees; LerpAngle takes the short
			// way round when localEulerAngles reports values like 352.
			Part1BrainNextRot = -7+ 15 * AccelInput;
			Part1Brain.localPosition = new Vector3(Mathf.Lerp(Part1Brain.localPosition.x, Part1BrainNextPos, Time.deltaTime*2), Part1Brain.localPosition.y, Part1Brain.localPosition.z);
			Part1Brain.localEulerAngles = new Vector3(Part1Brain.localEulerAngles.x, Mathf.LerpAngle(Part1Brain.localEulerAngles.y, Part1BrainNextRot, Time.deltaTime*2), Part1Brain.localEulerAngles.z);
			
		}else{ if(Part1Brain.renderer.enabled == true)Part1Brain.renderer.enabled = false;}
		if(Part2BrainActive){
			if(Part2Brain.renderer.enabled == false)Part2Brain.renderer.enabled = true;
			Part2BrainNextPos = -0.164f+ 0.028f * AccelInput;
			Part2BrainNextRot = -8+ 15 * AccelInput;
			Part2Brain.localPosition = new Vector3(Mathf.Lerp(Part2Brain.localPosition.x, Part2BrainNextPos, Time.deltaTime*2), Part2Brain.localPosition.y, Part2Brain.localPosition.z);
			Part2Brain.localEulerAngles = new Vector3(Part2Brain.localEulerAngles.x, Mathf.LerpAngle(Part2Brain.localEulerAngles.y, Part2BrainNextRot, Time.deltaTime*1.4f), Part2Brain.localEulerAngles.z);
		}else{ if(Part2Brain.renderer.enabled == true)Part2Brain.renderer.enabled = false;}
		if(Part3BrainActive){
			if(Part3Brain.renderer.enabled == false)Part3Brain.renderer.enabled = true;
			Part3BrainNextPos = -0.113f+ 0.028f * AccelInput;
			// This part sways its yaw less than the others, 6 degrees per unit of tilt.
			Part3BrainNextRot = 0+ 6 * AccelInput;
			Part3Brain.localPosition = new Vector3(Mathf.Lerp(Part3Brain.localPosition.x, Part3BrainNextPos, Time.deltaTime*1), Part3Brain.localPosition.y, Part3Brain.localPosition.z);
			Part3Brain.localEulerAngles = new Vector3(Part3Brain.localEulerAngles.x, Mathf.LerpAngle(Part3Brain.localEulerAngles.y, Part3BrainNextRot, Time.deltaTime*3f), Part3Brain.localEulerAngles.z);
		}else{ if(Part3Brain.renderer.enabled == true)Part3Brain.renderer.enabled = false;}
		if(Part4BrainActive){
			if(Part4Brain.renderer.enabled == false)Part4Brain.renderer.enabled = true;
			Part4BrainNextPos = -0.249f+ 0.028f * AccelInput;
			Part4BrainNextRot = -17+ 15 * AccelInput;
			Part4Brain.localPosition = new Vector3(Mathf.Lerp(Part4Brain.localPosition.x, Part4BrainNextPos, Time.deltaTime*2), Part4Brain.localPosition.y, Part4Brain.localPosition.z);
			Part4Brain.localEulerAngles = new Vector3(Part4Brain.localEulerAngles.x, Mathf.LerpAngle(Part4Brain.localEulerAngles.y, Part4BrainNextRot, Time.deltaTime), Part4Brain.localEulerAngles.z);
		}else{ if(Part4Brain.renderer.enabled == true)Part4Brain.renderer.enabled = false;}
		if(Part5BrainActive){
			if(Part5Brain.renderer.enabled == false)Part5Brain.renderer.enabled = true;
			Part5BrainNextPos = -0.213f+ 0.028f * AccelInput;
			Part5BrainNextRot = -13+ 15 * AccelInput;
			Part5Brain.localPosition = new Vector3(Mathf.Lerp(Part5Brain.localPosition.x, Part5BrainNextPos, Time.deltaTime*1), Part5Brain.localPosition.y, Part5Brain.localPosition.z);
			Part5Brain.localEulerAngles = new Vector3(Part5Brain.localEulerAngles.x, Mathf.LerpAngle(Part5Brain.localEulerAngles.y, Part5BrainNextRot, Time.deltaTime*0.8f), Part5Brain.localEulerAngles.z);
		}else{ if(Part5Brain.renderer.enabled == true)Part5Brain.renderer.enabled = false;}	
		if(FullBrainActive){
			if(FullBrain.renderer.enabled == false )FullBrain.renderer.enabled = true;
			// The whole brain uses smaller gains, 0.02 in x and 12 degrees per unit of tilt.
			BrainNextPos = -0.163f + 0.02f * AccelInput;
			BrainNextRot = 0 + 12 * AccelInput;
			FullBrain.localPosition = new Vector3(Mathf.Lerp(FullBrain.localPosition.x, BrainNextPos, Time.deltaTime*2), FullBrain.localPosition.y, FullBrain.localPosition.z);
			FullBrain.localEulerAngles = new Vector3(FullBrain.localEulerAngles.x, Mathf.LerpAngle(FullBrain.localEulerAngles.y, BrainNextRot, Time.deltaTime*2), FullBrain.localEulerAngles.z);
			
		}else{ if(FullBrain.renderer.enabled == true)FullBrain.renderer.enabled = false;}

	
		
    }
    
	/// <summary>
	/// Shows the bubble for 1 s and sets the flags for Brainlevel. Level 0 hides all parts, 1 shows
	/// part 2, 2 shows parts 2 and 5, 3 shows all five parts and 4 shows only the full brain. Any
	/// other value changes only the bubble. Renderers follow on the next SlowUpdate tick.
	/// </summary>
	public IEnumerator UpdateLevel() {
     
	 
     	ManyBubbl = true;
     	Brainbubble.renderer.enabled = true;
     	BubbleTimer = Time.time;
	 	
		if(Brainlevel == 0){
		 
			Part1BrainActive = false;
			Part2BrainActive = false;
			Part3BrainActive = false;
			Part4BrainActive = false;
			Part5BrainActive = false;
		 	FullBrainActive = false;
		 	
		 	(GameObject.Find("Main Camera").GetComponent(typeof(SoundSc)) as SoundSc).PlayBrainMT();
		}
		
		if(Brainlevel == 1){
		 
			Part1BrainActive = false;
			Part2BrainActive = true;
			Part3BrainActive = false;
			Part4BrainActive = false;
			Part5BrainActive = false;
		 	FullBrainActive = false;
		 	
		 	(objectiveHolder.GetComponent(typeof(ObjectiveHolderSc)) as ObjectiveHolderSc).BonusScore = (objectiveHolder.GetComponent(typeof(ObjectiveHolderSc)) as ObjectiveHolderSc).BonusScore + 100;
		 	StartCoroutine(ScoreShow(100));
		 	(GameObject.Find("Main Camera").GetComponent(typeof(SoundSc)) as SoundSc).PlayFullBrain();
		}
		if(Brainlevel == 2){
		 
			Part1BrainActive = false;
			Part2BrainActive = true;
			Part3BrainActive = false;
			Part4BrainActive = false;
			Part5BrainActive = true;
		 	FullBrainActive = false;
		 	
		 	(objectiveHolder.GetComponent(typeof(ObjectiveHolderSc)) as ObjectiveHolderSc).BonusScore = (objectiveHolder.GetComponent(typeof(ObjectiveHolderSc)) as ObjectiveHolderSc).BonusScore + 250;
		 	StartCoroutine(ScoreShow(250));
		 	(GameObject.Find("Main Camera").GetComponent(typeof(SoundSc)) as SoundSc).PlayFullBrain();
		}
		if(Brainlevel == 3){
		 
			Part1BrainActive = true;
			Part2BrainActive = true;
			Part3BrainActive = true;
			Part4BrainActive = true;
			Part5BrainActive = true;
		 	FullBrainActive = false;
		 	
		 	(objectiveHolder.GetComponent(typeof(ObjectiveHolderSc)) as ObjectiveHolderSc).BonusScore = (objectiveHolder.GetComponent(typeof(ObjectiveHolderSc)) as ObjectiveHolderSc).BonusScore + 500;
		 	StartCoroutine(ScoreShow(500));
		 	(GameObject.Find("Main Camera").GetComponent(typeof(SoundSc)) as SoundSc).PlayFullBrain();
		}
		if(Brainlevel == 4){
		 
			Part1BrainActive = false;
			Part2BrainActive = false;
			Part3BrainActive = false;
			Part4BrainActive = false;
			Part5BrainActive = false;
		 	FullBrainActive = true;
		 	
		 	(objectiveHolder.GetComponent(typeof(ObjectiveHolderSc)) as ObjectiveHolderSc).BonusScore = (objectiveHolder.GetComponent(typeof(ObjectiveHolderSc)) as ObjectiveHolderSc).BonusScore + 500;
		 	StartCoroutine(ScoreShow(500));
		 	(GameObject.Find("Main Camera").GetComponent(typeof(SoundSc)) as SoundSc).PlayFullBrain();
		 	 
		 	(objectiveHolder.GetComponent(typeof(ObjectiveHolderSc)) as ObjectiveHolderSc).Fullbrain = true;
		}
		
		
        yield return new WaitForSeconds(1f);
        Brainbubble.renderer.enabled = false;
		ManyBubbl = false;
   }
   
	public IEnumerator DistenceGui() {
     
	 	// For DistenceShow 250 the label reads "250 M".
	 	DistenceText.GetComponent<TextMesh>().text = DistenceShow.ToString() + " M";
	 	
	 	
     	// The banner eases down for 2 s and back up for 2 s. Then HolderState 0 leaves it wherever
     	// the easing reached.
     	HolderState = 1;
     	
        yield return new WaitForSeconds(2f);
        
        HolderState = 2;
        
        yield return new WaitForSeconds(2f);
        
        HolderState = 0;
   }
   
	/// <summary>
	/// Score is an object, so any value's ToString is shown; UpdateLevel passes ints.
	/// </summary>
	public IEnumerator ScoreShow(object Score) {
     
	 	BrainScore.GetComponent<TextMesh>().text = Score.ToString();
     	BrainScore.renderer.enabled = true;
     	
     	// Restarting the timer makes the label grow again from scale 0 at x = 1.
     	BrainScoreTimer = Time.time;
     	ScoreState = 1;
	 	
        yield return new WaitForSeconds(2f);
        
        // Stops Update's animation and hides the label after 2 s.
        ScoreState = 0;
        
        BrainScore.renderer.enabled = false;
   }
}

/*
 * Animates one menu cell through three timed effects: an opening reveal, a daily-reward variant
 * that shifts the name colour and counts the shown reward down to zero, and a removal fade that
 * slides the cell. OpenCell, OpenCellDaily and Destr only record Time.time and set flags. Update
 * measures elapsed time from those stamps and samples the AnimationCurves, treating each curve's
 * last key time as the end of that effect. Start must run first, because every effect writes to
 * the renderers it looks up by child name. When the reveal or the daily countdown finishes,
 * ReadytoDelete is raised.
 */
using UnityEngine;

public class CellAnimatroSc : MonoBehaviour {
	
	public bool Open;
	public bool ReadytoDelete;
	public Texture OpenTexture;
	
	public Renderer LightBlur;
	public Renderer Icon;
	public Renderer Text_Name;
	public Renderer Text_Decr;
	/// <summary>
	/// During removal, the cell's local y eases toward this value plus 2.3.
	/// </summary>
	public float TrgPos;
	
	public Transform Particl;
	
	public bool BlurState;
	public bool BlurSwitch;
	public  AnimationCurve BlurAnim;
	public float BlurTimer;
	
	public  AnimationCurve DestrAnim;
	public bool DestrState;
	public float DestrTimer;
	
	
	public bool Daily;
	public bool DailyOpen;
	public  AnimationCurve ColorAnim;
	
	public float DailyAnim2 = 1.0f;

	
	public Renderer Btn;
	public Transform BtnTran;
	
	
	private Renderer DailyPothionIcon;
	
	private Color32 SurcceColor;
	private int SourceReward;
	
	public Color32 TrgColor;
	
	
	 
    		
	public void Start(){
	
		LightBlur = transform.FindChild("Blur1").renderer;
		Icon = transform.FindChild("IconSlot").renderer;
		Text_Name = transform.FindChild("NameSlot").renderer;
		Text_Decr = transform.FindChild("DiscrpSlot").renderer;
		
		if(Daily)
			DailyPothionIcon = transform.FindChild("BottleIcon").renderer;
	}
	
	public void OpenCell(){
		
		Open = true;
		
		// Clearing BlurSwitch re-arms the one-time texture swap and particle burst at the curve's
		// midpoint.
		BlurSwitch = false;
		BlurTimer = Time.time;
		BlurState = true;
		
		((SoundSc)GameObject.Find("Main Camera").GetComponent(typeof(SoundSc))).PlayChall();
	}
	
	public void OpenCellDaily(){
		
		// The guard stops a repeat call from restarting the countdown or re-reading a half-counted
		// reward text. int.Parse throws unless the description holds a whole number.
		if(!DailyOpen){
			
			SurcceColor = Text_Name.material.GetColor("_Color");
			
			SourceReward = int.Parse(((TextMesh)Text_Decr.GetComponent(typeof(TextMesh))).text);
			BlurTimer = Time.time;
			
			DailyOpen = true;
			
			
		}
	}
	
	public void Destr(){
		DestrState = true;
		DestrTimer = Time.time;
	}
	
	
	public void Update () {
		//For Daily Qubes
		
		
		if(Daily && DailyOpen){
			// The curve is read in 0 to 255 units here, because its value becomes the alpha byte
			// of the tint below.
			var Alpa = BlurAnim.Evaluate(Time.time - BlurTimer);
			
			
			Text_Name.material.SetColor("_Color",Color32.Lerp(SurcceColor,TrgColor,ColorAnim.Evaluate(Time.time - BlurTimer)));
			LightBlur.material.SetColor("_TintColor",new Color32(255,255,255,(byte)Alpa));
			
			
			if(OpenTexture)
				if(!BlurSwitch)
					if(BlurAnim[BlurAnim.length-1].time * .5f < Time.time - BlurTimer){
						BlurSwitch = true;
						Icon.material.SetTexture("_Main",OpenTexture);
					}
			
			
			DailyAnim2 = Mathf.Lerp(DailyAnim2,0,Time.deltaTime * 5);
			
			// Eases the reward toward zero and truncates it. At 60 fps the step factor is 0.025,
			// so 100 becomes 97.5 and shows as 97. Truncation is what lets the counter actually
			// reach 0.
			SourceReward = (int)Mathf.Lerp(SourceReward,0,Time.deltaTime * 1.5f);
			
			((TextMesh)Text_Decr.GetComponent(typeof(TextMesh))).text = SourceReward.ToString();
			
			Btn.material.SetFloat("_MaskPow",DailyAnim2);

			
			// Finishing needs both the counter at zero and the whole curve played out.
			if(SourceReward <= 0)
				if(BlurAnim[BlurAnim.length-1].time < Time.time - BlurTimer){
				DailyOpen = false;
				ReadytoDelete = true;
				Open = true;
			}
			
			
			
			
		}
			
		
		
			// If OpenCell was also called on a daily cell, this block runs too and shares
			// BlurTimer and BlurSwitch with the daily block.
			if(BlurState){
				var Alpa = BlurAnim.Evaluate(Time.time - BlurTimer);
				LightBlur.material.SetFloat("_MaskPow",Alpa*0.00444f);
				
				if(!BlurSwitch)
					if(BlurAnim[BlurAnim.length-1].time * .5f < Time.time - BlurTimer){
						BlurSwitch = true;
						Icon.material.SetTexture("_Main",OpenTexture);
					
						Instantiate (Particl, Icon.transform.position, Particl.rotation);
					}
			
				if(BlurAnim[BlurAnim.length-1].time < Time.time - BlurTimer){
					BlurState = false;
					ReadytoDelete = true;
				}
			}	

			if(DestrState){
				var Alpa = DestrAnim.Evaluate(Time.time - DestrTimer);

				Text_Name.material.SetFloat("_Mask",Alpa*0.9f);
				Text_Decr.material.SetFloat("_Mask",Alpa*0.9f);
				Icon.material.SetFloat("_MaskPow",Alpa);
				
				// A frame-rate-scaled ease that covers about 2.5% of the remaining distance per
				// frame at 60 fps.
				var ZY = Mathf.Lerp(transform.localPosition.y,TrgPos + 2.3f,1.5f * Time.deltaTime); 
				var TarPos = transform.localPosition;
				TarPos.y = ZY;
				transform.localPosition = TarPos;
				
				
				// DailyPothionIcon is only looked up in Start for daily cells.
				if(Daily)
					DailyPothionIcon.material.SetFloat("_MaskPow",Alpa);

					
				if(DestrAnim[DestrAnim.length-1].time < Time.time - DestrTimer)
					DestrState = false;
			}
	}
		
	public void Main () {}
	
}

/*
 * Makes a 3D quick-menu button that is pressed by raycasting from the DeathStatsCamera. Start
 * counts the open challenges: one if the daily window has lapsed, plus each of the three weekly
 * challenges not flagged complete. It writes that count to the ChalText child. Update arms the
 * button when a press starts on its collider and raises the shader's _Lerp while the press is
 * held. On release over the same collider, it dispatches by MyType to a camera move or a scene
 * load.
 */
using UnityEngine;
using System;

public class ChalangesButtnSc : MonoBehaviour {

	/// <summary>
	/// Values 1 to 3 slide the main camera to x 0, 100 or 200, and 4 loads the ObjTrans scene. Any
	/// other value only logs.
	/// </summary>
	public int MyType;
	
	private Material Mat;
	private float LerpFloat;
	private float LerpFloatF;
	
	 private RaycastHit hit;
	private bool ButtnTrigger;
	
	private Camera Cam;
	
	public void Start () {
		
		Mat = transform.renderer.material;
		Cam = GameObject.Find("DeathStatsCamera").camera;
		
		int openCount = 0;
		
		
		if(TimeUpdate())
			openCount +=1;
			
		for(int i = 1; i < 4; i += 1) 
			if(PlayerPrefs.GetInt("ChallengesCompleteWeekly"+i) != 1)
				openCount +=1;
		
		
		((TextMesh)transform.FindChild("ChalText").GetComponent(typeof(TextMesh))).text = openCount.ToString();
	
	}
	
		
	/// <summary>
	/// Returns true once more than 12 hours have passed since ChallengesLastTime. Stored 08:00 and
	/// now 21:00 gives 13 h minus 12 h = 1 h, so true; exactly 12 h gives false. The key must hold
	/// a parsable date.
	/// </summary>
	public bool TimeUpdate () {
		var SysTim = DateTime.Now;
		
		var LastTime = DateTime.Parse(PlayerPrefs.GetString("ChallengesLastTime"));
		var overdue = (DateTime.Now.Subtract(LastTime) - new TimeSpan(12,0,0));
		
		
		return (overdue > new TimeSpan(0,0,0) ) ? true : false;
		
	}
	

	public void Update () {
		
		Ray ray;
		if(Cam)
			if(Input.GetButtonDown("Fire1")){
				ray = Cam.ScreenPointToRay (Input.mousePosition);
				
				if (Physics.Raycast (ray, out hit, 30))
					if(hit.collider.name == transform.name ){
						ButtnTrigger = true;
					}
			}
		
		
		
		if(ButtnTrigger)
			if(Input.GetButton("Fire1")){
				ray = Cam.ScreenPointToRay (Input.mousePosition);
				
				if (Physics.Raycast (ray, out hit, 30))
					if(hit.collider.name == transform.name){
						// Grows for every frame the press stays on the button.
						LerpFloat +=0.075f;
					}
			}
			
						
		if(ButtnTrigger)
			if(Input.GetButtonUp("Fire1")){
				ButtnTrigger = false;
				
				Debug.Log("Click "+Application.loadedLevelName);
		
				ray = Cam.ScreenPointToRay (Input.mousePosition);
				
				// The check is repeated on release, so dragging off the button before letting go
				// cancels the action.
				if (Physics.Raycast (ray, out hit, 30))
					if(hit.collider.name == transform.name ){
						Debug.Log("Click Type "+MyType);
						if(MyType == 1)
							QuickActhion1();
						else if(MyType == 2)
							QuickActhion2();
						else if(MyType == 3)
							QuickActhion3();
						else if(MyType == 4)
							QuickActhion4();
						
					}		
			
			}
		
		
		LerpFloat = Mathf.Clamp(.6f,0,LerpFloat);
		// Decays toward zero every frame, so the highlight fades after release.
		LerpFloat = Mathf.Lerp(LerpFloat,0, Time.deltaTime * 4);
		Mat.SetFloat("_Lerp",LerpFloat);

	}
	
	/// <summary>
	/// The checks let the button work in scenes that lack a Main Camera or its SoundSc.
	/// </summary>
	public void PlaySound(){
		if(GameObject.Find("Main Camera") != null)
			if((SoundSc)GameObject.Find("Main Camera").GetComponent(typeof(SoundSc)) != null)
				((SoundSc)GameObject.Find("Main Camera").GetComponent(typeof(SoundSc))).PlayManuClick();
	}
	
	/// <summary>
	/// For the Quickl menu
	/// </summary>
	/// 
	
	public void QuickActhion1 () {
		var TrgPos = 0;
		
		// Only x changes; the camera keeps its y and z.
		var CamPos = Camera.main.transform.position;
		CamPos.x = TrgPos;
		Camera.main.transform.position = CamPos;
		
		PlaySound();
	}
	
	public void QuickActhion2 () {
		var TrgPos = 100;
		
		var CamPos = Camera.main.transform.position;
		CamPos.x = TrgPos;
		Camera.main.transform.position = CamPos;
		PlaySound();
	}
	
	public void QuickActhion3 () {
		var TrgPos = 200;
		
		var CamPos = Camera.main.transform.position;
		CamPos.x = TrgPos;
		Camera.main.transform.position = CamPos;
		PlaySound();
	}
	
	public void QuickActhion4 () {
		PlaySound();
		
		// Stores 0 in the flag that DailyDisplaySc.MenuSecthion reads, so that method will not
		// move the camera to x 200 on that basis.
		PlayerPrefs.SetInt("CameFromObjMenu",0);
		Application.LoadLevel("ObjTrans");
		
		Debug.Log(Application.loadedLevelName);
		
	}
	
	public void Main () {}
}

/*
 * Places a character mesh under this object at start: the saved "ActiveChar" character when
 * MainChar is set, otherwise VillageMesh. Each frame it moves the object along its local x axis in
 * step with the controller's TimeSpeed and keeps the run animation speeds matched to it. XmasHat
 * attaches a hat resource to a head bone with per-character offsets. Start must run before Update
 * and XmasHat, since it sets AC and AnimTarget.
 */
using UnityEngine;

public class ActorSc : MonoBehaviour {

public Transform ActorControl, AnimTarget, VillageMesh;
public bool MainChar;

private ActorControllerSc AC;
private Transform Charmesh;

public void Start ()
{
	// ActorControl must carry an ActorControllerSc, because its TimeSpeed drives every animation
	// speed and the movement below.
	AC = ActorControl.GetComponent<ActorControllerSc>();
	if (MainChar){
		int activeChar=PlayerPrefs.GetInt("ActiveChar");
		Charmesh=(Transform)Instantiate(Singleton<CharactersHolder>.Instance.GetCharacter(activeChar), transform.position, transform.rotation);
	}
	else
		Charmesh=(Transform)Instantiate(VillageMesh, transform.position, transform.rotation);
	Charmesh.parent=transform;
	Charmesh.localPosition=Vector3.zero;
	Charmesh.localScale=new Vector3(1.7f,1.7f,1.7f);
	Charmesh.localEulerAngles=new Vector3(0,90,0);
	// AnimTarget is overwritten with the spawned mesh, so any value set in the Inspector is
	// discarded.
	AnimTarget=Charmesh;
	if (MainChar){
		AnimTarget.animation.CrossFade("Run", 0.1f);
		AnimTarget.animation.Blend("Run2", 0.5f);
		// Mathf.Lerp clamps TimeSpeed to 0..1, so speeds range from 0 to 1.3; for example,
		// TimeSpeed 0.5 gives 0.65.
		AnimTarget.animation["Run"].speed = Mathf.Lerp(0, 1.3f, AC.TimeSpeed);
		AnimTarget.animation["Run2"].speed = Mathf.Lerp(0, 1.3f, AC.TimeSpeed);	
	}
	else{
		AnimTarget.animation["RunVilla"].speed = Mathf.Lerp(0, 1.3f, AC.TimeSpeed);
		// A random start time between 0.2 and 0.6 seconds puts villager run cycles out of phase
		// with each other.
		AnimTarget.animation["RunVilla"].time=0.2f+Random.Range(0f,0.4f);
	}
}
	
public void Update() {
	if (MainChar){
		AnimTarget.animation["Run"].speed = Mathf.Lerp(0, 1.3f, AC.TimeSpeed);
		AnimTarget.animation["Run2"].speed = Mathf.Lerp(0, 1.3f, AC.TimeSpeed);	
	}
	else
	AnimTarget.animation["RunVilla"].speed = Mathf.Lerp(0, 1.3f, AC.TimeSpeed);
	
	// Translate works in local space: TimeSpeed 1 moves 30 units per second along local x, scaled
	// by frame time.
	transform.Translate(AC.TimeSpeed*30*Vector3.right*Time.deltaTime);
}

public void XmasHat()
{
	int activeChar=PlayerPrefs.GetInt("ActiveChar");
	Transform XmasHatMesh=null;
	// Character 12 gets no hat. The hat is parented to the first scene object named "Base
	// HumanHead", which is not looked up under this actor.
	if (activeChar!=12){
		XmasHatMesh=(Transform)Instantiate(Resources.Load("addon-hat",typeof(Transform)),transform.position, transform.rotation);
		XmasHatMesh.parent=GameObject.Find("Base HumanHead").transform;
		XmasHatMesh.transform.localPosition=new Vector3(-0.4f,-0.1f,0);
		XmasHatMesh.transform.localEulerAngles=new Vector3(11,271,180);
		// The default pose above is overridden for characters 0 to 11. Characters 0 and 9 and any
		// index above 12 keep the prefab's scale.
		if (activeChar==0){
			XmasHatMesh.transform.localPosition=new Vector3(-0.17f,-0.08f,0);
			XmasHatMesh.transform.localEulerAngles=new Vector3(11,271,180);
		}
		if (activeChar==1){
			XmasHatMesh.transform.localPosition=new Vector3(-0.13f,-0.04f,0);
			XmasHatMesh.transform.localEulerAngles=new Vector3(30,271,181);
			XmasHatMesh.localScale=new Vector3(0.52f,0.52f,0.52f);	
		}
		if (activeChar==2){
			XmasHatMesh.transform.localPosition=new Vector3(-0.25f,-0.06f,0);
			XmasHatMesh.transform.localEulerAngles=new Vector3(353,271,179);
			XmasHatMesh.localScale=new Vector3(0.37f,0.5f,0.42f);		
		}
		if (activeChar==3){
			XmasHatMesh.transform.localPosition=new Vector3(-0.26f,-0.02f,0);
			XmasHatMesh.transform.localEulerAngles=new Vector3(4,270,179);
			XmasHatMesh.localScale=new Vector3(0.51f,0.57f,0.48f);		
		}
		if (activeChar==4){
			XmasHatMesh.transform.localPosition=new Vector3(-0.38f,-0.16f,0);
			XmasHatMesh.transform.localEulerAngles=new Vector3(332,270,179);	
			XmasHatMesh.localScale=new Vector3(0.6f,0.67f,0.56f);
		}
		if (activeChar==5){
			XmasHatMesh.transform.localPosition=new Vector3(-0.38f,-0.01f,0);
			XmasHatMesh.transform.localEulerAngles=new Vector3(4.6f,271,179);	
			XmasHatMesh.localScale=new Vector3(1,0.96f,0.96f);
		}
		if (activeChar==6){
			XmasHatMesh.transform.localPosition=new Vector3(-0.21f,0,0);
			XmasHatMesh.transform.localEulerAngles=new Vector3(0.8f,270,179);	
			XmasHatMesh.localScale=new Vector3(0.59f,0.66f,0.68f);
		}
		if (activeChar==7){
			XmasHatMesh.transform.localPosition=new Vector3(-0.25f,0,0);
			XmasHatMesh.transform.localEulerAngles=new Vector3(354,271,177);	
			XmasHatMesh.localScale=new Vector3(0.63f,0.63f,0.63f);
		}
		if (activeChar==8){
			XmasHatMesh.transform.localPosition=new Vector3(-0.24f,-0.17f,0);
			XmasHatMesh.transform.localEulerAngles=new Vector3(2,270,179);
			XmasHatMesh.localScale=new Vector3(0.82f,0.86f,0.86f);		
		}
		if (activeChar==9){
			XmasHatMesh.transform.localPosition=new Vector3(-0.4f,-0.1f,0);
			XmasHatMesh.transform.localEulerAngles=new Vector3(11,271,180);
		}
		if (activeChar==10){
			XmasHatMesh.transform.localPosition=new Vector3(-0.14f,-0.03f,0);
			XmasHatMesh.transform.localEulerAngles=new Vector3(5,271,180);
			XmasHatMesh.localScale=new Vector3(0.68f,0.73f,0.73f);
		}
		if (activeChar==11){
			XmasHatMesh.transform.localPosition=new Vector3(-0.17f,-0.03f,0);
			XmasHatMesh.transform.localEulerAngles=new Vector3(11,271,180);
			XmasHatMesh.localScale=new Vector3(0.78f,0.82f,0.75f);
		}
	}
}

public void Main() {
}
}

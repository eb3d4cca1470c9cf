/*
 * Defers a post until a logged-in flag holds: the Tweet coroutine waits briefly, then either posts
 * at once or sets WaitforLoad so Update posts on a later frame once isLoggedIn is true.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class mySocialControlSc : MonoBehaviour
{
	public  string[]   FBpermissions  ;
	
	public  string   Str  ;
	public  Texture2D   tex  ;
	private  bool   WaitforLoad;
	private  bool   isLoggedIn;
	
	public virtual  void  Start (){}
	
	public virtual  void  Update (){
		if ((WaitforLoad && isLoggedIn))
		{
			WaitforLoad = false;
			PostTweet();
		}
	}
	
	public virtual  void  FaceBookIni (){}
	
	public virtual  IEnumerator Tweet (){
		yield return new WaitForSeconds(0.25f);
		yield return new WaitForSeconds(0.1f);
		if ((!isLoggedIn))
		{
			WaitforLoad = true;
		}
		else
		{
			PostTweet();
		}
	}
	
	public virtual  void  PostTweet (){
		// Cleared here so a direct call from Tweet also cancels any pending wait, and Update
		// cannot post a second time.
		WaitforLoad = false;
		((SoundSc)GameObject.Find("Main Camera").GetComponent(typeof(SoundSc))).PlayTwee();
	}
	
	public virtual  void  Main (){}
}

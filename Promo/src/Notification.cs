using UnityEngine;

public class Notification : Singleton<Notification> {
	private AndroidJavaObject nativeObj;
	public override void AfterInitInstance()
	{
		if(nativeObj == null)
		{
            nativeObj = new AndroidJavaObject("com.zalreno.localnotify.Notification");
        }
	}
	public void RequestForLocalNotify()
	{
		Debug.Log("RequestForLocalNotify");
	}
	// Use this for initialization
	void Awake () {
		InitInstance();
	}

	void Start () {

	}

	void IOSNotify(string name, string title, string label, int millisecond,int notifyID)
	{

	}
	
	public void MakeNotification(string name, string title, string label, int millisecond,int notifyID)
	{
		nativeObj.CallStatic("SheduleNotification", name, title, label, millisecond,notifyID);
	}
	
	public void SheduleOnLockNotification(string name, string title, string label, int millisecond,int notifyID)
	{
		nativeObj.CallStatic("SheduleOnLockNotification", name, title, label, millisecond,notifyID);
		
	}
	
	public void ClearNotification()
	{

			nativeObj.CallStatic("ClearNotification");
		

	}
	
	public void SetLockNotifyDelay(long delay)
	{
		nativeObj.CallStatic("SetLockTimeDelay",delay);
	}
	
	public void SetLockRandomStr(string[] messages)
	{
		nativeObj.CallStatic("ClearRandomNotificationArray");
		for (int i = 0; i < messages.Length; i++)
		{
			nativeObj.CallStatic("SetRandomNotification",messages[i]);
		}
	}
	public bool	IsAppInstaled(string bundleID)
	{
		bool result = false;
#if UNITY_EDITOR
		result = false;
#elif UNITY_ANDROID
		result = nativeObj.CallStatic<bool>("isAppInstalled",bundleID);

#elif UNITY_IPHONE

#endif

		if(PlayerPrefs.GetInt(bundleID, 0) == 0)
		{
			PlayerPrefs.SetInt(bundleID, result == true?1:0);
		}else
		{
			result = true;
		}

		if(result)
		{
			PlayerPrefs.SetInt("Ch_17", 1);
			PlayerPrefs.SetInt("Ch_18", 1);
		}

		return result;
	}
}

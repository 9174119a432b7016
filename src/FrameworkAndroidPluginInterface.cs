/*
 * Bridges Unity to an Android Java plugin for runtime permissions, and to Android APIs for process
 * memory. Permission queries build the permission string from an enum member's name and call
 * static Java methods on the plugin class. RequestPermission lazily creates one hidden host
 * object, stores the caller's callback on it, and then asks the plugin. PermissionRequestResult,
 * which is private and has no caller in this code, turns a numeric reply string into a
 * PermissionResult for that callback.
 */
using UnityEngine;


public class FrameworkAndroidPluginInterface : MonoBehaviour
{
	/// <summary>
	/// Values start at 1, so a reply of "1", "2" or "3" parsed in PermissionRequestResult lands on
	/// a named member.
	/// </summary>
	public enum PermissionResult
	{
		Allow = 1,
		NotAllow = 2,
		Blocked = 3,
	}

	/// <summary>
	/// Only the member name is sent, so CAMERA becomes "android.permission.CAMERA"; renaming a
	/// member changes the permission requested.
	/// </summary>
	public enum AndroidPermission
	{
		ACCESS_COARSE_LOCATION = 0,
		ACCESS_FINE_LOCATION = 1,
		ADD_VOICEMAIL = 2,
		BODY_SENSORS = 3,
		CALL_PHONE = 4,
		CAMERA = 5,
		GET_ACCOUNTS = 6,
		PROCESS_OUTGOING_CALLS = 7,
		READ_CALENDAR = 8,
		READ_CALL_LOG = 9,
		READ_CONTACTS = 10,
		READ_EXTERNAL_STORAGE = 11,
		READ_PHONE_STATE = 12,
		READ_SMS = 13,
		RECEIVE_MMS = 14,
		RECEIVE_SMS = 15,
		RECEIVE_WAP_PUSH = 16,
		RECORD_AUDIO = 17,
		SEND_SMS = 18,
		USE_SIP = 19,
		WRITE_CALENDAR = 20,
		WRITE_CALL_LOG = 21,
		WRITE_CONTACTS = 22,
		WRITE_EXTERNAL_STORAGE = 23,
	} 
	
	public const string PackageClassName = "com.software.zalmera.frameworkandroidplugin.PermissionHandling";

	private static FrameworkAndroidPluginInterface callbackObject;

	private System.Action<PermissionResult> callback;
	
	public static void RequestPermission(FrameworkAndroidPluginInterface.AndroidPermission permission, System.Action<FrameworkAndroidPluginInterface.PermissionResult> result)
	{
		if(callbackObject == null)
		{
			GameObject go = new GameObject("FrameworkAndroidPluginInterfaceObject");
			callbackObject = go.AddComponent<FrameworkAndroidPluginInterface>();
		}
      
		// One callback is held at a time, so a second request made before the first reply replaces
		// the first callback.
		callbackObject.SetCallback(result);
		AndroidJavaClass jc = new AndroidJavaClass(PackageClassName);
		jc.CallStatic("requestPermission", "android.permission." + permission.ToString());
   }

   public static bool IsBlocked(FrameworkAndroidPluginInterface.AndroidPermission permission)
   {
	   AndroidJavaClass jc = new AndroidJavaClass(PackageClassName);
	   return jc.CallStatic<bool>("isBlocked", "android.permission." + permission.ToString());
   }

   public static bool IsPermitted(FrameworkAndroidPluginInterface.AndroidPermission permission)
   {
	   AndroidJavaClass jc = new AndroidJavaClass(PackageClassName);
	   return jc.CallStatic<bool>("hasPermission", "android.permission." + permission.ToString());
   }

	/// <summary>
	/// Gets the used memory in MB.
	/// </summary>
   public static float GetUsedMemoryInMB()
   {
	   AndroidJavaClass processClass = new AndroidJavaClass("android.os.Process");
	   int pid = processClass.CallStatic<int>("myPid");

	   AndroidJavaClass UnityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	   AndroidJavaObject currentActivity = UnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
	   AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getBaseContext");

	   AndroidJavaObject manager = context.Call<AndroidJavaObject>("getSystemService", "activity");

	   AndroidJavaObject[] memInfoList = manager.Call<AndroidJavaObject[]>("getProcessMemoryInfo", new int[] { pid });
	   
	   // Android's memory info values are in kilobytes; for example, 40960 dirty plus 10240 clean
	   // gives 51200 kB, which the division below turns into 50 MB.
	   int memInfo = memInfoList[0].Call<int>("getTotalPrivateDirty") + memInfoList[0].Call<int>("getTotalPrivateClean");
	   
	   return memInfo / 1024f;
   }

   public void SetCallback(System.Action<PermissionResult> callback)
   {
	   this.callback = callback;
   }

   private void PermissionRequestResult(string result)
   {
		if(this.callback != null)
			this.callback((PermissionResult)int.Parse(result));
   }
}

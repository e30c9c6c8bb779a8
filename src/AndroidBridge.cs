/*
 * Calls two static methods on a Java class through Unity's Android JNI wrapper, to start and stop
 * play-session tracking, logging and returning each integer result.
 */
using UnityEngine;

public class AndroidBridge {
	
	public static int TrackPlaySession()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.sylanor.androidbridge.Bridge");
		int index = jc.CallStatic<int>("TrackPlaySession");
		jc.Dispose();
		Debug.Log("TrackPlaySession : " + index);
		return index;
	}

	public static int StopTrackPlaySession()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.sylanor.androidbridge.Bridge");
		int index = jc.CallStatic<int>("StopTrackPlaySession");
		jc.Dispose();
		Debug.Log("StopTrackPlaySession : " + index);
		return index;
	}
}

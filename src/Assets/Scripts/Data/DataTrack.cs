/*
 * Forwards analytics calls from the game to the current Android activity: each static method looks
 * up the activity through the UnityPlayer class and invokes a named Java method with string
 * arguments. TrackData reports the elapsed task time, once for the task type and once for the
 * selected motorcycle; the others pass event, view or close requests straight through.
 */
using UnityEngine;

/// <summary>
/// 数据统计
/// </summary>
public class DataTrack : MonoBehaviour {

	/// <summary>
	/// 跟踪数据
	/// </summary>
	public static void TrackData(){
		// The stored index is zero-based, so index 0 is reported as "Moto1" below.
		int currentMotor = PlayerGameStatusSys.GetInt(GameDataKey.Props1.ToString(), 0);
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		// The elapsed time is cut to whole seconds before multiplying, so 12.7 s since
		// Config.taskTime is sent as "12000".
		jo.Call("trackMissionTime",new object[] { Config.currentTaskType.ToString(),((int)(Time.time-Config.taskTime)*1000).ToString()});
		jo.Call("trackMotoUseTime",new object[] { "Moto"+(currentMotor+1),((int)(Time.time-Config.taskTime)*1000).ToString()});
	}

	/// <summary>
	/// 跟踪一个事件
	/// </summary>
	/// <param name="eventType">Event type.</param>
	/// <param name="eventLable">Event lable.</param>
	/// <param name="action">Action.</param>
	public static void TrackEvent(string eventType,string eventLable,string action){
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("trackEvent",new object[] { eventType,eventLable,action});
	}
	
	/// <summary>
	/// 跟踪界面
	/// </summary>
	/// <param name="view">View.</param>
	public static void TrackView(string view){
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("trackView",new object[] { view});
	}

	/// <summary>
	/// 关闭统计活动
	/// </summary>
	public static void CloseTrack(){
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("closeTrack",new object[] {});
	}
}

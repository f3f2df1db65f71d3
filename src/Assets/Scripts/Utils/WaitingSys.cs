using UnityEngine;

/// <summary>
/// 切换场景: 在 ChangeScene 场景中加载目标场景
/// </summary>
public class WaitingSys : MonoBehaviour
{
	public string SceneName = "HomePage";//要加载的场景
	public GameMode currentMode = GameMode.HomePageMode;//加载后的界面
	public static bool isShow;//是否显示等待样式

	/// <summary>
	/// 参数为 "场景名|是否显示等待样式"
	/// </summary>
	public void CallLoadScene (string param)
	{
		string[] parts = param.Split ('|');
		// "Game|true" sets isShow; with no '|', isShow is false; bool.Parse throws on any text but
		// true or false.
		isShow = parts.Length > 1 && bool.Parse (parts [1]);
		Config.CurrentMode = currentMode;
		Application.LoadLevel (parts [0]);
	}
}

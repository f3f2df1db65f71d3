using UnityEngine;

/// <summary>
/// 加载时切换到的场景
/// </summary>
public class LodingChangeScene : MonoBehaviour {

	public Texture2D bgTexture;//要显示的背景
	private Rect bgRect;//背景区域
	private float startTime;//初始化时间
	private WaitingSys wait;//等待样式显示
	private bool isFirstCall=true;//是否是第一次调用

		// Use this for initialization
		void Start ()
		{
				startTime = Time.time;
				// Screen size is read once, at Start.
				bgRect = new Rect (0, 0, Screen.width, Screen.height);
				wait = GameObject.Find ("ChangeScene").GetComponent<WaitingSys> ();
				Resources.UnloadUnusedAssets();
		}
	
		// Update is called once per frame
		void Update ()
		{
				// The flag makes sure loading is requested only once.
				if (isFirstCall) {
						isFirstCall = false;
						// The argument is the scene name and a flag joined by '|'.
						wait.CallLoadScene (wait.SceneName + "|false");
				}
		
		}

		void OnGUI ()
		{
				GUI.DrawTexture (bgRect, bgTexture);
		}
}

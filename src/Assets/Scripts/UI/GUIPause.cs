/*
 * Draws the pause overlay with Unity's immediate-mode GUI while Config.CurrentMode is PauseMode,
 * and handles its buttons. Start computes every button rectangle once from GUIConfig's centre
 * point and scaling factors. OnGUI then resumes play, leaves for the home, mission or props scene
 * through the ChangeScene loader, restarts the current run, or toggles shake, sound and camera
 * orientation. The toggles flip static flags on Config and store them through PlayerGameStatusSys.
 */
using UnityEngine;

public class GUIPause : MonoBehaviour
{
	/// <summary>
	/// Full-screen backdrop. The panel texture below also fixes the layout, because every button is
	/// placed relative to the panel's top edge.
	/// </summary>
	public Texture mainBG;
	public Texture mainBG2;
	/// <summary>
	/// Start reads these button textures only for their pixel sizes. The matching GUIStyle fields
	/// draw the buttons, which have empty content.
	/// </summary>
	public Texture playBtn;
	public Texture homeBtn;
	public Texture replayBtn;
	public Texture missionBtn;
	public Texture propsBtn;
	/// <summary>
	/// Each on/off pair is drawn according to its Config flag. The On or Horizontal texture sets
	/// the shared rectangle's size.
	/// </summary>
	public Texture soundOnBtn;
	public Texture soundOffBtn;
	public Texture shakeOnBtn;
	public Texture shakeOffBtn;
	public Texture cameraHorizontalBtn;
	public Texture cameraVerticalBtn;
	public GUIStyle playBtnStyle;
	public GUIStyle homeBtnStyle;
	public GUIStyle replayBtnStyle;
	public GUIStyle missionBtnStyle;
	public GUIStyle propsBtnStyle;
	
	/// <summary>
	/// These rects are computed once in Start from Screen and GUIConfig values, so they do not
	/// follow later resolution changes.
	/// </summary>
	private Rect mainBGPosition;
	private Rect main2BGPosition;
	
	private Rect playBtnRect;
	private Rect homeBtnRect;
	private Rect replayBtnRect;
	private Rect missionBtnRect;
	private Rect propsBtnRect;
	
	private Rect soundBtnRect;
	private Rect shakeBtnRect;
	private Rect cameraBtnRect;
	// Use this for initialization
	void Start ()
	{
		// Runs before the layout below, which reads GUIConfig.centreVector, scalingX and scalingY.
		GUIConfig.GetGUIConfig ();
		mainBGPosition = new Rect (0f, 0f,Screen.width, Screen.height);
		// Centres the panel horizontally and puts its top 400 scaled units above the screen
		// centre.
		main2BGPosition = new Rect (GUIConfig.centreVector.x - mainBG2.width * GUIConfig.scalingX / 2, GUIConfig.centreVector.y - 400 * GUIConfig.scalingY, mainBG2.width * GUIConfig.scalingX, mainBG2.height * GUIConfig.scalingY);
		
		
		// Example: centre.x 640, scalingX 1 and a 200-pixel-wide play texture give x = 640 - 100 =
		// 540, so the button is centred.
		playBtnRect = new Rect (GUIConfig.centreVector.x - playBtn.width * GUIConfig.scalingX / 2, main2BGPosition.yMin + 180f * GUIConfig.scalingY, playBtn.width * GUIConfig.scalingX, playBtn.height * GUIConfig.scalingY);
		// The home button sits left of the play button, with a 120-unit gap, and 5 units above the
		// panel top.
		homeBtnRect = new Rect (playBtnRect.xMin - (homeBtn.width+120) * GUIConfig.scalingX, main2BGPosition.yMin - 5f * GUIConfig.scalingY, homeBtn.width * GUIConfig.scalingX, homeBtn.height * GUIConfig.scalingY);
		replayBtnRect = new Rect (playBtnRect.xMin + 200f * GUIConfig.scalingX, main2BGPosition.yMin + 480f * GUIConfig.scalingY, replayBtn.width * GUIConfig.scalingX, replayBtn.height * GUIConfig.scalingY);
		propsBtnRect = new Rect (playBtnRect.xMin, main2BGPosition.yMin + 480f * GUIConfig.scalingY, propsBtn.width * GUIConfig.scalingX, propsBtn.height * GUIConfig.scalingY);
		missionBtnRect = new Rect (playBtnRect.xMin - 200f * GUIConfig.scalingX, main2BGPosition.yMin + 480f * GUIConfig.scalingY, missionBtn.width * GUIConfig.scalingX, missionBtn.height * GUIConfig.scalingY);
		
		
		// (Screen.width - w) / 2 centres the shake toggle. Sound and camera sit 170 scaled units
		// to its left and right on the same row.
		shakeBtnRect = new Rect ((Screen.width - shakeOnBtn.width * GUIConfig.scalingX)/2, main2BGPosition.yMin + 320f * GUIConfig.scalingY, shakeOnBtn.width * GUIConfig.scalingX, shakeOnBtn.height * GUIConfig.scalingY);
		soundBtnRect = new Rect(shakeBtnRect.xMin - 170f * GUIConfig.scalingX, shakeBtnRect.yMin, soundOnBtn.width * GUIConfig.scalingX, soundOnBtn.height * GUIConfig.scalingY);
		cameraBtnRect = new Rect (shakeBtnRect.xMin + 170f * GUIConfig.scalingX, shakeBtnRect.yMin, cameraHorizontalBtn.width * GUIConfig.scalingX, cameraHorizontalBtn.height * GUIConfig.scalingY);

	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void OnGUI ()
	{
		// Nothing is drawn or handled outside pause mode.
		if (Config.CurrentMode == GameMode.PauseMode) {
			GUI.DrawTexture (mainBGPosition, mainBG);

			GUI.DrawTexture (main2BGPosition, mainBG2);
			
			//Play, resume the game
			if (GUI.Button (playBtnRect, string.Empty, playBtnStyle)) {
				// Switches back to the play mode and restores a time scale of 1.
				Config.CurrentMode = GameMode.MainPlayMode;
				Time.timeScale = 1f;
			}
			
			//Back Home Page
			if (GUI.Button (homeBtnRect, string.Empty, homeBtnStyle)) {
				// Each scene-leaving button resets the task system and clears the three
				// GlobalCacheSys pools before loading.
				ComponentFactory.taskSystem.Reset();
				GlobalCacheSys.ClearAllCache(GlobalCacheType.ObstacleCar);
				GlobalCacheSys.ClearAllCache(GlobalCacheType.OrignalObject);
				GlobalCacheSys.ClearAllCache(GlobalCacheType.Other);	
				// Requires a GameObject named ChangeScene with a WaitingSys in the current scene.
				// It receives the target scene name and mode before the ChangeScene level is
				// loaded.
				WaitingSys waitingSys = GameObject.Find ("ChangeScene").GetComponent<WaitingSys> ();
				waitingSys.SceneName = "HomePage";
				waitingSys.currentMode = GameMode.HomePageMode;
				Application.LoadLevel ("ChangeScene");
				BgSoundSys.bgMusicStatus = false;
				// Tracking data is sent before the track is closed. The same order holds in the
				// mission and props branches.
				DataTrack.TrackData();
				Time.timeScale = 1f;
				DataTrack.CloseTrack();
			}
			
			//	MissionPage
			if (GUI.Button (missionBtnRect, string.Empty, missionBtnStyle)) {
				GlobalCacheSys.ClearAllCache(GlobalCacheType.ObstacleCar);
				GlobalCacheSys.ClearAllCache(GlobalCacheType.OrignalObject);
				GlobalCacheSys.ClearAllCache(GlobalCacheType.Other);		
				ComponentFactory.taskSystem.Reset();
				
				WaitingSys waitingSys = GameObject.Find ("ChangeScene").GetComponent<WaitingSys> ();
				// Mission differs from home only in the mode handed to the loader; both target the
				// HomePage scene.
				waitingSys.SceneName = "HomePage";
				waitingSys.currentMode = GameMode.MissionMode;
				Application.LoadLevel ("ChangeScene");
				
				DataTrack.TrackData();
				Time.timeScale = 1f;
				DataTrack.CloseTrack();
			}
			
			
			//	PropsPage
			if (GUI.Button (propsBtnRect, string.Empty, propsBtnStyle)) {
				GlobalCacheSys.ClearAllCache(GlobalCacheType.ObstacleCar);
				GlobalCacheSys.ClearAllCache(GlobalCacheType.OrignalObject);
				GlobalCacheSys.ClearAllCache(GlobalCacheType.Other);		
				ComponentFactory.taskSystem.Reset();
				
				WaitingSys waitingSys = GameObject.Find ("ChangeScene").GetComponent<WaitingSys> ();
				waitingSys.SceneName = "Props";
				waitingSys.currentMode = GameMode.PropsMode;
				Application.LoadLevel ("ChangeScene");
				
				DataTrack.TrackData();
				Time.timeScale = 1f;
				DataTrack.CloseTrack();
			}
			
			//replayBtn, restart current game
			if (GUI.Button (replayBtnRect, string.Empty, replayBtnStyle)) {
				// Restarts in place without a scene load. The obstacle generator and tasks are
				// reset, then the task mode is re-applied from Config.currentTaskType.
				ComponentFactory.moveObstacleGen.ResetMoveObstacleGen();
				ComponentFactory.taskSystem.Reset();
				ComponentFactory.taskSystem.setTaskMode(Config.currentTaskType);
				Time.timeScale = 1f;
			}
			
			//whether shake screen
			if (Config.isShake){
				if (GUI.Button(shakeBtnRect, shakeOnBtn, GUIStyle.none)){
					Config.isShake = false;
				}
				// The flag is written through PlayerGameStatusSys on every OnGUI pass while
				// paused, clicked or not.
				PlayerGameStatusSys.SetBool(GameDataKey.IsShake.ToString(), Config.isShake);
			}else{
				if (GUI.Button(shakeBtnRect, shakeOffBtn, GUIStyle.none)){
					Config.isShake = true;
				}
				PlayerGameStatusSys.SetBool(GameDataKey.IsShake.ToString(), Config.isShake);
			}
			
			//whether play sound
			if (Config.isPlaySound){
				if (GUI.Button(soundBtnRect, soundOnBtn, GUIStyle.none)){
					Config.isPlaySound = false;
				}
				PlayerGameStatusSys.SetBool(GameDataKey.IsPlaySound.ToString(), Config.isPlaySound);
			}else{
				if (GUI.Button(soundBtnRect, soundOffBtn, GUIStyle.none)){
					Config.isPlaySound = true;
				}
				PlayerGameStatusSys.SetBool(GameDataKey.IsPlaySound.ToString(), Config.isPlaySound);
			}
			
			//whether change camera layout
			if (Config.isCameraHorizontal) {
				if (GUI.Button (cameraBtnRect, cameraHorizontalBtn, GUIStyle.none)) {
					GameObject[] coin = GameObject.FindGameObjectsWithTag("gold");
					for (int i=0; i<coin.Length; i++){
						coin[i].transform.rotation = Quaternion.Euler(new Vector3(coin[i].transform.rotation.eulerAngles.x, coin[i].transform.rotation.eulerAngles.y, 130f));
					}
					Config.isCameraHorizontal = false;
					// The camera is re-initialised with the flag's new value, so the flag must be
					// flipped first.
					ComponentFactory.cameraControl.InitCameraModel(Config.isCameraHorizontal);
				}
				PlayerGameStatusSys.SetBool(GameDataKey.CameraHorizontal.ToString(), Config.isCameraHorizontal);
			} else {
				if (GUI.Button (cameraBtnRect, cameraVerticalBtn, GUIStyle.none)) {
					GameObject[] coin = GameObject.FindGameObjectsWithTag("gold");
					for (int i=0; i<coin.Length; i++){
						coin[i].transform.position.Scale(new Vector3(0.8f,0.8f,0.8f));
						coin[i].transform.rotation = Quaternion.Euler(new Vector3(coin[i].transform.rotation.eulerAngles.x, coin[i].transform.rotation.eulerAngles.y, 90f));
					}
					Config.isCameraHorizontal = true;
					ComponentFactory.cameraControl.InitCameraModel(Config.isCameraHorizontal);
				}
				PlayerGameStatusSys.SetBool(GameDataKey.CameraHorizontal.ToString(), Config.isCameraHorizontal);
			}
		}

	}
}

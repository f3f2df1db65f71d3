/*
 * Runs the game's home menu with Unity's immediate-mode GUI and prepares the persisted player
 * state that the menu's badges and rewards depend on. Awake starts worker threads for login, a
 * remote XML setting and recommendation icon downloads, and on first entry loads six high-score
 * tables into Config. Start grants the once-a-day gold bonus, updates the consecutive-day streak
 * and word, counts claimable achievements and daily missions, and lays out every rect scaled by
 * GUIConfig. Update slides the five right-column buttons in from the right screen edge through the
 * shared static count. OnGUI picks the menu, a static settings backdrop or the quit dialog from
 * Config.CurrentMode and isQuit. Recommendation data passes from the GetRecommand thread through
 * the isRecommand flag to the GetRecommandField coroutine, which loads the icon shown in the quit
 * dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System;
using System.Xml;
public class GUIHomePage : MonoBehaviour {
	public Texture mainBG;
	public Texture goBtn;
	public Texture depotBtn;
	public Texture rateusBtn;
	public Texture moreGameBtn;
	public Texture helpBtn;
	public Texture settingBtn;
	public Texture highScoreBtn;
	public Texture dailynissionsBtn;
	public Texture achievementBtn;
	public Texture dailyBonus;
	public Texture modelBtn;
	public Texture giftNumBG;
	public Texture aboutMeBtn;
	public Texture aboutMeBg;
	
	public GUIStyle goBtnStyle;
	public GUIStyle depotBtnStyle;
	public GUIStyle rateusBtnStyle;
	public GUIStyle moreGameBtnStyle;
	public GUIStyle helpBtnStyle;
	public GUIStyle settingBtnStyle;
	public GUIStyle highScoreBtnStyle;
	public GUIStyle dailynissionsStyle;
	public GUIStyle achievementStyle;
	public GUIStyle modelBtnStyle;
	public GUIStyle aboutMeBGStyle;
	
	private Rect mainBGPosition;
	private Rect goBtnRect;
	private Rect depotBtnRect;
	private Rect rateusBtnRect;
	private Rect moreGameBtnRect;
	private Rect helpBtnRect;
	private Rect settingBtnRect;
	private Rect highScoreBtnRect;
	private Rect dailynissionsRect;
	private Rect achievementRect;
	private Rect dailyBonusRect;
	private Rect modelBtnRect;
	private Rect giftNumBGRect;
	private Rect giftNumRect;
	private Rect achievementNumBGRect;
	private Rect achievementNumRect;
	private Rect aboutMeBtnRect;
	private Rect aboutMeBGRect;
	private Rect versionRect;
	private bool isReachableNetwork=true;
	/// <summary>
	/// Animated positions of the right-column buttons. Update rebuilds them every frame from the
	/// resting rects, and OnGUI hit-tests against them, so a button can be clicked while it is
	/// still sliding in.
	/// </summary>
	public static Rect goBtnRectCurrent;
	public static Rect depotBtnRectCurrent;
	public static Rect achievementRectCurrent;
	public static Rect dailynissionsRectCurrent;
	public static Rect modelBtnRectCurrent;
	
	
	/// <summary>
	/// Time.time captured in Start; OnGUI shows the daily bonus image for two seconds after this
	/// moment.
	/// </summary>
	private float displayTime;
	/// <summary>
	/// Number of achievements whose threshold is met but whose list status is not 2. Computed once
	/// in Start and drawn as a badge on the achievement button.
	/// </summary>
	private int achievementCount;
	private int dailyMissionCount;
	/// <summary>
	/// True when DisplayDailyBonus granted the bonus during this Start. IsSeriesDay only acts when
	/// it is set, so the bonus check must run first.
	/// </summary>
	private bool isDisplay;
	/// <summary>
	/// Day of year read from storage, defaulting to today. IsSeriesDay subtracts it from today's
	/// day of year to detect a one-day gap or a year wrap.
	/// </summary>
	private int lastCompleteTime;
	private int shutDownTime;
	
	public static	string deviceID=string.Empty;
	/// <summary>
	/// Slide progress used as the Lerp factor. Start resets it to 0.1 so the buttons slide in again
	/// on each entry, and Update raises it by 0.1 per frame until it is no longer below 1.
	/// </summary>
	public  static float count=0.1f;
	public Font giftNumFont;
	private GUIStyle giftNumStyle;
	/// <summary>
	/// Cached in Awake so that GetRecommand, running on a worker thread, can build icon file paths
	/// without querying Application.
	/// </summary>
	private string dataPath;
	/// <summary>
	/// While true in HomePageMode, OnGUI draws the quit dialog instead of the menu; the dialog's
	/// cancel button sets it back to false.
	/// </summary>
	public static bool isQuit=false;
	/// <summary>
	/// Raised by Awake and by the GetRecommand thread. Update consumes it once by starting
	/// GetRecommandField and clearing it.
	/// </summary>
	private bool isRecommand=false;
	/// <summary>
	/// Recommendation picked at random by GetRecommandField. Its url is opened from the quit dialog
	/// when its icon has loaded.
	/// </summary>
	private FieldModel fieldModel;
	/// <summary>
	/// Loaded recommendation icon. While it is null, the quit dialog shows defaultRecommand and
	/// opens the fixed store link instead.
	/// </summary>
	private Texture2D recommandIcon2;
	public Texture2D quitBg;
	public Texture2D exitBtn;
	public Texture2D tryBtn;
	public Texture2D cancelBtn;
	public Texture2D defaultRecommand;
	private Rect quitBgRect;
	private Rect exitBtnRect;
	private Rect tryBtnRect;
	private Rect cancelBtnRect;
	private Rect recommandIcon2Rect;
	public GUIStyle exitBtnStyle;
	public GUIStyle tryBtnStyle;
	public GUIStyle cancelBtnStyle;
	
	void Awake(){
		dataPath=Application.persistentDataPath;
		deviceID = SystemInfo.deviceUniqueIdentifier;
		// LoginThread reads Config.DevicesID, so the value is stored before that thread is
		// started.
		Config.DevicesID=deviceID;
		// The login request runs off the main thread and writes its results into Config when it
		// finishes. Nothing in this class waits for it.
		Thread loginThread = new Thread(new ThreadStart(LoginThread));
		loginThread.Start();
		// Set regardless of network, so the first Update still starts GetRecommandField, which can
		// show an icon already cached on disk from an earlier run.
		isRecommand = true;
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			Thread loadXmlThread = new Thread (new ThreadStart (loadXML));
			loadXmlThread.Start ();
			// Recommendations are fetched only when the data folder exists and the shared static
			// list is still empty, so coming back to this scene does not fetch them again.
			if (Directory.Exists (dataPath) && RecommandModel.fieldList.Count==0) {
				Thread recommandThread=new Thread(new ThreadStart(GetRecommand));
				recommandThread.Start();
			}
			isReachableNetwork = true;
		} else {
			isReachableNetwork=false;
		}
		DataTrack.TrackView("HomePage");
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
		
		print("deviceID: "+deviceID);
		// Persisted counters are read with the current Config value passed as the second argument
		// of GetInt.
		Config.OverCarCount=PlayerGameStatusSys.GetInt(GameDataKey.OverCount.ToString(),Config.OverCarCount);
		Config.PerfectOverCarCount=PlayerGameStatusSys.GetInt(GameDataKey.PerfectOverCarCount.ToString(),Config.PerfectOverCarCount);
		// The login counter is bumped once each time Config.isLogin is set. The flag is then
		// cleared so that later visits to the home page do not count again.
		if(Config.isLogin){
			Config.LoginTimes=PlayerGameStatusSys.GetInt(GameDataKey.LoginTimes.ToString(),Config.LoginTimes);
			Config.LoginTimes++;
			PlayerGameStatusSys.SetInt(GameDataKey.LoginTimes.ToString(),Config.LoginTimes);
			Config.isLogin=false;
		}
		PlayerGameStatusSys.GetInt(GameDataKey.Emerald.ToString(),Config.defaultEmerald);
		// High-score lists are parsed into Config only on the first entry. isFirst is cleared at
		// the end so that later visits do not append duplicate entries.
		if(Config.isFirst){
			
			// Stored format is '#'-separated entries, each "score,name". For example,
			// "120,Ann#90,Bob" adds two UserData entries, 120/Ann and 90/Bob. A null or empty
			// string adds nothing, while an entry without an integer before a comma makes
			// int.Parse or the index throw.
			string highScore=PlayerGameStatusSys.GetString(GameDataKey.HighScore_Standard1.ToString());
			if(highScore!=null && !string.Empty.Equals(highScore)){
				string[] entries=highScore.Split('#');
				
				for(int i=0;i<entries.Length;i++){
					string[] entry=entries[i].Split(',');
					UserData user=new UserData();
					user.score=int.Parse(entry[0]);
					user.name=entry[1];
					Config.Standard1List.Add(user);
				}
			}
			
			// Same "score,name#…" format as above, loaded into Standard2List.
			string highScore2=PlayerGameStatusSys.GetString(GameDataKey.HighScore_Standard2.ToString());
			if(highScore2!=null && !string.Empty.Equals(highScore2)){
				string[] entries2=highScore2.Split('#');
				
				for(int j=0;j<entries2.Length;j++){
					string[] entry2=entries2[j].Split(',');
					UserData user2=new UserData();
					user2.score=int.Parse(entry2[0]);
					user2.name=entry2[1];
					Config.Standard2List.Add(user2);
				}
			}
			
			// Same format, loaded into Distance1List.
			string highScore3=PlayerGameStatusSys.GetString(GameDataKey.HighScore_Distance1.ToString());
			if(highScore3!=null && !string.Empty.Equals(highScore3)){
				string[] entries3=highScore3.Split('#');
				for(int k=0;k<entries3.Length;k++){
					string[] entry3=entries3[k].Split(',');
					UserData user3=new UserData();
					user3.score=int.Parse(entry3[0]);
					user3.name=entry3[1];
					Config.Distance1List.Add(user3);
				}
			}
			
			// Same format, loaded into Distance2List.
			string highScore4=PlayerGameStatusSys.GetString(GameDataKey.HighScore_Distance2.ToString());
			if(highScore4!=null && !string.Empty.Equals(highScore4)){
				string[] entries4=highScore4.Split('#');
				for(int l=0;l<entries4.Length;l++){
					string[] entry4=entries4[l].Split(',');
					UserData user4=new UserData();
					user4.score=int.Parse(entry4[0]);
					user4.name=entry4[1];
					Config.Distance2List.Add(user4);
				}
			}
			
			// Same format, loaded into Distance3List.
			string highScore5=PlayerGameStatusSys.GetString(GameDataKey.HighScore_Distance3.ToString());
			if(highScore5!=null && !string.Empty.Equals(highScore5)){
				string[] entries5=highScore5.Split('#');
				for(int m=0;m<entries5.Length;m++){
					string[] entry5=entries5[m].Split(',');
					UserData user5=new UserData();
					user5.score=int.Parse(entry5[0]);
					user5.name=entry5[1];
					Config.Distance3List.Add(user5);
				}
			}
			
			// Same format, loaded into TimeLimitList.
			string highScore6=PlayerGameStatusSys.GetString(GameDataKey.HighScore_TimeLimit.ToString());
			if(highScore6!=null && !string.Empty.Equals(highScore6)){
				string[] entries6=highScore6.Split('#');
				for(int n=0;n<entries6.Length;n++){
					string[] entry6=entries6[n].Split(',');
					UserData user6=new UserData();
					user6.score=int.Parse(entry6[0]);
					user6.name=entry6[1];
					Config.TimeLimitList.Add(user6);
				}
			}
			Config.isFirst = false;
		}
	}
	
	
	// Use this for initialization
	void Start () {
		// Time.timeScale is global and survives scene loads, so it is set back to normal speed
		// here.
		Time.timeScale = 1;
		displayTime = Time.time;
		// DisplayDailyBonus both checks and advances the stored due time, so a second call on the
		// same day returns false. The 100 gold is written and flushed at once.
		isDisplay = DisplayDailyBonus();
		if (isDisplay) {
			int gold=PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString());
			gold+=100;
			PlayerGameStatusSys.SetInt(GameDataKey.Gold.ToString(),gold);
			PlayerGameStatusSys.Flush();
			
		} 
		// Both day-of-year values fall back to today when nothing is stored yet.
		shutDownTime = PlayerGameStatusSys.GetInt(GameDataKey.shutDownTime.ToString(),DateTime.Now.DayOfYear);
		lastCompleteTime = PlayerGameStatusSys.GetInt(GameDataKey.completeTime.ToString(),DateTime.Now.DayOfYear);
		Config.letterCount = PlayerGameStatusSys.GetInt(GameDataKey.Letter.ToString());
		Config.gameTime = PlayerGameStatusSys.GetInt(GameDataKey.gameTime.ToString(),0);
		Config.seriesDays = PlayerGameStatusSys.GetInt(GameDataKey.seriesDays.ToString(),0);
		// IsSeriesDay needs isDisplay, letterCount and lastCompleteTime, all loaded above. It may
		// zero gameTime, and the check below depends on that.
		IsSeriesDay();
		// A gameTime of 0, whether a fresh start or one zeroed by IsSeriesDay, picks a new random
		// word. Otherwise the saved word is restored.
		if (Config.gameTime == 0) {
			ResetWord ();
		} else {
			Config.word = PlayerGameStatusSys.GetString(GameDataKey.word.ToString());
		}
		// Badge counting reads seriesDays and letterCount, which IsSeriesDay may have just
		// changed.
		GetAchievementAndDailyMissionData ();
		WaitingSys.isShow = false;
		// Every rect below reads GUIConfig's scaling factors or centre, so this call is placed
		// before them.
		GUIConfig.GetGUIConfig();
		mainBGPosition=new Rect(0,0,Screen.width,Screen.height);
		
		// The right column is flush with the right screen edge and starts at 35% of the height.
		// Each button sits below the previous one: a 35 px gap after Go, then 16 px gaps, all
		// scaled. Example with scalingY 1 on a 720 px screen and a 100 px tall Go texture: Go
		// spans y 252–352 and the model button starts at 387.
		goBtnRect=new Rect(Screen.width-goBtn.width*GUIConfig.scalingX,Screen.height*0.35f,
		                   goBtn.width*GUIConfig.scalingX,goBtn.height*GUIConfig.scalingY);
		
		modelBtnRect=new Rect(Screen.width-modelBtn.width*GUIConfig.scalingX,
		                      goBtnRect.yMax+35*GUIConfig.scalingY,
		                      modelBtn.width*GUIConfig.scalingX,modelBtn.height*GUIConfig.scalingY);
		
		depotBtnRect=new Rect(Screen.width-depotBtn.width*GUIConfig.scalingX,
		                      modelBtnRect.yMax+16*GUIConfig.scalingY
		                      ,depotBtn.width*GUIConfig.scalingX,depotBtn.height*GUIConfig.scalingY);
		
		achievementRect=new Rect(Screen.width-achievementBtn.width*GUIConfig.scalingX,
		                         depotBtnRect.yMax+16*GUIConfig.scalingY,achievementBtn.width*GUIConfig.scalingX,
		                         achievementBtn.height*GUIConfig.scalingY);
		
		dailynissionsRect=new Rect(Screen.width-dailynissionsBtn.width*GUIConfig.scalingX,
		                           achievementRect.yMax+16*GUIConfig.scalingY,dailynissionsBtn.width*GUIConfig.scalingX,
		                           dailynissionsBtn.height*GUIConfig.scalingY);
		
		// The bottom row starts at 10% of the width and 82% of the height. Each following button
		// is placed 40 scaled px to the right of the previous one's right edge, on the same top
		// line.
		rateusBtnRect=new Rect(Screen.width*0.1f,
		                       Screen.height*0.82f,
		                       rateusBtn.width*GUIConfig.scalingX,
		                       rateusBtn.height*GUIConfig.scalingY);
		
		highScoreBtnRect=new Rect(rateusBtnRect.xMax+40*GUIConfig.scalingX,
		                          rateusBtnRect.yMin,
		                          highScoreBtn.width*GUIConfig.scalingX,
		                          highScoreBtn.height*GUIConfig.scalingY);
		
		helpBtnRect=new Rect(highScoreBtnRect.xMax+40*GUIConfig.scalingX,
		                     rateusBtnRect.yMin,
		                     helpBtn.width*GUIConfig.scalingX,
		                     helpBtn.height*GUIConfig.scalingY);
		
		settingBtnRect=new Rect(helpBtnRect.xMax+40*GUIConfig.scalingX,
		                        rateusBtnRect.yMin,
		                        settingBtn.width*GUIConfig.scalingX,
		                        settingBtn.height*GUIConfig.scalingY);
		
		// Centred on GUIConfig.centreVector. Texture.width is an int, so width/2 truncates before
		// scaling; for example, 301 becomes 150.
		dailyBonusRect=new Rect(GUIConfig.centreVector.x-dailyBonus.width/2*GUIConfig.scalingX,
		                        GUIConfig.centreVector.y-dailyBonus.height/2*GUIConfig.scalingY
		                        ,dailyBonus.width*GUIConfig.scalingX,
		                        dailyBonus.height*GUIConfig.scalingY);
		
		// The about button is inset 30 scaled px from the top-right corner, and the more-games
		// button is placed to its left.
		aboutMeBtnRect=new Rect(Screen.width - (aboutMeBtn.width+30)*GUIConfig.scalingX,
		                        30*GUIConfig.scalingY,
		                        aboutMeBtn.width*GUIConfig.scalingX,aboutMeBtn.height*GUIConfig.scalingY);
		
		moreGameBtnRect=new Rect(aboutMeBtnRect.xMin - (aboutMeBtnRect.width + 30)*GUIConfig.scalingX,
		                         43*GUIConfig.scalingY,moreGameBtn.width*GUIConfig.scalingX,moreGameBtn.height*GUIConfig.scalingY);
		aboutMeBGRect = new Rect(0, 0, Screen.width, Screen.height);
		
		// The version label is a 200×30 scaled box in the top-right corner.
		versionRect = new Rect(Screen.width-200*GUIConfig.scalingX,0,200*GUIConfig.scalingX,30*GUIConfig.scalingY);
		
		// The ChangeScene object is kept across loads because every scene-changing button sets its
		// WaitingSys.SceneName and then loads the "ChangeScene" level.
		DontDestroyOnLoad(GameObject.Find("ChangeScene"));
		// Restarts the slide-in from its first step each time this scene starts.
		count=0.1f;
		// Animated rects start just off-screen at x = Screen.width. The model rect uses unscaled
		// texture size here, but Update replaces it with the scaled size on the first frame.
		goBtnRectCurrent=new Rect(Screen.width,goBtnRect.yMin,goBtnRect.width,goBtnRect.height);
		
		modelBtnRectCurrent=new Rect(Screen.width,modelBtnRect.yMin,modelBtn.width,modelBtn.height); 
		
		depotBtnRectCurrent=new Rect(Screen.width,depotBtnRect.yMin,depotBtnRect.width,depotBtnRect.height);
		achievementRectCurrent=new Rect(Screen.width,achievementRect.yMin,achievementRect.width,achievementRect.height);
		dailynissionsRectCurrent=new Rect(Screen.width,dailynissionsRect.yMin,dailynissionsRect.width,dailynissionsRect.height);
		
		// The badge overlaps the top-left corner of the daily missions button, 20 scaled px above
		// it. The label reuses the same rect, so MiddleCenter alignment centres the number in the
		// badge.
		giftNumBGRect = new Rect(dailynissionsRect.xMin,dailynissionsRect.yMin-20*GUIConfig.scalingX,
		                         giftNumBG.width*GUIConfig.scalingX,giftNumBG.height*GUIConfig.scalingY);
		giftNumRect = giftNumBGRect;
		achievementNumBGRect = new Rect(achievementRect.xMin,achievementRect.yMin-20*GUIConfig.scalingX,giftNumBG.width*GUIConfig.scalingX,giftNumBG.height*GUIConfig.scalingY);
		achievementNumRect = achievementNumBGRect;
		giftNumStyle = new GUIStyle();
		// The font size is scaled from 35 and truncated by the int cast; for example, scalingX 0.5
		// gives 17.
		giftNumStyle.fontSize=(int)(35*GUIConfig.scalingX);
		giftNumStyle.font = giftNumFont;
		giftNumStyle.fontStyle=FontStyle.Bold;
		giftNumStyle.normal.textColor=Color.white;
		giftNumStyle.alignment = TextAnchor.MiddleCenter;
		
		quitBgRect=new Rect(0,0,Screen.width,Screen.height);
		// In the quit dialog, exit is centred horizontally at two-thirds of the height, with try
		// to its left and cancel to its right. The recommendation area below is 486×300 scaled,
		// starting at one-fifth of the width.
		exitBtnRect = new Rect(Screen.width/2-exitBtn.width/2*GUIConfig.scalingX,Screen.height/1.5f,exitBtn.width*GUIConfig.scalingX,exitBtn.height*GUIConfig.scalingY);
		tryBtnRect = new Rect(exitBtnRect.xMin-(exitBtn.width+30)*GUIConfig.scalingX,Screen.height/1.5f,tryBtn.width*GUIConfig.scalingX,tryBtn.height*GUIConfig.scalingY);
		cancelBtnRect = new Rect(exitBtnRect.xMax+30*GUIConfig.scalingX,Screen.height/1.5f,cancelBtn.width*GUIConfig.scalingX,cancelBtn.height*GUIConfig.scalingY);
		recommandIcon2Rect=new Rect(Screen.width/5f,Screen.height/2.6f,486*GUIConfig.scalingX,300*GUIConfig.scalingY);
	}
	
	
	
	
	// Update is called once per frame
	void Update () {
		// The step is per frame, not per second, so the slide takes about ten frames whatever the
		// frame rate.
		if(count<1){
			count+=0.1f;
		}
		// Mathf.Lerp clamps its factor to 0..1, so x moves from Screen.width to the resting x and
		// stays there. For example, at count 0.5 on a 1280 px screen with resting x 1080, x is
		// 1180.
		goBtnRectCurrent=new Rect(Mathf.Lerp(Screen.width,goBtnRect.xMin,count),goBtnRect.yMin,goBtnRect.width,goBtnRect.height);
		
		modelBtnRectCurrent=new Rect(Mathf.Lerp(Screen.width,modelBtnRect.xMin,count),modelBtnRect.yMin,modelBtnRect.width,modelBtnRect.height); 
		
		depotBtnRectCurrent=new Rect(Mathf.Lerp(Screen.width,depotBtnRect.xMin,count),depotBtnRect.yMin,depotBtnRect.width,depotBtnRect.height);
		achievementRectCurrent=new Rect(Mathf.Lerp(Screen.width,achievementRect.xMin,count),achievementRect.yMin,achievementRect.width,achievementRect.height);
		dailynissionsRectCurrent=new Rect(Mathf.Lerp(Screen.width,dailynissionsRect.xMin,count),dailynissionsRect.yMin,dailynissionsRect.width,dailynissionsRect.height);
		  
		 // Texture loading runs in the coroutine started here on the main thread. The worker
		 // thread only raises the flag.
		 if (isRecommand) {
			StartCoroutine(GetRecommandField());
			isRecommand=false;
		}
	}
	
	void OnGUI(){
		// In any other mode this component draws nothing.
		if(Config.CurrentMode == GameMode.HomePageMode || Config.CurrentMode == GameMode.SettingMode){
			if(Config.CurrentMode == GameMode.HomePageMode && !isQuit){
				GUI.DrawTexture(mainBGPosition, mainBG);
				// The Go button resumes the last stored task type, or Standard1 if none is stored.
				// Enum.Parse throws if the stored text is not a TaskType name.
				if(GUI.Button(goBtnRectCurrent,"",goBtnStyle)){
					if (String.IsNullOrEmpty(PlayerGameStatusSys.GetString(GameDataKey.lastTaskType.ToString()))) {
						Config.currentTaskType = TaskType.Standard1;
					}else {
						Config.currentTaskType =(TaskType)Enum.Parse(typeof(TaskType), PlayerGameStatusSys.GetString(GameDataKey.lastTaskType.ToString()));
					}
					GameObject.Find("ChangeScene").GetComponent<WaitingSys>().SceneName="GamePlay";
					Application.LoadLevel("ChangeScene");
				}
				
				// Switches mode in place, with no scene load.
				if(GUI.Button(modelBtnRectCurrent,"",modelBtnStyle)){
					Config.CurrentMode=GameMode.MissionMode;
				}
				
				if(GUI.Button(depotBtnRectCurrent,"",depotBtnStyle)){
					WaitingSys waitingSys=GameObject.Find("ChangeScene").GetComponent<WaitingSys>();
					waitingSys.SceneName="Props";
					waitingSys.currentMode=GameMode.PropsMode;
					Application.LoadLevel("ChangeScene");
				}
				
				// Clears input axes for the rest of the frame and makes the first help page full
				// screen before entering HelpMode.
				if(GUI.Button(helpBtnRect,"",helpBtnStyle)){
					Input.ResetInputAxes();
					GUIHelp.HelpRect[0] = new Rect(0,0,Screen.width,Screen.height);
					Config.CurrentMode=GameMode.HelpMode;
				}
				
				if(GUI.Button(settingBtnRect,"",settingBtnStyle)){
					Config.CurrentMode=GameMode.SettingMode;
				}
				
				if(GUI.Button(highScoreBtnRect,"",highScoreBtnStyle)){
					WaitingSys waitingSys=GameObject.Find("ChangeScene").GetComponent<WaitingSys>();
					waitingSys.SceneName="HighScore";
					waitingSys.currentMode=GameMode.HighScoreMode;
					Application.LoadLevel("ChangeScene");
				}
				
				// This button opens the Props scene in BuyMode through ChangeScene.
				if(GUI.Button(rateusBtnRect,"",rateusBtnStyle)){
					WaitingSys waitingSys=GameObject.Find("ChangeScene").GetComponent<WaitingSys>();
					waitingSys.SceneName="Props";
					waitingSys.currentMode=GameMode.BuyMode;
					Application.LoadLevel("ChangeScene");
				}
				
				if(GUI.Button(dailynissionsRectCurrent,"",dailynissionsStyle)){
					Config.isLoadLetter = true;
					WaitingSys waitingSys=GameObject.Find("ChangeScene").GetComponent<WaitingSys>();
					waitingSys.SceneName="DailyMission";
					waitingSys.currentMode=GameMode.DailyMissionsMode;
					Application.LoadLevel("ChangeScene");
				}
				
				// The badge waits until the slide has reached the resting x, and is hidden when
				// the count is zero.
				if(dailynissionsRectCurrent.xMin == dailynissionsRect.xMin && dailyMissionCount != 0){
					GUI.DrawTexture(giftNumBGRect,giftNumBG);
					GUI.Label(giftNumRect,dailyMissionCount.ToString(),giftNumStyle);
				}
				
				if(GUI.Button(achievementRectCurrent,"",achievementStyle)){
					Config.isLoadData = true;
					WaitingSys waitingSys=GameObject.Find("ChangeScene").GetComponent<WaitingSys>();
					waitingSys.SceneName="DailyAchievement";
					waitingSys.currentMode=GameMode.Achievement;
					Application.LoadLevel("ChangeScene");
				}
				
				if(GUI.Button(aboutMeBtnRect,"",aboutMeBGStyle)){
					Application.OpenURL("http://www.studio-host.example/about");
				}
				// The version label reuses the badge style.
				GUI.Label(versionRect,"v1.0",giftNumStyle);
				
				if(achievementRectCurrent.xMin == achievementRect.xMin && achievementCount != 0){
					GUI.DrawTexture(achievementNumBGRect,giftNumBG);
					GUI.Label(achievementNumRect,achievementCount.ToString(),giftNumStyle);
				}
				
				// The bonus image shows only when the bonus was granted in Start, and only for its
				// first two seconds.
				if(isDisplay && Time.time-displayTime <= 2){
					
					GUI.DrawTexture(dailyBonusRect,dailyBonus);
				}
				
			}else if(Config.CurrentMode == GameMode.SettingMode){
				// In SettingMode the menu is drawn as plain textures with no buttons, as a
				// backdrop, with the background cropped by GUIConfig.standardBGCoords.
				GUI.DrawTextureWithTexCoords(mainBGPosition,mainBG,GUIConfig.standardBGCoords);
				GUI.DrawTexture(goBtnRectCurrent,goBtn);
				GUI.DrawTexture(depotBtnRectCurrent,depotBtn);
				GUI.DrawTexture(helpBtnRect,helpBtn);
				GUI.DrawTexture(settingBtnRect,settingBtn);
				GUI.DrawTexture(highScoreBtnRect,highScoreBtn);
				GUI.DrawTexture(rateusBtnRect,rateusBtn);
				GUI.DrawTexture(dailynissionsRectCurrent,dailynissionsBtn);
				GUI.DrawTexture(achievementRectCurrent,achievementBtn);
			}else{
				// Reached only in HomePageMode with isQuit set, given the outer mode check.
				GUI.DrawTexture(mainBGPosition, mainBG);
				GUI.DrawTexture(quitBgRect,quitBg);
				// Saves the OverCount counter and flushes it before quitting.
				if(GUI.Button(exitBtnRect,"",exitBtnStyle)){
					PlayerGameStatusSys.SetInt(GameDataKey.OverCount.ToString(),Config.OverCarCount);
					PlayerGameStatusSys.Flush();
					Application.Quit();
				}
				
				// recommandIcon2 is only set after fieldModel has been chosen, so a non-null icon
				// means fieldModel.url is available.
				if(GUI.Button(tryBtnRect,"",tryBtnStyle)){
					if(recommandIcon2 != null){
						Application.OpenURL(fieldModel.url);
					}else{
						Application.OpenURL("market://details?id=com.example.games.coinmania");
					}
				}
				
				if(GUI.Button(cancelBtnRect,"",cancelBtnStyle)){
					isQuit = false;
				}
				// The icon is drawn first, then an invisible button on the same rect makes the
				// image itself clickable.
				if(recommandIcon2 != null){
					GUI.DrawTexture(recommandIcon2Rect,recommandIcon2);
					if(GUI.Button (recommandIcon2Rect,"",GUIStyle.none)){
						Application.OpenURL(fieldModel.url);
					}
				}else{
					GUI.DrawTexture(recommandIcon2Rect,defaultRecommand);
					if(GUI.Button (recommandIcon2Rect,"",GUIStyle.none)){
						Application.OpenURL("market://details?id=com.example.games.coinmania");
					}
				}
				
				
			}
		}
			
	}
	/// <summary>
	/// The stored value is the next midnight at which a bonus becomes due; it defaults to today's
	/// midnight, so the first run grants one. When now is at or past that time, the next day's
	/// midnight is stored and the method returns true. Example: a grant at 15:00 stores the next
	/// midnight, so a visit at 23:00 the same day gives a negative span and false. The date text
	/// round-trips through ToString and DateTime.Parse in the current culture.
	/// </summary>
	private bool DisplayDailyBonus () {
		TimeSpan ts;
		DateTime date = new DateTime(DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day,0,0,0);
		string lastDate = PlayerGameStatusSys.GetString(GameDataKey.DailyBonusTime.ToString(),date.ToString());
		
		ts = DateTime.Now - DateTime.Parse(lastDate);
		if (ts.TotalSeconds >= 0) {
			PlayerGameStatusSys.SetString(GameDataKey.DailyBonusTime.ToString(),new DateTime(DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day,0,0,0).AddDays(1).ToString());
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Runs only on the first, bonus-granting visit of a day. It compares today's day of year with
	/// lastCompleteTime. A gap of 1 with all 5 letters extends the streak and mirrors it into
	/// CombeLoginTimes. A gap above 1, or fewer than 5 letters, resets the streak. A negative gap
	/// means the year wrapped: after a leap year, day 1 minus 366 is -365; otherwise 1 minus 365 is
	/// -364. Every branch zeroes gameTime and the stored letters. A gap of 0 with 5 letters changes
	/// nothing.
	/// </summary>
	private void IsSeriesDay () {
		if (isDisplay) {
			if (DateTime.Now.DayOfYear - lastCompleteTime == 1 && Config.letterCount == 5) {
				Config.gameTime = 0;
				PlayerGameStatusSys.SetInt(GameDataKey.Letter.ToString(),0);
				Config.seriesDays ++;
				PlayerGameStatusSys.SetInt(GameDataKey.seriesDays.ToString(),Config.seriesDays);
				PlayerGameStatusSys.SetInt(GameDataKey.CombeLoginTimes.ToString(),Config.seriesDays);
			} else if (DateTime.Now.DayOfYear - lastCompleteTime > 1 || Config.letterCount < 5) {
				Config.gameTime = 0;
				PlayerGameStatusSys.SetInt(GameDataKey.Letter.ToString(),0);
				Config.seriesDays = 0;
				PlayerGameStatusSys.SetInt(GameDataKey.seriesDays.ToString(),0);
			} else if (DateTime.Now.DayOfYear - lastCompleteTime < 0) {
				if (DateTime.IsLeapYear(DateTime.Now.Year - 1)) {
					if (DateTime.Now.DayOfYear - lastCompleteTime == - 365 && Config.letterCount == 5) {
						Config.gameTime = 0;
						PlayerGameStatusSys.SetInt(GameDataKey.Letter.ToString(),0);
						Config.seriesDays ++;
						PlayerGameStatusSys.SetInt(GameDataKey.seriesDays.ToString(),Config.seriesDays);
						PlayerGameStatusSys.SetInt(GameDataKey.CombeLoginTimes.ToString(),Config.seriesDays);
					} else {
						Config.gameTime = 0;
						PlayerGameStatusSys.SetInt(GameDataKey.Letter.ToString(),0);
						Config.seriesDays = 0;
						PlayerGameStatusSys.SetInt(GameDataKey.seriesDays.ToString(),0);
					}
				} else {
					if (DateTime.Now.DayOfYear - lastCompleteTime == - 364 && Config.letterCount == 5) {
						Config.gameTime = 0;
						PlayerGameStatusSys.SetInt(GameDataKey.Letter.ToString(),0);
						Config.seriesDays ++ ;
						PlayerGameStatusSys.SetInt(GameDataKey.seriesDays.ToString(),Config.seriesDays);
						PlayerGameStatusSys.SetInt(GameDataKey.CombeLoginTimes.ToString(),Config.seriesDays);
					} else {
						Config.gameTime = 0;
						PlayerGameStatusSys.SetInt(GameDataKey.Letter.ToString(),0);
						Config.seriesDays = 0;
						PlayerGameStatusSys.SetInt(GameDataKey.seriesDays.ToString(),0);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Counts achievements that are reached but not collected, and daily missions whose status is
	/// "1", for the menu badges. achievementCount is not reset here; it relies on this running once
	/// per component, from Start.
	/// </summary>
	private void GetAchievementAndDailyMissionData () {
		string achievement = PlayerGameStatusSys.GetString(GameDataKey.AchievementStatus.ToString(),string.Empty);
		
		string dailyMission = PlayerGameStatusSys.GetString(GameDataKey.DailyMissionStatus.ToString(),string.Empty);

		// MissionSys values overwrite the counters Awake loaded into Config.
		Config.LoginTimes=MissionSys.GetLoginTimes();
		Config.ComboLoginTimes=MissionSys.GetComboLoginTimes();
		Config.GameTotalDistance= MissionSys.GetTotalDistance();  
		Config.OverCarCount =MissionSys.GetOverCarCount();  
		Config.CompleteDailyMissions=MissionSys.GetCompleteDailyMissions();  
		Config.GamePlayTotalTime=MissionSys.GetGamePlayTotalTime();  
		Config.PerfectOverCarCount=MissionSys.GetPerfectOverCarCount(); 
		
		// Fills the 25-slot status list that every check below indexes directly.
		GetAchievementData();
		#region achievement
		// Slots 0–2 test login count, 3–5 combo logins, 6–9 total distance, 10–13 OverCarCount,
		// 14–16 completed daily missions, 17–20 play time and 21–24 PerfectOverCarCount. Status 2
		// is never counted. Example: LoginTimes 150 with slots 0–2 at 0 adds 2, since the 1000
		// threshold is not met.
		if(Config.LoginTimes >= 10 && Config.achievementList[0] != 2){
			if(Config.achievementList[0] == 0 || Config.achievementList[0] == 1 ){
				achievementCount++;
			}
		}
		if(Config.LoginTimes >= 100 && Config.achievementList[1] != 2){
			if(Config.achievementList[1] == 0 || Config.achievementList[1] == 1 ){
				achievementCount++;
			}
		}
		if(Config.LoginTimes >= 1000 && Config.achievementList[2] != 2){
			if(Config.achievementList[2] == 0 || Config.achievementList[2] == 1 ){
				achievementCount++;
			}
		}
		if(Config.ComboLoginTimes >= 3 && Config.achievementList[3] != 2){
			if(Config.achievementList[3] == 0 || Config.achievementList[3] == 1 ){
				achievementCount++;
			}
		}
		if(Config.ComboLoginTimes >= 10 && Config.achievementList[4] != 2){
			if(Config.achievementList[4] == 0 || Config.achievementList[4] == 1 ){
				achievementCount++;
			}
		}
		if(Config.ComboLoginTimes >= 50 && Config.achievementList[5] != 2){
			if(Config.achievementList[5] == 0 || Config.achievementList[5] == 1 ){
				achievementCount++;
			}
		}
		if(Config.GameTotalDistance >= 10 && Config.achievementList[6] != 2){
			if(Config.achievementList[6] == 0 || Config.achievementList[6] == 1 ){
				achievementCount++;
			}
		}
		if(Config.GameTotalDistance >= 100 && Config.achievementList[7] != 2){
			if(Config.achievementList[7] == 0 || Config.achievementList[7] == 1 ){
				achievementCount++;
			}
		}
		if(Config.GameTotalDistance >= 1000 && Config.achievementList[8] != 2){
			if(Config.achievementList[8] == 0 || Config.achievementList[8] == 1 ){
				achievementCount++;
			}
		}
		if(Config.GameTotalDistance >= 5000 && Config.achievementList[9] != 2){
			if(Config.achievementList[9] == 0 || Config.achievementList[9] == 1 ){
				achievementCount++;
			}
		}
		if(Config.OverCarCount >= 1000 && Config.achievementList[10] != 2){
			if(Config.achievementList[10] == 0 || Config.achievementList[10] == 1 ){
				achievementCount++;
			}
		}
		if(Config.OverCarCount >= 10000 && Config.achievementList[11] != 2){
			if(Config.achievementList[11] == 0 || Config.achievementList[11] == 1 ){
				achievementCount++;
			}
		}
		if(Config.OverCarCount >= 100000 && Config.achievementList[12] != 2){
			if(Config.achievementList[12] == 0 || Config.achievementList[12] == 1 ){
				achievementCount++;
			}
		}
		if(Config.OverCarCount >= 1000000 && Config.achievementList[13] != 2){
			if(Config.achievementList[13] == 0 || Config.achievementList[13] == 1 ){
				achievementCount++;
			}
		}
		if(Config.CompleteDailyMissions >= 5 && Config.achievementList[14] != 2){
			if(Config.achievementList[14] == 0 || Config.achievementList[14] == 1 ){
				achievementCount++;
			}
		}
		if(Config.CompleteDailyMissions >= 50 && Config.achievementList[15] != 2){
			if(Config.achievementList[15] == 0 || Config.achievementList[15] == 1 ){
				achievementCount++;
			}
		}
		if(Config.CompleteDailyMissions >= 500 && Config.achievementList[16] != 2){
			if(Config.achievementList[16] == 0 || Config.achievementList[16] == 1 ){
				achievementCount++;
			}
		}
		if(Config.GamePlayTotalTime >= 1 && Config.achievementList[17] != 2){
			if(Config.achievementList[17] == 0 || Config.achievementList[17] == 1 ){
				achievementCount++;
			}
		}
		if(Config.GamePlayTotalTime >= 10 && Config.achievementList[18] != 2){
			if(Config.achievementList[18] == 0 || Config.achievementList[18] == 1 ){
				achievementCount++;
			}
		}
		if(Config.GamePlayTotalTime >= 100 && Config.achievementList[19] != 2){
			if(Config.achievementList[19] == 0 || Config.achievementList[19] == 1 ){
				achievementCount++;
			}
		}
		if(Config.GamePlayTotalTime >= 1000 && Config.achievementList[20] != 2){
			if(Config.achievementList[20] == 0 || Config.achievementList[20] == 1 ){
				achievementCount++;
			}
		}
		if(Config.PerfectOverCarCount >= 10 && Config.achievementList[21] != 2){
			if(Config.achievementList[21] == 0 || Config.achievementList[21] == 1 ){
				achievementCount++;
			}
		}
		if(Config.PerfectOverCarCount >= 100 && Config.achievementList[22] != 2){
			if(Config.achievementList[22] == 0 || Config.achievementList[22] == 1 ){
				achievementCount++;
			}
		}
		if(Config.PerfectOverCarCount >= 1000 && Config.achievementList[23] != 2){
			if(Config.achievementList[23] == 0 || Config.achievementList[23] == 1 ){
				achievementCount++;
			}
		}
		if(Config.PerfectOverCarCount >= 10000 && Config.achievementList[24] != 2){
			if(Config.achievementList[24] == 0 || Config.achievementList[24] == 1 ){
				achievementCount++;
			}
		}
		#endregion achievement
		#region dailyMission
		// The status is five '#'-separated flags. When seriesDays is a multiple of 5 (0 included)
		// and the letters are not complete, the flags are reset to zeros and no badge is shown.
		// Otherwise each "1" among the first five fields is counted, so the string needs at least
		// five fields.
		if(dailyMission.Length > 0){
			if(Config.seriesDays % 5 == 0 && Config.letterCount != 5){
				PlayerGameStatusSys.SetString(GameDataKey.DailyMissionStatus.ToString(), "0#0#0#0#0#");
				dailyMissionCount = 0;
				return;
			}
			string[] missionStatus = dailyMission.Split('#');
			for(int i = 0 ;i < 5;i++){
				if(missionStatus[i].Equals("1")){
					dailyMissionCount++;
				}
			}
		}else{
			dailyMissionCount = 0;
		}
		#endregion dailyMission
	}
	
	/// <summary>
	/// Stores a new random word and bumps gameTime, flushing both. A gameTime above 0 makes later
	/// Starts restore this word until IsSeriesDay zeroes it again.
	/// </summary>
	private void ResetWord(){
		Config.word = Config.words [RandomWord ()];	
		PlayerGameStatusSys.SetString (GameDataKey.word.ToString(), Config.word);
		Config.gameTime++;
		PlayerGameStatusSys.SetInt(GameDataKey.gameTime.ToString(),Config.gameTime);
		PlayerGameStatusSys.Flush ();
	}
	
	/// <summary>
	/// Random.Range with int arguments excludes the maximum, giving 0..Length-1. An empty words
	/// array yields 0, and the lookup then throws.
	/// </summary>
	private int RandomWord () {
		return UnityEngine.Random.Range(0,Config.words.Length);
	}
	/// <summary>
	/// The list is cleared first so that repeated calls do not append. An empty stored string
	/// yields 25 zeros. Otherwise the first 25 '#'-fields are parsed, and fewer fields make the
	/// index throw.
	/// </summary>
	private void GetAchievementData () {
		Config.achievementList.Clear();
		string achievement = PlayerGameStatusSys.GetString(GameDataKey.AchievementStatus.ToString(),string.Empty);
		if(achievement.Length <= 0){
			for(int i = 0;i < 25;i++){
				Config.achievementList.Add(0);
			}
			return;
		}
		string[] achievementStatus = achievement.Split('#');
		for(int i = 0;i < 25;i++){
			Config.achievementList.Add(int.Parse(achievementStatus[i]));
		}
	}
	
	/// <summary>
	/// Runs on the login worker thread. The returned id is parsed into Config.userId and used to
	/// fetch user info. When that list is non-null, only its first entry is read for displayName.
	/// </summary>
	private void LoginThread(){
		Hashtable result= HighScoreService.UserLogin(Config.DevicesID,Config.AppID,"guest");
		Config.userId=int.Parse(result["id"].ToString());

		List<Hashtable> personalInfoList = HighScoreService.GetUserInfo (Config.userId.ToString ());
		if (personalInfoList != null) {
			if (personalInfoList [0].ContainsKey ("displayName")) Config.LocalName = personalInfoList [0] ["displayName"].ToString ();
			Config.personalInfoList = personalInfoList;	
		}
	}
	
	public void getIMEI(string DevicesID){
	}
	
	/// <summary>
	/// Public and static, so it can be changed before Awake starts loadXML.
	/// </summary>
	public static string shareXmlUrl="http://www.studio-host.example/iap/moto2share.xml";
	/// <summary>
	/// Runs on a worker thread and reads the document with DTD processing prohibited. Each child of
	/// the "aeconfig" root whose name attribute matches sets Config.shareUrl, so the last match
	/// wins. The foreach casts each child to XmlElement, so a non-element child node throws.
	/// </summary>
	void loadXML(){
		XmlDocument xml=new XmlDocument();
		XmlReaderSettings settings=new XmlReaderSettings();
		settings.DtdProcessing=DtdProcessing.Prohibit;
		using(XmlReader reader=XmlReader.Create(shareXmlUrl,settings)){
			xml.Load(reader);
		}
		XmlNodeList childXN = xml.SelectSingleNode("aeconfig").ChildNodes;
		foreach(XmlElement item in childXN)
		{ 
			if(item.GetAttribute("name") =="129"){ 
				Config.shareUrl = item.GetAttribute("address");
			}
		}
	}
	
	/// <summary>
	/// Runs on a worker thread. After the handler fills RecommandModel.fieldList, each entry's
	/// icon2 is downloaded to "&lt;dataPath&gt;/&lt;name&gt;2.png" unless that file exists. Then
	/// the flag is raised for Update.
	/// </summary>
	private void GetRecommand(){
			RecommandHandler.ObtainRecommand();
			if(RecommandModel.fieldList.Count > 0){
				foreach(FieldModel model in RecommandModel.fieldList){
					if(!File.Exists(dataPath + "/" + model.name + "2" + ".png")){
						DownLoadWebImage(model.icon2,dataPath + "/" + model.name + "2" + ".png");
					}
				}
				isRecommand = true;
			}
	}
	
	/// <summary>
	/// Picks a random entry when the list has any; otherwise fieldModel keeps its previous value.
	/// The cached icon is loaded only if its file exists. The final wait runs after all the work,
	/// so it does not delay the load.
	/// </summary>
	private IEnumerator GetRecommandField(){
		if(RecommandModel.fieldList.Count > 0){
			int index = UnityEngine.Random.Range(0,RecommandModel.fieldList.Count);
			fieldModel = RecommandModel.fieldList[index];
		}
		if(fieldModel != null && File.Exists(dataPath + "/" + fieldModel.name + "2" + ".png")){
			string file = dataPath + "/" + fieldModel.name + "2" + ".png";
			recommandIcon2 = LoadLocalRGBA32Image(file,346,200);
			print("rec?:"+recommandIcon2);
		}
		
		
		
		yield return new WaitForSeconds(.5f);
	}
	/// <summary>
	/// Texture2D.LoadImage resizes the texture to the image's own dimensions, so width and height
	/// are only initial values. Any exception, such as a missing file, returns null, and the caller
	/// treats null as having no icon.
	/// </summary>
	private Texture2D LoadLocalRGBA32Image(string file,int width,int height){
		try{
			byte[] bytes = File.ReadAllBytes(file);
			Texture2D texture = new Texture2D(width,height,TextureFormat.RGBA32,false);
			texture.LoadImage(bytes);
			return texture;
		}catch(Exception ex){
			print(ex);
			return null;
		}
	}
	
	/// <summary>
	/// Copies the HTTP response body into the file, overwriting it because of FileMode.Create.
	/// Exceptions propagate to the GetRecommand thread.
	/// </summary>
	private void DownLoadWebImage(string Url,string Path)
	{
		// Given a URL to a downloadable image, stores a copy
		// of that image into the file pointed to by Path
		WebRequest WR;
		WebResponse WResp;
		Stream S;
		FileStream FS;


		WR=WebRequest.Create(Url);

		// Ask for the response
		using(WResp=WR.GetResponse())
		//使用从服务器接收的 Stream 类型填充此属性。
		using(S = WResp.GetResponseStream())
		using(FS = File.Open(Path,FileMode.Create)){
			

		byte[] b = new byte[1024];
		// Starts at 1 so the loop runs at least once. It stops after a Read returns 0, and the
		// last zero-byte Write has no effect.
		int bytesRead=1;
		while(bytesRead>0){
			bytesRead=S.Read(b,0,1024);
			FS.Write(b,0,bytesRead);
		}
		// Close Streams to flush and close file
		FS.Close();
		S.Close();
		FS.Dispose();
		S.Dispose();
		}
		WR = null;
		WResp = null;
}
}

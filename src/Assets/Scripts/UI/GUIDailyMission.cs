/*
 * Draws the daily mission screen with Unity's immediate-mode GUI: a five-letter word with its
 * collected letters, four daily gold rows, a five-day prize slot and a midnight countdown. Start
 * must run first, because it computes every rect and style from GUIConfig and loads the five
 * mission statuses into Config.dailyMissionList. Each status is 0 for not done, 1 for done but
 * unclaimed, or 2 for claimed. Update refreshes the countdown once a second and reloads the
 * letters when Config.isLoadLetter is set. OnGUI reads the shared Config statics and opens a
 * reward dialog through isShow. The home button writes the statuses back to PlayerGameStatusSys.
 */
using UnityEngine;

public class GUIDailyMission : MonoBehaviour
{
	
	public Texture mainBg;
	public Texture secondBg;
	public Texture homeBtn;
	public Texture daliBtn;
	public Texture daliBtnCompleted;
	public Texture getGoldBtnNormal;
	public Texture getGoldBtnCompleted;
	public Texture dialogBg;
	public Texture IknowBg;
	public Texture fiveDayBg;
	public Texture fiveDayBgCompleted;
	
	public Font timeFont;
	public GUIStyle homeBtnStyle;
	public GUIStyle getGoldBtnStyle;
	public GUIStyle IknowBtnStyle;
	public GUIStyle stopBtnStyle;
	public GUIStyle getFiveDayStyle;
	
	/// <summary>
	/// letter holds the uppercased word. letter_on holds its first Config.letterCount characters,
	/// which are drawn over it in black.
	/// </summary>
	private char[] letter=new char[5];
	private char[] letter_on=new char[5];
	
	private GUIStyle timeStyle;
	private GUIStyle daliStyle;
	private GUIStyle daliStyleNormal;
	private GUIStyle dayStyle;
	private GUIStyle dayCompleStyle;
	private GUIStyle goldStyle;
	private GUIStyle goldCompleStyle;
	private GUIStyle getGoldStyle;
	
	private Rect[] letterRect=new Rect[5];
	private Rect[] dayRect=new Rect[4];
	private Rect[] goldRect=new Rect[4];
	private Rect[] getGoldBtnRect=new Rect[4];
	
	private Rect mainBgRect;
	private Rect secondBgRect;
	private Rect homeBtnRect;
	private Rect daliBtnRect;
	private Rect timeRect;
	private Rect dialogBgRect;
	private Rect IknowBgRect;
	private Rect fiveDayBgRect;
	
	/// <summary>
	/// Time.time of the last countdown refresh.
	/// </summary>
	private float time;
	private string currentTime;
	/// <summary>
	/// Local 00:00 of the next day. DayTime counts down to it and moves it forward once it has
	/// passed.
	/// </summary>
	private System.DateTime nextMidnight;
	
	/// <summary>
	/// Day-of-year values read in Start, each defaulting to today's. IsSeriesDay compares
	/// lastCompleteTime with the current day.
	/// </summary>
	private int lastCompleteTime;
	private int shutDownTime;
	
	private float postion;
	private int num_on;
	
	/// <summary>
	/// While true, the dialog is drawn and the home and claim buttons ignore clicks. GUI.Button is
	/// evaluated before !isShow, so those buttons still draw.
	/// </summary>
	private bool isShow;
	/// <summary>
	/// Once true, the five-day prize in Config.currentItem stops being re-rolled on each GUI pass.
	/// </summary>
	private bool isRandom;
	/// <summary>
	/// Which reward the dialog shows: 0 to 3 for the gold rows, 4 for the five-day prize.
	/// </summary>
	private int showNum;
	/// <summary>
	/// GetGUIConfig must run before the rects below, because each one multiplies by its scaling
	/// factors. Positions are fractions of screen size; on a 720-wide screen the home button sits
	/// at x = y = 60.
	/// </summary>
	void Start()
	{
		//初始化GUI
		GUIConfig.GetGUIConfig();
		//获取每日任务数据
		GetDailyMissionData();
		//跟踪View
		DataTrack.TrackView("DailyMissionView");
		//设置MainBgRect
		mainBgRect=new Rect(0,0,Screen.width,Screen.height);
		//设置SecondBgRect
		secondBgRect=new Rect(0,0,Screen.width,Screen.height);
		//设置HomeBtnRect
		homeBtnRect=new Rect(Screen.width/12.0f,Screen.width/12.0f,homeBtn.width*GUIConfig.scalingX,homeBtn.height*GUIConfig.scalingY);
		//设置daliBtnRect
		daliBtnRect=new Rect(Screen.width/1.53f,Screen.height/1.31f,daliBtn.width*GUIConfig.scalingX,daliBtn.height*GUIConfig.scalingY);
		//设置fiveDayBgRect
		fiveDayBgRect=new Rect(Screen.width/9.0f,Screen.height/1.29f,fiveDayBg.width*GUIConfig.scalingX,fiveDayBg.height*GUIConfig.scalingY);
		//设置时间标签的坐标和大小
		timeRect=new Rect(Screen.width/1.575f,Screen.height/6.25f,100*GUIConfig.scalingX,50*GUIConfig.scalingY);
		//设置天数标签的坐标和大小
		dayRect[0]=new Rect(Screen.width/6.5f,Screen.height/2.725f,100*GUIConfig.scalingX,50*GUIConfig.scalingY);
		// Rows 0 to 3 share an index across dayRect, goldRect and getGoldBtnRect. On a 1280-high
		// screen their tops fall near 470, 610, 746 and 877.
		dayRect[1]=new Rect(Screen.width/6.5f,Screen.height/2.100f,100*GUIConfig.scalingX,50*GUIConfig.scalingY);
		dayRect[2]=new Rect(Screen.width/6.5f,Screen.height/1.715f,100*GUIConfig.scalingX,50*GUIConfig.scalingY);
		dayRect[3]=new Rect(Screen.width/6.5f,Screen.height/1.460f,100*GUIConfig.scalingX,50*GUIConfig.scalingY);
		//设置金币标签的坐标和大小
		goldRect[0]=new Rect(Screen.width/2.0f,Screen.height/2.725f,100*GUIConfig.scalingX,50*GUIConfig.scalingY);
		goldRect[1]=new Rect(Screen.width/2.0f,Screen.height/2.100f,100*GUIConfig.scalingX,50*GUIConfig.scalingY);
		goldRect[2]=new Rect(Screen.width/2.0f,Screen.height/1.715f,100*GUIConfig.scalingX,50*GUIConfig.scalingY);
		goldRect[3]=new Rect(Screen.width/2.0f,Screen.height/1.460f,100*GUIConfig.scalingX,50*GUIConfig.scalingY);
		//设置领取金币按钮的坐标和大小
		getGoldBtnRect[0]=new Rect(Screen.width/1.45f,Screen.height/2.75f,getGoldBtnNormal.width*GUIConfig.scalingX,getGoldBtnNormal.height*GUIConfig.scalingY);
		getGoldBtnRect[1]=new Rect(Screen.width/1.45f,Screen.height/2.125f,getGoldBtnNormal.width*GUIConfig.scalingX,getGoldBtnNormal.height*GUIConfig.scalingY);
		getGoldBtnRect[2]=new Rect(Screen.width/1.45f,Screen.height/1.730f,getGoldBtnNormal.width*GUIConfig.scalingX,getGoldBtnNormal.height*GUIConfig.scalingY);
		getGoldBtnRect[3]=new Rect(Screen.width/1.45f,Screen.height/1.47f,getGoldBtnNormal.width*GUIConfig.scalingX,getGoldBtnNormal.height*GUIConfig.scalingY);
		//设置dialogBgRect
		dialogBgRect=new Rect(Screen.width/2-(dialogBg.width/2.0f)*GUIConfig.scalingX,Screen.height/2-(dialogBg.height/2.0f)*GUIConfig.scalingY,dialogBg.width*GUIConfig.scalingX,dialogBg.height*GUIConfig.scalingY);
		//设置IknowBgRect
		IknowBgRect=new Rect(Screen.width/2-(IknowBg.width/2.0f)*GUIConfig.scalingX, dialogBgRect.yMax - (IknowBg.height+IknowBg.height/2)*GUIConfig.scalingY,IknowBg.width*GUIConfig.scalingX,IknowBg.height*GUIConfig.scalingY);
		//设置时间标签样式
		timeStyle = new GUIStyle();
		// Font sizes scale with width and are truncated: 45 gives 45 at 800 wide and 22 at 400
		// wide.
		timeStyle.fontSize = (int)(45*GUIConfig.scalingX);
		timeStyle.font = timeFont;
		timeStyle.normal.textColor=Color.white;
		timeStyle.alignment=TextAnchor.MiddleCenter;
		//设置每日任务标签样式
		daliStyle=new GUIStyle();
		// daliStyle draws every letter in grey; daliStyleNormal overdraws the collected ones in
		// black.
		daliStyle.fontSize=(int)(80*GUIConfig.scalingX);
		daliStyle.font=timeFont;
		daliStyle.normal.textColor=new Color(108.0f/255,106.0f/255,106.0f/255);
		daliStyle.alignment=TextAnchor.UpperCenter;
		//设置每日任务（完成任务）标签样式
		daliStyleNormal=new GUIStyle();
		daliStyleNormal.fontSize=(int)(80*GUIConfig.scalingX);
		daliStyleNormal.font=timeFont;
		daliStyleNormal.normal.textColor=Color.black;
		daliStyleNormal.alignment=TextAnchor.UpperCenter;
		//设置天数标签样式
		dayStyle=new GUIStyle();
		dayStyle.fontSize=(int)(40*GUIConfig.scalingX);
		dayStyle.font=timeFont;
		dayStyle.normal.textColor=new Color(108.0f/255,106.0f/255,106.0f/255);
		dayStyle.alignment=TextAnchor.MiddleCenter;
		//设置天数标签（任务完成）样式
		dayCompleStyle=new GUIStyle();
		dayCompleStyle.fontSize=(int)(40*GUIConfig.scalingX);
		dayCompleStyle.font=timeFont;
		dayCompleStyle.normal.textColor=Color.black;
		dayCompleStyle.alignment=TextAnchor.MiddleCenter;
		//设置金币标签样式
		goldStyle=new GUIStyle();
		goldStyle.fontSize=(int)(40*GUIConfig.scalingX);
		goldStyle.font=timeFont;
		goldStyle.normal.textColor=new Color(108.0f/255,106.0f/255,106.0f/255);
		goldStyle.alignment=TextAnchor.MiddleCenter;
		//设置金币标签（任务完成）样式
		goldCompleStyle=new GUIStyle();
		goldCompleStyle.fontSize=(int)(40*GUIConfig.scalingX);
		goldCompleStyle.font=timeFont;
		goldCompleStyle.normal.textColor=new Color(180.0f/255,95.0f/255,5.0f/255);
		goldCompleStyle.alignment=TextAnchor.MiddleCenter;
		//设置获取金币标签样式
		getGoldStyle=new GUIStyle();
		getGoldStyle.fontSize=(int)(45*GUIConfig.scalingX);
		getGoldStyle.font=timeFont;
		getGoldStyle.normal.textColor=new Color(254.0f/255,203.0f/255,127.0f/255,1);
		
		// Seeding time here makes the first countdown text appear about one second after Start;
		// until then currentTime is unset.
		time=Time.time;
		shutDownTime=PlayerGameStatusSys.GetInt(GameDataKey.shutDownTime.ToString(),System.DateTime.Now.DayOfYear);
		lastCompleteTime=PlayerGameStatusSys.GetInt(GameDataKey.completeTime.ToString(),System.DateTime.Now.DayOfYear);
		
		// Example: at any moment on a given day this is 00:00 of the following day.
		nextMidnight=new System.DateTime(System.DateTime.Now.Year,System.DateTime.Now.Month,System.DateTime.Now.Day,0,0,0).AddDays(1);

	}
	
	/// <summary>
	/// Runs when Update sees Config.isLoadLetter and after a midnight rollover. It rereads the
	/// stored letter count, so the count must be saved before this is called.
	/// </summary>
	void SetLetter(){
		
		Config.letterCount=PlayerGameStatusSys.GetInt(GameDataKey.Letter.ToString());
		letter=Config.word.ToUpperInvariant().ToCharArray();
		// letter must be filled first, since FirstLetters copies from it.
		letter_on=FirstLetters(Config.letterCount);
		num_on=Config.letterCount;
		// The five slots share y = 300 scaled by height/1280. On a 720-wide screen their x values
		// are about 114, 222, 331, 436 and 543.
		letterRect[0].Set(Screen.width/6.3f,300.0f*(Screen.height/GUIConfig.maxBGHeight),67.0f*GUIConfig.scalingX,68.0f*GUIConfig.scalingY);
		letterRect[1].Set(Screen.width/3.25f,300.0f*(Screen.height/GUIConfig.maxBGHeight),67.0f*GUIConfig.scalingX,68.0f*GUIConfig.scalingY);
		letterRect[2].Set(Screen.width/2.175f,300.0f*(Screen.height/GUIConfig.maxBGHeight),67.0f*GUIConfig.scalingX,68.0f*GUIConfig.scalingY);
		letterRect[3].Set(Screen.width/1.65f,300.0f*(Screen.height/GUIConfig.maxBGHeight),67.0f*GUIConfig.scalingX,68.0f*GUIConfig.scalingY);
		letterRect[4].Set(Screen.width/1.325f,300.0f*(Screen.height/GUIConfig.maxBGHeight),67.0f*GUIConfig.scalingX,68.0f*GUIConfig.scalingY);
		
	}
	void Update()
	{
		//更新显示的时间
		if((Time.time-time)>1){
			
			time=Time.time;
			// The time string is reparsed as today at whole seconds, so the span has no fraction:
			// at 22:15:30 it shows 01:44:30.
			currentTime=DayTime(System.DateTime.Now.ToString("HH:mm:ss")).ToString();
		}
		
		// One-shot flag, cleared after a single reload.
		if(Config.isLoadLetter){
			SetLetter();
			Config.isLoadLetter=false;
		}
	}
	
	void OnGUI()
	{
		// OnGUI runs several times per frame, so everything below is redrawn on each pass and only
		// in this mode.
		if(Config.CurrentMode==GameMode.DailyMissionsMode)
		{
			GUI.DrawTexture(mainBgRect,mainBg);
			GUI.DrawTexture(secondBgRect,secondBg);
			GUI.Label(timeRect,currentTime,timeStyle);
			// The scene change goes through the WaitingSys on the "ChangeScene" object. The
			// statuses are then saved and tracking is closed.
			if(GUI.Button(homeBtnRect,string.Empty,homeBtnStyle)&&!isShow)
			{	
				postion=0;
				WaitingSys loadSys=GameObject.Find("ChangeScene").GetComponent<WaitingSys>();
				loadSys.SceneName="HomePage";
				loadSys.currentMode=GameMode.HomePageMode;
				Application.LoadLevel("ChangeScene");
				SaveStatus();
				DataTrack.CloseTrack();
			}
			
				// All five letters go down in grey first. The loop below then overdraws the first
				// num_on in black, so the draw order matters.
				for(int i=0;i<5;i++){
				
					GUI.Label(letterRect[i],letter[i].ToString(),daliStyle);
				}
			
				for(int j=0;j<num_on;j++){
				
					GUI.Label(letterRect[j],letter_on[j].ToString(),daliStyleNormal);
				}
			
				// Only entries 0 to 3 are drawn as rows; entry 4 is the five-day slot below. Rows
				// with n ≤ seriesDays%5 are reached. With seriesDays = 7 (remainder 2), rows 0 and
				// 1 are past, row 2 is current and row 3 is grey.
				for(int n=0;n<4;n++){
					//根据连续登陆的天数确认当前单词进度
					if(Config.seriesDays%5>=n){
					
						// A remainder of 0 starts a round. Only n = 0 passes the check above, so
						// just row 0 is drawn here.
						if(Config.seriesDays%5==0){
							GUI.Label(dayRect[0],"第1天",dayCompleStyle);
							GUI.Label(goldRect[0],"200金币",goldCompleStyle);
							// A status-1 row becomes clickable only with all five letters. A click
							// sets status 2 at once; the gold itself is added when the dialog is
							// dismissed.
							if(Config.dailyMissionList[0]==1){
							//任务完成
								if(Config.letterCount==5&&GUI.Button(getGoldBtnRect[0],string.Empty,getGoldBtnStyle)&&!isShow){
								
									Config.dailyMissionList[0]=2;
									isShow=true;
									showNum=0;

								}

							}else if(Config.dailyMissionList[0]==0) {
							//任务未完成
								GUI.DrawTexture(getGoldBtnRect[0],getGoldBtnNormal);
							}else if(Config.dailyMissionList[0]==2) {
							//任务已经完成
								GUI.DrawTexture(getGoldBtnRect[0],getGoldBtnCompleted);
							}
							
						}else{
						
							GUI.Label(dayRect[n],"第"+(n+1) +"天",dayCompleStyle);
							// Row n shows (n+1)*200 gold, so row 2 shows 600, which matches
							// ShowDialog's amounts.
							GUI.Label(goldRect[n],(n+1)*200+"金币",goldCompleStyle);
							//当前天数之前的天数
						if(n<Config.seriesDays%5){
							if(Config.dailyMissionList[n]==1){
							//任务完成
								if(GUI.Button(getGoldBtnRect[n],string.Empty,getGoldBtnStyle)&&!isShow){
								
									Config.dailyMissionList[n]=2;
									isShow=true;
									showNum=n;
								}

							}else if(Config.dailyMissionList[n]==0) {
							//任务未完成
								GUI.DrawTexture(getGoldBtnRect[n],getGoldBtnNormal);
							}else if(Config.dailyMissionList[n]==2) {
							//任务已经完成
								GUI.DrawTexture(getGoldBtnRect[n],getGoldBtnCompleted);
							}
						}
							//当前天数
						if(n==Config.seriesDays%5){
							// The current day needs all five letters before its claim button
							// appears.
							if(Config.dailyMissionList[n]==1){
							//任务完成
								if(Config.letterCount==5&&GUI.Button(getGoldBtnRect[n],string.Empty,getGoldBtnStyle)&&!isShow){
								
									Config.dailyMissionList[n]=2;
									isShow=true;
									showNum=n;
								}

							}else if(Config.dailyMissionList[n]==0) {
							//任务未完成
								GUI.DrawTexture(getGoldBtnRect[n],getGoldBtnNormal);
							}else if(Config.dailyMissionList[n]==2) {
							//任务已经完成
								GUI.DrawTexture(getGoldBtnRect[n],getGoldBtnCompleted);
							}

					}
					
						  }
					
					}else{
						// Unreached days are grey with the plain button texture and cannot be
						// clicked.
						GUI.Label(dayRect[n],"第"+(n+1)+"天",dayStyle);
						GUI.Label(goldRect[n],(n+1)*200+"金币",goldStyle);
						GUI.DrawTexture(getGoldBtnRect[n],getGoldBtnNormal);
					}
				}
				
				// Entry 4 is the five-day prize. Unlike rows 0 to 3, its status becomes 2 only
				// when the dialog is dismissed.
				if(Config.dailyMissionList[4]==1){
				//任务完成
					if(Config.seriesDays%5==4){
						GUI.DrawTexture(fiveDayBgRect,fiveDayBgCompleted);
					if(Config.letterCount==5){
						if(GUI.Button(daliBtnRect,string.Empty,getFiveDayStyle)&&!isShow){
							isShow=true;
							showNum=4;
						}
						}else{
							
							GUI.DrawTexture(daliBtnRect,daliBtn);
						}
					}
				}else if(Config.dailyMissionList[4]==0){
				//任务未完成
					GUI.DrawTexture(fiveDayBgRect,fiveDayBg);
					GUI.DrawTexture(daliBtnRect,daliBtn);
				}else if(Config.dailyMissionList[4]==2){
				//任务已经完成
					GUI.DrawTexture(fiveDayBgRect,fiveDayBgCompleted);
					GUI.DrawTexture(daliBtnRect,daliBtnCompleted);
				}
				
			// The dialog is drawn last so it lies over the whole screen.
			if(isShow){
				ShowDialog(showNum);
			
			}

		}
	}
	
	//随机一个单词
	private int RandomWord(){
		// The integer overload excludes the upper bound, so the index runs from 0 to Length-1.
		return Random.Range(0,Config.words.Length);
	}
	//获取每日任务数据
	private void GetDailyMissionData()
	{ 
		// The saved form is "a#b#c#d#e#". Splitting on the trailing '#' leaves an empty sixth
		// field that is skipped. The string must hold at least five integer fields, since
		// int.Parse reads each of them.
		Config.dailyMissionList.Clear();
		
		string str=PlayerGameStatusSys.GetString(GameDataKey.DailyMissionStatus.ToString(),string.Empty);
		// At a round start with the letters incomplete, all five statuses go back to 0 and are
		// stored.
		if(Config.seriesDays%5==0&&Config.letterCount!=5){
			
			//进入下一轮时进度重置为0
			str="0#0#0#0#0#";
			PlayerGameStatusSys.SetString(GameDataKey.DailyMissionStatus.ToString(),str);
		}
		string[] strArray=str.Split(new char[]{'#'});
		for(int i=0;i<5;i++)
		{
			Config.dailyMissionList.Add(int.Parse(strArray[i]));
		}
	}
	
	//计算剩余时间
	private System.TimeSpan DayTime(string currentTime)
	{
		//nextMidnight为当天的24:00则为次日的00:00 
		System.TimeSpan remainTime=nextMidnight-System.DateTime.Parse(currentTime);
		//当第二天00:00时，所有日程进度将会归0
		if(remainTime.TotalSeconds<=0){
			// This branch runs once the clock passes midnight. Config.letterCount still holds the
			// previous day's count here, so IsSeriesDay judges that day. SetLetter runs last so it
			// reads the zeroed count and the new word.
			nextMidnight=new System.DateTime(System.DateTime.Now.Year,System.DateTime.Now.Month,System.DateTime.Now.Day,0,0,0).AddDays(1);
			PlayerGameStatusSys.SetInt(GameDataKey.Letter.ToString(),0);
			
			//检测是否达成连续登陆
			IsSeriesDay();
			
			ResetWord();
			postion=0;
			SetLetter();
		}
		
		// On the rollover tick the returned span is the non-positive one computed before
		// nextMidnight moved.
		return remainTime;
	}
	//检测是否达成连续登陆
	private void IsSeriesDay()
	{
		// A gap of one day with five letters extends the streak. A larger gap, or fewer letters,
		// resets it. A gap of 0 with five letters matches no branch and changes nothing.
		if(System.DateTime.Now.DayOfYear-lastCompleteTime==1&&Config.letterCount==5){
			
			Config.gameTime=0;
			PlayerGameStatusSys.SetInt(GameDataKey.Letter.ToString(),0);
			Config.seriesDays++;
			PlayerGameStatusSys.SetInt(GameDataKey.seriesDays.ToString(),Config.seriesDays);
			PlayerGameStatusSys.SetInt(GameDataKey.CombeLoginTimes.ToString(),Config.seriesDays);
			
		}else if(System.DateTime.Now.DayOfYear-lastCompleteTime>1||Config.letterCount<5){
			
			Config.gameTime=0;
			PlayerGameStatusSys.SetInt(GameDataKey.Letter.ToString(),0);
			Config.seriesDays=0;
			PlayerGameStatusSys.SetInt(GameDataKey.seriesDays.ToString(),0);
			
		}else if(System.DateTime.Now.DayOfYear-lastCompleteTime<0){
			// A negative gap means the year changed, and this branch is reached only with
			// letterCount ≥ 5. Dec 31 of a leap year is day 366, so Jan 1 gives 1 − 366 = −365;
			// otherwise 1 − 365 = −364.
			if(System.DateTime.IsLeapYear(System.DateTime.Now.Year - 1)){
				
				if(System.DateTime.Now.DayOfYear-lastCompleteTime==-365&&Config.letterCount==5){
					
				Config.gameTime=0;
				PlayerGameStatusSys.SetInt(GameDataKey.Letter.ToString(),0);
				Config.seriesDays++;
				PlayerGameStatusSys.SetInt(GameDataKey.seriesDays.ToString(),Config.seriesDays);
				PlayerGameStatusSys.SetInt(GameDataKey.CombeLoginTimes.ToString(),Config.seriesDays);
			
			}else{
				
				Config.gameTime=0;
				PlayerGameStatusSys.SetInt(GameDataKey.Letter.ToString(),0);
				Config.seriesDays=0;
				PlayerGameStatusSys.SetInt(GameDataKey.seriesDays.ToString(),0);
				
				}
				
			}else{
				
				if(System.DateTime.Now.DayOfYear-lastCompleteTime==-364&&Config.letterCount==5){
				
				Config.gameTime=0;
				PlayerGameStatusSys.SetInt(GameDataKey.Letter.ToString(),0);
				Config.seriesDays++;
				PlayerGameStatusSys.SetInt(GameDataKey.seriesDays.ToString(),Config.seriesDays);
				PlayerGameStatusSys.SetInt(GameDataKey.CombeLoginTimes.ToString(),Config.seriesDays);
			
			}else{
				
				Config.gameTime=0;
				PlayerGameStatusSys.SetInt(GameDataKey.Letter.ToString(),0);
				Config.seriesDays=0;
				PlayerGameStatusSys.SetInt(GameDataKey.seriesDays.ToString(),0);
				
				}
			}
		
		}
		
	}
	
	/// <summary>
	/// count must not exceed letter.Length. A count of 0 gives an empty array and no black letters.
	/// </summary>
	private char[] FirstLetters(int count){
		char[] tempArray=new char[count];
		
		for(int i=0;i<count;i++){
			
			tempArray[i]=letter[i];
		}
		return tempArray;
	}
	
	private void ResetWord(){
		
		// Stored at once so the new word survives a restart.
		Config.word=Config.words[RandomWord()];
		PlayerGameStatusSys.SetString(GameDataKey.word.ToString(),Config.word);
		
		// IsSeriesDay has just set gameTime to 0, so after a rollover it is stored as 1.
		Config.gameTime++;
		PlayerGameStatusSys.SetInt(GameDataKey.gameTime.ToString(),Config.gameTime);
		
	}
	
	//保存每日任务数据
	private void SaveStatus()
	{
		// Adding an int to a null string yields its digits, so the loop builds "0#1#2#0#0#", the
		// form GetDailyMissionData parses.
		string str=null;
		for(int i=0;i<5;i++)
		{
			str=str+Config.dailyMissionList[i]+"#";
		}
		
		PlayerGameStatusSys.SetString(GameDataKey.DailyMissionStatus.ToString(),str);
		// Flush writes the stored values out at once, before the scene change.
		PlayerGameStatusSys.Flush();
	}
	
	/// <summary>
	/// Runs on every GUI pass while isShow is true. The amount and prize are recomputed each pass
	/// from num and Config.currentItem.
	/// </summary>
	private void ShowDialog(int num){
		if(isShow){
			//画背景
			GUI.DrawTexture(dialogBgRect,dialogBg);
			int getNum=0;
			string giftName=null;
			ItemType gift=ItemType.None;
			// Cases 0 to 3 pay 200, 400, 600 and 800 gold, matching the row labels.
			switch(num){
				case 0:
				getNum=200;
				break;
				case 1:
				getNum=400;
				break;
				case 2:
				getNum=600;
				break;
				case 3:
				getNum=800;
				break;
				case 4:
				// Until the stop button sets isRandom, a new prize is drawn on every pass, so the
				// shown prize keeps cycling. The integer Range(0,4) yields 0 to 3.
				if(!isRandom){
				//还未随机出奖品
					Config.currentItem=Random.Range(0,4);
				}
				// ItemType.None stands for the 1500 gold prize; the other three give 5 of an item.
				switch(Config.currentItem){
					case 0:
					gift=ItemType.Nitrogen;
					getNum=5;
					giftName="氮气";
					break;
					case 1:
					gift=ItemType.Invincible;
					getNum=5;
					giftName="盾牌";
					break;
					case 2:
					gift=ItemType.Time;
					getNum=5;
					giftName="时间";
					break;
					case 3:
					gift=ItemType.None;
					getNum=1500;
					giftName="金币";
					break;
				}
				break;
				
			}
			
			// Rows show the gold amount; the five-day prize shows its name, "x" and the count.
			if(num!=4){//画出金币标签
				GUI.Label(new Rect(IknowBgRect.xMin+80*GUIConfig.scalingX,IknowBgRect.yMin-145*GUIConfig.scalingY,100*GUIConfig.scalingX,100*GUIConfig.scalingY),getNum+"金币",getGoldStyle);
			}else{
				
				GUI.Label(new Rect(IknowBgRect.xMin+80*GUIConfig.scalingX,IknowBgRect.yMin-145*GUIConfig.scalingY,100*GUIConfig.scalingX,100*GUIConfig.scalingY),giftName+"x"+getNum,getGoldStyle);
			}
			// Dismissing now credits the result and marks entry 4 as claimed.
			if(isRandom){	//已经随机出奖品
			if(GUI.Button(IknowBgRect,string.Empty,IknowBtnStyle)){
					
					switch (gift) {
						case ItemType.None:
							{
							//更新金币数量
							int curGold=PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString());
							curGold=curGold+getNum;
							PlayerGameStatusSys.SetInt(GameDataKey.Gold.ToString(),curGold);
							break;
						}
						default:
							{
							//增加道具数量
							int curitemNum=PlayerGameStatusSys.GetInt(gift.ToString());
							curitemNum+=getNum;
							PlayerGameStatusSys.SetInt(gift.ToString(),curitemNum);
							break;	
						}
					}
					
					//将该任务标记为已经完成并领取
					Config.dailyMissionList[4]=2;
					//隐藏弹窗
					isShow=false;
					
				}
			}
			
			
			else{
			// Before the prize is fixed, the five-day dialog offers only the stop button.
			if(num==4){//完成5天任务	
				if(GUI.Button(IknowBgRect,string.Empty,stopBtnStyle))
				{
					//开始随机出奖品
					isRandom=true;
				}
			}else if(GUI.Button(IknowBgRect,string.Empty,IknowBtnStyle))
			{	//更新金币数量
				// For rows 0 to 3 the status is already 2, so dismissing only adds the gold and
				// closes the dialog.
				int curGold=PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString());
				curGold=curGold+getNum;
				PlayerGameStatusSys.SetInt(GameDataKey.Gold.ToString(),curGold);
				
				//隐藏弹窗
				isShow=false;
				
			}
			
			}
		}
		
	}
}

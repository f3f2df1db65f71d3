/*
 * Draws the game-over screen with Unity's immediate-mode GUI while Config.CurrentMode is
 * GameOverMode. It picks the background, titles and values by task type: standard score tasks, the
 * three distance (time) tasks, and the time-limit task. It also draws a five-star rating and
 * navigation buttons. Start computes every rectangle and text style once, and OnGUI redraws each
 * GUI event from static state held in Config, PlayerGameStatusSys and TaskSystem. Buttons save the
 * result through SaveHighScore, which fills the shared userData and Config.scoreName that the
 * background SubmitThread later uploads, so a save must precede each upload.
 */
using System;
using UnityEngine;
using System.Threading;
using DataTrackingPlugin;

public class GUIGameOver:MonoBehaviour
{
	//背景贴图
	public	Texture2D gameoverBg;
	/// <summary>
	/// Drawn instead of gameoverBg when the standard score reaches the stored best, or when the
	/// time-limit run is a best but not a success.
	/// </summary>
	public Texture2D gameoverBg2;
	////星星图
	public	Texture2D starOff;
	/// <summary>
	/// Drawn over starOff in as many slots, from the left, as TaskSystem.rateStar counts.
	/// </summary>
	public	Texture2D starOn;
	//背景权限图
	public	Texture2D backgroud;
	//提交按钮
	public  Texture2D submitBtn;
	//任务按钮
	public  Texture2D missionBtn;
	//道具按钮
	public Texture2D propsBtn;
	//回到主页
	public  Texture2D homepageBtn;
	//重玩按钮
	public	Texture2D replayBtn;
	//分数图片标题
	public 	Texture2D scoreTitle;
	/// <summary>
	/// Drawn above the best value in standard tasks; distance and time-limit tasks draw
	/// bestTimeTitle in the same rectangle instead.
	/// </summary>
	public Texture2D bestScoreTitle;
	
	public Texture2D tapBg;
	/// <summary>
	/// One caption per distance task (Distance1 to Distance3), all drawn at tapTextRect.
	/// </summary>
	public Texture2D tapText1;
	public Texture2D tapText2;
	public Texture2D tapText3;
	
	/// <summary>
	/// Replace scoreTitle and bestScoreTitle in the same rectangles for the distance and time-limit
	/// tasks.
	/// </summary>
	public Texture2D timeTitle;
	public Texture2D bestTimeTitle;
	
	/// <summary>
	/// Backgrounds for a finished distance task or a successful time-limit run; the "2" variant is
	/// chosen by the best-record test in each branch of OnGUI.
	/// </summary>
	public Texture2D congratulationBg;
	public Texture2D congratulationBg2;
	
	/// <summary>
	/// Stretched over the whole screen as the first thing drawn, so everything else appears on top
	/// of it.
	/// </summary>
	public Texture2D maskBg;
	/// <summary>
	/// Overlay drawn only when the time-limit run failed.
	/// </summary>
	public Texture2D failBg;
	
	/// <summary>
	/// Drawn where the submit button would be when a distance task did not succeed.
	/// </summary>
	public Texture2D failBg2;

	//背景面积
	private Rect gameoverBgRect;

	/// <summary>
	/// Five star slots in one row; only star1Rect is placed from the centre, and each later slot is
	/// derived from the one before it.
	/// </summary>
	private Rect star1Rect;
	private Rect star2Rect;
	private Rect star3Rect;
	private Rect star4Rect;
	private Rect star5Rect;
	private Rect nameBgRect;
	/// <summary>
	/// The score background and its text label share one rectangle, so the number is drawn centred,
	/// or left-offset, on top of the backgroud texture; the best-score pair works the same way.
	/// </summary>
	private Rect scoreBgRect;
	private Rect scoreTextRect;
	private Rect bestScoreBgRect;
	private Rect bestScoreTextRect;
	private Rect submitBtnRect;
	private Rect homepageRect;
	private Rect missionBtnRect;
	private Rect propsBtnRect;
	private Rect replayRect;
	private Rect scoreTitleRect;
	private Rect bestScoreTitleRect;
	private Rect tapBgRect;
	private Rect tapTextRect;
	private Rect maskBgRect;
	private Rect failBgRect;
	private Rect failBg2Rect;

	/// <summary>
	/// Button styles come from the Inspector; every button is drawn with an empty caption, so its
	/// look is taken entirely from these styles.
	/// </summary>
	public GUIStyle submitBtnStyle;
	public GUIStyle homepageStyle;
	public GUIStyle replayStyle;
	public GUIStyle missionBtnStyle;
	public GUIStyle propsBtnStyle;

	/// <summary>
	/// DS_DIGIT is used for the score and time values, and AGENCYB for the player name.
	/// </summary>
	public Font DS_DIGIT;
	public Font AGENCYB;

	/// <summary>
	/// Built in Start. OnGUI changes the alignment and contentOffset of the two score styles on
	/// every call, depending on the task type, so those settings are not fixed.
	/// </summary>
	private GUIStyle scoreTextStyle;
	private GUIStyle bestScoreTextStyle;
	private GUIStyle nameBgStyle;

	/// <summary>
	/// Created by the first SaveHighScore call and reused by later calls (which then pass nameHas =
	/// true). It is read by SubmitThread and set back to null by every navigation button.
	/// </summary>
	private UserData userData;

	/// <summary>
	/// Runs once before the first OnGUI and caches all rectangles and styles. Any texture left
	/// unassigned in the Inspector would make its width read fail here.
	/// </summary>
	void Start()
	{
		// Every rectangle below is an offset from GUIConfig.centreVector scaled by scalingX or
		// scalingY, and is sized as the texture size times the scaling, so GetGUIConfig must fill
		// those values first. For example, with centre (360,640) and scaling 0.5, the background
		// lands at x = 360−320·0.5 = 200, y = 640−400·0.5 = 440.
		GUIConfig.GetGUIConfig();

		//背景大小
		gameoverBgRect = new Rect ( GUIConfig.centreVector.x-320*GUIConfig.scalingX,
	                          GUIConfig.centreVector.y-400*GUIConfig.scalingY,
	                        gameoverBg.width * GUIConfig.scalingX,
	                        gameoverBg.height * GUIConfig.scalingY);

		// With a starOff width of 80 and scalingX of 1, the five slots start at centre.x −220,
		// −140, −60, 20 and 100, touching edge to edge.
		star1Rect = new Rect ( GUIConfig.centreVector.x-220*GUIConfig.scalingX,
	                          GUIConfig.centreVector.y-140*GUIConfig.scalingY,
	                        starOff.width * GUIConfig.scalingX,
	                        starOff.height * GUIConfig.scalingY);

		// Each later star moves right by exactly one scaled star width and copies the previous
		// slot's y and size.
		star2Rect = new Rect ( star1Rect.x + starOff.width * GUIConfig.scalingX,
	                          star1Rect.y,
	                        star1Rect.width,
	                        star1Rect.height);

		star3Rect = new Rect ( star2Rect.x + starOff.width * GUIConfig.scalingX,
	                          star2Rect.y,
	                        star2Rect.width,
	                        star2Rect.height);

		star4Rect = new Rect ( star3Rect.x + starOff.width * GUIConfig.scalingX,
	                          star3Rect.y,
	                        star3Rect.width,
	                        star3Rect.height);

		star5Rect = new Rect ( star4Rect.x + starOff.width * GUIConfig.scalingX,
	                          star4Rect.y,
	                        star4Rect.width,
	                        star4Rect.height);

		// The player name label; nameBgStyle paints the backgroud texture behind the text itself.
		nameBgRect = new Rect ( GUIConfig.centreVector.x-220*GUIConfig.scalingX,
	                          GUIConfig.centreVector.y-240*GUIConfig.scalingY,
	                        backgroud.width * GUIConfig.scalingX,
	                        backgroud.height * GUIConfig.scalingY);

		// The score row sits at the vertical centre. The best-score row below it is 140 scaled
		// units lower, with its title 100 lower.
		scoreBgRect = new Rect ( GUIConfig.centreVector.x-220*GUIConfig.scalingX,
		                         GUIConfig.centreVector.y,
		                         backgroud.width * GUIConfig.scalingX,
		                         backgroud.height * GUIConfig.scalingY);

		scoreTextRect = new Rect ( GUIConfig.centreVector.x-220*GUIConfig.scalingX,
		                          GUIConfig.centreVector.y,
		                          backgroud.width * GUIConfig.scalingX,
		                          backgroud.height * GUIConfig.scalingY);

		bestScoreBgRect = new Rect ( GUIConfig.centreVector.x-220*GUIConfig.scalingX,
		                             GUIConfig.centreVector.y+140*GUIConfig.scalingY,
		                             backgroud.width * GUIConfig.scalingX,
		                             backgroud.height * GUIConfig.scalingY);

		bestScoreTextRect = new Rect ( GUIConfig.centreVector.x-220*GUIConfig.scalingX,
		                              GUIConfig.centreVector.y+140*GUIConfig.scalingY,
		                              backgroud.width * GUIConfig.scalingX,
		                              backgroud.height * GUIConfig.scalingY);

		// Centred horizontally: x = centre.x − half of the scaled button width. For example, a
		// 200-wide button at scalingX 1 and centre.x 360 gives x = 260.
		submitBtnRect = new Rect (GUIConfig.centreVector.x-submitBtn.width * GUIConfig.scalingX / 2,
		                          GUIConfig.centreVector.y+220*GUIConfig.scalingY,
		                          submitBtn.width * GUIConfig.scalingX,
		                          submitBtn.height * GUIConfig.scalingY);

		homepageRect = new Rect (GUIConfig.centreVector.x-270*GUIConfig.scalingX,
		                       	 GUIConfig.centreVector.y-395*GUIConfig.scalingY,
		                       	 homepageBtn.width * GUIConfig.scalingX,
		                       	 homepageBtn.height * GUIConfig.scalingY);

		// The props button is centred, and the mission and replay buttons are placed 180 scaled
		// units left and right of its left edge, so this rectangle must be built before those two.
		propsBtnRect = new Rect (GUIConfig.centreVector.x-propsBtn.width * GUIConfig.scalingX/2,
		                         GUIConfig.centreVector.y+330*GUIConfig.scalingY,
		                         propsBtn.width * GUIConfig.scalingX,
		                         propsBtn.height * GUIConfig.scalingY);

		missionBtnRect = new Rect(propsBtnRect.xMin-180*GUIConfig.scalingX,
		                          GUIConfig.centreVector.y+330*GUIConfig.scalingY,
		                          missionBtn.width * GUIConfig.scalingX,
		                          missionBtn.height * GUIConfig.scalingY);

		replayRect = new Rect (propsBtnRect.xMin+180*GUIConfig.scalingX,
		                          GUIConfig.centreVector.y+330*GUIConfig.scalingY,
		                          replayBtn.width * GUIConfig.scalingX,
		                          replayBtn.height * GUIConfig.scalingY);

		// The title heights use scalingX, like the widths, so these images keep the texture's
		// aspect ratio even when the X and Y scales differ.
		scoreTitleRect = new Rect (GUIConfig.centreVector.x-240*GUIConfig.scalingX,
		                           GUIConfig.centreVector.y-40*GUIConfig.scalingY,
		                           scoreTitle.width * GUIConfig.scalingX,
		                           scoreTitle.height * GUIConfig.scalingX);

		bestScoreTitleRect = new Rect (GUIConfig.centreVector.x-240*GUIConfig.scalingX,
		                           GUIConfig.centreVector.y+100*GUIConfig.scalingY,
		                           bestScoreTitle.width * GUIConfig.scalingX,
		                           bestScoreTitle.height * GUIConfig.scalingX);

		tapBgRect = new Rect (GUIConfig.centreVector.x-220*GUIConfig.scalingX,
		                      GUIConfig.centreVector.y-160*GUIConfig.scalingY,
		                      tapBg.width * GUIConfig.scalingX,
		                      tapBg.height * GUIConfig.scalingX);

		tapTextRect = new Rect (GUIConfig.centreVector.x+50*GUIConfig.scalingX,
		                      GUIConfig.centreVector.y-10*GUIConfig.scalingY,
		                      tapText1.width * GUIConfig.scalingX,
		                      tapText1.height * GUIConfig.scalingX);
		
		// The fail overlay sits near the centre. failBg2Rect is then placed relative to it, so
		// this one must be computed first.
		failBgRect = new Rect (GUIConfig.centreVector.x-90*GUIConfig.scalingX,
		                       GUIConfig.centreVector.y-100*GUIConfig.scalingY,
		                       failBg.width * GUIConfig.scalingX,
		                       failBg.height * GUIConfig.scalingX);

		// 100 scaled units left of and 50 below failBgRect.
		failBg2Rect = new Rect (failBgRect.x-100*GUIConfig.scalingX,
		                       failBgRect.y+50*GUIConfig.scalingY,
		                       failBg2.width * GUIConfig.scalingX,
		                       failBg2.height * GUIConfig.scalingX);
		                    
		//映射整个屏幕
		maskBgRect = new Rect(0,
		                      0,
		                      Screen.width,
		                      Screen.height);                        
		                          
		// GUISytle - 字体样式
		nameBgStyle = new GUIStyle ();
		nameBgStyle.font = AGENCYB;					//字体
		// The font size scales with scalingX and is truncated to an int, e.g. 60 × 0.75 = 45, and
		// 60 × 0.33 = 19.8 becomes 19.
		nameBgStyle.fontSize = (int)(60 * GUIConfig.scalingX);		//字体大小
		nameBgStyle.normal.textColor = new Color (0.32f, 0.97f, 0.96f);
		// The backgroud texture is set as the style background, so the name label needs no
		// separate DrawTexture.
		nameBgStyle.normal.background = backgroud;
		nameBgStyle.alignment = TextAnchor.MiddleCenter;
		nameBgStyle.fontStyle = FontStyle.Bold;			//设置字体是否加黑 

		// GUISytle - 字体样式
		scoreTextStyle = new GUIStyle ();
		// The two score styles differ only in which label uses them; both use DS_DIGIT at the same
		// scaled size and colour.
		scoreTextStyle.font = DS_DIGIT;					//字体
		scoreTextStyle.fontSize = (int)(60 * GUIConfig.scalingX);		//字体大小
		scoreTextStyle.normal.textColor = new Color (0.98f, 0.67f, 0.09f);
		scoreTextStyle.alignment = TextAnchor.MiddleCenter; 

		// GUISytle - 字体样式
		bestScoreTextStyle = new GUIStyle ();
		bestScoreTextStyle.font = DS_DIGIT;					//字体
		bestScoreTextStyle.fontSize = (int)(60 * GUIConfig.scalingX);		//字体大小
		bestScoreTextStyle.normal.textColor = new Color (0.98f, 0.67f, 0.09f);
		bestScoreTextStyle.alignment = TextAnchor.MiddleCenter;    

	}

	/// <summary>
	/// Immediate-mode GUI draws in call order, later calls on top. The order is: mask, background,
	/// titles and values, stars, name, then buttons. Buttons are drawn last so their clicks are
	/// read after everything visible is in place.
	/// </summary>
	void OnGUI()
	{
		// Nothing is drawn or handled unless the game is in GameOverMode.
		if (Config.CurrentMode == GameMode.GameOverMode)
		{
			//屏幕遮罩
			GUI.DrawTexture (maskBgRect, maskBg);

			if(Config.currentTaskType == TaskType.Standard1 || Config.currentTaskType == TaskType.Standard2)
			{
				// Restores centred alignment and zero offset, because the distance branch leaves
				// the shared styles left-aligned with a 20-pixel offset.
				scoreTextStyle.alignment = TextAnchor.MiddleCenter;
				bestScoreTextStyle.alignment = TextAnchor.MiddleCenter;
				scoreTextStyle.contentOffset = new Vector2 (0, 0);
				bestScoreTextStyle.contentOffset = new Vector2 (0, 0);

				// The comparison uses >=, so a tie counts as a record: score 500 with best 500
				// selects gameoverBg2.
				if (PlayerGameStatusSys.GetInt (GameDataKey.Score.ToString ()) >= PlayerGameStatusSys.GetInt (GameDataKey.BestScore.ToString ()))
				{
					GUI.DrawTexture (gameoverBgRect, gameoverBg2);
				}
				else
				{
					GUI.DrawTexture (gameoverBgRect, gameoverBg);
				}
				
				GUI.DrawTexture (scoreTitleRect, scoreTitle);
				GUI.DrawTexture (scoreBgRect, backgroud);
				GUI.Label (scoreTextRect, PlayerGameStatusSys.GetInt (GameDataKey.Score.ToString ()).ToString (), scoreTextStyle);
				
				GUI.DrawTexture (bestScoreTitleRect, bestScoreTitle);
				GUI.DrawTexture (bestScoreBgRect, backgroud);
				GUI.Label (bestScoreTextRect, PlayerGameStatusSys.GetInt (GameDataKey.BestScore.ToString ()).ToString (), bestScoreTextStyle);
				
			}

			// Times are shown left-aligned and pushed 20 pixels right inside the value background.
			if(Config.currentTaskType == TaskType.Distance1 || Config.currentTaskType == TaskType.Distance2 || Config.currentTaskType == TaskType.Distance3)
			{
				scoreTextStyle.alignment = TextAnchor.MiddleLeft;
				bestScoreTextStyle.alignment = TextAnchor.MiddleLeft;
				scoreTextStyle.contentOffset = new Vector2 (20, 0);
				bestScoreTextStyle.contentOffset = new Vector2 (20, 0);

				switch (Config.currentTaskType)
				{
				case TaskType.Distance1:
					// The congratulation background appears only when the tap count exactly equals
					// that task's required count; any other count shows the plain gameoverBg.
					if (Config.tapCount == Config.distance1Count)
					{
						// A stored best that is greater than or equal to this run's value selects
						// congratulationBg2. For example, best 42.0 against current 42.0 picks the
						// "2" image.
						if (PlayerGameStatusSys.GetFloat (GameDataKey.BestDistance1.ToString ()) >= PlayerGameStatusSys.GetFloat (GameDataKey.Distance1.ToString ()))
						{
							GUI.DrawTexture (gameoverBgRect, congratulationBg2);
						}
						else
						{
							GUI.DrawTexture (gameoverBgRect, congratulationBg);
						}
					}
					else
					{
						GUI.DrawTexture (gameoverBgRect, gameoverBg);
					}
					break;
					
				case TaskType.Distance2:
					if (Config.tapCount == Config.distance2Count)
					{
						if (PlayerGameStatusSys.GetFloat (GameDataKey.BestDistance2.ToString ()) >= PlayerGameStatusSys.GetFloat (GameDataKey.Distance2.ToString ()))
						{
							GUI.DrawTexture (gameoverBgRect, congratulationBg2);
						}
						else
						{
							GUI.DrawTexture (gameoverBgRect, congratulationBg);
						}
					}
					else
					{
						GUI.DrawTexture (gameoverBgRect, gameoverBg);
					}
					break;
					
				case TaskType.Distance3:
					if (Config.tapCount == Config.distance3Count)
					{
						if (PlayerGameStatusSys.GetFloat (GameDataKey.BestDistance3.ToString ()) >= PlayerGameStatusSys.GetFloat (GameDataKey.Distance3.ToString ()))
						{
							GUI.DrawTexture (gameoverBgRect, congratulationBg2);
						}
						else
						{
							GUI.DrawTexture (gameoverBgRect, congratulationBg);
						}
					}
					else
					{
						GUI.DrawTexture (gameoverBgRect, gameoverBg);
					}
					break;
				}

				// Time titles reuse the score title rectangles, so the layout is the same as in
				// the standard tasks.
				GUI.DrawTexture (scoreTitleRect, timeTitle);
				GUI.DrawTexture (scoreBgRect, backgroud);

				GUI.DrawTexture (bestScoreTitleRect, bestTimeTitle);
				GUI.DrawTexture (bestScoreBgRect, backgroud);

				switch (Config.currentTaskType)
				{
				case TaskType.Distance1:
					GUI.DrawTexture (tapTextRect, tapText1);

					// On success the stored Distance1 value is shown, truncated to int before
					// formatting; otherwise the elapsed Config.playTotalTime is shown, truncated
					// the same way.
					if (Config.isDistanceSuccess)
					{
						GUI.Label (scoreTextRect, ComponentFactory.taskSystem.TimeConvertToString ((int)PlayerGameStatusSys.GetFloat (GameDataKey.Distance1.ToString ())), scoreTextStyle);
					}
					else
					{
						GUI.Label ( scoreTextRect, ComponentFactory.taskSystem.TimeConvertToString ((int)Config.playTotalTime), scoreTextStyle);
					}					
					
					// The stored best is always shown, whether or not this run succeeded.
					GUI.Label ( bestScoreTextRect, ComponentFactory.taskSystem.TimeConvertToString ((int)PlayerGameStatusSys.GetFloat (GameDataKey.BestDistance1.ToString ())), bestScoreTextStyle);

					break;
					
				case TaskType.Distance2:
					GUI.DrawTexture (tapTextRect, tapText2);

					if (Config.isDistanceSuccess)
					{
						GUI.Label ( scoreTextRect, ComponentFactory.taskSystem.TimeConvertToString ((int)PlayerGameStatusSys.GetFloat (GameDataKey.Distance2.ToString ())), scoreTextStyle);
					}
					else
					{
						GUI.Label (scoreTextRect, ComponentFactory.taskSystem.TimeConvertToString ((int)Config.playTotalTime), scoreTextStyle);
					}
					
					GUI.Label (bestScoreTextRect, ComponentFactory.taskSystem.TimeConvertToString ((int)PlayerGameStatusSys.GetFloat (GameDataKey.BestDistance2.ToString ())), bestScoreTextStyle);
					break;
					
				case TaskType.Distance3:
					GUI.DrawTexture (tapTextRect, tapText3);

					if (Config.isDistanceSuccess)
					{
						GUI.Label (scoreTextRect, ComponentFactory.taskSystem.TimeConvertToString ((int)PlayerGameStatusSys.GetFloat (GameDataKey.Distance3.ToString ())), scoreTextStyle);
					}
					else
					{
						GUI.Label (scoreTextRect, ComponentFactory.taskSystem.TimeConvertToString ((int)Config.playTotalTime), scoreTextStyle);
					}
					
					GUI.Label (bestScoreTextRect, ComponentFactory.taskSystem.TimeConvertToString ((int)PlayerGameStatusSys.GetFloat (GameDataKey.BestDistance3.ToString ())), bestScoreTextStyle);
					break;
				}
				
			}
			
			// Two flags choose among four backgrounds: a best record picks a "2" image, and
			// success picks a congratulation image over a game-over one.
			if (Config.currentTaskType == TaskType.TimeLimit)
			{
				scoreTextStyle.alignment = TextAnchor.MiddleCenter;
				bestScoreTextStyle.alignment = TextAnchor.MiddleCenter;
				scoreTextStyle.contentOffset = new Vector2 (0, 0);
				bestScoreTextStyle.contentOffset = new Vector2 (0, 0);
				
				if (Config.isBestTimeLimit)
				{
					if (Config.isTimeLimitSuccess)
					{
						GUI.DrawTexture (gameoverBgRect, congratulationBg2);
					}
					else
					{
						GUI.DrawTexture (gameoverBgRect, gameoverBg2);
					}
				}
				else
				{
					if (Config.isTimeLimitSuccess)
					{
						GUI.DrawTexture (gameoverBgRect, congratulationBg);
					}
					else
					{
						GUI.DrawTexture (gameoverBgRect, gameoverBg);
					}
				}
				
				GUI.DrawTexture (scoreTitleRect, timeTitle);
				GUI.DrawTexture (scoreBgRect, backgroud);
				GUI.DrawTexture (bestScoreTitleRect, bestTimeTitle);
				GUI.DrawTexture (bestScoreBgRect, backgroud);
				// Only the best value is drawn here; the current time-limit value is drawn after
				// the stars.
				GUI.Label (bestScoreTextRect, ComponentFactory.taskSystem.TimeConvertToString (
	                                                 PlayerGameStatusSys.GetInt (GameDataKey.BestTimeLimit.ToString ())), bestScoreTextStyle);
			}

			// All five slots are drawn off first; the switch below paints the lit ones over them.
			GUI.DrawTexture (star1Rect, starOff);
			GUI.DrawTexture (star2Rect, starOff);
			GUI.DrawTexture (star3Rect, starOff);
			GUI.DrawTexture (star4Rect, starOff);
			GUI.DrawTexture (star5Rect, starOff);

			// The rating is computed lazily, only while rateStar is still 0. If it stays 0 or
			// falls outside 1 to 5, no case matches and every star remains off.
			if (TaskSystem.rateStar == 0)
			{
				ComponentFactory.taskSystem.RateStarModule();
			}
			switch (TaskSystem.rateStar)
			{
			case 1:
				GUI.DrawTexture (star1Rect, starOn);
				break;
			case 2:
				GUI.DrawTexture (star1Rect, starOn);
				GUI.DrawTexture (star2Rect, starOn);
				break;
			case 3:
				GUI.DrawTexture (star1Rect, starOn);
				GUI.DrawTexture (star2Rect, starOn);
				GUI.DrawTexture (star3Rect, starOn);
				break;
			case 4:
				GUI.DrawTexture (star1Rect, starOn);
				GUI.DrawTexture (star2Rect, starOn);
				GUI.DrawTexture (star3Rect, starOn);
				GUI.DrawTexture (star4Rect, starOn);
				break;
			case 5:
				GUI.DrawTexture (star1Rect, starOn);
				GUI.DrawTexture (star2Rect, starOn);
				GUI.DrawTexture (star3Rect, starOn);
				GUI.DrawTexture (star4Rect, starOn);
				GUI.DrawTexture (star5Rect, starOn);
				break;
			}

			// On success the remaining time max − current is shown, e.g. 120 − 45 = 75; on failure
			// the full maximum is shown and failBg is drawn over the screen.
			if(Config.currentTaskType == TaskType.TimeLimit)
			{
				if(Config.isTimeLimitSuccess)
				{
					GUI.Label(scoreTextRect, ComponentFactory.taskSystem.TimeConvertToString(Config.timeLimitMaxTime-Config.timeLimitCurrentTime), scoreTextStyle);
				}
				else
				{
					GUI.Label(scoreTextRect, ComponentFactory.taskSystem.TimeConvertToString(Config.timeLimitMaxTime), scoreTextStyle);
					GUI.DrawTexture (failBgRect, failBg);
				}
			}

			// Drawn every frame from Config.LocalName, so a name changed to "Player" by
			// SaveHighScore shows on the next redraw.
			GUI.Label (nameBgRect, Config.LocalName, nameBgStyle);

			// Submit rules: a distance task needs isDistanceSuccess, otherwise failBg2 takes the
			// button's place; a time-limit task needs isTimeLimitSuccess and shows nothing
			// otherwise; every other task type always gets the button.
			if(Config.currentTaskType == TaskType.Distance1 || Config.currentTaskType == TaskType.Distance2 || Config.currentTaskType == TaskType.Distance3)
			{
				if(Config.isDistanceSuccess)
				{
					// GUI.Button returns true only during the event where the click completes, so
					// this block runs once per press.
					if (GUI.Button (submitBtnRect, string.Empty, submitBtnStyle))
					{
						// This checks only that some network type is reported as available, not
						// that the server can be reached.
						if(Application.internetReachability != NetworkReachability.NotReachable)
						{
							// Sets GUIHighScore.taskTag to the task's index: Standard1 0,
							// Standard2 1, Distance1 to Distance3 2 to 4, TimeLimit 5.
							switch (Config.currentTaskType)
							{
							case TaskType.Standard1:
								GUIHighScore.taskTag = 0;
								break;
							case TaskType.Standard2:
								GUIHighScore.taskTag = 1;
								break;
							case TaskType.Distance1:
								GUIHighScore.taskTag = 2;
								break;
							case TaskType.Distance2:
								GUIHighScore.taskTag = 3;
								break;
							case TaskType.Distance3:
								GUIHighScore.taskTag = 4;
								break;
							case TaskType.TimeLimit:
								GUIHighScore.taskTag = 5;
								break;
							}

							Config.isFromGameOver = true;

							// This must come before the thread starts, because SubmitThread reads
							// the userData.score and Config.scoreName that SaveHighScore writes.
							SaveHighScore (Config.currentTaskType);
							
							//网络提交数据
							Thread uploadHighScoreThread = new Thread (new ThreadStart (SubmitThread));
							// The upload runs on a separate thread so the click is not held up by
							// the network, and the scene load below does not wait for it to
							// finish.
							uploadHighScoreThread.Start ();

							//进入排行榜
							WaitingSys waitingSys = GameObject.Find ("ChangeScene").GetComponent<WaitingSys> ();
							// The ChangeScene object's WaitingSys receives the target scene and
							// mode before ChangeScene is loaded, which lets it continue on to
							// HighScore.
							waitingSys.SceneName = "HighScore";
							waitingSys.currentMode = GameMode.HighScoreMode;

							Application.LoadLevel ("ChangeScene");
						}
						else
						{
							// Without a network, the Android activity's showTip method displays a
							// network-error message and the screen stays as it is.
							AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
							AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
							jo.Call ("showTip", new System.Object[]{"网络异常,请检查网络连接!"});
						}
					}
				}
				else
				{
					// Shown in place of the submit button for a failed distance task.
					GUI.DrawTexture (failBg2Rect, failBg2);
				}
			}
			else if(Config.currentTaskType == TaskType.TimeLimit)
			{
				if(Config.isTimeLimitSuccess)
				{
					// Same submit sequence as the distance branch; only the time-limit success
					// flag gates it.
					if (GUI.Button (submitBtnRect, string.Empty, submitBtnStyle))
					{
						if(Application.internetReachability != NetworkReachability.NotReachable)
						{
							switch (Config.currentTaskType)
							{
							case TaskType.Standard1:
								GUIHighScore.taskTag = 0;
								break;
							case TaskType.Standard2:
								GUIHighScore.taskTag = 1;
								break;
							case TaskType.Distance1:
								GUIHighScore.taskTag = 2;
								break;
							case TaskType.Distance2:
								GUIHighScore.taskTag = 3;
								break;
							case TaskType.Distance3:
								GUIHighScore.taskTag = 4;
								break;
							case TaskType.TimeLimit:
								GUIHighScore.taskTag = 5;
								break;
							}

							Config.isFromGameOver = true;

							SaveHighScore (Config.currentTaskType);
							
							//网络提交数据
							Thread uploadHighScoreThread = new Thread (new ThreadStart (SubmitThread));
							uploadHighScoreThread.Start ();
							
							//进入排行榜
							WaitingSys waitingSys = GameObject.Find ("ChangeScene").GetComponent<WaitingSys> ();
							waitingSys.SceneName = "HighScore";
							waitingSys.currentMode = GameMode.HighScoreMode;
							
							Application.LoadLevel ("ChangeScene");
						}
						else
						{
							AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
							AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
							jo.Call ("showTip", new System.Object[]{"网络异常,请检查网络连接!"});
						}
					}
				}
			}
			else
			{
				// Standard tasks can always submit; the score was drawn earlier from
				// PlayerGameStatusSys.
				if (GUI.Button (submitBtnRect, string.Empty, submitBtnStyle))
				{
					if(Application.internetReachability != NetworkReachability.NotReachable)
					{
						switch (Config.currentTaskType)
						{
						case TaskType.Standard1:
							GUIHighScore.taskTag = 0;
							break;
						case TaskType.Standard2:
							GUIHighScore.taskTag = 1;
							break;
						case TaskType.Distance1:
							GUIHighScore.taskTag = 2;
							break;
						case TaskType.Distance2:
							GUIHighScore.taskTag = 3;
							break;
						case TaskType.Distance3:
							GUIHighScore.taskTag = 4;
							break;
						case TaskType.TimeLimit:
							GUIHighScore.taskTag = 5;
							break;
						}

						Config.isFromGameOver = true;

						SaveHighScore (Config.currentTaskType);
						
						//网络提交数据
						Thread uploadHighScoreThread = new Thread (new ThreadStart (SubmitThread));
						uploadHighScoreThread.Start ();
						
						//进入排行榜
						WaitingSys waitingSys = GameObject.Find ("ChangeScene").GetComponent<WaitingSys> ();
						waitingSys.SceneName = "HighScore";
						waitingSys.currentMode = GameMode.HighScoreMode;
						
						Application.LoadLevel ("ChangeScene");
					}
					else
					{
						AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
						AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
						jo.Call ("showTip", new System.Object[]{"网络异常,请检查网络连接!"});
					}
				}
			}

			// Saves the result when JudgeHighScore allows it, then clears userData so the next
			// save creates a fresh object with nameHas false. It then queues the home page, turns
			// off the background-music flag, tracks data, empties three caches and closes
			// tracking.
			if (GUI.Button (homepageRect, string.Empty, homepageStyle))
			{
				JudgeHighScore();
				userData = null;
				
				//提交加载页
				WaitingSys waitingSys = GameObject.Find ("ChangeScene").GetComponent<WaitingSys> ();
				waitingSys.SceneName = "HomePage";
				waitingSys.currentMode = GameMode.HomePageMode;
				Application.LoadLevel ("ChangeScene");
				BgSoundSys.bgMusicStatus = false;
				
				DataTrack.TrackData();
				GlobalCacheSys.ClearAllCache(GlobalCacheType.ObstacleCar);
				GlobalCacheSys.ClearAllCache(GlobalCacheType.OrignalObject);
				GlobalCacheSys.ClearAllCache(GlobalCacheType.Other);
				DataTrack.CloseTrack();
			}

			// Loads the same HomePage scene as the home button, but in MissionMode. The caches are
			// cleared here before the scene change.
			if (GUI.Button (missionBtnRect, string.Empty, missionBtnStyle))
			{
				JudgeHighScore();
				userData = null;

				GlobalCacheSys.ClearAllCache(GlobalCacheType.ObstacleCar);
				GlobalCacheSys.ClearAllCache(GlobalCacheType.OrignalObject);
				GlobalCacheSys.ClearAllCache(GlobalCacheType.Other);

				WaitingSys waitingSys = GameObject.Find ("ChangeScene").GetComponent<WaitingSys> ();
				waitingSys.SceneName = "HomePage";
				waitingSys.currentMode = GameMode.MissionMode;
				
				DataTrack.TrackData();
				Application.LoadLevel ("ChangeScene");
				DataTrack.CloseTrack();
			}

			// Same sequence as the mission button, but targets the Props scene in PropsMode.
			if (GUI.Button (propsBtnRect, string.Empty, propsBtnStyle))
			{
				JudgeHighScore();
				userData = null;

				GlobalCacheSys.ClearAllCache(GlobalCacheType.ObstacleCar);
				GlobalCacheSys.ClearAllCache(GlobalCacheType.OrignalObject);
				GlobalCacheSys.ClearAllCache(GlobalCacheType.Other);

				WaitingSys waitingSys = GameObject.Find ("ChangeScene").GetComponent<WaitingSys> ();
				waitingSys.SceneName = "Props";
				waitingSys.currentMode = GameMode.PropsMode;
				
				DataTrack.TrackData();
				Application.LoadLevel ("ChangeScene");
				DataTrack.CloseTrack();
			}
			
			// Replay loads no scene. It resets the obstacle generator and task system and then
			// re-applies the current task type, which presumably moves CurrentMode away from
			// GameOverMode.
			if (GUI.Button (replayRect,string.Empty, replayStyle))
			{
				JudgeHighScore();
				userData = null;
				ComponentFactory.moveObstacleGen.ResetMoveObstacleGen();
				ComponentFactory.taskSystem.Reset();
				ComponentFactory.taskSystem.setTaskMode (Config.currentTaskType);
			}
		}
	}

	/// <summary>
	/// Saves the result for standard tasks unconditionally, and for distance and time-limit tasks
	/// only when that run succeeded. Any other task type saves nothing.
	/// </summary>
	private void JudgeHighScore()
	{
		switch (Config.currentTaskType)
		{
		case TaskType.Standard1:
		case TaskType.Standard2:
			SaveHighScore (Config.currentTaskType);
			break;
		case TaskType.Distance1:
		case TaskType.Distance2:
		case TaskType.Distance3:
			if(Config.isDistanceSuccess)
			{
				SaveHighScore (Config.currentTaskType);
			}
			break;
		case TaskType.TimeLimit:
			if(Config.isTimeLimitSuccess)
			{
				SaveHighScore (Config.currentTaskType);
			}
			break;
		}
	}

	//保存记录
	private void SaveHighScore(TaskType currentType)
	{
		// nameHas becomes true when userData already exists from an earlier save, and is passed
		// through to addUserData.
		bool nameHas = false;

		if (userData == null)
		{
			//生成玩家数据实体
			userData = new UserData ();
		}
		else
		{
			nameHas = true;
		}

		// An empty name becomes "Player" and is written back to Config. A null name does not equal
		// the empty string and is left as it is.
		if (string.Empty.Equals (Config.LocalName))
		{
			Config.LocalName = "Player";
		}

		switch (currentType)
		{
		case TaskType.Standard1:
			// Each case writes its own board key to Config.scoreName, which SubmitThread later
			// sends along with the score.
			Config.scoreName = "MOTO2CNS1";

			// Standard tasks take the score directly from the motor AI rather than from
			// PlayerGameStatusSys.
			userData.score = ComponentFactory.motorGen.GetMotorAI().GetScore();
			userData.name = Config.LocalName;
			PlayerGameStatusSys.SetString(GameDataKey.PlayName.ToString(), userData.name);
			ComponentFactory.taskSystem.addUserData(userData, nameHas, currentType);
			// Flush runs after the name is stored under PlayName and after the record is added to
			// the task system.
			PlayerGameStatusSys.Flush();

			break;
		case TaskType.Standard2:
			Config.scoreName = "MOTO2CNS2";

			userData.score = ComponentFactory.motorGen.GetMotorAI().GetScore();
			userData.name = Config.LocalName;
			PlayerGameStatusSys.SetString(GameDataKey.PlayName.ToString(), userData.name);
			ComponentFactory.taskSystem.addUserData(userData, nameHas, currentType);
			PlayerGameStatusSys.Flush();

			break;
		case TaskType.Distance1:
			Config.scoreName = "MOTO2CNT1";

			// A distance record is saved only when the truncated stored value is above 0; for
			// example, 0.8 truncates to 0 and is skipped, leaving userData.score unchanged.
			if((int)PlayerGameStatusSys.GetFloat(GameDataKey.Distance1.ToString())>0)
			{
			
				userData.score = (int)PlayerGameStatusSys.GetFloat(GameDataKey.Distance1.ToString());
				userData.name = Config.LocalName;
				PlayerGameStatusSys.SetString(GameDataKey.PlayName.ToString(), userData.name);
				ComponentFactory.taskSystem.addUserData(userData, nameHas, currentType);
				PlayerGameStatusSys.Flush();
			}

			break;
		case TaskType.Distance2:
			Config.scoreName = "MOTO2CNT2";

			if((int)PlayerGameStatusSys.GetFloat(GameDataKey.Distance2.ToString())>0)
			{
			
				userData.score = (int)PlayerGameStatusSys.GetFloat(GameDataKey.Distance2.ToString());
				userData.name = Config.LocalName;
				PlayerGameStatusSys.SetString(GameDataKey.PlayName.ToString(), userData.name);
				ComponentFactory.taskSystem.addUserData(userData, nameHas, currentType);
				PlayerGameStatusSys.Flush();
			}

			break;
		case TaskType.Distance3:
			Config.scoreName = "MOTO2CNT3";

			if((int)PlayerGameStatusSys.GetFloat(GameDataKey.Distance3.ToString())>0)
			{
			
				userData.score = (int)PlayerGameStatusSys.GetFloat(GameDataKey.Distance3.ToString());
				userData.name = Config.LocalName;
				PlayerGameStatusSys.SetString(GameDataKey.PlayName.ToString(), userData.name);
				ComponentFactory.taskSystem.addUserData(userData, nameHas, currentType);
				PlayerGameStatusSys.Flush();
			}

			break;
		case TaskType.TimeLimit:
			Config.scoreName = "MOTO2CNT4";

			// The time-limit score is the remaining time: a max of 120 and current of 45 store 75.
			userData.score = Config.timeLimitMaxTime-Config.timeLimitCurrentTime;
			userData.name = Config.LocalName;
			PlayerGameStatusSys.SetString(GameDataKey.PlayName.ToString(), userData.name);
			ComponentFactory.taskSystem.addUserData(userData, nameHas, currentType);
			PlayerGameStatusSys.Flush();

			break;
		}
	}

	/// <summary>
	/// Runs on a worker thread started by a submit button, after SaveHighScore. Standard tasks send
	/// the integer score as-is; distance and time-limit tasks send the formatted time with every
	/// ':' removed, so a string "1:05" would be sent as "105".
	/// </summary>
	private void SubmitThread()
	{
		switch (Config.currentTaskType)
		{
		// Both standard cases send the same call; Config.scoreName already tells them apart.
		case TaskType.Standard1:
			//更新记录
			HighScoreService.ScoreSave (Config.userId.ToString(), Config.scoreName, userData.score.ToString());
		
			break;
		case TaskType.Standard2:
			//更新记录
			HighScoreService.ScoreSave (Config.userId.ToString(), Config.scoreName, userData.score.ToString());
			
			break;
		// All three distance cases send the same formatted value; they differ only in the
		// scoreName set earlier by SaveHighScore.
		case TaskType.Distance1:
			//更新记录
			HighScoreService.ScoreSave (Config.userId.ToString(), Config.scoreName, ComponentFactory.taskSystem.TimeConvertToString(userData.score).Replace(":", string.Empty));
			
			break;
		case TaskType.Distance2:
			//更新记录
			HighScoreService.ScoreSave (Config.userId.ToString(), Config.scoreName, ComponentFactory.taskSystem.TimeConvertToString(userData.score).Replace(":", string.Empty));
			
			break;
		case TaskType.Distance3:
			//更新记录
			HighScoreService.ScoreSave (Config.userId.ToString(), Config.scoreName, ComponentFactory.taskSystem.TimeConvertToString(userData.score).Replace(":", string.Empty));
			
			break;
		// The time-limit score sent here is the remaining time stored by SaveHighScore.
		case TaskType.TimeLimit:
			//更新记录
			HighScoreService.ScoreSave (Config.userId.ToString(), Config.scoreName, ComponentFactory.taskSystem.TimeConvertToString(userData.score).Replace(":", string.Empty));
			
			break;
		}
	}
}

/*
 * Draws a scrollable list of six mission entries with Unity's immediate-mode GUI and turns touch
 * drags into scrolling with inertia. Start computes every rectangle once from GUIConfig's centre
 * point and scale factors, then gathers them into parallel arrays indexed by entry. OnGUI walks
 * those arrays on each GUI pass and uses saved player data to decide whether an entry is locked
 * and which rating texture it shows. Update and OnGUI share scrollPosition: Update moves it from
 * touch input, and OnGUI feeds it to the scroll view and stores back whatever the scroll view
 * returns. Picking an unlocked entry records the task type and loads the transition scene, while
 * the home button switches Config back to home page mode.
 */
using UnityEngine;

public class GUIMission : MonoBehaviour {

	public Texture2D missionBg;
	public Texture2D homeBtnBg;

	public Texture2D itemBg;
	public Texture2D lockBg;

	Rect missionBgRect;
	Rect homeBtnRect;

	Rect scrollRect;
	Rect viewRect;
	/// <summary>
	/// Per-entry rectangles that Start copies into the matching arrays below; Rect is a struct, so
	/// changing these fields after Start does not reach the arrays.
	/// </summary>
	Rect itemBg1Rect, itemBg2Rect, itemBg3Rect, itemBg4Rect, itemBg5Rect, itemBg6Rect;
	Rect icon1Rect, icon2Rect, icon3Rect, icon4Rect, icon5Rect, icon6Rect;
	Rect rateBg1Rect, rateBg2Rect, rateBg3Rect, rateBg4Rect, rateBg5Rect, rateBg6Rect;
	Rect text1Rect, text2Rect, text3Rect, text4Rect, text5Rect, text6Rect;
	Rect lockBg1Rect, lockBg2Rect, lockBg3Rect, lockBg4Rect, lockBg5Rect, lockBg6Rect;

	/// <summary>
	/// Parallel arrays: index i here and in taskKeys, contents and icons refers to the same entry,
	/// and itemBgRects.Length sets how many entries OnGUI walks.
	/// </summary>
	Rect[] itemBgRects;
	Rect[] iconRects;
	Rect[] rateRects;
	Rect[] textRects;
	Rect[] lockRects;

	/// <summary>
	/// Rating textures, indexed in OnGUI by a saved achievement value; Start sizes every rating
	/// rectangle from element 0.
	/// </summary>
	public Texture2D[] rateBgs;

	/// <summary>
	/// Indexed 0 to 5 by entry in OnGUI, so it needs at least six textures; every icon rectangle
	/// takes the size of element 0.
	/// </summary>
	public Texture2D[] icons;

	public GUIStyle homeBtnStyle;

	string[] contents ;

	Vector2 scrollPosition = Vector2.zero;

	string[] taskKeys;

	GUIStyle textStyle;
	public Font textFont;

	/// <summary>
	/// Inertia state written by Update: scrollVelocity is the release speed in scroll units per
	/// second, which fades to zero over inertiaDuration seconds counted from timeTouchPhaseEnded;
	/// lastDeltaPos holds the latest drag delta.
	/// </summary>
	public float scrollVelocity;
	public float inertiaDuration = 0.5f;
	public float timeTouchPhaseEnded;
	public Vector2 lastDeltaPos;

	// Use this for initialization
	void Start () {
		// Runs before the layout below reads GUIConfig's centre point and scale factors.
		GUIConfig.GetGUIConfig ();
		missionBgRect = new Rect (0, 0, Screen.width, Screen.height);
		homeBtnRect = new Rect (GUIConfig.centreVector.x - 330 * GUIConfig.scalingX, GUIConfig.centreVector.y - 560 * GUIConfig.scalingY, 
			homeBtnBg.width * GUIConfig.scalingX, 
			homeBtnBg.height * GUIConfig.scalingY);

		scrollRect = new Rect(
			GUIConfig.centreVector.x - 300 * GUIConfig.scalingX, 
			GUIConfig.centreVector.y - 430 * GUIConfig.scalingY,
			650 * GUIConfig.scalingX + 133 * GUIConfig.scalingX, 
			940 * GUIConfig.scalingY);

		// Entries are spaced 180 units apart, and vertical offsets, like widths and heights, are
		// scaled by scalingX rather than scalingY; each lock overlay sits 10 units below the top
		// of its entry background (40 against 30).
		lockBg1Rect = new Rect (scrollRect.x + 30 * GUIConfig.scalingX, scrollRect.y + 40 * GUIConfig.scalingX,
			lockBg.width * GUIConfig.scalingX,
			lockBg.height * GUIConfig.scalingX);
		lockBg2Rect = new Rect (scrollRect.x + 30 * GUIConfig.scalingX, scrollRect.y + 220 * GUIConfig.scalingX,
			lockBg.width * GUIConfig.scalingX,
			lockBg.height * GUIConfig.scalingX);
		lockBg3Rect = new Rect (scrollRect.x + 30 * GUIConfig.scalingX, scrollRect.y + 400 * GUIConfig.scalingX,
			lockBg.width * GUIConfig.scalingX,
			lockBg.height * GUIConfig.scalingX);
		lockBg4Rect = new Rect (scrollRect.x + 30 * GUIConfig.scalingX, scrollRect.y + 580 * GUIConfig.scalingX,
			lockBg.width * GUIConfig.scalingX,
			lockBg.height * GUIConfig.scalingX);
		lockBg5Rect = new Rect (scrollRect.x + 30 * GUIConfig.scalingX, scrollRect.y + 760 * GUIConfig.scalingX,
			lockBg.width * GUIConfig.scalingX,
			lockBg.height * GUIConfig.scalingX);
		lockBg6Rect = new Rect (scrollRect.x + 30 * GUIConfig.scalingX, scrollRect.y + 940 * GUIConfig.scalingX,
			lockBg.width * GUIConfig.scalingX,
			lockBg.height * GUIConfig.scalingX);

		itemBg1Rect = new Rect (scrollRect.x + 30 * GUIConfig.scalingX, scrollRect.y + 30 * GUIConfig.scalingX,
			itemBg.width * GUIConfig.scalingX,
			itemBg.height * GUIConfig.scalingX);
		itemBg2Rect = new Rect (scrollRect.x + 30 * GUIConfig.scalingX, scrollRect.y + 210 * GUIConfig.scalingX,
			itemBg.width * GUIConfig.scalingX,
			itemBg.height * GUIConfig.scalingX);
		itemBg3Rect = new Rect (scrollRect.x + 30 * GUIConfig.scalingX, scrollRect.y + 390 * GUIConfig.scalingX,
			itemBg.width * GUIConfig.scalingX,
			itemBg.height * GUIConfig.scalingX);
		itemBg4Rect = new Rect (scrollRect.x + 30 * GUIConfig.scalingX, scrollRect.y + 570 * GUIConfig.scalingX,
			itemBg.width * GUIConfig.scalingX,
			itemBg.height * GUIConfig.scalingX);
		itemBg5Rect = new Rect (scrollRect.x + 30 * GUIConfig.scalingX, scrollRect.y + 750 * GUIConfig.scalingX,
			itemBg.width * GUIConfig.scalingX,
			itemBg.height * GUIConfig.scalingX);
		itemBg6Rect = new Rect (scrollRect.x + 30 * GUIConfig.scalingX, scrollRect.y + 930 * GUIConfig.scalingX,
			itemBg.width * GUIConfig.scalingX,
			itemBg.height * GUIConfig.scalingX);

		// Icons sit on the scroll area's left edge, 15 units above the top of their entry
		// background.
		icon1Rect = new Rect (scrollRect.x, scrollRect.y + 15 * GUIConfig.scalingX, 
			icons[0].width * GUIConfig.scalingX, 
			icons[0].height * GUIConfig.scalingX);
		icon2Rect = new Rect (scrollRect.x, scrollRect.y + 195 * GUIConfig.scalingX, 
			icons[0].width * GUIConfig.scalingX, 
			icons[0].height * GUIConfig.scalingX);
		icon3Rect = new Rect (scrollRect.x, scrollRect.y + 375 * GUIConfig.scalingX, 
			icons[0].width * GUIConfig.scalingX, 
			icons[0].height * GUIConfig.scalingX);
		icon4Rect = new Rect (scrollRect.x, scrollRect.y + 555 * GUIConfig.scalingX, 
			icons[0].width * GUIConfig.scalingX, 
			icons[0].height * GUIConfig.scalingX);
		icon5Rect = new Rect (scrollRect.x, scrollRect.y + 735 * GUIConfig.scalingX, 
			icons[0].width * GUIConfig.scalingX, 
			icons[0].height * GUIConfig.scalingX);
		icon6Rect = new Rect (scrollRect.x, scrollRect.y + 915 * GUIConfig.scalingX, 
			icons[0].width * GUIConfig.scalingX, 
			icons[0].height * GUIConfig.scalingX);

		// Rating badges sit 470 units right of the scroll area's left edge and 5 units below the
		// entry top.
		rateBg1Rect = new Rect (scrollRect.x + 470 * GUIConfig.scalingX, scrollRect.y + 35 * GUIConfig.scalingX,
			rateBgs[0].width * GUIConfig.scalingX,
			rateBgs[0].height * GUIConfig.scalingX);
		rateBg2Rect = new Rect (scrollRect.x + 470 * GUIConfig.scalingX, scrollRect.y + 215 * GUIConfig.scalingX,
			rateBgs[0].width * GUIConfig.scalingX,
			rateBgs[0].height * GUIConfig.scalingX);
		rateBg3Rect = new Rect (scrollRect.x + 470 * GUIConfig.scalingX, scrollRect.y + 395 * GUIConfig.scalingX,
			rateBgs[0].width * GUIConfig.scalingX,
			rateBgs[0].height * GUIConfig.scalingX);
		rateBg4Rect = new Rect (scrollRect.x + 470 * GUIConfig.scalingX, scrollRect.y + 575 * GUIConfig.scalingX,
			rateBgs[0].width * GUIConfig.scalingX,
			rateBgs[0].height * GUIConfig.scalingX);
		rateBg5Rect = new Rect (scrollRect.x + 470 * GUIConfig.scalingX, scrollRect.y + 755 * GUIConfig.scalingX,
			rateBgs[0].width * GUIConfig.scalingX,
			rateBgs[0].height * GUIConfig.scalingX);
		rateBg6Rect = new Rect (scrollRect.x + 470 * GUIConfig.scalingX, scrollRect.y + 935 * GUIConfig.scalingX,
			rateBgs[0].width * GUIConfig.scalingX,
			rateBgs[0].height * GUIConfig.scalingX);

		// Text boxes are 300 by 70 scaled units and start 170 units from the left edge; their
		// vertical offsets are not all 180 apart.
		text1Rect = new Rect (scrollRect.x + 170 * GUIConfig.scalingX, scrollRect.y + 40 * GUIConfig.scalingX, 300 * GUIConfig.scalingX, 70 * GUIConfig.scalingX);
		text2Rect = new Rect (scrollRect.x + 170 * GUIConfig.scalingX, scrollRect.y + 220 * GUIConfig.scalingX, 300 * GUIConfig.scalingX, 70 * GUIConfig.scalingX);
		text3Rect = new Rect (scrollRect.x + 170 * GUIConfig.scalingX, scrollRect.y + 415 * GUIConfig.scalingX, 300 * GUIConfig.scalingX, 70 * GUIConfig.scalingX);
		text4Rect = new Rect (scrollRect.x + 170 * GUIConfig.scalingX, scrollRect.y + 595 * GUIConfig.scalingX, 300 * GUIConfig.scalingX, 70 * GUIConfig.scalingX);
		text5Rect = new Rect (scrollRect.x + 170 * GUIConfig.scalingX, scrollRect.y + 775 * GUIConfig.scalingX, 300 * GUIConfig.scalingX, 70 * GUIConfig.scalingX);
		text6Rect = new Rect (scrollRect.x + 170 * GUIConfig.scalingX, scrollRect.y + 940 * GUIConfig.scalingX, 300 * GUIConfig.scalingX, 70 * GUIConfig.scalingX);


		itemBgRects = new Rect[] { itemBg1Rect, itemBg2Rect, itemBg3Rect, itemBg4Rect, itemBg5Rect, itemBg6Rect};

		// The content area starts at scrollRect's corner, matching the entry rectangles, which
		// also carry scrollRect's offset; it is 53 scaled units narrower than the visible area
		// (783 - 53 = 730 at scale 1).
		viewRect = new Rect (
			scrollRect.x, 
			scrollRect.y, 
			scrollRect.width - 53 * GUIConfig.scalingX, 
			310 * GUIConfig.scalingY);
		// Adds each entry background's height to the 310-unit base, so at scale 1 with a
		// 150-pixel-high itemBg the content height is 310 + 6 × 150 = 1210.
		for (int i = 0; i < itemBgRects.Length; i++) {
			viewRect.Set(viewRect.x, viewRect.y, viewRect.width, viewRect.height + itemBgRects[i].height);
		}

		iconRects = new Rect[] { icon1Rect, icon2Rect, icon3Rect, icon4Rect, icon5Rect, icon6Rect };
		rateRects = new Rect[] { rateBg1Rect, rateBg2Rect, rateBg3Rect, rateBg4Rect, rateBg5Rect, rateBg6Rect };
		textRects = new Rect[] { text1Rect, text2Rect, text3Rect, text4Rect, text5Rect, text6Rect  };
		lockRects = new Rect[] { lockBg1Rect, lockBg2Rect, lockBg3Rect, lockBg4Rect, lockBg5Rect, lockBg6Rect  };

		// Saved-data keys for each entry's lock flag, in entry order.
		taskKeys = new string[] { GameDataKey.LockStandard1.ToString (),
			GameDataKey.LockStandard2.ToString (),
			GameDataKey.LockDistance1.ToString (),
			GameDataKey.LockDistance2.ToString (),
			GameDataKey.LockDistance3.ToString (),
			GameDataKey.LockTimeLimit.ToString ()
		};

		// Description shown in each entry's label, in entry order.
		contents = new string[] {
			"世界风景：缅因灯塔海岸，滨海大道，尽情驰骋，看谁能得最高分！",
			"世界风景：国家冰川公园，阳光花海、巍巍青崖、震撼雪景，无尽模式恣意飞驰。",
			"赛道：短距离，看谁开的最快！",
			"赛道：中距离，开的快还要开的稳哦。",
			"赛道：长距离，争取快速，也要格外注意安全！",
			"任务：海伦急救，救护车飞驰在前方，快追上它，给粗心的护士送药箱！",
		};

		textStyle = new GUIStyle();
		textStyle.font = textFont;
		// Font size and top padding follow scalingX so the text grows with the layout, and
		// wordWrap keeps each description inside its 300-unit-wide box.
		textStyle.fontSize = (int)(25 * GUIConfig.scalingX);
		textStyle.padding.top = (int)(10 * GUIConfig.scalingX);
		textStyle.normal.textColor = new Color (42/255.0f, 19/255.0f, 0/255.0f);
		textStyle.wordWrap = true;
		textStyle.richText = false;

	}

	void Update () {
		if (Input.touchCount > 0) {
			// While the first finger drags, its vertical movement is added straight onto the
			// scroll offset, and the delta is kept for the speed calculation on release.
			if (Input.GetTouch (0).phase == TouchPhase.Moved) {
				scrollPosition.y += Input.GetTouch (0).deltaPosition.y;
				lastDeltaPos = Input.GetTouch (0).deltaPosition;
			} else if (Input.GetTouch (0).phase == TouchPhase.Ended) {
				// 上滑下滑，计算惯性运动的速度
				if (Mathf.Abs (lastDeltaPos.y) > 20) {
					// Speed is half the last movement divided by that touch's frame time,
					// truncated to an integer: a 30-unit move over 0.02 s gives 30 × 0.5 / 0.02 =
					// 750 units per second. A release after a move of 20 units or less leaves
					// scrollVelocity unchanged.
					scrollVelocity = (int)(lastDeltaPos.y * 0.5 / Input.GetTouch (0).deltaTime);
					print (scrollVelocity);
				}
				// Clearing the delta and stamping the release time restarts the fade-out clock
				// used by the inertia branch below.
				lastDeltaPos = Vector2.zero;
				timeTouchPhaseEnded = Time.time;
			}
		} else if (scrollVelocity != 0) {
			// 惯性运动随时间变慢
			float t = (Time.time - timeTouchPhaseEnded) / inertiaDuration;
			// This branch runs only while no finger is on the screen. Mathf.Lerp clamps t to 0–1,
			// so speed falls linearly to zero: with the default 0.5 s duration and 750 units/s,
			// 0.25 s after release t is 0.5 and the frame moves 375 × Time.deltaTime units.
			float frameVelocity = Mathf.Lerp (scrollVelocity, 0, t);
			scrollPosition.y += frameVelocity * Time.deltaTime;
			// 若时间超过阻尼时间，速度为0
			if (t >= 1) {
				scrollVelocity = 0;
			}
		}
	}

	void OnGUI() {

		// Nothing is drawn or handled unless Config is in mission mode.
		if (Config.CurrentMode == GameMode.MissionMode) {
			GUI.DrawTexture (missionBgRect, missionBg);

			// A button with an empty label, drawn entirely by homeBtnStyle.
			if (GUI.Button (homeBtnRect, string.Empty, homeBtnStyle)) {
				Config.CurrentMode = GameMode.HomePageMode;
				// Along with the mode switch, sets GUIHomePage.count to 0.1 and moves the left
				// edge of four home page rectangles to Screen.width, keeping their y, width and
				// height.
				GUIHomePage.count = 0.1f;
				GUIHomePage.goBtnRectCurrent.Set(Screen.width, GUIHomePage.goBtnRectCurrent.yMin, GUIHomePage.goBtnRectCurrent.width, GUIHomePage.goBtnRectCurrent.height);
				GUIHomePage.depotBtnRectCurrent.Set(Screen.width, GUIHomePage.depotBtnRectCurrent.yMin, GUIHomePage.depotBtnRectCurrent.width, GUIHomePage.depotBtnRectCurrent.height);
				GUIHomePage.achievementRectCurrent.Set(Screen.width, GUIHomePage.achievementRectCurrent.yMin, GUIHomePage.achievementRectCurrent.width, GUIHomePage.achievementRectCurrent.height);
				GUIHomePage.dailynissionsRectCurrent.Set(Screen.width, GUIHomePage.dailynissionsRectCurrent.yMin, GUIHomePage.dailynissionsRectCurrent.width, GUIHomePage.dailynissionsRectCurrent.height);
			}

			// Storing the returned offset back in scrollPosition keeps scroll-view scrolling and
			// Update's touch scrolling on the same value; everything drawn before EndScrollView
			// uses viewRect's coordinates.
			scrollPosition = GUI.BeginScrollView (scrollRect, scrollPosition, viewRect);

			// 任务ABCD...
			for (int i = 0; i < itemBgRects.Length; i++) {
				// Reads the flag saved under taskKeys[i], passing Config.isLockLevel[i] along with
				// the key; true draws the entry locked and unclickable.
				bool isLock = PlayerGameStatusSys.GetBool (taskKeys [i], Config.isLockLevel [i]);
				if (!isLock) {
					// An unlocked entry's background doubles as a borderless button, and each case
					// sets a different TaskType before handing over to the transition scene.
					if (GUI.Button (itemBgRects [i], itemBg, GUIStyle.none)) {
						switch (i) {
						case 0:
							Config.currentTaskType = TaskType.Standard1;
							// Requires an object named ChangeScene carrying a WaitingSys in the
							// current scene; it is told to go on to GamePlay before the
							// ChangeScene level is loaded.
							GameObject.Find ("ChangeScene").GetComponent<WaitingSys> ().SceneName = "GamePlay";
							Application.LoadLevel ("ChangeScene");
							break;
						case 1:
							Config.currentTaskType = TaskType.Standard2;
							GameObject.Find ("ChangeScene").GetComponent<WaitingSys> ().SceneName = "GamePlay";
							Application.LoadLevel ("ChangeScene");
							break;
						case 2:
							Config.currentTaskType = TaskType.Distance1;
							GameObject.Find ("ChangeScene").GetComponent<WaitingSys> ().SceneName = "GamePlay";
							Application.LoadLevel ("ChangeScene");
							break;
						case 3:
							Config.currentTaskType = TaskType.Distance2;
							GameObject.Find ("ChangeScene").GetComponent<WaitingSys> ().SceneName = "GamePlay";
							Application.LoadLevel ("ChangeScene");
							break;
						case 4:
							Config.currentTaskType = TaskType.Distance3;
							GameObject.Find ("ChangeScene").GetComponent<WaitingSys> ().SceneName = "GamePlay";
							Application.LoadLevel ("ChangeScene");
							break;
						case 5:
							Config.currentTaskType = TaskType.TimeLimit;
							GameObject.Find ("ChangeScene").GetComponent<WaitingSys> ().SceneName = "GamePlay";
							Application.LoadLevel ("ChangeScene");
							break;
						}
						// Runs after the switch, so it saves the task type just chosen under
						// lastTaskType.
						PlayerGameStatusSys.SetString(GameDataKey.lastTaskType.ToString(), Config.currentTaskType.ToString());
					}
				} else {
					// Locked entries get the same background as a plain texture plus the lock
					// overlay, so they take no clicks.
					GUI.DrawTexture (itemBgRects [i], itemBg);
					GUI.DrawTexture (lockRects [i], lockBg);
				}
				// Icon and description are drawn for locked and unlocked entries alike.
				GUI.DrawTexture(iconRects[i],icons[i]);
				GUI.Label (textRects [i], contents [i], textStyle);
				// Each entry reads its own achievement key, and the saved integer selects the
				// rating texture, so it must lie between 0 and rateBgs.Length - 1.
				switch (i) {
				case 0:
					GUI.DrawTexture (rateRects [i], rateBgs[PlayerGameStatusSys.GetInt(GameDataKey.AchievementStandard1.ToString())]);
					break;
				case 1:
					GUI.DrawTexture (rateRects [i], rateBgs[PlayerGameStatusSys.GetInt(GameDataKey.AchievementStandard2.ToString())]);
					break;
				case 2:
					GUI.DrawTexture (rateRects [i], rateBgs[PlayerGameStatusSys.GetInt(GameDataKey.AchievementDistance1.ToString())]);
					break;
				case 3:
					GUI.DrawTexture (rateRects [i], rateBgs[PlayerGameStatusSys.GetInt(GameDataKey.AchievementDistance2.ToString())]);
					break;
				case 4:
					GUI.DrawTexture (rateRects [i], rateBgs[PlayerGameStatusSys.GetInt(GameDataKey.AchievementDistance3.ToString())]);
					break;
				case 5:
					GUI.DrawTexture (rateRects [i], rateBgs[PlayerGameStatusSys.GetInt(GameDataKey.AchievementTimeLimit.ToString())]);
					break;
				}
			}

			// Closes the BeginScrollView above; both calls sit inside the mission-mode block, so
			// they always run together.
			GUI.EndScrollView ();
		}
	}
}

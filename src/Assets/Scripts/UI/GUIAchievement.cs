/*
 * Shows an achievement screen with Unity's immediate-mode GUI, lets the player claim gold for
 * milestones reached, and builds a shareable PNG summary of those milestones. Start computes every
 * layout rectangle from design coordinates and loads the saved claim states into
 * Config.achievementList. When Config.isLoadData is raised, Update pulls totals from MissionSys
 * and turns them into tier percentages and newly reached states. OnGUI then draws either the
 * scrolling list or the share view, depending on the static isShare flag. A claim click sets
 * isShow and showNum, which ShowDialog turns into a gold payout. ShareAchievement renders the
 * image, OneKeyShare posts it, and onUpdateReturn handles the platform's reply.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// A MonoBehaviour, so Unity drives it through Start, Update, OnGUI and OnDestroy. Its state is
/// split between instance fields, the static isShare and isShow flags, and the shared Config and
/// PlayerGameStatusSys stores.
/// </summary>
public class GUIAchievement : MonoBehaviour
{
    public Texture2D mainBg = null;
    public Texture2D titlebg = null;
    public Texture2D homeBtn = null;
    public Texture2D groupMainBg = null;
    public Texture2D gruopMainBg1 = null;
    public Texture2D gruopMainBg2 = null;
    public Texture2D groupTexture = null;
	/// <summary>
	/// Drawn over a row's background and text while that tier's percentage is below 100, so
	/// unreached rows look different from reached ones.
	/// </summary>
	public Texture2D groupTextureAplah = null;
    public Texture2D star = null;
    public Texture2D achievementName = null;
    public Texture2D getItem = null;

	public Texture2D dialogBg = null;
	public Texture2D IknowBg = null;
	public Texture2D shareBg = null;
	public Texture2D shareTip = null;
	public Texture2D shareLock = null;
	public Texture2D shareUnlock = null;
	public Texture2D shareYiJian = null;
	public Texture2D shareBtn = null;
	public Texture2D shareSinaBtn = null;
	public Texture2D shareTencentBtn = null;
	public Texture2D shareRenRenBtn = null;
	public GUIStyle homeBtnStyle;
	public GUIStyle IknowBtnStyle;
	public GUIStyle getItemBtnStyle;
	public GUIStyle shareSinaStyle = null;
	public GUIStyle shareTencentStyle = null;
	public GUIStyle shareRenRenStyle = null;
	public GUIStyle shareBtnStyle = null;
	public GUIStyle shareYiJianStyle = null;
	public GUIStyle shareSinaBtnStyle = null;
	public GUIStyle shareTencentBtnStyle = null;
	public GUIStyle shareRenRenBtnStyle = null;


    /// <summary>
    /// One icon per tier, indexed like the matching threshold array. OnGUI reads loginBg,
    /// comboLoginBg and dailyMissionCompleteBg at indices 0 to 2 and the other four arrays at
    /// indices 0 to 3, so each inspector array needs at least that many entries.
    /// </summary>
    public Texture2D[] loginBg = null;
    public Texture2D[] comboLoginBg = null;
    public Texture2D[] totalDistanceBg = null;
    public Texture2D[] overCarCountBg = null;
    public Texture2D[] dailyMissionCompleteBg = null;
    public Texture2D[] totalPlayTimeBg = null;
    public Texture2D[] perfectOverCarCountBg = null;

    private Rect mainBgRect;

    private Rect titleRect;
    private Rect homeBtnRect;
    private Rect scrollViewRect;
    private Rect scrollContentRect;

	private Rect dialogBgRect;
	private Rect IknowBgRect;
	private Rect shareTipRect;
	private Rect shareYiJianRect;

	private Rect shareSinaRect;
	private Rect shareTencentRect;
	private Rect shareRenRenRect;

	private Rect shareSinaBtnRect;
	private Rect shareTencentBtnRect;
	private Rect shareRenRenBtnRect;
	private Rect shareBtnRect;

	private Rect groupMainBgRect;
	private Rect itemMainBgRect;
	private Rect starRect;
	private Rect starDescRect;
	private Rect starCompleteProgressRect;
	
	private Rect achievementNameRect;
	
	/// <summary>
	/// Per-row rectangles for a tier group. Each array's length equals the group's tier count (3 or
	/// 4), and the matching layout loop in Start fills every element.
	/// </summary>
	private Rect[] loginIconRect = new Rect[3];
	private Rect[] loginBgItemRect = new Rect[3];
	private Rect[] loginDescRect = new Rect[3];
	private Rect[] loginTextProgressRect = new Rect[3];
	private Rect loginMainBgRect;
	
	private Rect[] comboLoginBgItemRect = new Rect[3];
	private Rect[] comboLoginIconRect = new Rect[3];
	private Rect[] comboDescRect = new Rect[3];
	private Rect[] comboTextProgressRect = new Rect[3];
	private Rect comboLoginMainBgRect;
	
	private Rect[] totalCountDistanceBgItemRect = new Rect[4];
	private Rect[] totalCountDistanceIconRect = new Rect[4];
	private Rect[] totalCountDistanceDescRect = new Rect[4];
	private Rect[] totalCountDistanceTextProgressRect = new Rect[4];
	private Rect totalCountDistanceMainBgRect;
	
	private Rect[] overCarCountBgItemRect = new Rect[4];
	private Rect[] overCarCountIconRect = new Rect[4];
	private Rect[] overCarCountDescRect = new Rect[4];
	private Rect[] overCarCountTextProgressRect = new Rect[4];
	private Rect overCarCountBgRect;
	
	private Rect[] dailyMissionCompleteBgItemRect = new Rect[3];
	private Rect[] dailyMissionCompleteIconRect = new Rect[3];
	private Rect[] dailyMissionCompleteDescRect = new Rect[3];
	private Rect[] dailyMissionCompleteTextProgressRect = new Rect[3];
	private Rect dailyMissionCompleteBgRect;
	
	private Rect[] totalPlayTimeBgItemRect = new Rect[4];
	private Rect[] totalPlayTimeIconRect = new Rect[4];
	private Rect[] totalPlayTimeDescRect = new Rect[4];
	private Rect[] totalPlayTimeTextProgressRect = new Rect[4];
	private Rect totalPlayTimeBgRect;
	
	private Rect[] perfectOverCarCountBgItemRect = new Rect[4];
	private Rect[] perfectOverCarCountIconRect = new Rect[4];
	private Rect[] perfectOverCarCountDescRect = new Rect[4];
	private Rect[] perfectOverCarCountTextProgressRect = new Rect[4];
	private Rect perfectOverCarCountBgRect;

	/// <summary>
	/// Design-space coordinates set by GetScalePostion. The ...MainBgY values place group panels,
	/// the ...Y values are the base Y of a group before any per-row step is added, and the X values
	/// are column positions. Start multiplies them by GUIConfig scaling, so they must be set before
	/// any rectangle is built.
	/// </summary>
	private float bgItemPostion,iconPostion,starBgY,loginMainBgY,comboLoginMainBgY,totalCountDistanceMainBgY,overCarCountBgY,
	dailyMissionCompleteBgY,totalPlayTimeBgY,perfectOverCarCountBgY,starY,loginY,comboLoginY,totalCountDistanceY,overCarCountY,
	dailyMissionCompleteY,totalPlayTimeY,perfectOverCarCountY,mainBgX,itemBgX,descX,progressX,nameX;

    /// <summary>
    /// Running row offsets that both layout loops in Start share. They are not reset between the
    /// loops, so the four-tier groups continue from where the three-tier groups stopped.
    /// </summary>
    private float loginBgItemPostion;
    private float loginIconPostion;

	/// <summary>
	/// Tier progress in percent, from 0 to 100. LoadData writes these arrays and OnGUI reads them.
	/// OnGUI treats only exactly 100 as reached, and LoadData assigns that literal once a threshold
	/// is met.
	/// </summary>
	private float[] loginTimes = new float[3];
	/// <summary>
	/// Thresholds that appear only in the row captions. LoadData and ShareAchievement compare
	/// against their own literal copies of these numbers, so changing a threshold means editing all
	/// three places.
	/// </summary>
	private int[] loginTimesArray = new int[]{10,100,1000};
	private float[] comboLoginTimes = new float[3];
	private int[] comboLoginTimesArray = new int[]{3,10,50};
	private float[] totalCountDistances = new float[4];
	private int[] totalCountDistancesArray = new int[]{10,100,1000,5000};
	private float[] overCarCounts = new float[4];
	private int[] overCarCountsArray = new int[]{1000,10000,100000,1000000};
	private float[] dailyMissionCompletes = new float[3];
	private int[] dailyMissionCompletesArray = new int[]{5,50,500};
	private float[] totalPlayTimes = new float[4];
	private int[] totalPlayTimesArray = new int[]{1,10,100,1000};
	private float[] perfectOverCarCounts = new float[4];
	private int[] perfectOverCarCountsArray = new int[]{10,100,1000,10000};

	/// <summary>
	/// Shared by the touch handling in Update and by GUI.BeginScrollView in OnGUI. Update moves it
	/// by finger delta, and the scroll view clamps it and returns it every call.
	/// </summary>
	private Vector2 scrollPosition = Vector2.zero;

    public Font textFont;
    /// <summary>
    /// Static, so the values outlive this component instead of being reset by Start. isShare
    /// switches OnGUI to the share view. isShow opens the reward dialog, and while it is true the
    /// claim buttons, the share entry button and the home button ignore clicks.
    /// </summary>
    public static bool isShare = false;
    public static bool isShow = false;
	
	/// <summary>
	/// Indices 0, 1 and 2 hold the three platform singletons, in the order that ShareAchievement,
	/// OneKeyShare and the share view all use. showNum is the index of the dialog being shown (25
	/// for the share reward). platform records the last platform shared to, because onUpdateReturn
	/// gets no platform id.
	/// </summary>
	private OpenPlatformBase[] platforms;
	private int showNum;
	private int platform;
	
	/// <summary>
	/// Each status is 0 until the first successful share to that platform and 1 afterwards. The
	/// values are loaded from and saved to PlayerGameStatusSys, and all three at 0 makes OnGUI show
	/// the share tip. displayTime is the time Start ran, which starts the four-second tip window.
	/// </summary>
	private int shareSinaStatus,shareTencentStatus,shareRenrenStatus;
	private float displayTime;

    /// <summary>
    /// Created in Start, with font sizes scaled by GUIConfig.scalingX only. OnGUI assumes they
    /// exist and passes them to labels every call.
    /// </summary>
    private GUIStyle descTextStyle;
    private GUIStyle completeProgressStyle;
	private GUIStyle notCompleteStyle;
	private GUIStyle getGoldStyle;

    /// <summary>
    /// Touch inertia state. scrollVelocity is the release speed in pixels per second and fades
    /// linearly to zero over inertiaDuration seconds, counted from timeTouchPhaseEnded.
    /// lastDeltaPos keeps the last Moved delta, because the release speed is computed from that
    /// delta rather than from the Ended touch.
    /// </summary>
    private float inertiaDuration = 0.5f;
    private float scrollVelocity = 0.0F;
    private float timeTouchPhaseEnded;
    private Vector2 lastDeltaPos;

    /// <summary>
    /// Order matters here. GUIConfig.GetGUIConfig must supply the scaling and centre values, and
    /// GetScalePostion must set the design coordinates, before any rectangle below is computed.
    /// GetAchievementData must rebuild Config.achievementList before Update's LoadData indexes it.
    /// The textures whose width and height are read here must be assigned in the inspector.
    /// </summary>
    void Start()
    {
        GUIConfig.GetGUIConfig();
        DataTrack.TrackView("AchievementView");
		GetScalePostion ();
        GetAchievementData();
		displayTime = Time.time;
		// The array order fixes the platform index that the share buttons pass to ShareAchievement
		// and that onUpdateReturn switches on.
		platforms = new OpenPlatformBase[3];
		platforms [0] = SinaWeibo.instance;
		platforms [1] = TencentWeibo.instance;
		platforms [2] = Renren.instance;
		// Every platform reply reaches onUpdateReturn. OnDestroy removes these same handlers, so
		// each += here must stay paired with a -= there, or a destroyed component would keep
		// receiving callbacks.
		SinaWeibo.instance.OnCallBack += onUpdateReturn;
		TencentWeibo.instance.OnCallBack += onUpdateReturn;
		Renren.instance.OnCallBack += onUpdateReturn;
		// The full-screen rectangle is used for the list background and again for the share view
		// background.
		mainBgRect = new Rect(0 ,0, Screen.width, Screen.height);
		// Positions are offsets from the scaled screen centre: the title's left edge is centre.x
		// minus 170 × scalingX. Sizes are the texture's pixel size times scaling, so swapping in a
		// larger texture makes the control larger.
		titleRect = new Rect(GUIConfig.centreVector.x - 170 * GUIConfig.scalingX, GUIConfig.centreVector.y - 580 * GUIConfig.scalingY, titlebg.width * GUIConfig.scalingX, titlebg.height * GUIConfig.scalingY);
		homeBtnRect = new Rect(GUIConfig.centreVector.x - 340 * GUIConfig.scalingX, GUIConfig.centreVector.y - 560 * GUIConfig.scalingY, homeBtn.width * GUIConfig.scalingX, homeBtn.height * GUIConfig.scalingY);
        // The view is 50 pixels wider than the screen, so the vertical scrollbar on its right edge
        // falls off-screen. The content is 3700 design units tall, and the scroll view clamps
        // scrolling to content height minus view height, so rows placed below 3700 units cannot be
        // reached.
        scrollViewRect = new Rect(0, GUIConfig.centreVector.y - 450 * GUIConfig.scalingY, Screen.width + 50, Screen.height);
        scrollContentRect = new Rect(0, GUIConfig.centreVector.y - 450 * GUIConfig.scalingY, Screen.width, 3700 * GUIConfig.scalingY);
		// The star-total row sits at fixed design positions. Its caption starts at descX and is
		// groupTexture.width − 290 wide, and the value column starts at progressX and is 200 wide.
		// Every tier row below reuses this column layout.
		groupMainBgRect = new Rect(mainBgX * GUIConfig.scalingX, starBgY * GUIConfig.scalingY, groupMainBg.width * GUIConfig.scalingX, groupMainBg.height * GUIConfig.scalingY);
		itemMainBgRect = new Rect(itemBgX * GUIConfig.scalingX, starY * GUIConfig.scalingY, groupTexture.width * GUIConfig.scalingX, groupTexture.height * GUIConfig.scalingY);
		starRect = new Rect(itemBgX * GUIConfig.scalingX, (starY + 6) * GUIConfig.scalingY, star.width * GUIConfig.scalingX, star.height * GUIConfig.scalingY);
		starDescRect = new Rect(descX * GUIConfig.scalingX, starY * GUIConfig.scalingY, (groupTexture.width -290) * GUIConfig.scalingX, groupTexture.height * GUIConfig.scalingY);
		starCompleteProgressRect = new Rect(progressX * GUIConfig.scalingX, starY * GUIConfig.scalingY, 200 * GUIConfig.scalingX, groupTexture.height * GUIConfig.scalingY);
		// Panels for the three-tier groups use gruopMainBg1 and panels for the four-tier groups
		// use gruopMainBg2. Each panel is placed at mainBgX and its own ...MainBgY.
		loginMainBgRect = new Rect(mainBgX * GUIConfig.scalingX, loginMainBgY * GUIConfig.scalingY, gruopMainBg1.width * GUIConfig.scalingX, gruopMainBg1.height * GUIConfig.scalingY);
		comboLoginMainBgRect = new Rect(mainBgX * GUIConfig.scalingX, comboLoginMainBgY * GUIConfig.scalingY, gruopMainBg1.width * GUIConfig.scalingX, gruopMainBg1.height * GUIConfig.scalingY);
		totalCountDistanceMainBgRect = new Rect(mainBgX * GUIConfig.scalingX, totalCountDistanceMainBgY * GUIConfig.scalingY, gruopMainBg2.width * GUIConfig.scalingX, gruopMainBg2.height * GUIConfig.scalingY);
		overCarCountBgRect = new Rect(mainBgX * GUIConfig.scalingX, overCarCountBgY * GUIConfig.scalingY, gruopMainBg2.width * GUIConfig.scalingX, gruopMainBg2.height * GUIConfig.scalingY);
		dailyMissionCompleteBgRect = new Rect(mainBgX * GUIConfig.scalingX, dailyMissionCompleteBgY * GUIConfig.scalingY, gruopMainBg1.width * GUIConfig.scalingX, gruopMainBg1.height * GUIConfig.scalingY);
		totalPlayTimeBgRect = new Rect(mainBgX * GUIConfig.scalingX, totalPlayTimeBgY * GUIConfig.scalingY, gruopMainBg2.width * GUIConfig.scalingX, gruopMainBg2.height * GUIConfig.scalingY);
		perfectOverCarCountBgRect = new Rect(mainBgX * GUIConfig.scalingX, perfectOverCarCountBgY * GUIConfig.scalingY, gruopMainBg2.width * GUIConfig.scalingX, gruopMainBg2.height * GUIConfig.scalingY);

		// The dialog is centred: its left edge is half the screen width minus half its scaled
		// width. The confirm button is centred horizontally, and its top is 1.5 of its own heights
		// above the dialog's bottom, so its lower edge sits half a height above that bottom.
		dialogBgRect = new Rect(Screen.width / 2 - dialogBg.width * GUIConfig.scalingX / 2, Screen.height / 2 - dialogBg.height * GUIConfig.scalingY / 2, dialogBg.width * GUIConfig.scalingX, dialogBg.height * GUIConfig.scalingY);
		IknowBgRect = new Rect(Screen.width / 2 - IknowBg.width / 2f * GUIConfig.scalingX,dialogBgRect.yMax - (IknowBg.height + IknowBg.height/2) * GUIConfig.scalingY,IknowBg.width * GUIConfig.scalingX,IknowBg.height * GUIConfig.scalingY);
		// The share entry button is anchored to the top-right corner, and the tip image sits
		// directly under it, also flush right.
		shareYiJianRect = new Rect(Screen.width - shareYiJian.width * GUIConfig.scalingX,0,shareYiJian.width * GUIConfig.scalingX, shareYiJian.height * GUIConfig.scalingY);
		shareTipRect = new Rect(Screen.width - shareTip.width * GUIConfig.scalingX,shareYiJianRect.yMax,shareTip.width * GUIConfig.scalingX, shareTip.height * GUIConfig.scalingY);
		// The share-view controls are placed as screen fractions instead of design coordinates.
		// Screen.width / 1.5 puts the bind toggles at two thirds of the width, and Screen.width /
		// 8 puts the share buttons at one eighth.
		shareSinaRect = new Rect(Screen.width/1.5f,Screen.height/3.45f,shareUnlock.width * GUIConfig.scalingX, shareUnlock.height * GUIConfig.scalingY);
		shareTencentRect = new Rect(Screen.width/1.5f,Screen.height/2.15f,shareUnlock.width * GUIConfig.scalingX, shareUnlock.height * GUIConfig.scalingY);
		shareRenRenRect = new Rect(Screen.width/1.5f,Screen.height/1.8f,shareUnlock.width * GUIConfig.scalingX, shareUnlock.height * GUIConfig.scalingY);		
		shareSinaBtnRect = new Rect(Screen.width/8f,Screen.height/3.5f,shareSinaBtn.width * GUIConfig.scalingX, shareSinaBtn.height * GUIConfig.scalingY);		
		shareTencentBtnRect = new Rect(Screen.width/8f,Screen.height/2.2f,shareTencentBtn.width * GUIConfig.scalingX, shareTencentBtn.height * GUIConfig.scalingY);
		shareRenRenBtnRect = new Rect(Screen.width/8f,Screen.height/1.82f,shareRenRenBtn.width * GUIConfig.scalingX, shareRenRenBtn.height * GUIConfig.scalingY);		
		shareBtnRect = new Rect(Screen.width-shareBtn.width * GUIConfig.scalingX,Screen.height/7.5f,shareBtn.width * GUIConfig.scalingX, shareBtn.height * GUIConfig.scalingY);		

		// Each iteration advances the running offsets before using them, so row i sits (i + 1)
		// steps below the group's base Y. A step is 110 design units for backgrounds and 112 for
		// icons. With scalingY 1, the third login row's background is at loginY + 330 and its icon
		// at loginY + 336. All three three-tier groups share these offsets.
		for (int i = 0; i < 3; i++) {
			loginBgItemPostion += bgItemPostion * GUIConfig.scalingY;
			loginIconPostion += iconPostion * GUIConfig.scalingY;
			loginBgItemRect[i].Set (itemBgX * GUIConfig.scalingX, loginY * GUIConfig.scalingY + loginBgItemPostion, groupTexture.width * GUIConfig.scalingX, groupTexture.height * GUIConfig.scalingY);
			loginIconRect[i].Set (itemBgX * GUIConfig.scalingX, loginY * GUIConfig.scalingY + loginIconPostion, star.width * GUIConfig.scalingX, star.height * GUIConfig.scalingY);
			loginDescRect[i].Set(descX * GUIConfig.scalingX, loginY * GUIConfig.scalingY + loginBgItemPostion, (groupTexture.width - 290) * GUIConfig.scalingX, groupTexture.height * GUIConfig.scalingY);
			loginTextProgressRect[i].Set(progressX  * GUIConfig.scalingX, loginY * GUIConfig.scalingY + loginBgItemPostion, 200 * GUIConfig.scalingX, groupTexture.height * GUIConfig.scalingY);
			comboLoginBgItemRect[i].Set (itemBgX * GUIConfig.scalingX, comboLoginY * GUIConfig.scalingY + loginBgItemPostion, groupTexture.width * GUIConfig.scalingX, groupTexture.height * GUIConfig.scalingY);
			comboLoginIconRect[i].Set (itemBgX * GUIConfig.scalingX, comboLoginY * GUIConfig.scalingY + loginIconPostion, star.width * GUIConfig.scalingX, star.height * GUIConfig.scalingY);
			comboDescRect[i].Set(descX * GUIConfig.scalingX, comboLoginY * GUIConfig.scalingY + loginBgItemPostion, (groupTexture.width - 290) * GUIConfig.scalingX, groupTexture.height * GUIConfig.scalingY);
			comboTextProgressRect[i].Set(progressX  * GUIConfig.scalingX, comboLoginY * GUIConfig.scalingY + loginBgItemPostion, 200 * GUIConfig.scalingX, groupTexture.height * GUIConfig.scalingY);
			dailyMissionCompleteBgItemRect[i].Set (itemBgX * GUIConfig.scalingX, dailyMissionCompleteY * GUIConfig.scalingY + loginBgItemPostion, groupTexture.width * GUIConfig.scalingX, groupTexture.height * GUIConfig.scalingY);
			dailyMissionCompleteIconRect[i].Set (itemBgX * GUIConfig.scalingX, dailyMissionCompleteY * GUIConfig.scalingY + loginIconPostion, star.width * GUIConfig.scalingX, star.height * GUIConfig.scalingY);
			dailyMissionCompleteDescRect[i].Set(descX * GUIConfig.scalingX, dailyMissionCompleteY * GUIConfig.scalingY + loginBgItemPostion, (groupTexture.width - 290) * GUIConfig.scalingX, groupTexture.height * GUIConfig.scalingY);
			dailyMissionCompleteTextProgressRect[i].Set(progressX  * GUIConfig.scalingX, dailyMissionCompleteY * GUIConfig.scalingY + loginBgItemPostion, 200 * GUIConfig.scalingX, groupTexture.height * GUIConfig.scalingY);
		}
		// The offsets carry over from the first loop, so four-tier row i sits (i + 4) steps below
		// its base. With scalingY 1, the first distance row is at 725 + 440 = 1165 and the last at
		// 725 + 770 = 1495. Icons in these groups are also lifted by 5 design units.
		for (int i = 0; i < 4; i++) {
			loginBgItemPostion += bgItemPostion * GUIConfig.scalingY;
			loginIconPostion += iconPostion * GUIConfig.scalingY;
			totalCountDistanceBgItemRect[i].Set (itemBgX * GUIConfig.scalingX, totalCountDistanceY * GUIConfig.scalingY + loginBgItemPostion, groupTexture.width * GUIConfig.scalingX, groupTexture.height * GUIConfig.scalingY);
			totalCountDistanceIconRect[i].Set (itemBgX * GUIConfig.scalingX, (totalCountDistanceY - 5) * GUIConfig.scalingY + loginIconPostion, star.width * GUIConfig.scalingX, star.height * GUIConfig.scalingY);
			totalCountDistanceDescRect[i].Set(descX * GUIConfig.scalingX, totalCountDistanceY * GUIConfig.scalingY + loginBgItemPostion, (groupTexture.width - 290) * GUIConfig.scalingX, groupTexture.height * GUIConfig.scalingY);
			totalCountDistanceTextProgressRect[i].Set(progressX  * GUIConfig.scalingX, totalCountDistanceY * GUIConfig.scalingY + loginBgItemPostion, 200 * GUIConfig.scalingX, groupTexture.height * GUIConfig.scalingY);
			overCarCountBgItemRect[i].Set (itemBgX * GUIConfig.scalingX, overCarCountY * GUIConfig.scalingY + loginBgItemPostion, groupTexture.width * GUIConfig.scalingX, groupTexture.height * GUIConfig.scalingY);
			overCarCountIconRect[i].Set (itemBgX * GUIConfig.scalingX, (overCarCountY - 5) * GUIConfig.scalingY + loginIconPostion, star.width * GUIConfig.scalingX, star.height * GUIConfig.scalingY);
			overCarCountDescRect[i].Set(descX * GUIConfig.scalingX, overCarCountY * GUIConfig.scalingY + loginBgItemPostion, (groupTexture.width - 290) * GUIConfig.scalingX, groupTexture.height * GUIConfig.scalingY);
			overCarCountTextProgressRect[i].Set(progressX  * GUIConfig.scalingX, overCarCountY * GUIConfig.scalingY + loginBgItemPostion, 200 * GUIConfig.scalingX, groupTexture.height * GUIConfig.scalingY);
			totalPlayTimeBgItemRect[i].Set (itemBgX * GUIConfig.scalingX, totalPlayTimeY * GUIConfig.scalingY + loginBgItemPostion, groupTexture.width * GUIConfig.scalingX, groupTexture.height * GUIConfig.scalingY);
			totalPlayTimeIconRect[i].Set (itemBgX * GUIConfig.scalingX, (totalPlayTimeY - 5) * GUIConfig.scalingY + loginIconPostion, star.width * GUIConfig.scalingX, star.height * GUIConfig.scalingY);
			totalPlayTimeDescRect[i].Set(descX * GUIConfig.scalingX, totalPlayTimeY * GUIConfig.scalingY + loginBgItemPostion, (groupTexture.width - 290) * GUIConfig.scalingX, groupTexture.height * GUIConfig.scalingY);
			totalPlayTimeTextProgressRect[i].Set(progressX  * GUIConfig.scalingX, totalPlayTimeY * GUIConfig.scalingY + loginBgItemPostion, 200 * GUIConfig.scalingX, groupTexture.height * GUIConfig.scalingY);
			perfectOverCarCountBgItemRect[i].Set (itemBgX * GUIConfig.scalingX, perfectOverCarCountY * GUIConfig.scalingY + loginBgItemPostion, groupTexture.width * GUIConfig.scalingX, groupTexture.height * GUIConfig.scalingY);
			perfectOverCarCountIconRect[i].Set (itemBgX * GUIConfig.scalingX, (perfectOverCarCountY - 5) * GUIConfig.scalingY + loginIconPostion, star.width * GUIConfig.scalingX, star.height * GUIConfig.scalingY);
			perfectOverCarCountDescRect[i].Set(descX * GUIConfig.scalingX, perfectOverCarCountY * GUIConfig.scalingY + loginBgItemPostion, (groupTexture.width - 290) * GUIConfig.scalingX, groupTexture.height * GUIConfig.scalingY);
			perfectOverCarCountTextProgressRect[i].Set(progressX  * GUIConfig.scalingX, perfectOverCarCountY * GUIConfig.scalingY + loginBgItemPostion, 200 * GUIConfig.scalingX, groupTexture.height * GUIConfig.scalingY);
		}
		// Caption style: black, word-wrapped, left-aligned in the caption column. Its font size
		// follows scalingX, so on a 0.5 horizontal scale it becomes 20.
		descTextStyle = new GUIStyle();
		descTextStyle.fontSize = (int)(40f * GUIConfig.scalingX);
        descTextStyle.font = textFont;
        descTextStyle.wordWrap = true;
        descTextStyle.normal.textColor = Color.black;
		descTextStyle.alignment = TextAnchor.MiddleLeft;
        // Used for the titles of claimed tiers: white, centred, and smaller than the percentage
        // text.
        completeProgressStyle = new GUIStyle();
        completeProgressStyle.fontSize = (int)(30f * GUIConfig.scalingX);
        completeProgressStyle.font = textFont;
        completeProgressStyle.wordWrap = true;
		completeProgressStyle.normal.textColor = Color.white;
        completeProgressStyle.alignment = TextAnchor.MiddleCenter;
		// Used for percentages of unreached tiers and for the star total.
		notCompleteStyle = new GUIStyle();
		notCompleteStyle.fontSize = (int)(45f * GUIConfig.scalingX);
		notCompleteStyle.font = textFont;
		notCompleteStyle.wordWrap = true;
		notCompleteStyle.normal.textColor = new Color(0.666666687f,0.266666681f,0.000f,1.000f);
		notCompleteStyle.alignment = TextAnchor.MiddleCenter;
		// Used only for the gold amount inside the reward dialog.
		getGoldStyle = new GUIStyle();
		getGoldStyle.fontSize = (int)(45f * GUIConfig.scalingX);
		getGoldStyle.font = textFont;
		getGoldStyle.normal.textColor = new Color(0.996078432f,0.79607844f,0.498039216f,1.000f);
		// These are starting backgrounds only. In the share view, OnGUI replaces them every call
		// according to each platform's bound state.
		shareSinaStyle.normal.background = shareUnlock;
		shareTencentStyle.normal.background = shareUnlock;
		shareRenRenStyle.normal.background = shareUnlock;
    }

	/// <summary>
	/// Removes exactly the handlers that Start added, one per platform singleton.
	/// </summary>
	void OnDestroy()
	{
		SinaWeibo.instance.OnCallBack -= onUpdateReturn;
		TencentWeibo.instance.OnCallBack -= onUpdateReturn;
		Renren.instance.OnCallBack -= onUpdateReturn;
	}

    /// <summary>
    /// LoadData runs only on a frame when Config.isLoadData is true, and clearing the flag makes
    /// each raise run it once. Until that happens the percentage arrays keep their default 0, and
    /// every row shows 0% as unreached.
    /// </summary>
    void Update()
    {

        if (Config.isLoadData)
        {
            LoadData();
            Config.isLoadData = false;
        }

        // Only finger 0 is read. A finger moving up gives a positive y delta in touch coordinates,
        // which increases scrollPosition.y and reveals lower rows.
        if (Input.touchCount > 0)        // 如果有触摸过程才判断速度
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                // 移动滚动视图
                scrollPosition.y += Input.GetTouch(0).deltaPosition.y;

                // 记录本帧偏移量（触摸过程）
                lastDeltaPos = Input.GetTouch(0).deltaPosition;
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                // 根据最后一帧偏移量算出初速度
                if (Mathf.Abs(lastDeltaPos.y) > 10.0f)
                {
                    // The speed is the last Moved delta times 1.5, divided by this touch's frame
                    // time and truncated to int. A 20-pixel delta over 0.02 s gives 1500 pixels
                    // per second. If the last delta is 10 pixels or less, scrollVelocity keeps its
                    // previous value, but the decay clock below still restarts.
                    scrollVelocity = (int)((lastDeltaPos.y * 1.5) / Input.GetTouch(0).deltaTime);
                    print(scrollVelocity);
                }
                // Cleared so that a later tap with no movement cannot reuse this swipe's delta.
                lastDeltaPos = Vector2.zero;

                // 记录触摸结束的时间（用于惯性滚动时间插值（类似 Lerp））
                timeTouchPhaseEnded = Time.time;
            }
        }
        else if (scrollVelocity != 0f)   // 之前有速度（手松开了）
        {
            // 时间插值
            float t = (Time.time - timeTouchPhaseEnded) / inertiaDuration;

            // 速度插值
            float frameVelocity = Mathf.Lerp(scrollVelocity, 0, t);

            // 滚动滚动视图
            scrollPosition.y += frameVelocity * Time.deltaTime;

            // 滚动完了
            if (t >= 1)
            {
                // 把速度清零
                scrollVelocity = 0;
            }
        }
    }

	/// <summary>
	/// Immediate-mode GUI: this runs for several events per frame, everything is redrawn on each
	/// call, and a button branch runs only on the event that completes the click. Nothing is drawn
	/// unless Config.CurrentMode is Achievement.
	/// </summary>
	void OnGUI()
	{
		if (Config.CurrentMode == GameMode.Achievement) 
		{
			GUI.DrawTexture(mainBgRect ,mainBg);

			// The list view. Its star total, tier rows, share entry, home button, tip and dialog
			// are all skipped while isShare is true.
			if(!isShare){

				GUI.DrawTexture(titleRect,titlebg);
				// Everything up to EndScrollView is laid out in content coordinates and moves with
				// scrollPosition. The last argument forces the vertical scrollbar to be shown.
				scrollPosition = GUI.BeginScrollView(scrollViewRect, scrollPosition, scrollContentRect, false, true);

				GUI.DrawTexture(groupMainBgRect,groupMainBg);
				GUI.DrawTexture(itemMainBgRect, groupTexture);
				GUI.DrawTexture(starRect, star);
				GUI.Label(starDescRect,"当前的评星总数",descTextStyle);
				// The total comes from Config.RateStarCount, which LoadData refreshes. It is drawn
				// with the unreached style and never greyed over.
				GUI.Label(starCompleteProgressRect,Config.RateStarCount.ToString()+"颗",notCompleteStyle);

				GUI.DrawTexture(loginMainBgRect,gruopMainBg1);
				GUI.DrawTexture(comboLoginMainBgRect,gruopMainBg1);
				GUI.DrawTexture(totalCountDistanceMainBgRect,gruopMainBg2);
				GUI.DrawTexture(overCarCountBgRect,gruopMainBg2);
				GUI.DrawTexture(dailyMissionCompleteBgRect,gruopMainBg1);
				GUI.DrawTexture(totalPlayTimeBgRect,gruopMainBg2);
				GUI.DrawTexture(perfectOverCarCountBgRect,gruopMainBg2);	
				// Draws row i of all three three-tier groups. Each row gets its background, icon
				// and caption, then either the percentage with the overlay or, at exactly 100, the
				// badge plus a claim button in state 1 or the tier's title in any other state.
				for (int i =0; i < 3; i++) {
					GUI.DrawTexture(loginBgItemRect[i], groupTexture);
					GUI.DrawTexture(loginIconRect[i], loginBg[i]);
					GUI.Label(loginDescRect[i],"登陆" + loginTimesArray[i] + "次",descTextStyle);
					// The exact comparison works because LoadData writes the literal 100 for
					// reached tiers. A value of 99.6 is formatted as "100%" but still counts as
					// unreached.
					if(loginTimes[i] != 100){
						GUI.Label(loginTextProgressRect[i], loginTimes[i].ToString("0") + "%", notCompleteStyle);	
						GUI.DrawTexture(loginBgItemRect[i], groupTextureAplah);
					}
					else{
						// The badge occupies the same rectangle as the claim button below: 170
						// design units left of the row's right edge and 20 below its top. It is
						// drawn whether or not the reward has been claimed.
						GUI.DrawTexture(new Rect(loginBgItemRect[i].xMax - 170 * GUIConfig.scalingX,loginBgItemRect[i].yMin + 20 * GUIConfig.scalingY,achievementName.width * GUIConfig.scalingX, achievementName.height * GUIConfig.scalingY),achievementName);
						// The switch maps the login tiers 0, 1 and 2 to achievementList indices 0,
						// 1 and 2. Each case is otherwise identical to the others.
						switch(i){
						case 0:
							if(Config.achievementList[0] == 1){
								// A click moves the state from 1 to 2 immediately and opens the
								// dialog. The gold is added only when the dialog's confirm button
								// is pressed, and the new state reaches storage only through
								// SaveStatus when the player leaves with the home button.
								if(GUI.Button(new Rect(loginBgItemRect[i].xMax - 170 * GUIConfig.scalingX,loginBgItemRect[i].yMin + 20 * GUIConfig.scalingY,achievementName.width * GUIConfig.scalingX, achievementName.height * GUIConfig.scalingY),string.Empty,getItemBtnStyle))
								{
									// Only one dialog at a time. A click while another dialog is
									// open does nothing and leaves this tier in state 1.
									if(!isShow){
										Config.achievementList[0] = 2;
										isShow = true;
										showNum = 0;
									}
								}
							}else{
								GUI.Label(loginTextProgressRect[i],"初来乍到",completeProgressStyle);
							}
							break;
						case 1:
							if(Config.achievementList[1] == 1){
								if(GUI.Button(new Rect(loginBgItemRect[i].xMax - 170 * GUIConfig.scalingX,loginBgItemRect[i].yMin + 20 * GUIConfig.scalingY,achievementName.width * GUIConfig.scalingX, achievementName.height * GUIConfig.scalingY),string.Empty,getItemBtnStyle))
								{
									if(!isShow){
										Config.achievementList[1] = 2;
										isShow = true;
										showNum = 1;
									}
								}
							}else{
								GUI.Label(loginTextProgressRect[i],"小有名气",completeProgressStyle);
							}
							break;
						case 2:
							if(Config.achievementList[2] == 1){
								if(GUI.Button(new Rect(loginBgItemRect[i].xMax - 170 * GUIConfig.scalingX,loginBgItemRect[i].yMin + 20 * GUIConfig.scalingY,achievementName.width * GUIConfig.scalingX, achievementName.height * GUIConfig.scalingY),string.Empty,getItemBtnStyle))
								{
									if(!isShow){
										Config.achievementList[2] = 2;
										isShow = true;
										showNum = 2;
									}
								}
							}else{
								GUI.Label(loginTextProgressRect[i],"锋芒毕露",completeProgressStyle);
							}
							break;
						}
					}

					// Consecutive-login rows. Tier i maps to achievementList index 3 + i, and
					// showNum uses the same index.
					GUI.DrawTexture(comboLoginBgItemRect[i], groupTexture);
					GUI.DrawTexture(comboLoginIconRect[i], comboLoginBg[i]);
					GUI.Label(comboDescRect[i],"连续" + comboLoginTimesArray[i] + "天登陆",descTextStyle);
					if(comboLoginTimes[i] != 100){
						GUI.Label(comboTextProgressRect[i], comboLoginTimes[i].ToString("0") + "%", notCompleteStyle);	
						GUI.DrawTexture(comboLoginBgItemRect[i], groupTextureAplah);
					}
					else{
						GUI.DrawTexture(new Rect(comboLoginBgItemRect[i].xMax - 170 * GUIConfig.scalingX,comboLoginBgItemRect[i].yMin + 20 * GUIConfig.scalingY,achievementName.width * GUIConfig.scalingX, achievementName.height * GUIConfig.scalingY),achievementName);
						switch(i){
						case 0:
							if(Config.achievementList[3] == 1){
								if(GUI.Button(new Rect(comboLoginBgItemRect[i].xMax - 170 * GUIConfig.scalingX,comboLoginBgItemRect[i].yMin + 20 * GUIConfig.scalingY,achievementName.width * GUIConfig.scalingX, achievementName.height * GUIConfig.scalingY),string.Empty,getItemBtnStyle))
								{
									if(!isShow){
										Config.achievementList[3] = 2;
										isShow = true;
										showNum = 3;
									}
								}
							}else{
								GUI.Label(comboTextProgressRect[i],"兢兢业业",completeProgressStyle);
							}
							break;
						case 1:
							if(Config.achievementList[4] == 1){
								if(GUI.Button(new Rect(comboLoginBgItemRect[i].xMax - 170 * GUIConfig.scalingX,comboLoginBgItemRect[i].yMin + 20 * GUIConfig.scalingY,achievementName.width * GUIConfig.scalingX, achievementName.height * GUIConfig.scalingY),string.Empty,getItemBtnStyle))
								{
									if(!isShow){
										Config.achievementList[4] = 2;
										isShow = true;
										showNum = 4;
									}
								}
							}else{
								GUI.Label(comboTextProgressRect[i],"孜孜不倦",completeProgressStyle);
							}
							break;
						case 2:
							if(Config.achievementList[5] == 1){
								if(GUI.Button(new Rect(comboLoginBgItemRect[i].xMax - 170 * GUIConfig.scalingX,comboLoginBgItemRect[i].yMin + 20 * GUIConfig.scalingY,achievementName.width * GUIConfig.scalingX, achievementName.height * GUIConfig.scalingY),string.Empty,getItemBtnStyle))
								{
									if(!isShow){
										Config.achievementList[5] = 2;
										isShow = true;
										showNum = 5;
									}
								}
							}else{
								GUI.Label(comboTextProgressRect[i],"锲而不舍",completeProgressStyle);
							}
							break;
						}
					}

					// Daily-mission rows. Tier i maps to achievementList index 14 + i, so indices
					// 14 to 16 follow the distance and overtaking blocks in the list order.
					GUI.DrawTexture(dailyMissionCompleteBgItemRect[i], groupTexture);
					GUI.DrawTexture(dailyMissionCompleteIconRect[i], dailyMissionCompleteBg[i]);
					GUI.Label(dailyMissionCompleteDescRect[i],"完成" + dailyMissionCompletesArray[i] + "个每日任务",descTextStyle);
					if(dailyMissionCompletes[i] != 100){
						GUI.Label(dailyMissionCompleteTextProgressRect[i], dailyMissionCompletes[i].ToString("0") + "%", notCompleteStyle);	
						GUI.DrawTexture(dailyMissionCompleteBgItemRect[i], groupTextureAplah);
					}
					else{
						GUI.DrawTexture(new Rect(dailyMissionCompleteBgItemRect[i].xMax - 170 * GUIConfig.scalingX,dailyMissionCompleteBgItemRect[i].yMin + 20 * GUIConfig.scalingY,achievementName.width * GUIConfig.scalingX, achievementName.height * GUIConfig.scalingY),achievementName);
						switch(i){
						case 0:
							if(Config.achievementList[14] == 1){
								if(GUI.Button(new Rect(dailyMissionCompleteBgItemRect[i].xMax - 170 * GUIConfig.scalingX,dailyMissionCompleteBgItemRect[i].yMin + 20 * GUIConfig.scalingY,achievementName.width * GUIConfig.scalingX, achievementName.height * GUIConfig.scalingY),string.Empty,getItemBtnStyle))
								{
									if(!isShow){
										Config.achievementList[14] = 2;
										isShow = true;
										showNum = 14;
									}
								}
							}else{
								GUI.Label(dailyMissionCompleteTextProgressRect[i],"任务新手",completeProgressStyle);
							}
							break;
						case 1:
							if(Config.achievementList[15] == 1){
								if(GUI.Button(new Rect(dailyMissionCompleteBgItemRect[i].xMax - 170 * GUIConfig.scalingX,dailyMissionCompleteBgItemRect[i].yMin + 20 * GUIConfig.scalingY,achievementName.width * GUIConfig.scalingX, achievementName.height * GUIConfig.scalingY),string.Empty,getItemBtnStyle))
								{
									if(!isShow){
										Config.achievementList[15] = 2;
										isShow = true;
										showNum = 15;
									}
								}
							}else{
								GUI.Label(dailyMissionCompleteTextProgressRect[i],"百折不饶",completeProgressStyle);
							}
							break;
						case 2:
							if(Config.achievementList[16] == 1){
								if(GUI.Button(new Rect(dailyMissionCompleteBgItemRect[i].xMax - 170 * GUIConfig.scalingX,dailyMissionCompleteBgItemRect[i].yMin + 20 * GUIConfig.scalingY,achievementName.width * GUIConfig.scalingX, achievementName.height * GUIConfig.scalingY),string.Empty,getItemBtnStyle))
								{
									if(!isShow){
										Config.achievementList[16] = 2;
										isShow = true;
										showNum = 16;
									}
								}
							}else{
								GUI.Label(dailyMissionCompleteTextProgressRect[i],"苦尽甘来",completeProgressStyle);
							}
							break;
						}
					}
				}
				// Draws row i of the four four-tier groups. Distance uses indices 6 to 9,
				// overtaking 10 to 13, play time 17 to 20 and perfect overtaking 21 to 24.
				for (int i =0; i < 4; i++) {
					GUI.DrawTexture(totalCountDistanceBgItemRect[i], groupTexture);
					GUI.DrawTexture(totalCountDistanceIconRect[i], totalDistanceBg[i]);
					GUI.Label(totalCountDistanceDescRect[i],"总里程达" + totalCountDistancesArray[i] + "公里",descTextStyle);
					if(totalCountDistances[i] != 100){
						GUI.Label(totalCountDistanceTextProgressRect[i], totalCountDistances[i].ToString("0") + "%", notCompleteStyle);	
						GUI.DrawTexture(totalCountDistanceBgItemRect[i], groupTextureAplah);
					}
					else{
						GUI.DrawTexture(new Rect(totalCountDistanceBgItemRect[i].xMax - 170 * GUIConfig.scalingX,totalCountDistanceBgItemRect[i].yMin + 20 * GUIConfig.scalingY,achievementName.width * GUIConfig.scalingX, achievementName.height * GUIConfig.scalingY),achievementName);
						switch(i){
						case 0:
							if(Config.achievementList[6] == 1){
								if(GUI.Button(new Rect(totalCountDistanceBgItemRect[i].xMax - 170 * GUIConfig.scalingX,totalCountDistanceBgItemRect[i].yMin + 20 * GUIConfig.scalingY,achievementName.width * GUIConfig.scalingX, achievementName.height * GUIConfig.scalingY),string.Empty,getItemBtnStyle))
								{
									if(!isShow){
										Config.achievementList[6] = 2;
										isShow = true;
										showNum = 6;
									}
								}
							}else{
								GUI.Label(totalCountDistanceTextProgressRect[i],"初级车手",completeProgressStyle);
							}
							break;
						case 1:
							if(Config.achievementList[7] == 1){
								if(GUI.Button(new Rect(totalCountDistanceBgItemRect[i].xMax - 170 * GUIConfig.scalingX,totalCountDistanceBgItemRect[i].yMin + 20 * GUIConfig.scalingY,achievementName.width * GUIConfig.scalingX, achievementName.height * GUIConfig.scalingY),string.Empty,getItemBtnStyle))
								{
									if(!isShow){
										Config.achievementList[7] = 2;
										isShow = true;
										showNum = 7;
									}
								}
							}else{
								GUI.Label(totalCountDistanceTextProgressRect[i],"中级车手",completeProgressStyle);
							}
							break;
						case 2:
							if(Config.achievementList[8] == 1){
								if(GUI.Button(new Rect(totalCountDistanceBgItemRect[i].xMax - 170 * GUIConfig.scalingX,totalCountDistanceBgItemRect[i].yMin + 20 * GUIConfig.scalingY,achievementName.width * GUIConfig.scalingX, achievementName.height * GUIConfig.scalingY),string.Empty,getItemBtnStyle))
								{
									if(!isShow){
										Config.achievementList[8] = 2;
										isShow = true;
										showNum = 8;
									}
								}
							}else{
								GUI.Label(totalCountDistanceTextProgressRect[i],"高级车手",completeProgressStyle);
							}
							break;
						case 3:
							if(Config.achievementList[9] == 1){
								if(GUI.Button(new Rect(totalCountDistanceBgItemRect[i].xMax - 170 * GUIConfig.scalingX,totalCountDistanceBgItemRect[i].yMin + 20 * GUIConfig.scalingY,achievementName.width * GUIConfig.scalingX, achievementName.height * GUIConfig.scalingY),string.Empty,getItemBtnStyle))
								{
									if(!isShow){
										Config.achievementList[9] = 2;
										isShow = true;
										showNum = 9;
									}
								}
							}else{
								GUI.Label(totalCountDistanceTextProgressRect[i],"幽灵车手",completeProgressStyle);
							}
							break;
						}
					}

					// Overtaking rows. Thresholds of 1000 to 1000000 map to achievementList
					// indices 10 to 13.
					GUI.DrawTexture(overCarCountBgItemRect[i], groupTexture);
					GUI.DrawTexture(overCarCountIconRect[i], overCarCountBg[i]);
					GUI.Label(overCarCountDescRect[i],"超车达" + overCarCountsArray[i] + "辆",descTextStyle);
					if(overCarCounts[i] != 100){
						GUI.Label(overCarCountTextProgressRect[i], overCarCounts[i].ToString("0") + "%", notCompleteStyle);	
						GUI.DrawTexture(overCarCountBgItemRect[i], groupTextureAplah);
					}
					else{
						GUI.DrawTexture(new Rect(overCarCountBgItemRect[i].xMax - 170 * GUIConfig.scalingX,overCarCountBgItemRect[i].yMin + 20 * GUIConfig.scalingY,achievementName.width * GUIConfig.scalingX, achievementName.height * GUIConfig.scalingY),achievementName);
						switch(i){
						case 0:
							if(Config.achievementList[10] == 1){
								if(GUI.Button(new Rect(overCarCountBgItemRect[i].xMax - 170 * GUIConfig.scalingX,overCarCountBgItemRect[i].yMin + 20 * GUIConfig.scalingY,achievementName.width * GUIConfig.scalingX, achievementName.height * GUIConfig.scalingY),string.Empty,getItemBtnStyle))
								{
									if(!isShow){
										Config.achievementList[10] = 2;
										isShow = true;
										showNum = 10;
									}
								}
							}else{
								GUI.Label(overCarCountTextProgressRect[i],"先拔头筹",completeProgressStyle);
							}
							break;
						case 1:
							if(Config.achievementList[11] == 1){
								if(GUI.Button(new Rect(overCarCountBgItemRect[i].xMax - 170 * GUIConfig.scalingX,overCarCountBgItemRect[i].yMin + 20 * GUIConfig.scalingY,achievementName.width * GUIConfig.scalingX, achievementName.height * GUIConfig.scalingY),string.Empty,getItemBtnStyle))
								{
									if(!isShow){
										Config.achievementList[11] = 2;
										isShow = true;
										showNum = 11;
									}
								}
							}else{
								GUI.Label(overCarCountTextProgressRect[i],"追风逐日",completeProgressStyle);
							}
							break;
						case 2:
							if(Config.achievementList[12] == 1){
								if(GUI.Button(new Rect(overCarCountBgItemRect[i].xMax - 170 * GUIConfig.scalingX,overCarCountBgItemRect[i].yMin + 20 * GUIConfig.scalingY,achievementName.width * GUIConfig.scalingX, achievementName.height * GUIConfig.scalingY),string.Empty,getItemBtnStyle))
								{
									if(!isShow){
										Config.achievementList[12] = 2;
										isShow = true;
										showNum = 12;
									}
								}
							}else{
								GUI.Label(overCarCountTextProgressRect[i],"风驰电掣",completeProgressStyle);
							}
							break;
						case 3:
							if(Config.achievementList[13] == 1){
								if(GUI.Button(new Rect(overCarCountBgItemRect[i].xMax - 170 * GUIConfig.scalingX,overCarCountBgItemRect[i].yMin + 20 * GUIConfig.scalingY,achievementName.width * GUIConfig.scalingX, achievementName.height * GUIConfig.scalingY),string.Empty,getItemBtnStyle))
								{
									if(!isShow){
										Config.achievementList[13] = 2;
										isShow = true;
										showNum = 13;
									}
								}
							}else{
								GUI.Label(overCarCountTextProgressRect[i],"电光火石",completeProgressStyle);
							}
							break;
						}
					}

					// Play-time rows. Tier i maps to achievementList index 17 + i.
					GUI.DrawTexture(totalPlayTimeBgItemRect[i], groupTexture);
					GUI.DrawTexture(totalPlayTimeIconRect[i], totalPlayTimeBg[i]);
					GUI.Label(totalPlayTimeDescRect[i],"游戏时间达" + totalPlayTimesArray[i] + "小时",descTextStyle);
					if(totalPlayTimes[i] != 100){
						GUI.Label(totalPlayTimeTextProgressRect[i], totalPlayTimes[i].ToString("0") + "%", notCompleteStyle);	
						GUI.DrawTexture(totalPlayTimeBgItemRect[i], groupTextureAplah);
					}
					else{
						GUI.DrawTexture(new Rect(totalPlayTimeBgItemRect[i].xMax - 170 * GUIConfig.scalingX,totalPlayTimeBgItemRect[i].yMin + 20 * GUIConfig.scalingY,achievementName.width * GUIConfig.scalingX, achievementName.height * GUIConfig.scalingY),achievementName);
						switch(i){
						case 0:
							if(Config.achievementList[17] == 1){
								if(GUI.Button(new Rect(totalPlayTimeBgItemRect[i].xMax - 170 * GUIConfig.scalingX,totalPlayTimeBgItemRect[i].yMin + 20 * GUIConfig.scalingY,achievementName.width * GUIConfig.scalingX, achievementName.height * GUIConfig.scalingY),string.Empty,getItemBtnStyle))
								{
									if(!isShow){
										Config.achievementList[17] = 2;
										isShow = true;
										showNum = 17;
									}
								}
							}else{
								GUI.Label(totalPlayTimeTextProgressRect[i],"小试牛刀",completeProgressStyle);
							}
							break;
						case 1:
							if(Config.achievementList[18] == 1){
								if(GUI.Button(new Rect(totalPlayTimeBgItemRect[i].xMax - 170 * GUIConfig.scalingX,totalPlayTimeBgItemRect[i].yMin + 20 * GUIConfig.scalingY,achievementName.width * GUIConfig.scalingX, achievementName.height * GUIConfig.scalingY),string.Empty,getItemBtnStyle))
								{
									if(!isShow){
										Config.achievementList[18] = 2;
										isShow = true;
										showNum = 18;
									}
								}
							}else{
								GUI.Label(totalPlayTimeTextProgressRect[i],"坚持不懈",completeProgressStyle);
							}
							break;
						case 2:
							if(Config.achievementList[19] == 1){
								if(GUI.Button(new Rect(totalPlayTimeBgItemRect[i].xMax - 170 * GUIConfig.scalingX,totalPlayTimeBgItemRect[i].yMin + 20 * GUIConfig.scalingY,achievementName.width * GUIConfig.scalingX, achievementName.height * GUIConfig.scalingY),string.Empty,getItemBtnStyle))
								{
									if(!isShow){
										Config.achievementList[19] = 2;
										isShow = true;
										showNum = 19;
									}
								}
							}else{
								GUI.Label(totalPlayTimeTextProgressRect[i],"持之以恒",completeProgressStyle);
							}
							break;
						case 3:
							if(Config.achievementList[20] == 1){
								if(GUI.Button(new Rect(totalPlayTimeBgItemRect[i].xMax - 170 * GUIConfig.scalingX,totalPlayTimeBgItemRect[i].yMin + 20 * GUIConfig.scalingY,achievementName.width * GUIConfig.scalingX, achievementName.height * GUIConfig.scalingY),string.Empty,getItemBtnStyle))
								{
									if(!isShow){
										Config.achievementList[20] = 2;
										isShow = true;
										showNum = 20;
									}
								}
							}else{
								GUI.Label(totalPlayTimeTextProgressRect[i],"唯我独尊",completeProgressStyle);
							}
							break;
						}
					}
					
					// Perfect-overtaking rows. Tier i maps to achievementList index 21 + i, the
					// last of the 25 saved entries.
					GUI.DrawTexture(perfectOverCarCountBgItemRect[i], groupTexture);
					GUI.DrawTexture(perfectOverCarCountIconRect[i], perfectOverCarCountBg[i]);
					GUI.Label(perfectOverCarCountDescRect[i],"极限超车" + perfectOverCarCountsArray[i] + "辆",descTextStyle);
					if(perfectOverCarCounts[i] != 100){
						GUI.Label(perfectOverCarCountTextProgressRect[i], perfectOverCarCounts[i].ToString("0") + "%", notCompleteStyle);	
						GUI.DrawTexture(perfectOverCarCountBgItemRect[i], groupTextureAplah);
					}
					else{
						GUI.DrawTexture(new Rect(perfectOverCarCountBgItemRect[i].xMax - 170 * GUIConfig.scalingX,perfectOverCarCountBgItemRect[i].yMin + 20 * GUIConfig.scalingY,achievementName.width * GUIConfig.scalingX, achievementName.height * GUIConfig.scalingY),achievementName);
						switch(i){
						case 0:
							if(Config.achievementList[21] == 1){
								if(GUI.Button(new Rect(perfectOverCarCountBgItemRect[i].xMax - 170 * GUIConfig.scalingX,perfectOverCarCountBgItemRect[i].yMin + 20 * GUIConfig.scalingY,achievementName.width * GUIConfig.scalingX, achievementName.height * GUIConfig.scalingY),string.Empty,getItemBtnStyle))
								{
									if(!isShow){
										Config.achievementList[21] = 2;
										isShow = true;
										showNum = 21;
									}
								}
							}else{
								GUI.Label(perfectOverCarCountTextProgressRect[i],"趁虚而入",completeProgressStyle);
							}
							break;
						case 1:
							if(Config.achievementList[22] == 1){
								if(GUI.Button(new Rect(perfectOverCarCountBgItemRect[i].xMax - 170 * GUIConfig.scalingX,perfectOverCarCountBgItemRect[i].yMin + 20 * GUIConfig.scalingY,achievementName.width * GUIConfig.scalingX, achievementName.height * GUIConfig.scalingY),string.Empty,getItemBtnStyle))
								{
									if(!isShow){
										Config.achievementList[22] = 2;
										isShow = true;
										showNum = 22;
									}
								}
							}else{
								GUI.Label(perfectOverCarCountTextProgressRect[i],"势如破竹",completeProgressStyle);
							}
							break;
						case 2:
							if(Config.achievementList[23] == 1){
								if(GUI.Button(new Rect(perfectOverCarCountBgItemRect[i].xMax - 170 * GUIConfig.scalingX,perfectOverCarCountBgItemRect[i].yMin + 20 * GUIConfig.scalingY,achievementName.width * GUIConfig.scalingX, achievementName.height * GUIConfig.scalingY),string.Empty,getItemBtnStyle))
								{
									if(!isShow){
										Config.achievementList[23] = 2;
										isShow = true;
										showNum = 23;
									}
								}
							}else{
								GUI.Label(perfectOverCarCountTextProgressRect[i],"绝处逢生",completeProgressStyle);
							}
							break;
						case 3:
							if(Config.achievementList[24] == 1){
								if(GUI.Button(new Rect(perfectOverCarCountBgItemRect[i].xMax - 170 * GUIConfig.scalingX,perfectOverCarCountBgItemRect[i].yMin + 20 * GUIConfig.scalingY,achievementName.width * GUIConfig.scalingX, achievementName.height * GUIConfig.scalingY),string.Empty,getItemBtnStyle))
								{
									if(!isShow){
										Config.achievementList[24] = 2;
										isShow = true;
										showNum = 24;
									}
								}
							}else{
								GUI.Label(perfectOverCarCountTextProgressRect[i],"心如止水",completeProgressStyle);
							}
							break;
						}
					}
				}

				// Controls drawn after this point are in screen coordinates and stay fixed while
				// the list scrolls.
				GUI.EndScrollView ();
				// The share entry switches to the share view on the next call, but is ignored
				// while a reward dialog is open.
				if(GUI.Button(shareYiJianRect,string.Empty,shareYiJianStyle))
				{
					if(!isShow){
						isShare = true;
					}
				}
				// SaveStatus runs first so that claimed states persist. The WaitingSys on the
				// ChangeScene object is then told the target scene and mode before the transition
				// scene loads, and tracking is closed last.
				if(GUI.Button(homeBtnRect,string.Empty,homeBtnStyle))
				{
					if(!isShow){
						SaveStatus();
						WaitingSys loadSys = GameObject.Find("ChangeScene").GetComponent<WaitingSys>();
						loadSys.SceneName = "HomePage";
						loadSys.currentMode = GameMode.HomePageMode;
						Application.LoadLevel("ChangeScene");
						DataTrack.CloseTrack();
					}
				}

				// The tip shows only to players who have never shared to any platform, and only
				// during the first four seconds after Start.
				if(shareSinaStatus == 0 && shareTencentStatus == 0 && shareRenrenStatus == 0)
				{
					if(Time.time - displayTime <= 4.0f)
					{
						GUI.DrawTexture(shareTipRect,shareTip);
					}
				}

				// Drawn last so that the dialog covers the list and the buttons.
				if(isShow)
				{
					ShowDialog(showNum);
				}
			}else{
				// The share view replaces the whole list with a full-screen background.
				GUI.DrawTexture(mainBgRect,shareBg);
				// Updated on every call so that each toggle shows the lock image while its
				// platform is bound and the unlock image otherwise.
				shareSinaStyle.normal.background = platforms[0].IsBinded ? shareLock : shareUnlock;
				shareTencentStyle.normal.background = platforms[1].IsBinded ? shareLock : shareUnlock;
				shareRenRenStyle.normal.background = platforms[2].IsBinded ? shareLock : shareUnlock;
				// Only platforms 0 and 1 have share buttons in this view. ShareAchievement itself
				// checks the binding and the network.
				if (GUI.Button(shareSinaBtnRect,string.Empty,shareSinaBtnStyle)) {
					ShareAchievement(0);
				}
				if (GUI.Button(shareTencentBtnRect,string.Empty,shareTencentBtnStyle)) {
					ShareAchievement(1);
				}
				// Each toggle logs a bound platform out, or clears IsSelected and starts
				// authorisation for an unbound one. The bound state read on the next call updates
				// its image.
				if (GUI.Button(shareSinaRect,string.Empty,shareSinaStyle)) {
					if (platforms [0].IsBinded) {
						platforms [0].Logout ();
					} else {
						platforms [0].IsSelected = false;
						platforms [0].Authorize ();
					}
				}
				if (GUI.Button(shareTencentRect,string.Empty,shareTencentStyle)) {
					if (platforms [1].IsBinded) {
						platforms [1].Logout ();
					} else {
						platforms [1].IsSelected = false;
						platforms [1].Authorize ();
					}
				}
				// Returns to the list view without sharing.
				if(GUI.Button(shareBtnRect,string.Empty,shareBtnStyle))
				{
					isShare = false;
				}
			}
		}
    }
	
	/// <summary>
	/// Maps showNum to a gold amount. Indices 0 to 24 follow the achievementList layout and 25 is
	/// the first-share reward, so showNum 9 gives 10000 and 25 gives 300. Any index outside 0 to 25
	/// leaves gold at 0.
	/// </summary>
	void ShowDialog(int num){
		if(isShow){
			GUI.DrawTexture(dialogBgRect,dialogBg);
			int gold = 0;
			switch(num){
			case 0:
				gold = 100;
				break;
			case 1:
				gold = 1500;
				break;
			case 2:
				gold= 5000;
				break;
			case 3:
				gold= 250;
				break;
			case 4:
				gold = 2000;
				break;
			case 5:
				gold = 5000;
				break;
			case 6:
				gold = 100;
				break;
			case 7:
				gold = 1000;
				break;
			case 8:
				gold = 5000;
				break;
			case 9:
				gold = 10000;
				break;
			case 10:
				gold = 200;
				break;
			case 11:
				gold = 2000;
				break;
			case 12:
				gold = 5000;
				break;
			case 13:
				gold = 15000;
				break;
			case 14:
				gold = 500;
				break;
			case 15:
				gold = 5000;
				break;
			case 16:
				gold = 20000;
				break;
			case 17:
				gold = 150;
				break;
			case 18:
				gold = 1500;
				break;
			case 19:
				gold = 15000;
				break;
			case 20:
				gold = 50000;
				break;
			case 21:
				gold = 250;
				break;
			case 22:
				gold = 2000;
				break;
			case 23:
				gold = 5000;
				break;
			case 24:
				gold = 30000;
				break;
			case 25:
				gold = 300;
				break;
			}
			// The amount label is placed relative to the confirm button: 80 design units right of
			// its left edge and 145 above its top.
			GUI.Label(new Rect(IknowBgRect.xMin + 80 * GUIConfig.scalingX,IknowBgRect.yMin - 145 * GUIConfig.scalingY,100 * GUIConfig.scalingX,100 * GUIConfig.scalingY),gold + "金币",getGoldStyle);
			
			// The payout reads the stored gold, adds the amount and writes it back with SetInt,
			// then closes the dialog. Flush is called only in SaveStatus.
			if(GUI.Button(IknowBgRect,string.Empty,IknowBtnStyle))
			{
				int goldCount = PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString ());
				goldCount += gold;
				PlayerGameStatusSys.SetInt(GameDataKey.Gold.ToString(),goldCount);
				isShow = false;
			}
		}
	}

    /// <summary>
    /// Serialises the first 25 states as value plus '#', giving "2#1#0#…#0#" with a trailing '#'.
    /// Concatenating onto the null start treats it as empty. Config.achievementList must hold at
    /// least 25 entries.
    /// </summary>
    private void SaveStatus()
    {
        string status = null;
        for (int i = 0; i < 25; i++)
        {
            status += Config.achievementList[i] + "#";
        }
        PlayerGameStatusSys.SetString(GameDataKey.AchievementStatus.ToString(), status);
        PlayerGameStatusSys.Flush();
    }

	/// <summary>
	/// Design units, later multiplied by GUIConfig scaling. Each group's first row lands 15 design
	/// units below its panel's top (17 for consecutive login): for example, 270 + 110 = 380 against
	/// a panel at 365. The four-tier bases are 440 lower than their rows because the layout offsets
	/// carry over.
	/// </summary>
	void GetScalePostion()
	{
		bgItemPostion = 110;
		iconPostion = 112;
		starBgY = 200;
		starY = 215;
		loginMainBgY = 365;
		comboLoginMainBgY = 755;
		totalCountDistanceMainBgY = 1150;
		overCarCountBgY = 1650;
		dailyMissionCompleteBgY = 2150;
		totalPlayTimeBgY = 2545;
		perfectOverCarCountBgY = 3050;
		
		loginY = 270;
		comboLoginY = 662;
		totalCountDistanceY = 725;
		overCarCountY = 1225;
		dailyMissionCompleteY = 2055;
		totalPlayTimeY = 2120;
		perfectOverCarCountY = 2625;
		
		mainBgX = 56;
		itemBgX = 72;
		descX = 196;
		progressX = 530;
	}

    /// <summary>
    /// Rebuilds Config.achievementList from storage, so any states held only in memory are
    /// discarded. It also loads the three share statuses.
    /// </summary>
    private void GetAchievementData()
    {
		Config.achievementList.Clear ();
        string status = PlayerGameStatusSys.GetString(GameDataKey.AchievementStatus.ToString(),string.Empty);
		// With no saved string, all 25 states start at 0 (not reached).
		if (status.Length <= 0) {
			for (int i = 0; i < 25; i++) {
				Config.achievementList.Add (0);
			}
		} else {
			// A string written by SaveStatus splits into 26 parts, and the trailing empty part is
			// ignored. Fewer than 25 parts makes the index throw, and a non-numeric part makes
			// int.Parse throw.
			string[] statuses = status.Split (new char[]{ '#' });
			for (int i = 0; i < 25; i++) {
				Config.achievementList.Add (int.Parse (statuses [i]));
			}
		}
		shareSinaStatus = PlayerGameStatusSys.GetInt(GameDataKey.shareSinaStatus.ToString(),0);
		shareTencentStatus = PlayerGameStatusSys.GetInt(GameDataKey.shareTencentStatus.ToString(),0);
		shareRenrenStatus = PlayerGameStatusSys.GetInt(GameDataKey.shareRenrenStatus.ToString(),0);
    }

    /// <summary>
    /// Copies the totals from MissionSys into Config, then for each category picks the highest tier
    /// reached, fills the percentages and raises states. A state only changes from 0 to 1, so
    /// claimed entries (2) stay claimed and a state never drops back if a total falls.
    /// </summary>
    private void LoadData()
    {
        // 获得评星总数
        Config.RateStarCount = MissionSys.GetTotalRate();

        // 获取登陆次数
        Config.LoginTimes = MissionSys.GetLoginTimes();

        // 获取连续登陆天数
        Config.ComboLoginTimes = MissionSys.GetComboLoginTimes();

        // 获取总里程
        Config.GameTotalDistance = MissionSys.GetTotalDistance();

        // 获取总超车数量
        Config.OverCarCount = MissionSys.GetOverCarCount();

        // 获取完成每日任务数量（所有）
        Config.CompleteDailyMissions = MissionSys.GetCompleteDailyMissions();

        //获取总游戏时间
        Config.GamePlayTotalTime = MissionSys.GetGamePlayTotalTime();

        // 获取完美超车次数
        Config.PerfectOverCarCount = MissionSys.GetPerfectOverCarCount();

		// Each tier's percentage is the total divided by its threshold, times 100, and a reached
		// tier is pinned to 100. A login count of 37 gives [100, 37, 3.7] and raises state 0 if it
		// was 0.
		if (Config.LoginTimes < 10) {
			loginTimes [0] = Config.LoginTimes / 10f * 100;
			loginTimes [1] = Config.LoginTimes / 100f * 100;
			loginTimes [2] = Config.LoginTimes / 1000f * 100;
		} else if(Config.LoginTimes >= 10 && Config.LoginTimes < 100) {
			loginTimes [0] = 100;
			loginTimes [1] = Config.LoginTimes / 100f * 100;
			loginTimes [2] = Config.LoginTimes / 1000f * 100;
			if(Config.achievementList[0] == 0){
				Config.achievementList[0] = 1;
			}
		} else if(Config.LoginTimes >= 100 && Config.LoginTimes < 1000) {
			loginTimes [0] = 100;
			loginTimes [1] = 100;
			loginTimes [2] = Config.LoginTimes / 1000f * 100;
			for(int i = 0 ; i < 2 ;i++){
				if(Config.achievementList[i] == 0){
					Config.achievementList[i] = 1;
				}
			}
		} else {
			loginTimes [0] = 100;
			loginTimes [1] = 100;
			loginTimes [2] = 100;
			for(int i = 0 ; i < 3 ;i++){
				if(Config.achievementList[i] == 0){
					Config.achievementList[i] = 1;
				}
			}
		}

		// Thresholds 3, 10 and 50 feed states 3 to 5. A streak of 7 gives [100, 70, 14].
		if (Config.ComboLoginTimes < 3) {
			comboLoginTimes [0] = Config.ComboLoginTimes / 3f * 100;
			comboLoginTimes [1] = Config.ComboLoginTimes / 10f * 100;
			comboLoginTimes [2] = Config.ComboLoginTimes / 50f * 100;
		} else if( Config.ComboLoginTimes >= 3 && Config.ComboLoginTimes < 10) {
			comboLoginTimes [0] = 100;
			comboLoginTimes [1] = Config.ComboLoginTimes / 10f * 100;
			comboLoginTimes [2] = Config.ComboLoginTimes / 50f * 100;
			if(Config.achievementList[3] == 0){
				Config.achievementList[3] = 1;
			}
		} else if( Config.ComboLoginTimes >= 10 && Config.ComboLoginTimes < 50) {
			comboLoginTimes [0] = 100;
			comboLoginTimes [1] =  100;
			comboLoginTimes [2] = Config.ComboLoginTimes / 50f * 100;
			for(int i = 3 ; i < 5 ;i++){
				if(Config.achievementList[i] == 0){
					Config.achievementList[i] = 1;
				}
			}
		} else {
			comboLoginTimes [0] = 100;
			comboLoginTimes [1] = 100;
			comboLoginTimes [2] = 100;
			for(int i = 3 ; i < 6 ;i++){
				if(Config.achievementList[i] == 0){
					Config.achievementList[i] = 1;
				}
			}
		}

		// The distance comparisons use floats. A total of 250 gives [100, 100, 25, 5] and raises
		// states 6 and 7.
		if (Config.GameTotalDistance < 10f) {
			totalCountDistances [0] = Config.GameTotalDistance / 10f * 100;
			totalCountDistances [1] = Config.GameTotalDistance / 100f * 100;
			totalCountDistances [2] = Config.GameTotalDistance / 1000f * 100;
			totalCountDistances [3] = Config.GameTotalDistance / 5000f * 100;
		} else if( Config.GameTotalDistance >= 10f && Config.GameTotalDistance < 100f) {
			totalCountDistances [0] = 100;
			totalCountDistances [1] = Config.GameTotalDistance / 100f * 100;
			totalCountDistances [2] = Config.GameTotalDistance / 1000f * 100;
			totalCountDistances [3] = Config.GameTotalDistance / 5000f * 100;
			if(Config.achievementList[6] == 0){
				Config.achievementList[6] = 1;
			}
		} else if( Config.GameTotalDistance >= 100f && Config.GameTotalDistance < 1000f) {
			totalCountDistances [0] = 100;
			totalCountDistances [1] = 100;
			totalCountDistances [2] = Config.GameTotalDistance / 1000f * 100;
			totalCountDistances [3] = Config.GameTotalDistance / 5000f * 100;
			for(int i = 6 ; i < 8 ;i++){
				if(Config.achievementList[i] == 0){
					Config.achievementList[i] = 1;
				}
			}
		}  else if( Config.GameTotalDistance >= 1000f && Config.GameTotalDistance < 5000f) {
			totalCountDistances [0] = 100;
			totalCountDistances [1] = 100;
			totalCountDistances [2] = 100;
			totalCountDistances [3] = Config.GameTotalDistance / 5000f * 100;
			for(int i = 6 ; i < 9 ;i++){
				if(Config.achievementList[i] == 0){
					Config.achievementList[i] = 1;
				}
			}
		} else{
			totalCountDistances [0] = 100;
			totalCountDistances [1] = 100;
			totalCountDistances [2] = 100;
			totalCountDistances [3] = 100;
			for(int i = 6 ; i < 10 ;i++){
				if(Config.achievementList[i] == 0){
					Config.achievementList[i] = 1;
				}
			}
		}

		// A total of 25000 gives [100, 100, 25, 2.5] and raises states 10 and 11. Anything at or
		// above 1000000 fills all four tiers.
		if (Config.OverCarCount < 1000) {
			overCarCounts [0] = Config.OverCarCount / 1000f * 100;
			overCarCounts [1] = Config.OverCarCount / 10000f * 100;
			overCarCounts [2] = Config.OverCarCount / 100000f * 100;
			overCarCounts [3] = Config.OverCarCount / 1000000f * 100;
		} else if( Config.OverCarCount >= 1000 && Config.OverCarCount < 10000) {
			overCarCounts [0] = 100;
			overCarCounts [1] = Config.OverCarCount / 10000f * 100;
			overCarCounts [2] = Config.OverCarCount / 100000f * 100;
			overCarCounts [3] = Config.OverCarCount / 1000000f * 100;
			if(Config.achievementList[10] == 0){
				Config.achievementList[10] = 1;
			}
		} else if( Config.OverCarCount >= 10000 && Config.OverCarCount < 100000) {
			overCarCounts [0] = 100;
			overCarCounts [1] = 100;
			overCarCounts [2] = Config.OverCarCount / 100000f * 100;
			overCarCounts [3] = Config.OverCarCount / 1000000f * 100;
			for(int i = 10 ; i < 12 ;i++){
				if(Config.achievementList[i] == 0){
					Config.achievementList[i] = 1;
				}
			}
		} else if( Config.OverCarCount >= 100000 && Config.OverCarCount < 1000000) {
			overCarCounts [0] = 100;
			overCarCounts [1] = 100;
			overCarCounts [2] = 100;
			overCarCounts [3] = Config.OverCarCount / 1000000f * 100;
			for(int i = 10 ; i < 13 ;i++){
				if(Config.achievementList[i] == 0){
					Config.achievementList[i] = 1;
				}
			}
		}  else{
			overCarCounts [0] = 100;
			overCarCounts [1] = 100;
			overCarCounts [2] = 100;
			overCarCounts [3] = 100;
			for(int i = 10 ; i < 14 ;i++){
				if(Config.achievementList[i] == 0){
					Config.achievementList[i] = 1;
				}
			}
		}

		// A total of 60 gives [100, 100, 12] and raises states 14 and 15.
		if (Config.CompleteDailyMissions < 5) {
			dailyMissionCompletes [0] = Config.CompleteDailyMissions / 5f * 100;
			dailyMissionCompletes [1] = Config.CompleteDailyMissions / 50f * 100;
			dailyMissionCompletes [2] = Config.CompleteDailyMissions / 500f * 100;
		} else if( Config.CompleteDailyMissions >= 5 && Config.CompleteDailyMissions < 50) {
			dailyMissionCompletes [0] = 100;
			dailyMissionCompletes [1] = Config.CompleteDailyMissions / 50f * 100;
			dailyMissionCompletes [2] = Config.CompleteDailyMissions / 500f * 100;
			if(Config.achievementList[14] == 0){
				Config.achievementList[14] = 1;
			}
		} else if( Config.CompleteDailyMissions >= 50 && Config.CompleteDailyMissions < 500) {
			dailyMissionCompletes [0] = 100;
			dailyMissionCompletes [1] = 100;
			dailyMissionCompletes [2] = Config.CompleteDailyMissions / 500f * 100;
			for(int i = 14 ; i < 16 ;i++){
				if(Config.achievementList[i] == 0){
					Config.achievementList[i] = 1;
				}
			}
		} else {
			dailyMissionCompletes [0] = 100;
			dailyMissionCompletes [1] = 100;
			dailyMissionCompletes [2] = 100;
			for(int i = 14 ; i < 17 ;i++){
				if(Config.achievementList[i] == 0){
					Config.achievementList[i] = 1;
				}
			}
		}
		
		// Thresholds are 1, 10, 100 and 1000 in the units of Config.GamePlayTotalTime. A value of
		// 0.5 gives [50, 5, 0.5, 0.05] and raises nothing.
		if (Config.GamePlayTotalTime < 1f) {
			totalPlayTimes [0] = Config.GamePlayTotalTime / 1f * 100;
			totalPlayTimes [1] = Config.GamePlayTotalTime / 10f * 100;
			totalPlayTimes [2] = Config.GamePlayTotalTime / 100f * 100;
			totalPlayTimes [3] = Config.GamePlayTotalTime / 1000f * 100;
		} else if( Config.GamePlayTotalTime >= 1f && Config.GamePlayTotalTime < 10f) {
			totalPlayTimes [0] = 100;
			totalPlayTimes [1] = Config.GamePlayTotalTime / 10f * 100;
			totalPlayTimes [2] = Config.GamePlayTotalTime / 100f * 100;
			totalPlayTimes [3] = Config.GamePlayTotalTime / 1000f * 100;
			if(Config.achievementList[17] == 0){
				Config.achievementList[17] = 1;
			}
		} else if( Config.GamePlayTotalTime >= 10 && Config.GamePlayTotalTime < 100f) {
			totalPlayTimes [0] = 100;
			totalPlayTimes [1] =  100;
			totalPlayTimes [2] = Config.GamePlayTotalTime / 100f * 100;
			totalPlayTimes [3] = Config.GamePlayTotalTime / 1000f * 100;
			for(int i = 17 ;i < 19 ;i++){
				if(Config.achievementList[i] == 0){
					Config.achievementList[i] = 1;
				}
			}
		} else if( Config.GamePlayTotalTime >= 100 && Config.GamePlayTotalTime < 1000f) {
			totalPlayTimes [0] = 100;
			totalPlayTimes [1] = 100;
			totalPlayTimes [2] = 100;
			totalPlayTimes [3] = Config.GamePlayTotalTime / 1000f * 100;
			for(int i = 17 ;i < 20 ;i++){
				if(Config.achievementList[i] == 0){
					Config.achievementList[i] = 1;
				}
			}
		}  else{
			totalPlayTimes [0] = 100;
			totalPlayTimes [1] = 100;
			totalPlayTimes [2] = 100;
			totalPlayTimes [3] = 100;
			for(int i = 17 ;i < 21 ;i++){
				if(Config.achievementList[i] == 0){
					Config.achievementList[i] = 1;
				}
			}
		}

		// A total of 1500 gives [100, 100, 100, 15] and raises states 21 to 23.
		if (Config.PerfectOverCarCount < 10) {
			perfectOverCarCounts [0] = Config.PerfectOverCarCount / 10f * 100;
			perfectOverCarCounts [1] = Config.PerfectOverCarCount / 100f * 100;
			perfectOverCarCounts [2] = Config.PerfectOverCarCount / 1000f * 100;
			perfectOverCarCounts [3] = Config.PerfectOverCarCount / 10000f * 100;
		} else if( Config.PerfectOverCarCount >= 10 && Config.PerfectOverCarCount < 100) {
			perfectOverCarCounts [0] = 100;
			perfectOverCarCounts [1] = Config.PerfectOverCarCount / 100f * 100;
			perfectOverCarCounts [2] = Config.PerfectOverCarCount / 1000f * 100;
			perfectOverCarCounts [3] = Config.PerfectOverCarCount / 10000f * 100;
			if(Config.achievementList[21] == 0){
				Config.achievementList[21] = 1;
			}
		} else if( Config.PerfectOverCarCount >= 100 && Config.PerfectOverCarCount < 1000) {
			perfectOverCarCounts [0] = 100;
			perfectOverCarCounts [1] =  100;
			perfectOverCarCounts [2] = Config.PerfectOverCarCount / 1000f * 100;
			perfectOverCarCounts [3] = Config.PerfectOverCarCount / 10000f * 100;
			for(int i = 21 ;i < 23 ;i++){
				if(Config.achievementList[i] == 0){
					Config.achievementList[i] = 1;
				}
			}
		} else if( Config.PerfectOverCarCount >= 1000 && Config.PerfectOverCarCount < 10000) {
			perfectOverCarCounts [0] = 100;
			perfectOverCarCounts [1] = 100;
			perfectOverCarCounts [2] = 100;
			perfectOverCarCounts [3] = Config.PerfectOverCarCount / 10000f * 100;
			for(int i = 21 ;i < 24 ;i++){
				if(Config.achievementList[i] == 0){
					Config.achievementList[i] = 1;
				}
			}
		}  else{
			perfectOverCarCounts [0] = 100;
			perfectOverCarCounts [1] = 100;
			perfectOverCarCounts [2] = 100;
			perfectOverCarCounts [3] = 100;
			for(int i = 21 ;i < 25 ;i++){
				if(Config.achievementList[i] == 0){
					Config.achievementList[i] = 1;
				}
			}
		}
    }
	
	/// <summary>
	/// Requires a bound platform and network access; otherwise it shows an Android tip through
	/// currentActivity's showTip and returns. It then stacks the title, the star-total strip, one
	/// strip per category that reached a tier, and a bottom strip into one PNG, and hands that file
	/// to OneKeyShare.
	/// </summary>
	void ShareAchievement(int plat){
		if(!platforms[plat].IsBinded){
			AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject> ("currentActivity");
			jo1.Call ("showTip", "请先绑定账户后再分享!");
			return;
		}
		
		if(Application.internetReachability == NetworkReachability.NotReachable){
			AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject> ("currentActivity");
			jo1.Call ("showTip", "检测到无网络，请检查网络!");
			return;
		}
		// Stored because onUpdateReturn has no other way to know which platform replied.
		platform = plat;
		int lineCount = 0;
		Texture2D target,titleTex,starTex,bottomTex;
		
		// These allocations are replaced by the Resources.Load results below. Every offset that
		// follows multiplies rows by 800, so the loaded strips must be 800 pixels wide.
		titleTex = new Texture2D(800, 312);
		starTex = new Texture2D(800, 100);
		bottomTex = new Texture2D(800, 108);

		titleTex = Resources.Load("Share/share_bg_title") as Texture2D;
		starTex = Resources.Load("Share/star") as Texture2D;
		bottomTex = Resources.Load("Share/share_bottom") as Texture2D;
		
		Color32[] titleColors, starColors, bottomColors;
		Color32[] loginColors = null;
		Color32[] comboLoginColors = null;
		Color32[] totalDistanceColors = null;
		Color32[] overCarCountColors = null;
		Color32[] dailyMissionCompleteColors = null;
		Color32[] totalPlayTimeColors = null;
		Color32[] perfectOverCarCountColors = null;
		
		// GetPixels32 returns pixels row by row from the bottom-left, with index = x + y × width.
		// All the index arithmetic below relies on that order.
		titleColors = titleTex.GetPixels32();
		starColors = starTex.GetPixels32();
		bottomColors = bottomTex.GetPixels32();
		
		// Two glyphs are drawn from the last two decimal digits. A total of 27 loads number_2 and
		// number_7, and a total of 127 also draws 2 and 7.
		if(Config.RateStarCount >=10){

			Texture2D totalRate10 = new Texture2D(23, 32);
			Texture2D totalRate1 = new Texture2D(23, 32);
			Texture2D totalRatekeTex = new Texture2D(33, 33);
			
			Color32[] totalRate10Colors, totalRate1Colors, totalRatekeColors;
			
			int starCountKeWei = Config.RateStarCount % 10;
			int starCountShiWei = (Config.RateStarCount / 10) % 10;

			totalRate1 =  Resources.Load("Share/number_" + starCountKeWei) as Texture2D;
			totalRate10 =  Resources.Load("Share/number_" + starCountShiWei) as Texture2D;
			totalRatekeTex =  Resources.Load("Share/number_ke") as Texture2D;
			
			totalRate10Colors = totalRate10.GetPixels32();
			totalRate1Colors = totalRate1.GetPixels32();
			totalRatekeColors = totalRatekeTex.GetPixels32();
			
			// Glyphs go on pixel row 30 of the star strip. The tens digit starts at column 630,
			// the units digit at 655, and the suffix glyph at 690; both digits are 23 pixels wide.
			int totalRateShiWeiOffsetX = 655, totalRateShiWeiOffsetY = 30;
			int totalRateShiWeiOffset =  totalRateShiWeiOffsetY * 800 + totalRateShiWeiOffsetX - 25;
			int totalRateKeWeiOffet = totalRateShiWeiOffsetY * 800 + totalRateShiWeiOffsetX;
			int totalRateKeOffset =totalRateShiWeiOffsetY * 800 + totalRateShiWeiOffsetX + 35;
			
			// Glyph pixel (i, j) lands at strip index j × 800 + offset + i and is blended by its
			// own alpha. Alpha 255 replaces the background pixel and alpha 0 keeps it.
			for(int i = 0 ;i < 23 ;i++){
				for(int j = 0; j < 32 ; j ++)
				{
					float a = totalRate10Colors[i+j * 23].a / 255.0f;
					float b = totalRate1Colors[i+j * 23].a / 255.0f;
					starColors[j*800+totalRateShiWeiOffset + i] = Color32.Lerp(starColors[j*800+totalRateShiWeiOffset + i],totalRate10Colors[i+j * 23],a);
					starColors[j*800+totalRateKeWeiOffet + i] = Color32.Lerp(starColors[j*800+totalRateKeWeiOffet + i],totalRate1Colors[i+j * 23],b);	
				}
			}
			
			// The suffix glyph is 33 by 33 pixels and is blended the same way, from the same base
			// row.
			for(int i = 0 ;i < 33 ;i++){
				for(int j = 0; j < 33 ; j ++)
				{
					float c = totalRatekeColors[i+j * 33].a / 255.0f;
					starColors[j*800+totalRateKeOffset + i] = Color32.Lerp(starColors[j*800+totalRateKeOffset + i],totalRatekeColors[i+j * 33],c);	
				}
			}
			
		}else{
			// Below 10 stars only the units digit is drawn, at column 645, with the suffix glyph
			// at 680.
			Texture2D totalRate1 = new Texture2D(23, 32);
			Texture2D totalRatekeTex = new Texture2D(33, 33);
			
			Color32[] totalRate1Colors, totalRatekeColors;
			
			int starCountKeWei = Config.RateStarCount % 10;

			totalRate1 =  Resources.Load("Share/number_" + starCountKeWei) as Texture2D;
			totalRatekeTex =  Resources.Load("Share/number_ke") as Texture2D;
			
			totalRate1Colors = totalRate1.GetPixels32();
			totalRatekeColors = totalRatekeTex.GetPixels32();
			
			int startRateKeWeiOffsetX = 645, startRateKeWeiOffsetY = 30;
			int startRatekeWeiOffset = startRateKeWeiOffsetY * 800 + startRateKeWeiOffsetX;
			int startRateKeOffset = startRateKeWeiOffsetY * 800 + startRateKeWeiOffsetX + 35;

			for(int i = 0 ;i < 23 ;i++){
				for(int j = 0; j < 32 ; j ++)
				{
					float a = totalRate1Colors[i+j * 23].a / 255.0f;
					starColors[j*800+startRatekeWeiOffset + i] = Color32.Lerp(starColors[j*800+startRatekeWeiOffset + i],totalRate1Colors[i+j * 23],a);	
				}
			}
			
			for(int i = 0 ;i < 33 ;i++){
				for(int j = 0; j < 33 ; j ++)
				{
					float c = totalRatekeColors[i+j * 33].a / 255.0f;
					starColors[j*800+startRateKeOffset + i] = Color32.Lerp(starColors[j*800+startRateKeOffset + i],totalRatekeColors[i+j * 33],c);	
				}
			}
		}
		
		// Each category adds at most one 800 × 100 strip, showing the highest tier reached, and
		// lineCount counts the strips added. A category below its first threshold adds nothing and
		// leaves its pixel array null.
		if(Config.LoginTimes >= 10 && Config.LoginTimes < 100){
			Texture2D loginTemp = new Texture2D(800, 100);
			loginTemp = Resources.Load("Share/login1") as Texture2D;
			loginColors = loginTemp.GetPixels32();
			lineCount++;
		} else if(Config.LoginTimes >= 100 && Config.LoginTimes < 1000){
			Texture2D loginTemp = new Texture2D(800, 100);
			loginTemp = Resources.Load("Share/login2") as Texture2D;
			loginColors = loginTemp.GetPixels32();
			lineCount++;
		}else if(Config.LoginTimes >= 1000){
			Texture2D loginTemp = new Texture2D(800, 100);
			loginTemp = Resources.Load("Share/login3") as Texture2D;
			loginColors = loginTemp.GetPixels32();
			lineCount++;
		}
		
		// Consecutive-login strips use the same thresholds as LoadData: 3, 10 and 50.
		if(Config.ComboLoginTimes >=3 && Config.ComboLoginTimes < 10){
			Texture2D comboLoginTemp = new Texture2D(800, 100);
			comboLoginTemp = Resources.Load("Share/comboLogin1") as Texture2D;
			comboLoginColors = comboLoginTemp.GetPixels32();
			lineCount++;
		} else if(Config.ComboLoginTimes >= 10 && Config.ComboLoginTimes < 50){
			Texture2D comboLoginTemp = new Texture2D(800, 100);
			comboLoginTemp = Resources.Load("Share/comboLogin2") as Texture2D;
			comboLoginColors = comboLoginTemp.GetPixels32();
			lineCount++;
		}else if(Config.ComboLoginTimes >= 50){
			Texture2D comboLoginTemp = new Texture2D(800, 100);
			comboLoginTemp = Resources.Load("Share/comboLogin3") as Texture2D;
			comboLoginColors = comboLoginTemp.GetPixels32();
			lineCount++;
		}
		
		// Distance strips use thresholds of 10, 100, 1000 and 5000.
		if(Config.GameTotalDistance >= 10f && Config.GameTotalDistance < 100f){
			Texture2D totalDistanceTemp = new Texture2D(800, 100);
			totalDistanceTemp = Resources.Load("Share/totalDistance1") as Texture2D;
			totalDistanceColors = totalDistanceTemp.GetPixels32();
			lineCount++;
		} else if(Config.GameTotalDistance >= 100f && Config.GameTotalDistance < 1000f){
			Texture2D totalDistanceTemp = new Texture2D(800, 100);
			totalDistanceTemp = Resources.Load("Share/totalDistance2") as Texture2D;
			totalDistanceColors = totalDistanceTemp.GetPixels32();
			lineCount++;
		}else if(Config.GameTotalDistance >= 1000f && Config.GameTotalDistance < 5000f){
			Texture2D totalDistanceTemp = new Texture2D(800, 100);
			totalDistanceTemp = Resources.Load("Share/totalDistance3") as Texture2D;
			totalDistanceColors = totalDistanceTemp.GetPixels32();
			lineCount++;
		}else if(Config.GameTotalDistance >= 5000f){
			Texture2D totalDistanceTemp = new Texture2D(800, 100);
			totalDistanceTemp = Resources.Load("Share/totalDistance4") as Texture2D;
			totalDistanceColors = totalDistanceTemp.GetPixels32();
			lineCount++;
		}
		
		// Overtaking strips use thresholds of 1000 up to 1000000.
		if(Config.OverCarCount >= 1000 && Config.OverCarCount < 10000){
			Texture2D overCarCountTemp = new Texture2D(800, 100);
			overCarCountTemp = Resources.Load("Share/overCarCount1") as Texture2D;
			overCarCountColors = overCarCountTemp.GetPixels32();
			lineCount++;
		} else if(Config.OverCarCount >= 10000 && Config.OverCarCount < 100000){
			Texture2D overCarCountTemp = new Texture2D(800, 100);
			overCarCountTemp = Resources.Load("Share/overCarCount2") as Texture2D;
			overCarCountColors = overCarCountTemp.GetPixels32();
			lineCount++;
		}else if(Config.OverCarCount >= 100000 && Config.OverCarCount < 1000000){
			Texture2D overCarCountTemp = new Texture2D(800, 100);
			overCarCountTemp = Resources.Load("Share/overCarCount3") as Texture2D;
			overCarCountColors = overCarCountTemp.GetPixels32();
			lineCount++;
		}else if(Config.OverCarCount >= 1000000){
			Texture2D overCarCountTemp = new Texture2D(800, 100);
			overCarCountTemp = Resources.Load("Share/overCarCount4") as Texture2D;
			overCarCountColors = overCarCountTemp.GetPixels32();
			lineCount++;
		}
		
		// Daily-mission strips use thresholds of 5, 50 and 500.
		if(Config.CompleteDailyMissions >= 5 && Config.CompleteDailyMissions < 50){
			Texture2D dailyMissionCompleteTemp = new Texture2D(800, 100);
			dailyMissionCompleteTemp = Resources.Load("Share/dailyMissionComplete1") as Texture2D;
			dailyMissionCompleteColors = dailyMissionCompleteTemp.GetPixels32();
			lineCount++;
		} else if(Config.CompleteDailyMissions >= 50 && Config.CompleteDailyMissions < 500){
			Texture2D dailyMissionCompleteTemp = new Texture2D(800, 100);
			dailyMissionCompleteTemp = Resources.Load("Share/dailyMissionComplete2") as Texture2D;
			dailyMissionCompleteColors = dailyMissionCompleteTemp.GetPixels32();
			lineCount++;
		}else if(Config.CompleteDailyMissions >= 500){
			Texture2D dailyMissionCompleteTemp = new Texture2D(800, 100);
			dailyMissionCompleteTemp = Resources.Load("Share/dailyMissionComplete3") as Texture2D;
			dailyMissionCompleteColors = dailyMissionCompleteTemp.GetPixels32();
			lineCount++;
		}
		
		// Play-time strips use thresholds of 1, 10, 100 and 1000.
		if(Config.GamePlayTotalTime >= 1f && Config.GamePlayTotalTime < 10f){
			Texture2D totalPlayTimeTemp = new Texture2D(800, 100);
			totalPlayTimeTemp = Resources.Load("Share/totalPlayTime1") as Texture2D;
			totalPlayTimeColors = totalPlayTimeTemp.GetPixels32();
			lineCount++;
		} else if(Config.GamePlayTotalTime >= 10f && Config.GamePlayTotalTime < 100f){
			Texture2D totalPlayTimeTemp = new Texture2D(800, 100);
			totalPlayTimeTemp = Resources.Load("Share/totalPlayTime2") as Texture2D;
			totalPlayTimeColors = totalPlayTimeTemp.GetPixels32();
			lineCount++;
		}else if(Config.GamePlayTotalTime >= 100f && Config.GamePlayTotalTime < 1000f){
			Texture2D totalPlayTimeTemp = new Texture2D(800, 100);
			totalPlayTimeTemp = Resources.Load("Share/totalPlayTime3") as Texture2D;
			totalPlayTimeColors = totalPlayTimeTemp.GetPixels32();
			lineCount++;
		}else if(Config.GamePlayTotalTime >= 1000f){
			Texture2D totalPlayTimeTemp = new Texture2D(800, 100);
			totalPlayTimeTemp = Resources.Load("Share/totalPlayTime4") as Texture2D;
			totalPlayTimeColors = totalPlayTimeTemp.GetPixels32();
			lineCount++;
		}
		
		// Perfect-overtaking strips use thresholds of 10, 100, 1000 and 10000.
		if(Config.PerfectOverCarCount >= 10 && Config.PerfectOverCarCount < 100){
			Texture2D perfectOverCarCountTemp = new Texture2D(800, 100);
			perfectOverCarCountTemp = Resources.Load("Share/perfectOverCar1") as Texture2D;
			perfectOverCarCountColors = perfectOverCarCountTemp.GetPixels32();
			lineCount++;
		} else if(Config.PerfectOverCarCount >= 100 && Config.PerfectOverCarCount < 1000){
			Texture2D perfectOverCarCountTemp = new Texture2D(800, 100);
			perfectOverCarCountTemp = Resources.Load("Share/perfectOverCar2") as Texture2D;
			perfectOverCarCountColors = perfectOverCarCountTemp.GetPixels32();
			lineCount++;
		}else if(Config.PerfectOverCarCount >= 1000 && Config.PerfectOverCarCount < 10000){
			Texture2D perfectOverCarCountTemp = new Texture2D(800, 100);
			perfectOverCarCountTemp = Resources.Load("Share/perfectOverCar3") as Texture2D;
			perfectOverCarCountColors = perfectOverCarCountTemp.GetPixels32();
			lineCount++;
		}else if(Config.PerfectOverCarCount >= 10000){
			Texture2D perfectOverCarCountTemp = new Texture2D(800, 100);
			perfectOverCarCountTemp = Resources.Load("Share/perfectOverCar4") as Texture2D;
			perfectOverCarCountColors = perfectOverCarCountTemp.GetPixels32();
			lineCount++;
		}

		Texture2D combinedTex;
		
		// With strips of 312, 100 and 108 pixels and three categories included, the height is 312
		// + 100 + 300 + 108 = 820.
		int height = titleTex.height + starTex.height + lineCount * starTex.height + bottomTex.height;
		
		combinedTex = new Texture2D(800, height);
		
		target = combinedTex;
		
		Color32[] targetColor = target.GetPixels32();
		
		// The image is built bottom-up: the bottom strip at index 0, then the category strips,
		// then the star strip, with the title on top. With three strips, the star strip starts at
		// 86400 + 240000 = 326400 and the title at 406400.
		titleColors.CopyTo(targetColor, bottomColors.Length + starColors.Length + starColors.Length * lineCount);
		starColors.CopyTo(targetColor, bottomColors.Length + starColors.Length * lineCount);
		// Decrementing before each copy places the first included category just under the star
		// strip and the last directly on the bottom strip. Each condition here must match the
		// union of that category's selection branches above; otherwise a null array is copied or
		// lineCount goes negative.
		if(Config.LoginTimes >= 10){
			lineCount--;
			loginColors.CopyTo(targetColor,bottomColors.Length + starColors.Length * lineCount);
		}
		if(Config.ComboLoginTimes >= 3){
			lineCount--;
			comboLoginColors.CopyTo(targetColor,bottomColors.Length + starColors.Length * lineCount);
		}
		if(Config.GameTotalDistance >= 10f){
			lineCount--;
			totalDistanceColors.CopyTo(targetColor,bottomColors.Length + starColors.Length * lineCount);
		}
		if(Config.OverCarCount >= 1000){
			lineCount--;
			overCarCountColors.CopyTo(targetColor,bottomColors.Length + starColors.Length * lineCount);
		}
		if(Config.CompleteDailyMissions >= 5){
			lineCount--;
			dailyMissionCompleteColors.CopyTo(targetColor,bottomColors.Length + starColors.Length * lineCount);
		}
		if(Config.GamePlayTotalTime >= 1f){
			lineCount--;
			totalPlayTimeColors.CopyTo(targetColor,bottomColors.Length + starColors.Length * lineCount);
		}
		if(Config.PerfectOverCarCount >= 10){
			lineCount--;
			perfectOverCarCountColors.CopyTo(targetColor,bottomColors.Length + starColors.Length * lineCount);
		}
		// The bottom strip fills indices 0 to 86399 when it is 108 rows high.
		bottomColors.CopyTo(targetColor,0);
		
		// Writes the combined pixels back and uploads them before encoding.
		target.SetPixels32(targetColor);
		target.Apply();
		
		// Each share overwrites hello.png in persistentDataPath. OneKeyShare reads the same path,
		// so the two names must stay the same. Only the combined texture is destroyed afterwards.
		File.WriteAllBytes (Application.persistentDataPath + "/hello.png", target.EncodeToPNG ());
		Destroy (target);
		
		OneKeyShare (plat);
	}
	
	/// <summary>
	/// If Config.shareUrl is empty, a fixed default URL is used and kept in Config. The text plus
	/// the URL and the saved image are posted only to the chosen platform, and only if it is still
	/// bound.
	/// </summary>
	void OneKeyShare ( int plat ) {
		if (Config.shareUrl.Equals (string.Empty) || Config.shareUrl == string.Empty) {
			Config.shareUrl = "http://www.game-studio.example/android_game.html";
		}
		switch (plat) {
		case 0:
			if( platforms[0].IsBinded){
				SinaWeibo.instance.ShareWithImage (Config.shareText + Config.shareUrl, Application.persistentDataPath+"/hello.png");
			}
			break;
		case 1:
			if (platforms [1].IsBinded) {
				TencentWeibo.instance.ShareWithImage (Config.shareText + Config.shareUrl, Application.persistentDataPath+"/hello.png");
			}
			break;
		case 2:
			if (platforms [2].IsBinded) {
				// string.Format fills any {0} placeholder in the share text with the current time.
				// The Renren call also passes fixed title, description and link strings.
				string message = string.Format(Config.shareText + Config.shareUrl, DateTime.Now.ToString());
				Renren.instance.ShareWithImage ("3D MOTO2", "Desc", "http://www.game-studio.example", message, Application.persistentDataPath+"/hello.png");
			}
			break;
		}
	}

	/// <summary>
	/// Uses the stored platform index to pick a message. The first successful share to each
	/// platform opens the 300-gold dialog (showNum 25) and saves status 1, so later shares pay
	/// nothing. A success also closes the share view, while a failure leaves it open. The tip is
	/// shown either way.
	/// </summary>
	public void onUpdateReturn(UniShare.ResponseResult res) {
		string str = null;
		if (res.returnType == UniShare.ReturnType.Success) {
			switch (platform) {
			case 0:
				str = "新浪微博分享成功";
				if(shareSinaStatus == 0)
				{
					isShow = true;
					showNum = 25;
					shareSinaStatus = 1;
					PlayerGameStatusSys.SetInt(GameDataKey.shareSinaStatus.ToString(),1);
				}
				isShare = false;
				break;
			case 1:
				str = "腾讯微博分享成功";
				if(shareTencentStatus == 0)
				{
					isShow = true;
					showNum = 25;
					shareTencentStatus = 1;
					PlayerGameStatusSys.SetInt(GameDataKey.shareTencentStatus.ToString(),1);
				}
				isShare = false;
				break;
			case 2:
				str = "人人网分享成功";
				if(shareRenrenStatus == 0)
				{
					isShow = true;
					showNum = 25;
					shareRenrenStatus = 1;
					PlayerGameStatusSys.SetInt(GameDataKey.shareRenrenStatus.ToString(),1);
				}
				isShare = false;
				break;
			default:
				break;
			}
		} else {
			str = "分享出现问题";
		}
		// With a platform index outside 0 to 2, a success leaves str null, and that null is what
		// gets passed to showTip.
		AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject> ("currentActivity");
		jo1.Call ("showTip", str);
	}
}

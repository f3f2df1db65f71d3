/*
 * Runs the in-game HUD for a play session. Start sizes every on-screen rectangle from the screen
 * resolution, sets the task mode and builds the text styles. Update hit-tests touches against the
 * power-up buttons and steps each active power-up's countdown. OnGUI draws the first-time help
 * screen, the pause button, the currency counters, the power-up buttons with their countdown
 * overlays, and the task-specific distance and timer read-outs. Update and OnGUI share state
 * through the static itemDic, which OnGUI fills when isItemDic is set and Update clears after a
 * button is used, and through the static index1–index4 counters and running flags. Start must run
 * first because it builds itemRects, itemNames, hasShowHelp and the styles the other two read.
 */
using UnityEngine;
using System.Collections.Generic;
public class GUIMainPage : MonoBehaviour
{
    private int secondCount = 60;
    private int minuteCount = 2;
    public  Texture2D pauseBtn;
    public Texture2D goldBg;
    public Texture2D itemBg;
    public Texture2D dailyMissionTipBg;
    public Texture2D lodestoneBg;
    public Texture2D nitrogenBg;
    public Texture2D invincibleBg;
    public Texture2D timeBg;
    public Texture2D timeLimitDistanceBg;
    public Texture2D timeLimitTimeBg;
    public Texture2D emeraldBg;
    public Texture2D textBg;
    /// <summary>
    /// Indexed in the same order as itemNames: Lodestone, Nitrogen, Invincible, Time.
    /// </summary>
    public Texture2D[] itemTextures;

    private Rect pauseRect;
    private Rect goldBgRect;
    private Rect goldTextRect;
    private Rect dailyMissionTipBgRect;
    private Rect dailyMissionTipTextBgRect;
    private Rect lodestoneBgRect;
    private Rect nitrogenBgRect;
    private Rect invincibleBgRect;
    private Rect timeBgRect;
    private Rect timeLimitDistanceRect;
    private Rect timeLimitTimeRect;
    private Rect timeLimitDistanceBgRect;
    private Rect timeLimitTimeBgRect;
    private Rect saveMeRect;
    private Rect emeraldBgRect;
    private Rect emeraldTextRect;
    private Rect textBg1Rect;
    private Rect textBg2Rect;
    private Rect helpRect;

    public Font dailyMissionFont;
    public Font FZZYJW;


    public GUIStyle pauseStyle;
    public GUIStyle goldTextStyle;
    public GUIStyle itemCountStyle;
    private GUIStyle dailyMissionLetterStyle;
    private GUIStyle dailyMissionLetterCompleteStyle;
    private GUIStyle timeLimitDistanceStyle;
    private GUIStyle timeLimitTimeStyle;
    private GUIStyle saveMeStyle;

    /// <summary>
    /// Frame positions in the loadings sequence for the four power-ups, in the order Lodestone,
    /// Nitrogen, Invincible, Time. Zero means no countdown is showing, and Update treats all four
    /// being zero as the point to clear Config.isPublic.
    /// </summary>
    public static int index1, index2, index3, index4;
    /// <summary>
    /// Time of the last countdown step for each power-up, compared against interval1–interval4 in
    /// Update.
    /// </summary>
    private float gameTime1;
    private float gameTime2;
    private float gameTime3;
    private float gameTime4;
    /// <summary>
    /// Button rectangle per item name, hit-tested by Update and read by OnGUI for overlays. It is
    /// static, so it outlives this component and is shared with any other reader of
    /// GUIMainPage.itemDic.
    /// </summary>
    public static Dictionary<string,Rect> itemDic = new Dictionary<string, Rect>();
    /// <summary>
    /// Seconds each loadings frame stays up, set in Start as duration divided by frame count. For
    /// example, a duration of 10 with 5 frames steps every 2 seconds, so the full sequence spans
    /// about the duration.
    /// </summary>
    private float interval1, interval2, interval3, interval4;

    /// <summary>
    /// True while the matching power-up is running. A touch in Update sets it, and it is cleared
    /// when its countdown wraps or by SetDefault.
    /// </summary>
    public static bool isLodestone, isNitrogen, isInvincible, isTime;

    /// <summary>
    /// Countdown animation frames; the array length sets how many steps each power-up countdown
    /// takes.
    /// </summary>
    public Texture2D[] loadings; 
    private float tipTime = 0;
    /// <summary>
    /// Lets the low-time signal in OnGUI fire once each time the TimeLimit clock drops to 10 or
    /// below, and rearms when the clock is above 10.
    /// </summary>
    private bool isTipFirst = true;
    /// <summary>
    /// Additional Powerup buttons
    /// </summary>
    private Rect[] itemRects,oriItemRects;
    private string[] itemNames;
    private float gameTime;
    /// <summary>
    /// Last time string shown in TimeLimit mode, kept so it can be redrawn frozen while
    /// Config.isPauseTime holds.
    /// </summary>
    private string ambulanceTime;
    /// <summary>
    /// Seconds after GameInfo.start_time before Update accepts touches and runs countdowns.
    /// </summary>
    private float time;
    /// <summary>
    /// Rectangle of the button last used for each item, recorded when a touch activates it.
    /// </summary>
    private Rect itemHistoryByLodeStoneRect;
    private Rect itemHistoryByNitrogenRect;
    private Rect itemHistoryByInvincibleRect;
    private Rect itemHistoryByTimeRect;
    /// <summary>
    /// Help images indexed by task group; OnGUI has the mapping.
    /// </summary>
    public Texture[] helpTextures;
    private bool showHelp;
    /// <summary>
    /// Six persisted "true"/"false" flags, one per task type, recording whether that task's help
    /// screen has been dismissed. OnGUI holds the index mapping.
    /// </summary>
    private string[] hasShowHelp;
    void Start()
    {
        DataTrack.TrackView("PlayGame");
        // The cached factory instance is cleared before GetInstance, so the call starts from no
        // stored reference.
        ComponentFactory.instance = null;
        ComponentFactory.GetInstance();
        PersonInit();

        showHelp = false;
        // Records the moment this task began in shared config.
        Config.taskTime = Time.time;

        //解除游戏暂停状态
        Time.timeScale = 1f;
        // Forwards each of the six known task types to the task system unchanged; any other value
        // leaves the task mode as it was.
        if (Config.currentTaskType == TaskType.Standard1)
        {
            ComponentFactory.taskSystem.setTaskMode(TaskType.Standard1);
        }
        else if (Config.currentTaskType == TaskType.Standard2)
        {
            ComponentFactory.taskSystem.setTaskMode(TaskType.Standard2);
        }
        else if (Config.currentTaskType == TaskType.Distance1)
        {
            ComponentFactory.taskSystem.setTaskMode(TaskType.Distance1);
        }
        else if (Config.currentTaskType == TaskType.Distance2)
        {
            ComponentFactory.taskSystem.setTaskMode(TaskType.Distance2);
        }
        else if (Config.currentTaskType == TaskType.Distance3)
        {
            ComponentFactory.taskSystem.setTaskMode(TaskType.Distance3);
        }
        else if (Config.currentTaskType == TaskType.TimeLimit)
        {
            ComponentFactory.taskSystem.setTaskMode(TaskType.TimeLimit);
        }
        //初始化游戏区域
        GUIConfig.centreVector = new Vector2(Screen.width / 2, Screen.height / 2);
        // A screen at least as large as the maximum background in both axes keeps a scale of 1.
        // Otherwise each axis scales by screen size over the standard background size. Most
        // rectangles below use scalingX for both width and height so textures keep their aspect
        // ratio, while some boxes use scalingY for height.
        if (Screen.height >= GUIConfig.maxBGHeight && Screen.width >= GUIConfig.maxBGWidth)
        {
            GUIConfig.scalingX = 1f;
            GUIConfig.scalingY = 1f;
        }
        else
        {

            GUIConfig.scalingX = Screen.width / GUIConfig.standardBGWidth;
            GUIConfig.scalingY = Screen.height / GUIConfig.standardBGHeight;
        }
        helpRect = new Rect(0, 0, Screen.width, Screen.height);
        // The pause button sits flush with the right edge, a third of its scaled height down from
        // the top.
        pauseRect = new Rect(Screen.width - pauseBtn.width * GUIConfig.scalingX, pauseBtn.height * GUIConfig.scalingX / 3, pauseBtn.width * GUIConfig.scalingX, pauseBtn.height * GUIConfig.scalingX);
        // The gold icon starts half its scaled width from the left edge and 4.7 of its scaled
        // heights down.
        goldBgRect = new Rect(goldBg.width * GUIConfig.scalingX / 2,
                              (goldBg.height) * GUIConfig.scalingX * 4.7f,
                              goldBg.width * GUIConfig.scalingX, goldBg.height * GUIConfig.scalingX);
        // goldBgRect.x is half an icon width, so tripling it gives one and a half widths, which is
        // the icon's right edge. For example, a 40-unit icon at x 20 spans 20–60, and the text
        // starts at 60.
        goldTextRect = new Rect(goldBgRect.x * 3, goldBgRect.y,  100 * GUIConfig.scalingX, 30 * GUIConfig.scalingY);
        // The emerald row sits one emerald height below the gold row and 10 scaled units further
        // left. Its text is nudged left by the same amount.
        emeraldBgRect = new Rect(goldBgRect.x - 10 * GUIConfig.scalingX,
                              goldBgRect.y + emeraldBg.height * GUIConfig.scalingY,
                              emeraldBg.width * GUIConfig.scalingX, emeraldBg.height *GUIConfig.scalingY);
        emeraldTextRect = new Rect(goldBgRect.x * 3 - 10 * GUIConfig.scalingX, emeraldBgRect.y + 7 * GUIConfig.scalingY,  100 * GUIConfig.scalingX, 30 * GUIConfig.scalingY);
        // Backing strips for the gold and emerald counters run from the left edge. The first is
        // set slightly above the gold icon, at 4.5 rather than 4.7 heights.
        textBg1Rect = new Rect(0, (goldBg.height) * GUIConfig.scalingX * 4.5f, textBg.width * GUIConfig.scalingX, textBg.height * GUIConfig.scalingY);
        textBg2Rect = new Rect(0, goldBgRect.y + emeraldBg.height * GUIConfig.scalingY, textBg.width * GUIConfig.scalingX, textBg.height * GUIConfig.scalingY);
        // The tip banner is centred horizontally at the top. Its text box is shifted 30 scaled
        // units right of the banner's left edge.
        dailyMissionTipBgRect = new Rect(GUIConfig.centreVector.x - dailyMissionTipBg.width / 2 * GUIConfig.scalingX,
                                    0,
                                    dailyMissionTipBg.width * GUIConfig.scalingX, dailyMissionTipBg.height * GUIConfig.scalingX);
        dailyMissionTipTextBgRect = new Rect(GUIConfig.centreVector.x - (dailyMissionTipBg.width / 2 - 30) * GUIConfig.scalingX,
                                    0,
                                    dailyMissionTipBg.width * GUIConfig.scalingX, dailyMissionTipBg.height * GUIConfig.scalingX);
        // Places the power-up column on the left or right depending on the input control setting.
        // This must come after goldBgRect and pauseRect exist, because both methods read them, and
        // before itemRects and oriItemRects are filled below.
        if (Config.inputControl == 1)
        {
            LeftItemRect();
        }
        else
        {
            RightItemRect();
        }
        // Task read-outs stack under the pause button: distance 100 and time 148 scaled units
        // below it. Each has a background offset up and left from its text.
        timeLimitDistanceRect = new Rect(pauseRect.x + 10 * GUIConfig.scalingX, pauseRect.y + 100 * GUIConfig.scalingY, 100 * GUIConfig.scalingX, 30 * GUIConfig.scalingY);
        timeLimitTimeRect = new Rect(pauseRect.x + 20 * GUIConfig.scalingX, pauseRect.y + 148 * GUIConfig.scalingY, 100 * GUIConfig.scalingX, 30 * GUIConfig.scalingY);
        timeLimitDistanceBgRect = new Rect(pauseRect.x + 20 * GUIConfig.scalingX - timeLimitDistanceBg.width * GUIConfig.scalingX / 2.75f, timeLimitDistanceRect.y - timeLimitDistanceBg.height * GUIConfig.scalingX / 4.3f, timeLimitDistanceBg.width * GUIConfig.scalingX, timeLimitDistanceBg.height * GUIConfig.scalingX);
        timeLimitTimeBgRect = new Rect(pauseRect.x + 20 * GUIConfig.scalingX - timeLimitTimeBg.width * GUIConfig.scalingX / 2.75f, pauseRect.y + 150 * GUIConfig.scalingY - timeLimitTimeBg.height * GUIConfig.scalingX / 4.3f, timeLimitTimeBg.width * GUIConfig.scalingX, timeLimitTimeBg.height * GUIConfig.scalingX);
        // Save-me countdown box, 50 scaled units square, centred horizontally and 200 scaled units
        // above screen centre.
        saveMeRect = new Rect((Screen.width - 50 * GUIConfig.scalingX) / 2, (Screen.height - 400 * GUIConfig.scalingY) / 2, 50 * GUIConfig.scalingX, 50 * GUIConfig.scalingY);
        // Count of collected daily-mission letters, used by OnGUI to size the highlighted prefix
        // of the tip text.
        Config.letterCount = PlayerGameStatusSys.GetInt(GameDataKey.Letter.ToString(), 0);
        // The two letter styles share font, size and alignment and differ only in colour, so the
        // highlighted prefix drawn over the grey full text lines up exactly.
        dailyMissionLetterStyle = new GUIStyle();
        dailyMissionLetterStyle.fontSize = (int)(45 * GUIConfig.scalingX);
        dailyMissionLetterStyle.font = dailyMissionFont;
        dailyMissionLetterStyle.normal.textColor = Color.gray;
        dailyMissionLetterStyle.alignment = TextAnchor.MiddleLeft;

        dailyMissionLetterCompleteStyle = new GUIStyle();
        dailyMissionLetterCompleteStyle.fontSize = (int)(45 * GUIConfig.scalingX);
        dailyMissionLetterCompleteStyle.font = dailyMissionFont;
        dailyMissionLetterCompleteStyle.normal.textColor = Color.yellow;
        dailyMissionLetterCompleteStyle.alignment = TextAnchor.MiddleLeft;

        // Font sizes scale with scalingX so text grows along with the button textures.
        itemCountStyle = new GUIStyle();
        itemCountStyle.fontSize = (int)(25 * GUIConfig.scalingX);
        itemCountStyle.font = FZZYJW;
        itemCountStyle.normal.textColor = Color.white;
        itemCountStyle.alignment = TextAnchor.MiddleCenter;

        timeLimitDistanceStyle = new GUIStyle();
        timeLimitDistanceStyle.fontSize = (int)(30 * GUIConfig.scalingX);
        timeLimitDistanceStyle.normal.textColor = new Color(1f, 0.87f, 0f);
        timeLimitDistanceStyle.alignment = TextAnchor.MiddleCenter;
        timeLimitDistanceStyle.fontStyle = FontStyle.Bold;


        timeLimitTimeStyle = new GUIStyle();
        timeLimitTimeStyle.fontSize = (int)(30 * GUIConfig.scalingX);
        timeLimitTimeStyle.normal.textColor = new Color(1f, 0.87f, 0f);
        timeLimitTimeStyle.alignment = TextAnchor.MiddleCenter;
        timeLimitTimeStyle.fontStyle = FontStyle.Bold;

        saveMeStyle = new GUIStyle();
        saveMeStyle.font = FZZYJW;
        saveMeStyle.fontSize = (int)(100 * GUIConfig.scalingX);
        saveMeStyle.normal.textColor = new Color(1f, 0.87f, 0f);
        saveMeStyle.alignment = TextAnchor.MiddleCenter;
        saveMeStyle.fontStyle = FontStyle.Bold;

        // One loadings frame per interval, so each power-up's overlay animation spans its
        // configured duration. Time uses Config.TimeAdd as its duration.
        interval1 = Config.lodestoneDuration / loadings.Length;
        interval2 = Config.nitrogenDuration / loadings.Length;
        interval3 = Config.invincibleDuration / loadings.Length;
        interval4 = Config.TimeAdd / loadings.Length;

        // Rect is a struct, so both arrays hold copies. Repositioning itemRects in OnGUI, or later
        // calls to LeftItemRect/RightItemRect, leave oriItemRects at these Start positions. Array
        // order must match itemNames, itemTextures and the index1–index4 order.
        itemRects = new Rect[]{ lodestoneBgRect, nitrogenBgRect, invincibleBgRect, timeBgRect };
        oriItemRects = new Rect[]{ lodestoneBgRect, nitrogenBgRect, invincibleBgRect, timeBgRect };
        // The item names double as itemDic keys and as the keys for item counts in
        // PlayerGameStatusSys.
        itemNames = new string[] { ItemType.Lodestone.ToString(), ItemType.Nitrogen.ToString(), ItemType.Invincible.ToString(), ItemType.Time.ToString()};
        // The default holds six false flags. SetHelpIsShow writes a trailing '|', which
        // RemoveEmptyEntries drops so the array keeps six entries.
        hasShowHelp = PlayerGameStatusSys.GetString(GameDataKey.HasShownHelp.ToString(), "false|false|false|false|false|false").Split(new char[]{'|'},System.StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// Set true whenever itemDic must be rebuilt. On its next pass OnGUI adds every visible button
    /// once and then clears the flag, so Add never meets a duplicate key.
    /// </summary>
    public static bool isItemDic= true;
    /// <summary>
    /// Left layout: a column at the gold icon's x. The first slot is one icon height below a
    /// quarter of the screen height, and later slots are 1.5, 3 and 4.5 icon heights below the
    /// first.
    /// </summary>
    public void LeftItemRect()
    {
        lodestoneBgRect = new Rect(goldBgRect.x, Screen.height / 4 + lodestoneBg.height * GUIConfig.scalingX ,
                                     lodestoneBg.width * GUIConfig.scalingX, lodestoneBg.height * GUIConfig.scalingX);

        nitrogenBgRect = new Rect(goldBgRect.x, lodestoneBgRect.y + nitrogenBg.height * GUIConfig.scalingX * 1.5f,
                                     nitrogenBg.width * GUIConfig.scalingX, nitrogenBg.height * GUIConfig.scalingX);

        invincibleBgRect = new Rect(goldBgRect.x, lodestoneBgRect.y + invincibleBg.height * GUIConfig.scalingX * 3f,
                                       invincibleBg.width * GUIConfig.scalingX, invincibleBg.height * GUIConfig.scalingX);

        timeBgRect = new Rect(goldBgRect.x, lodestoneBgRect.y + timeBg.height * GUIConfig.scalingX * 4.5f,
                                 timeBg.width * GUIConfig.scalingX, timeBg.height * GUIConfig.scalingX);
        isItemDic = true;
    }

    /// <summary>
    /// Right layout: the same vertical spacing as LeftItemRect, at 1.05 times the pause button's x.
    /// Both methods ask OnGUI to rebuild itemDic.
    /// </summary>
    public void RightItemRect()
    {
        lodestoneBgRect = new Rect(pauseRect.x * 1.05f, Screen.height / 4 + lodestoneBg.height * GUIConfig.scalingX ,
                                   lodestoneBg.width * GUIConfig.scalingX, lodestoneBg.height * GUIConfig.scalingX);

        nitrogenBgRect = new Rect(pauseRect.x * 1.05f, lodestoneBgRect.y + nitrogenBg.height * GUIConfig.scalingX * 1.5f,
                                     nitrogenBg.width * GUIConfig.scalingX, nitrogenBg.height * GUIConfig.scalingX);
        invincibleBgRect = new Rect(pauseRect.x * 1.05f, lodestoneBgRect.y + invincibleBg.height * GUIConfig.scalingX * 3f,
                                       invincibleBg.width * GUIConfig.scalingX, invincibleBg.height * GUIConfig.scalingX);
        timeBgRect = new Rect(pauseRect.x * 1.05f, lodestoneBgRect.y + timeBg.height * GUIConfig.scalingX * 4.5f,
                                 timeBg.width * GUIConfig.scalingX, timeBg.height * GUIConfig.scalingX);
        isItemDic = true;
    }
    // Update is called once per frame
    void Update()
    {
        // Touches and countdowns wait for the save-me delay after a revive, or 2 seconds after
        // start otherwise.
        if (Config.isSaveMe)
        {
            time = Config.saveMeTime;
        }
        else
        {
            time = 2f;
        }
        if ((Time.time - GameInfo.start_time) > time)
        {
            if ((Config.CurrentMode == GameMode.MainPlayMode))
            {
                foreach (Touch touch in Input.touches)
                {

                    // Only touches that finished this frame count, so a button fires on release.
                    if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                    {

                        // Touch positions have their origin at the bottom-left while GUI
                        // rectangles use the top-left, hence the flip against Screen.height.
                        Vector2 touchPoint = new Vector2(touch.position.x, Screen.height - touch.position.y);
                        // Iterates over a copy because a successful use clears itemDic inside the
                        // loop, which would break enumeration of the live dictionary.
                        foreach (KeyValuePair<string,Rect> item in new List<KeyValuePair<string,Rect>>(itemDic))
                        {
                           
                            // An item fires only when the player owns at least one, the touch
                            // lands in its button, it is not already running and the player has
                            // not crashed.
                            if (item.Key.Equals(ItemType.Lodestone.ToString()) && PlayerGameStatusSys.GetInt(ItemType.Lodestone.ToString()) > 0)
                            {
                                if (item.Value.Contains(touchPoint) && !isLodestone && !Config.isCrash)
                                {
                                    isLodestone = true;
                                    DataTrack.TrackEvent("Item", "LodeStone", "Use");
                                    ComponentFactory.taskSystem.UseItems(ItemType.Lodestone);
                                    // RemoveItem is skipped when this item's isUseItemAndPublicBy
                                    // flag is already set.
                                    if (!Config.isUseItemAndPublicByLodestone)
                                    {
                                        ComponentFactory.staticObstacleGen.RemoveItem(ItemType.Lodestone);
                                    }
                                    // Clearing the dictionary and setting isItemDic makes the next
                                    // OnGUI rebuild the button stack from current counts.
                                    itemDic.Clear();
                                    isItemDic = true;
                                    itemHistoryByLodeStoneRect = item.Value;
                                }
                            }
                            else if (item.Key.Equals(ItemType.Nitrogen.ToString()) && PlayerGameStatusSys.GetInt(ItemType.Nitrogen.ToString()) > 0)
                            {
                                if (item.Value.Contains(touchPoint) && !isNitrogen && !Config.isCrash)
                                {
                                    isNitrogen = true;
                                    DataTrack.TrackEvent("Item", "Nitrogen", "Use");
                                    ComponentFactory.taskSystem.UseItems(ItemType.Nitrogen);
                                    // Nitrogen also sets the input controller's isN2o flag, which
                                    // is cleared again when its countdown ends.
                                    InputController.isN2o = true;
                                    if (!Config.isUseItemAndPublicByNitrogen)
                                    {
                                        ComponentFactory.staticObstacleGen.RemoveItem(ItemType.Nitrogen);
                                    }
                                    itemDic.Clear();
                                    isItemDic = true;
                                    itemHistoryByNitrogenRect = item.Value;
                                }
                            }
                            else if (item.Key.Equals(ItemType.Invincible.ToString()) && PlayerGameStatusSys.GetInt(ItemType.Invincible.ToString()) > 0)
                            {
                                if (item.Value.Contains(touchPoint) && !isInvincible && !Config.isCrash)
                                {
                                    isInvincible = true;
                                    DataTrack.TrackEvent("Item", "Invincible", "Use");
                                    ComponentFactory.taskSystem.UseItems(ItemType.Invincible);
                                    if (!Config.isUseItemAndPublicByInvincible)
                                    {
                                        ComponentFactory.staticObstacleGen.RemoveItem(ItemType.Invincible);
                                    }
                                    itemDic.Clear();
                                    isItemDic = true;
                                    itemHistoryByInvincibleRect = item.Value;
                                }
                            }
                            else if (item.Key.Equals(ItemType.Time.ToString()) && PlayerGameStatusSys.GetInt(ItemType.Time.ToString()) > 0)
                            {
                                if (item.Value.Contains(touchPoint) && !isTime && !Config.isCrash)
                                {
                                    isTime = true;
                                    DataTrack.TrackEvent("Item", "Time", "Use");
                                    ComponentFactory.taskSystem.UseItems(ItemType.Time);
                                    if (!Config.isUseItemAndPublicByTime)
                                    {
                                        ComponentFactory.staticObstacleGen.RemoveItem(ItemType.Time);
                                    }
                                    itemDic.Clear();
                                    isItemDic = true;
                                    itemHistoryByTimeRect = item.Value;
                                }
                            }

                        }
                    }
                }

                // Each active power-up advances one loadings frame per interval. On stepping past
                // the last frame it wraps to 0, ends the effect and clears its shared config
                // flags; with 5 frames, the fifth step resets the index.
                if (isLodestone && (Time.time - gameTime1) > interval1)
                {	
                    index1++;
                    if (index1 > loadings.Length - 1)
                    {
                        index1 = 0;
                        isLodestone = false;
                        // Ending Lodestone disables the Lodestone component on every object tagged
                        // gold, checking each for null first.
                        GameObject[] go = GameObject.FindGameObjectsWithTag("gold");
                        for (int i = 0; i < go.Length; i++)
                        {
                            if (go[i] != null && go[i].GetComponent<Lodestone>() != null)
                            {
                                go[i].GetComponent<Lodestone>().enabled = false;
                            }
                        }
                        // Config.isPublic is cleared only once all four countdowns are idle, so
                        // one power-up ending does not clear it while another still runs.
                        if (index1 == 0 && index2 == 0 && index3 == 0 && index4 == 0)
                        {
                            Config.isPublic = false;
                        }
                        Config.isUseItemAndPublicByLodestone = false;
                        Config.useItemTypeList.Remove(ItemType.Lodestone);
                    }
                    gameTime1 = Time.time;
                }
                if (isNitrogen && (Time.time - gameTime2) > interval2)
                {
                    index2++;
                    if (index2 > loadings.Length - 1)
                    {
                        index2 = 0;
                        isNitrogen = false;
                        // Ending Nitrogen restores default speed and particles and drops Nitrogen
                        // from useItemTypeList.
                        InputController.isN2o = false;
                        ComponentFactory.motorGen.GetMotorAI().SetDefaultSpeed();
                        ComponentFactory.staticObstacleGen.SetDefaultParticle();
                        ComponentFactory.staticObstacleGen.GenerateGuangFalse();
                        Config.useItemTypeList.Remove(ItemType.Nitrogen);
                        // The motor's trigger is restored only when neither Nitrogen nor
                        // Invincible remains in use and no hat is active.
                        if (!Config.useItemTypeList.Contains(ItemType.Nitrogen) && !Config.useItemTypeList.Contains(ItemType.Invincible) && !ComponentFactory.staticObstacleGen.isHaveHat())
                        {
                            ComponentFactory.motorGen.GetMotorAI().DisableTrigger(false);
                        }
                        if (index1 == 0 && index2 == 0 && index3 == 0 && index4 == 0)
                        {
                            Config.isPublic = false;
                        }
                        Config.isUseItemAndPublicByNitrogen = false;

                        ComponentFactory.motorGen.GetMotorAI().SetDefaultSpeed();
                    }
                    gameTime2 = Time.time;
                }

                if (isInvincible && (Time.time - gameTime3) > interval3)
                {
                    index3++;
                    if (index3 > loadings.Length - 1)
                    {
                        index3 = 0;
                        isInvincible = false;
                        ComponentFactory.staticObstacleGen.StopInvincible();
                        ComponentFactory.staticObstacleGen.GenerateGuangFalse();
                        Config.useItemTypeList.Remove(ItemType.Invincible);
                        // Same check as in the Nitrogen branch, so whichever of the two ends last,
                        // with no hat active, restores the trigger.
                        if (!Config.useItemTypeList.Contains(ItemType.Nitrogen) && !Config.useItemTypeList.Contains(ItemType.Invincible) && !ComponentFactory.staticObstacleGen.isHaveHat())
                        {
                            ComponentFactory.motorGen.GetMotorAI().DisableTrigger(false);
                        }
                        if (index1 == 0 && index2 == 0 && index3 == 0 && index4 == 0)
                        {
                            Config.isPublic = false;
                        }
                        Config.isUseItemAndPublicByInvincible = false;
                    }
                    gameTime3 = Time.time;
                }

                // Time's countdown only clears its own flags; there is no further effect to undo
                // here.
                if (isTime && (Time.time - gameTime4) > interval4)
                {
                    index4++;
                    if (index4 > loadings.Length - 1)
                    {
                        index4 = 0;
                        isTime = false;
                        if (index1 == 0 && index2 == 0 && index3 == 0 && index4 == 0)
                        {
                            Config.isPublic = false;
                        }
                        Config.isUseItemAndPublicByTime = false;
                    }
                    gameTime4 = Time.time;
                }
            }
            else if (Config.CurrentMode != GameMode.PauseMode)
            {
                // Outside play and pause, all countdowns reset; pausing keeps them so they resume.
                SetDefault();
            }
        }
    }

    /// <summary>
    /// Clears all four countdowns and running flags. It leaves Config.isPublic, itemDic and the
    /// per-item config flags untouched.
    /// </summary>
    public static void SetDefault()
    {
        index1 = 0;
        index2 = 0;
        index3 = 0;
        index4 = 0;
        isLodestone = false; isNitrogen = false; isInvincible = false; isTime = false;
    }


    void OnGUI()
    {
        // The HUD is drawn only in main play mode, so pausing hides it.
        if (Config.CurrentMode == GameMode.MainPlayMode)
        {
           
            // Until the current task type's help has been dismissed, the HUD is not drawn. Flag
            // indices: Standard1 is 0, Standard2 is 1, Distance1–3 are 2–4, TimeLimit is 5.
            // Textures: 0 for standard tasks, 1 for distance tasks, 2 for TimeLimit.
            if (!showHelp)
            {
                switch (Config.currentTaskType)
                {
                    case TaskType.Standard1:
                        // While the help is unseen, game time is frozen and a full-screen button
                        // shows the help image. Tapping it records the flag and restores time; on
                        // the next pass the parsed flag is true, so showHelp is set and the HUD
                        // appears.
                        if (!bool.Parse(hasShowHelp[0]))
                        {
                            Time.timeScale = 0;
                            if (GUI.Button(helpRect, helpTextures[0], GUIStyle.none))
                            {
                                SetHelpIsShow(0);
                                Time.timeScale = 1f;
                            }
                        }
                        else
                        {
                            showHelp = true;
                        }
                        break;
                    case TaskType.Standard2:
                        if (!bool.Parse(hasShowHelp[1]))
                        {
                            Time.timeScale = 0;
                            if (GUI.Button(helpRect, helpTextures[0], GUIStyle.none))
                            {
                                SetHelpIsShow(1);
                                Time.timeScale = 1f;
                            }
                        }
                        else
                        {
                            showHelp = true;
                        }
                        break;
                    case TaskType.Distance1:
                        if (!bool.Parse(hasShowHelp[2]))
                        {
                            Time.timeScale = 0;
                            if (GUI.Button(helpRect, helpTextures[1], GUIStyle.none))
                            {
                                SetHelpIsShow(2);
                                Time.timeScale = 1f;
                            }
                        }
                        else
                        {
                            showHelp = true;
                        }
                        break;
                    case TaskType.Distance2:
                        if (!bool.Parse(hasShowHelp[3]))
                        {
                            Time.timeScale = 0;
                            if (GUI.Button(helpRect, helpTextures[1], GUIStyle.none))
                            {
                                SetHelpIsShow(3);
                                Time.timeScale = 1f;
                            }
                        }
                        else
                        {
                            showHelp = true;
                        }
                        break;
                    case TaskType.Distance3:
                        if (!bool.Parse(hasShowHelp[4]))
                        {
                            Time.timeScale = 0;
                            if (GUI.Button(helpRect, helpTextures[1], GUIStyle.none))
                            {
                                SetHelpIsShow(4);
                                Time.timeScale = 1f;
                            }
                        }
                        else
                        {
                            showHelp = true;
                        }
                        break;
                    case TaskType.TimeLimit:
                        if (!bool.Parse(hasShowHelp[5]))
                        {
                            Time.timeScale = 0;
                            if (GUI.Button(helpRect, helpTextures[2], GUIStyle.none))
                            {
                                SetHelpIsShow(5);
                                Time.timeScale = 1f;
                            }
                        }
                        else
                        {
                            showHelp = true;
                        }
                        break;
                }
            }
            else
            {
                // GUI.Button is evaluated first, so the button still draws during a crash but acts
                // only when not crashed. It then enters pause mode, flushes saved status and
                // freezes time.
                if (GUI.Button(pauseRect, string.Empty, pauseStyle) && !Config.isCrash)
                {
                    Config.CurrentMode = GameMode.PauseMode;
                    PlayerGameStatusSys.Flush();
                    Time.timeScale = 0f;
                    MessageSys.isReset = true;
                }

                // Backing strip, icon and current total are drawn in that order so each sits on
                // top of the one before.
                GUI.DrawTexture(textBg1Rect, textBg);
                GUI.DrawTexture(goldBgRect, goldBg);
                GUI.Label(goldTextRect, PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString()).ToString(), goldTextStyle);

                GUI.DrawTexture(textBg2Rect, textBg);
                GUI.DrawTexture(emeraldBgRect, emeraldBg);
                GUI.Label(emeraldTextRect, PlayerGameStatusSys.GetInt(GameDataKey.Emerald.ToString()).ToString(), goldTextStyle);

                // Daily-mission tip: the full letter string is drawn in grey, then its first
                // letterCount × 2 characters in yellow over it; letterCount 2 highlights 4
                // characters. The tip hides 3 seconds after Config.tipTime.
                if (Config.isTip)
                {
                    GUI.DrawTexture(dailyMissionTipBgRect, dailyMissionTipBg);
                    GUI.Label(dailyMissionTipTextBgRect, Config.currentDailyMissionLetter.ToUpperInvariant(), dailyMissionLetterStyle);
                    GUI.Label(dailyMissionTipTextBgRect, Config.currentDailyMissionLetter.ToUpperInvariant().Substring(0, Config.letterCount * 2), dailyMissionLetterCompleteStyle);
                    if (Time.time - Config.tipTime > 3f)
                    {
                        Config.isTip = false;
                    }
                }

                // j counts buttons added this pass and sets each new button's slot, j × 1.5
                // nitrogen-icon heights below lodestoneBgRect. Outside TimeLimit the Time item is
                // never listed; in TimeLimit Nitrogen is never listed. For example, owning only
                // Nitrogen and Invincible in a standard task puts Nitrogen at slot 0 and
                // Invincible at slot 1.
                int j = 0;
                for (int i = 0; i < itemNames.Length; i++)
                {

                    if (Config.currentTaskType != TaskType.TimeLimit && itemNames[i] != ItemType.Time.ToString())
                    {
                        if (PlayerGameStatusSys.GetInt(itemNames[i]) > 0)
                        {
                            // A button already in itemDic keeps its rectangle; only unlisted ones
                            // are moved to slot j.
                            if (!itemDic.ContainsKey(itemNames[i]))
                            {

                                itemRects[i].Set(lodestoneBgRect.x, lodestoneBgRect.y + nitrogenBg.height * GUIConfig.scalingX * 1.5f * j,
                            lodestoneBgRect.width, lodestoneBgRect.height);
                            }
                            GUI.DrawTexture(itemRects[i], itemTextures[i]);
                            // The item count label sits just past the button's bottom-right
                            // corner.
                            GUI.Label(new Rect(itemRects[i].xMax - 20, itemRects[i].yMax, 20 * GUIConfig.scalingX, 20 * GUIConfig.scalingX), "x" + PlayerGameStatusSys.GetInt(itemNames[i]).ToString(), itemCountStyle);
                            // Items are added only on a rebuild pass, and j advances only then, so
                            // the stack is compacted only when rebuilt.
                            if (isItemDic)
                            {

                                itemDic.Add(itemNames[i], itemRects[i]);
                                j++;
                            }
                        }
                    }
                    else if (Config.currentTaskType == TaskType.TimeLimit && itemNames[i] != ItemType.Nitrogen.ToString())
                    {
                        if (PlayerGameStatusSys.GetInt(itemNames[i]) > 0)
                        {
                            if (!itemDic.ContainsKey(itemNames[i]))
                            {

                                itemRects[i].Set(lodestoneBgRect.x, lodestoneBgRect.y + nitrogenBg.height * GUIConfig.scalingX * 1.5f * j,
                            lodestoneBgRect.width, lodestoneBgRect.height);
                            }

                            GUI.DrawTexture(itemRects[i], itemTextures[i]);
                            GUI.Label(new Rect(itemRects[i].xMax - 20, itemRects[i].yMax, 20 * GUIConfig.scalingX, 20 * GUIConfig.scalingX), "x" + PlayerGameStatusSys.GetInt(itemNames[i]).ToString(), itemCountStyle);
                            if (isItemDic)
                            {

                                itemDic.Add(itemNames[i], itemRects[i]);
                                j++;
                            }

                        }
                    }
                }

                // The rebuild is done; later passes only draw from the rectangles already stored.
                isItemDic = false;
                // A running countdown overlays its current loadings frame on its button, and frame
                // 0 is never drawn. If the button is not listed and Config.isPublic is set, the
                // item icon and frame go in the original slot just after the listed buttons, for
                // example slot 2 when two buttons are listed.
                if (index1 > 0)
                {
                    if (itemDic.ContainsKey(ItemType.Lodestone.ToString()))
                    {
                        
                        GUI.DrawTexture(itemDic[ItemType.Lodestone.ToString()], loadings[index1]);
                    }
                    else if (Config.isPublic)
                    {
                        GUI.DrawTexture(oriItemRects[itemDic.Count], itemTextures[0]);
                        GUI.DrawTexture(oriItemRects[itemDic.Count], loadings[index1]);
                    }
                }
                if (index2 > 0)
                {
                    if (itemDic.ContainsKey(ItemType.Nitrogen.ToString()))
                    {
                        
                        GUI.DrawTexture(itemDic[ItemType.Nitrogen.ToString()], loadings[index2]);
                    }
                    else if(Config.isPublic)
                    {
                        GUI.DrawTexture(oriItemRects[itemDic.Count], itemTextures[1]);
                        GUI.DrawTexture(oriItemRects[itemDic.Count], loadings[index2]);
                    }
                }
                if (index3 > 0)
                {
                    if (itemDic.ContainsKey(ItemType.Invincible.ToString()))
                    {
                        
                        GUI.DrawTexture(itemDic[ItemType.Invincible.ToString()], loadings[index3]);
                    }
                    else if (Config.isPublic)
                    {
                        GUI.DrawTexture(oriItemRects[itemDic.Count], itemTextures[2]);
                        GUI.DrawTexture(oriItemRects[itemDic.Count], loadings[index3]);
                    }
                }
                if (index4 > 0)
                {
                    if (itemDic.ContainsKey(ItemType.Time.ToString()))
                    {
                        
                        GUI.DrawTexture(itemDic[ItemType.Time.ToString()], loadings[index4]);
                    }
                    else if (Config.isPublic)
                    {
                        GUI.DrawTexture(oriItemRects[itemDic.Count], itemTextures[3]);
                        GUI.DrawTexture(oriItemRects[itemDic.Count], loadings[index4]);
                    }
                }


                // TimeLimit shows the task system's distance, left blank when it is 0, and a
                // countdown.
                if (Config.currentTaskType == TaskType.TimeLimit)
                {
                    GUI.DrawTexture(timeLimitDistanceBgRect, timeLimitDistanceBg);
                    GUI.DrawTexture(timeLimitTimeBgRect, timeLimitTimeBg);

                    int distance = ComponentFactory.taskSystem.TimeLimitDistance();
                    if (distance == 0)
                    {
                        GUI.Label(timeLimitDistanceRect,string.Empty, timeLimitDistanceStyle);

                    }
                    else
                    {
                        GUI.Label(timeLimitDistanceRect, ComponentFactory.taskSystem.TimeLimitDistance().ToString(), timeLimitDistanceStyle);

                    }


                    // For Config.TimeAdd seconds after Config.ambulanceDuration, while isPauseTime
                    // is set, the last time string is redrawn in red instead of being recomputed.
                    if (Config.isPauseTime && Time.time - Config.ambulanceDuration < Config.TimeAdd)
                    {
                        timeLimitTimeStyle.normal.textColor = Color.red;
                        GUI.Label(timeLimitTimeRect, ambulanceTime, timeLimitTimeStyle);
                    }
                    else
                    {
                        // Otherwise the pause flag is cleared and the time is recomputed. At 10 or
                        // less it turns red and raises MessageSys.isSongYao2 once, until the time
                        // rises above 10 again.
                        Config.isPauseTime = false;
                        if (Config.timeLimitCurrentTime <= 10)
                        {
                            timeLimitTimeStyle.normal.textColor = Color.red;
                            if (isTipFirst)
                            {
                                
                                MessageSys.isSongYao2 = true;
                               
                                isTipFirst = false;
                            }
                        } 
                        else
                        {
                            isTipFirst = true;
                            timeLimitTimeStyle.normal.textColor = new Color(1f, 0.87f, 0f);
                        }

                        ambulanceTime = ComponentFactory.taskSystem.CalculateTime();
                        GUI.Label(timeLimitTimeRect, ambulanceTime, timeLimitTimeStyle);
                    }
                }
                else if (Config.currentTaskType == TaskType.Distance1 ||
                    Config.currentTaskType == TaskType.Distance2 || Config.currentTaskType == TaskType.Distance3)
                {
                    // Distance tasks show the task system's distance and the formatted total play
                    // time from Config.playTotalTime.
                    GUI.DrawTexture(timeLimitDistanceBgRect, timeLimitDistanceBg);
                    GUI.DrawTexture(timeLimitTimeBgRect, timeLimitTimeBg);

                    float distance = ComponentFactory.motorGen.GetMotorAI().GetPlayDistance();
                    long time = ComponentFactory.motorGen.GetMotorAI().GetPlayTime();
                    GUI.Label(timeLimitDistanceRect, ComponentFactory.taskSystem.CalculateDistance().ToString(), timeLimitDistanceStyle);
                    GUI.Label(timeLimitTimeRect, ComponentFactory.taskSystem.CalculateTotal((long)Config.playTotalTime), timeLimitTimeStyle);


                }

                // The save-me countdown shows whole seconds left, rounded up. With saveMeTime 3
                // and 0.4 s elapsed it shows (int)2.6 + 1 = 3; at 2.9 s it shows 1.
                if (Config.isSaveMe)
                {
                    float deltaTime = Time.time - GameInfo.start_time;
                    if (deltaTime < Config.saveMeTime)
                    {
                        GUI.Label(saveMeRect, ((int)(Config.saveMeTime - deltaTime) + 1).ToString(), saveMeStyle);
                    }
                    else
                    {
                        // When the countdown ends, the save-me state is cleared before
                        // MotorAI.originalTime is shifted by the time since Config.gameoverTime.
                        Config.isSaveMe = false;
                        //重新计算的剩余时间为新的无障碍开始时间。
                        MotorAI.originalTime += Time.time - Config.gameoverTime;
                    }
                }
            }
        }
    }
    /// <summary>
    /// On the application-pause message, a crashed run goes to game over. Otherwise, unless the run
    /// is already over, the game pauses, flushes saved status and freezes time, as the pause button
    /// does.
    /// </summary>
    void OnApplicationPause()
    {
        if (Config.isCrash)
        {
            Config.CurrentMode = GameMode.GameOverMode;
        }
        else
        {
            if (Config.CurrentMode != GameMode.GameOverMode)
            {
                Config.CurrentMode = GameMode.PauseMode;
                PlayerGameStatusSys.Flush();
                Time.timeScale = 0f;

            }
        }
    }

    /// <summary>
    /// Loads the selected character type (default 0) and three skill levels (default 1) from saved
    /// status into Config.
    /// </summary>
    private void PersonInit()
    {
        //角色类型
        Config.personType = PlayerGameStatusSys.GetInt(GameDataKey.Props3.ToString(), 0);
        Config.zhangSkillLevel = PlayerGameStatusSys.GetInt(GameDataKey.driverSkillsZhang.ToString(), 1);
        Config.xueSkillLevel = PlayerGameStatusSys.GetInt(GameDataKey.driverSkillsXue.ToString(), 1);
        Config.weiSkillLevel = PlayerGameStatusSys.GetInt(GameDataKey.driverSkillsWei.ToString(), 1);
    }

    /// <summary>
    /// Marks one help screen as seen and saves all flags joined by '|', with a trailing separator
    /// that the split in Start discards.
    /// </summary>
    private void SetHelpIsShow(int index)
    {
        hasShowHelp[index] = "true";
        string str=string.Empty;
        for(int i=0;i<hasShowHelp.Length;i++)
        {
            str += hasShowHelp[i]+"|";
        }
        PlayerGameStatusSys.SetString(GameDataKey.HasShownHelp.ToString(),str);
    }


}

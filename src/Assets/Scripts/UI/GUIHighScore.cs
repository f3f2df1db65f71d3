/*
 * Shows the high-score screen. It has a header with the player's name, flag, head, score and rank,
 * and three tabs: local lists, a daily board and an all-time board. Six mission buttons sit beside
 * a ten-row ranking table with paging, and overlays handle clearing scores, editing the profile,
 * picking a flag, loading and errors. Start builds every rect from the screen size and GUIConfig
 * scaling, and fills static Hashtables of flag and head textures keyed by texture name. OnGUI
 * draws everything; button presses start ThreadControl methods on new threads, which call
 * HighScoreService and write results into Config lists and this class's static flags. Later OnGUI
 * passes read those flags (staticTag, taskTag, isLoading, isError, isPersonalInfo), and Update
 * adds touch scrolling with inertia and the back key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Threading;

/// <summary>
/// Component for the scene where Config.CurrentMode is GameMode.HighScoreMode; OnGUI draws nothing
/// in any other mode. Most UI state is static so the nested ThreadControl, which holds no reference
/// to this component, can change it from worker threads. Static values also outlive a scene reload,
/// which is why Start begins with Reset.
/// </summary>
public class GUIHighScore : MonoBehaviour
{
    #region Texture2D
    /// <summary>
    /// Public texture fields are serialized and set in the Inspector. Start reads the width and
    /// height of most of them to size rects, so each texture used there must be assigned before the
    /// scene runs.
    /// </summary>
    public Texture2D background;
    public Texture2D local;
    public Texture2D nolocal;
    public Texture2D hour;
    public Texture2D nohour;
    public Texture2D history;
    public Texture2D nohistory;
    public Texture2D closeBtn;
    public Texture2D defaultHead;
    /// <summary>
    /// Generic flag drawn when a row has no usable country; its size also sets the flag cells in
    /// the header, the ranking rows and the profile flag box.
    /// </summary>
    public Texture2D Flag;
    /// <summary>
    /// Each mission has a normal and a pressed texture; OnGUI draws the pressed one for the mission
    /// whose index equals taskTag, so missionN belongs to taskTag N-1.
    /// </summary>
    public Texture2D mission1;
    public Texture2D mission1press;
    public Texture2D mission2;
    public Texture2D mission2press;
    public Texture2D mission3;
    public Texture2D mission3press;
    public Texture2D mission4;
    public Texture2D mission4press;
    public Texture2D mission5;
    public Texture2D mission5press;
    public Texture2D mission6;
    public Texture2D mission6press;
    /// <summary>
    /// Medal images drawn over the first three table rows of every page, whatever the rank numbers
    /// on that page are.
    /// </summary>
    public Texture2D gold;
    public Texture2D silver;
    public Texture2D bronze;
    public Texture2D nextPage;
    public Texture2D prevPage;
    /// <summary>
    /// Mask drawn full screen behind the loading spinner and the error box; personalMask plays the
    /// same role for the profile panel and the clear dialog.
    /// </summary>
    public Texture2D maskBg;
    public Texture2D errorTig;
    public Texture2D errorCloseBtn;
    public Texture2D clearBtn;
    public Texture2D personalInfoBtn;
    public Texture2D personalMask;
    public Texture2D personalBackground;
    public Texture2D personalHead;
    public Texture2D personalNext;
    public Texture2D personalPrev;
    public Texture2D clearBg;
    public Texture2D clearOk;
    public Texture2D clearCannel;
    public Texture2D personalLeftBtn;
    public Texture2D personalRightBtn;
    public Texture2D saveBtn;
    public Texture2D personalKuang;
    public Texture2D personalKuang2;
    public Texture2D personalFlagItemBg;
    /// <summary>
    /// Font shared by the three text styles created at the end of Start.
    /// </summary>
    public Font FZZYJW;
    #endregion

    #region Rect
    /// <summary>
    /// Layout rects. All are computed once in Start from Screen.width and Screen.height and from
    /// texture sizes times GUIConfig.scalingX or scalingY, so a change of screen size after Start
    /// is not picked up.
    /// </summary>
    private Rect bgRect;
    private Rect localRect;
    private Rect hourRect;
    private Rect historyRect;
    private Rect closeBtnRect;
    private Rect defaultHeadRect;
    private Rect FlagRect;
    private Rect detailNameRect;
    private Rect detailScoreRect;
    private Rect detailRankRect;
    private Rect mission1Rect;
    private Rect mission2Rect;
    private Rect mission3Rect;
    private Rect mission4Rect;
    private Rect mission5Rect;
    private Rect mission6Rect;
    private Rect item1Rect;
    private Rect item2Rect;
    private Rect item3Rect;
    private Rect item4Rect;
    private Rect goldRect;
    private Rect silverRect;
    private Rect bronzeRect;
    private Rect nextPageRect;
    private Rect prevPageRect;
    private Rect loadingRect;
    private Rect maskBgRect;
    private Rect errorTigRect;
    private Rect errorCloseBtnRect;
    private Rect clearBtnRect;
    private Rect personalInfoBtnRect;
    private Rect clearBgRect;
    private Rect clearOkRect;
    private Rect clearCannelRect;
    private Rect personalBackgroundRect;
    private Rect personalCloseRect;
    private Rect personalHeadRect;
    private Rect personalLeftBtnRect;
    private Rect personalRightBtnRect;
    private Rect saveBtnRect;
    private Rect nameLabelRect;
    private Rect personalKuangRect;
    private Rect personalKuangRect2;
    private Rect scrollRect;
    private Rect viewRect;
    private Rect personalFlagRect;
    /// <summary>
    /// Per-row rects for the ranking table, ten each, spaced 70 scaled pixels apart; the row loops
    /// in OnGUI index them by row number, so a list longer than ten rows would run past their end.
    /// </summary>
    private Rect[] item1Rects;
    private Rect[] item2Rects;
    private Rect[] item3Rects;
    private Rect[] item4Rects;
    private Rect[] item5Rects;
    /// <summary>
    /// One cell per flag texture in the profile flag picker; its length is fixed in Start from
    /// flagDic.Count, matching the number of entries the picker loop walks.
    /// </summary>
    private Rect[] personalFlagRects;
    #endregion

    #region GUIStyle
    /// <summary>
    /// Button styles set in the Inspector; the buttons that use them pass an empty label, so the
    /// style's own background images are all that is drawn.
    /// </summary>
    public GUIStyle nextStyle;
    public GUIStyle prevStyle;
    public GUIStyle clearBtnStyle;
    public GUIStyle personalInfoBtnStyle;
    public GUIStyle clearOkStyle;
    public GUIStyle clearCannelStyle;
    public GUIStyle personalNextStyle;
    public GUIStyle personalPrevStyle;
    public GUIStyle saveBtnStyle;
    public GUIStyle kuangStyle;
    public GUIStyle kuang2Style;
    public GUIStyle personalFlagItemBgStyle;
    public GUIStyle closeStyle;
    /// <summary>
    /// Text styles built in Start: detailStyle for the header name, scoreStyle for the header score
    /// and rank, itemStyle (black text) for the table cells.
    /// </summary>
    private GUIStyle detailStyle;
    private GUIStyle scoreStyle;
    private GUIStyle itemStyle;
    #endregion

    /// <summary>
    /// Spinner frames; loadingRect is sized from the first element, so at least one frame must be
    /// assigned.
    /// </summary>
    public Texture2D[] loadings;
    /// <summary>
    /// Index of the spinner frame currently shown, wrapped to 0 after the last frame.
    /// </summary>
    private int loadingIndex;
    /// <summary>
    /// Time.time at the last spinner frame change, used to step frames every 0.1 s.
    /// </summary>
    private float changeTextureTime;
    /// <summary>
    /// True while the clear-scores confirmation is open; set by the Clear button and reset by OK,
    /// Cancel or the back key.
    /// </summary>
    private bool isClear;
    /// <summary>
    /// True while the flag picker list is open; it also hides the header info and the Save button.
    /// </summary>
    private bool isSelet;
    /// <summary>
    /// Rank of the first row on the current daily or all-time page: 1, 11, 21 and so on. Row labels
    /// show pageIndex + i, and paging requests ask for pageIndex through pageIndex + 9.
    /// </summary>
    private int pageIndex = 1;
    /// <summary>
    /// Gate checked by the tab, mission, close, Clear and profile buttons; it is false while the
    /// clear or profile overlay is opened from here, so clicks on controls beneath those overlays
    /// do nothing.
    /// </summary>
    private bool isHit = true;
    /// <summary>
    /// Scroll offset of the flag picker; Update moves it by touch and OnGUI stores back the value
    /// returned by GUI.BeginScrollView.
    /// </summary>
    private Vector2 scrollPosition = Vector2.zero;
    /// <summary>
    /// Last drag delta, kept so that the release frame can compute a fling speed from it.
    /// </summary>
    private Vector2 lastDeltaPos;
    /// <summary>
    /// Fling speed in pixels per second set when a touch ends; zero means no inertia is running.
    /// </summary>
    private float scrollVelocity;
    /// <summary>
    /// Time.time when the last touch ended, the start point of the inertia fade.
    /// </summary>
    private float timeTouchPhaseEnded;
    /// <summary>
    /// Seconds over which a fling fades to zero.
    /// </summary>
    private float inertiaDuration = 0.5f;
    /// <summary>
    /// Country flags keyed by texture name, which is the country code compared with server
    /// "country" values, myCountry and the "CN" default. Static, so Reset clears it before
    /// InitFlagResource refills it.
    /// </summary>
    private static Hashtable flagDic = new Hashtable();
    /// <summary>
    /// Head icons keyed by texture name; OnGUI looks them up with index strings "0", "1", and so
    /// on, and with the server icon string, so the textures must be named that way.
    /// </summary>
    private static Hashtable headDic = new Hashtable();
    /// <summary>
    /// Selected tab: 0 shows the local Config lists, 1 highScoreDayList (hour tab), 2
    /// highscoreAllList (history tab). The local tab is set at once, but tabs 1 and 2 are set by
    /// ThreadControl only after a successful fetch.
    /// </summary>
    public static int staticTag = 0;
    /// <summary>
    /// Selected mission, 0 to 5. It picks the local list, the score format (plain numbers for 0 and
    /// 1, times for 2 to 5) and, through GetScoreName, the server board. Reset keeps it when
    /// Config.isFromGameOver is set.
    /// </summary>
    public static int taskTag = 0;
    /// <summary>
    /// Written by worker threads and by OnGUI; while true, LoadingAnimation covers the screen with
    /// the mask and spinner.
    /// </summary>
    private static bool isLoading = false;
    /// <summary>
    /// Raised by ThreadControl when a service call returns null; while true the error box is drawn
    /// on top and GetHighscoreDay and GetHighscoreAll do not apply their tab and mission.
    /// </summary>
    private static bool isError = false;
    /// <summary>
    /// Set by GetPersonalInfo when it finishes; the profile panel waits for it. Only Reset sets it
    /// back to false.
    /// </summary>
    private static bool isGetInfoSuccess = false;
    /// <summary>
    /// True while the profile editor is open; set by the profile button, cleared by its close
    /// button, the back key or SaveInfo.
    /// </summary>
    private static bool isPersonalInfo = false;
    /// <summary>
    /// Head chosen in the profile editor; the arrow buttons keep it within 0 to headDic.Count - 1,
    /// and SaveInfo sends it as a string.
    /// </summary>
    private static int headIndex = 0;
    /// <summary>
    /// Country code shown and saved in the profile; starts as "CN" and is replaced by the stored
    /// country, the Whatismyip result or the picker choice.
    /// </summary>
    private static string myCountry = "CN";
    #region MonoBehaviour
    /// <summary>
    /// Runs once when the scene loads: it resets shared state, loads textures, then builds every
    /// rect and style. The order matters, because the Init methods add to tables Reset has just
    /// emptied and personalFlagRects needs the final flag count.
    /// </summary>
    void Start()
    {
        // Without this clear, InitFlagResource would call Hashtable.Add with names left from an
        // earlier visit and throw ArgumentException.
        Reset();

        InitFlagResource();
        InitHeadresource();
        // Called before the rect math below, all of which multiplies by GUIConfig.scalingX and
        // scalingY.
        GUIConfig.GetGUIConfig();

        item1Rects = new Rect[10];
        item2Rects = new Rect[10];
        item3Rects = new Rect[10];
        item4Rects = new Rect[10];
        item5Rects = new Rect[10];
        // Sized here because flagDic has just been filled; the picker loop in OnGUI relies on one
        // rect per flag.
        personalFlagRects = new Rect[flagDic.Count];

        // Full-screen background; the mask rects below use the same size.
        bgRect = new Rect(0, 0, Screen.width, Screen.height);
        // The three tabs sit in a row starting at 29% of the screen width and 12.2% of its height,
        // and are scaled only by scalingX so they keep their aspect ratio. On a 1280x720 screen
        // the local tab starts at (371.2, 87.84).
        localRect = new Rect(bgRect.width * 0.29f, bgRect.height * 0.122f, local.width * GUIConfig.scalingX, local.height * GUIConfig.scalingX);
        // Each following tab starts 10 scaled pixels after the previous one ends: a 200 px local
        // tab at scalingX 1 puts the hour tab at 371.2 + 200 + 10 = 581.2.
        hourRect = new Rect(localRect.x + localRect.width + 10 * GUIConfig.scalingX, localRect.y, hour.width * GUIConfig.scalingX, hour.height * GUIConfig.scalingX);
        historyRect = new Rect(hourRect.x + hourRect.width + 10 * GUIConfig.scalingX, hourRect.y, history.width * GUIConfig.scalingX, history.height * GUIConfig.scalingX);
        // The close button sits just right of the history tab and is raised by its own height, so
        // its bottom edge is level with the tab tops.
        closeBtnRect = new Rect(historyRect.x + historyRect.width, historyRect.y - closeBtn.height * GUIConfig.scalingX, closeBtn.width * GUIConfig.scalingX, closeBtn.height * GUIConfig.scalingX);
        // The header head icon is anchored at 7% of the width and 5.5% of the height; the header
        // flag, name, score and rank are all placed relative to it.
        defaultHeadRect = new Rect(bgRect.width * 0.07f, bgRect.height * 0.055f, defaultHead.width * GUIConfig.scalingX, defaultHead.height * GUIConfig.scalingY);//左
        // The header flag is drawn at twice the flag texture size, 30 scaled px right of the
        // head's left edge and 25 below its bottom.
        FlagRect = new Rect(defaultHeadRect.x + 30 * GUIConfig.scalingX, defaultHeadRect.y + defaultHeadRect.height + 25 * GUIConfig.scalingY, Flag.width * GUIConfig.scalingX * 2, Flag.height * GUIConfig.scalingY * 2);
        // The name box starts two header-flag widths right of the flag; the score box sits 2.5
        // name widths further right and 25 px higher, and the rank box 50 px below the score.
        detailNameRect = new Rect(FlagRect.x + FlagRect.width * 2, FlagRect.y + 10 * GUIConfig.scalingY, 100 * GUIConfig.scalingX, 50 * GUIConfig.scalingY);
        detailScoreRect = new Rect(detailNameRect.x + detailNameRect.width * 2.5f, detailNameRect.y - 25 * GUIConfig.scalingY, 100 * GUIConfig.scalingX, 50 * GUIConfig.scalingY);
        detailRankRect = new Rect(detailScoreRect.x, detailScoreRect.y + 50 * GUIConfig.scalingY, 100 * GUIConfig.scalingX, 50 * GUIConfig.scalingY);
        // Six mission buttons stack down the left side, all sized like mission1. Each starts
        // slightly above where the previous one ends (5 scaled px for the second, 10 for the
        // rest), so the images overlap a little.
        mission1Rect = new Rect(defaultHeadRect.x, FlagRect.y + FlagRect.height + 31 * GUIConfig.scalingY, mission1.width * GUIConfig.scalingX, mission1.height * GUIConfig.scalingY);
        mission2Rect = new Rect(mission1Rect.x, mission1Rect.y + mission1Rect.height - 5 * GUIConfig.scalingY, mission1.width * GUIConfig.scalingX, mission1.height * GUIConfig.scalingY);
        mission3Rect = new Rect(mission2Rect.x, mission2Rect.y + mission2Rect.height - 10 * GUIConfig.scalingY, mission1.width * GUIConfig.scalingX, mission1.height * GUIConfig.scalingY);
        mission4Rect = new Rect(mission3Rect.x, mission3Rect.y + mission3Rect.height - 10 * GUIConfig.scalingY, mission1.width * GUIConfig.scalingX, mission1.height * GUIConfig.scalingY);
        mission5Rect = new Rect(mission4Rect.x, mission4Rect.y + mission4Rect.height - 10 * GUIConfig.scalingY, mission1.width * GUIConfig.scalingX, mission1.height * GUIConfig.scalingY);
        mission6Rect = new Rect(mission5Rect.x, mission5Rect.y + mission5Rect.height - 10 * GUIConfig.scalingY, mission1.width * GUIConfig.scalingX, mission1.height * GUIConfig.scalingY);
        // Templates for table row 0: rank number (item1Rect), flag (item2Rect), name (item3Rect)
        // and score (item4Rect, set below). The loops after this block copy them down the screen.
        item1Rect = new Rect(localRect.x, mission1Rect.y + mission1Rect.height * 0.35f, 30 * GUIConfig.scalingX, 15 * GUIConfig.scalingY);
        item2Rect = new Rect(localRect.x + item1Rect.width * 1.5f, item1Rect.y - 15 * GUIConfig.scalingY, Flag.width * GUIConfig.scalingX, Flag.height * GUIConfig.scalingY);
        item3Rect = new Rect(item2Rect.x + item2Rect.width * 2, item2Rect.y - 2 * GUIConfig.scalingY, 100 * GUIConfig.scalingX, 40 * GUIConfig.scalingY);
        // Medals are drawn at fixed rects for rows 0 to 2; silver and bronze step down by the same
        // 70 scaled px as the rows, so they line up with rows 1 and 2.
        goldRect = new Rect(item3Rect.x + item3Rect.width * 1.5f, item2Rect.y - 10 * GUIConfig.scalingY, gold.width * GUIConfig.scalingX, gold.height * GUIConfig.scalingY);
        silverRect = new Rect(goldRect.x, goldRect.y + 70 * GUIConfig.scalingY, silver.width * GUIConfig.scalingX, silver.height * GUIConfig.scalingY);
        bronzeRect = new Rect(silverRect.x, silverRect.y + 70 * GUIConfig.scalingY, bronze.width * GUIConfig.scalingX, bronze.height * GUIConfig.scalingY);
        // The score column starts right after the medal column, so medals sit between name and
        // score.
        item4Rect = new Rect(goldRect.x + goldRect.width, item3Rect.y, 150 * GUIConfig.scalingX, 50 * GUIConfig.scalingY);
        // Paging buttons sit 10 scaled px below the last mission button; previous at the left
        // margin, next 1.4 button widths in from the right edge.
        prevPageRect = new Rect(defaultHeadRect.x, mission6Rect.y + mission6Rect.height + 10 * GUIConfig.scalingY, nextPage.width * GUIConfig.scalingX, nextPage.height * GUIConfig.scalingY);
        nextPageRect = new Rect(Screen.width - prevPage.width * 1.4f * GUIConfig.scalingX, prevPageRect.y, prevPage.width * GUIConfig.scalingX, prevPage.height * GUIConfig.scalingY);
        // The spinner is placed around the screen centre from the first frame's texture size.
        loadingRect = new Rect(Screen.width / 2 - loadings[0].width / 2, Screen.height / 2 - loadings[0].height / 2, loadings[0].width * GUIConfig.scalingX, loadings[0].height * GUIConfig.scalingX);
        maskBgRect = new Rect(0, 0, Screen.width, Screen.height);
        // The error box is centred on screen, scaled by scalingX in both directions; its close
        // button is inset 1.5 button widths from the box's right edge.
        errorTigRect = new Rect((Screen.width - errorTig.width * GUIConfig.scalingX) / 2, (Screen.height - errorTig.height * GUIConfig.scalingX) / 2, errorTig.width * GUIConfig.scalingX, errorTig.height * GUIConfig.scalingX);
        errorCloseBtnRect = new Rect(errorTigRect.x + errorTigRect.width - errorCloseBtn.width * 1.5f * GUIConfig.scalingX, errorTigRect.y + 10 * GUIConfig.scalingY, errorCloseBtn.width * GUIConfig.scalingX, errorCloseBtn.height * GUIConfig.scalingY);
        // Clear and profile buttons sit either side of the horizontal centre, 20 scaled px below
        // the top of the paging buttons.
        clearBtnRect = new Rect(Screen.width / 2 - clearBtn.width * GUIConfig.scalingX * 1.5f, prevPageRect.y + 20 * GUIConfig.scalingY, clearBtn.width * GUIConfig.scalingX, clearBtn.height * GUIConfig.scalingX);
        personalInfoBtnRect = new Rect(Screen.width / 2 + personalInfoBtn.width / 2 * GUIConfig.scalingX, nextPageRect.y + 20 * GUIConfig.scalingY, personalInfoBtn.width * GUIConfig.scalingX, personalInfoBtn.height * GUIConfig.scalingX);
        // The clear dialog is centred; OK sits near its bottom right and Cancel near its bottom
        // left, on the same row.
        clearBgRect = new Rect((Screen.width - clearBg.width * GUIConfig.scalingX) / 2, (Screen.height - clearBg.height * GUIConfig.scalingY) / 2, clearBg.width * GUIConfig.scalingX, clearBg.height * GUIConfig.scalingX);
        clearOkRect = new Rect(clearBgRect.x + clearBgRect.width - clearOk.width * 2 * GUIConfig.scalingX, clearBgRect.y + clearBgRect.height - clearOk.height * 1.5f * GUIConfig.scalingY, clearOk.width * GUIConfig.scalingX, clearOk.height * GUIConfig.scalingX);
        clearCannelRect = new Rect(clearBgRect.x + clearCannel.width * GUIConfig.scalingX, clearOkRect.y, clearCannel.width * GUIConfig.scalingX, clearCannel.height * GUIConfig.scalingY);
        // The profile panel is centred; its close button sits near the panel's top right corner.
        personalBackgroundRect = new Rect((Screen.width - personalBackground.width * GUIConfig.scalingX) / 2, (Screen.height - personalBackground.height * GUIConfig.scalingY) / 2, personalBackground.width * GUIConfig.scalingX, personalBackground.height * GUIConfig.scalingX);
        personalCloseRect = new Rect(personalBackgroundRect.x + personalBackgroundRect.width - closeBtn.width * 0.8f * GUIConfig.scalingX * 1.5f, personalBackgroundRect.y + closeBtn.height * 0.2f * GUIConfig.scalingY, closeBtn.width * GUIConfig.scalingX, closeBtn.height * GUIConfig.scalingX);
        // The head portrait is centred horizontally, one head height below the panel top; the
        // arrows are centred vertically on it, the left one 1.5 arrow widths inside the panel and
        // the right one 1.6 widths past the portrait.
        personalHeadRect = new Rect((Screen.width - defaultHead.width * GUIConfig.scalingX) / 2, personalBackgroundRect.y + defaultHead.height * GUIConfig.scalingY, personalHead.width * GUIConfig.scalingX, personalHead.height * GUIConfig.scalingX);
        personalLeftBtnRect = new Rect(personalBackgroundRect.x + personalLeftBtn.width * GUIConfig.scalingX * 1.5f, personalHeadRect.y + defaultHead.height * GUIConfig.scalingY * 0.5f - personalLeftBtn.height * GUIConfig.scalingX * 0.5f, personalLeftBtn.width * GUIConfig.scalingX, personalLeftBtn.height * GUIConfig.scalingX);
        personalRightBtnRect = new Rect(personalHeadRect.x + personalHeadRect.width + personalRightBtn.width * 1.6f * GUIConfig.scalingX, personalLeftBtnRect.y, personalRightBtn.width * GUIConfig.scalingX, personalRightBtn.height * GUIConfig.scalingX);
        // Save sits near the panel bottom, centred horizontally.
        saveBtnRect = new Rect((Screen.width - saveBtn.width * GUIConfig.scalingX) / 2, personalBackgroundRect.y + personalBackgroundRect.height - saveBtn.height * 1.4f * GUIConfig.scalingY, saveBtn.width * GUIConfig.scalingX, saveBtn.height * GUIConfig.scalingX);
        // The name field sits 50 scaled px right of centre, just below screen middle; the flag box
        // sits 1.4 field heights lower.
        personalKuangRect = new Rect(((Screen.width - personalKuang.width * GUIConfig.scalingX) / 2) + 50 * GUIConfig.scalingX, Screen.height / 2 + 10 * GUIConfig.scalingY, personalKuang.width * GUIConfig.scalingX, personalKuang.height * GUIConfig.scalingX);
        personalKuangRect2 = new Rect(personalKuangRect.x, personalKuangRect.y + personalKuang.height * GUIConfig.scalingY * 1.4f, personalKuang.width * GUIConfig.scalingX, personalKuang.height * GUIConfig.scalingX);
        // The profile flag is centred inside the flag box at scalingX size.
        personalFlagRect = new Rect(personalKuangRect2.x + personalKuangRect2.width / 2 - Flag.width * GUIConfig.scalingX / 2, personalKuangRect2.y + personalKuangRect2.height / 2 - Flag.height * GUIConfig.scalingX / 2, Flag.width * GUIConfig.scalingX, Flag.height * GUIConfig.scalingX);

        for (int i = 0; i < personalFlagRects.Length; i++)
        {
            // Cell i of the flag picker starts (i + 1.3) cell heights below the flag box top, so
            // the list opens just under the box. With 50 px cells, cell 0 is at +65 and cell 1 at
            // +115.
            personalFlagRects[i] = new Rect(personalKuangRect2.x, personalKuangRect2.y + personalFlagItemBg.height * GUIConfig.scalingX * (i + 1.3f), personalFlagItemBg.width * GUIConfig.scalingX, personalFlagItemBg.height * GUIConfig.scalingX);
        }

        // The scroll window begins at the flag box and is 300 scaled px wider than it and 400
        // scaled px tall.
        scrollRect = new Rect(personalKuangRect2.x, personalKuangRect2.y, personalKuangRect2.width + 300 * GUIConfig.scalingX, 400 * GUIConfig.scalingY);
        // The content is 53 scaled px narrower than the window, and its height is taken from the y
        // of the flag cell thirteen from the end, so the flag folder must hold at least thirteen
        // textures for this index to exist.
        viewRect = new Rect(scrollRect.x, scrollRect.y, scrollRect.width - 53 * GUIConfig.scalingX, personalFlagRects[personalFlagRects.Length - 13].y);

        // Row i of every column is its template moved down by 70 * scalingY * i; at scalingY 1,
        // row 9 is 630 px below row 0.
        for (int i = 0; i < item1Rects.Length; i++)
        {
            item1Rects[i] = new Rect(item1Rect.x, item1Rect.y + 70 * GUIConfig.scalingY * i, item1Rect.width, item1Rect.height);
        }

        for (int i = 0; i < item2Rects.Length; i++)
        {
            item2Rects[i] = new Rect(item2Rect.x, item2Rect.y + 70 * GUIConfig.scalingY * i, item2Rect.width, item2Rect.height);
        }

        for (int i = 0; i < item3Rects.Length; i++)
        {
            item3Rects[i] = new Rect(item3Rect.x, item3Rect.y + 70 * GUIConfig.scalingY * i, item3Rect.width, item3Rect.height);
        }

        for (int i = 0; i < item4Rects.Length; i++)
        {
            item4Rects[i] = new Rect(item4Rect.x, item4Rect.y + 70 * GUIConfig.scalingY * i, item4Rect.width, item4Rect.height);
        }

        // Font sizes scale with scalingX and are truncated to int: at scalingX 0.75 the header
        // name is (int)26.25 = 26 and the table text (int)22.5 = 22.
        detailStyle = new GUIStyle();
        detailStyle.font = FZZYJW;
        detailStyle.normal.textColor = Color.white;
        detailStyle.fontSize = (int)(35 * GUIConfig.scalingX);
        detailStyle.alignment = TextAnchor.MiddleCenter;
        detailStyle.fontStyle = FontStyle.Bold;

        scoreStyle = new GUIStyle();
        scoreStyle.font = FZZYJW;
        scoreStyle.normal.textColor = Color.white;
        scoreStyle.fontSize = (int)(30 * GUIConfig.scalingX);
        scoreStyle.alignment = TextAnchor.MiddleCenter;
        scoreStyle.fontStyle = FontStyle.Bold;

        itemStyle = new GUIStyle();
        itemStyle.font = FZZYJW;
        itemStyle.normal.textColor = Color.black;
        itemStyle.fontSize = (int)(30 * GUIConfig.scalingX);
        itemStyle.alignment = TextAnchor.MiddleCenter;
        itemStyle.fontStyle = FontStyle.Bold;
    }

    /// <summary>
    /// Handles touch scrolling for the flag picker and the back key every frame, whichever overlay
    /// is open.
    /// </summary>
    void Update()
    {
        // Only the first touch is read; other fingers are ignored.
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                // A drag moves the scroll offset by the finger's vertical movement in pixels for
                // that frame.
                scrollPosition.y += Input.GetTouch(0).deltaPosition.y;
                lastDeltaPos = Input.GetTouch(0).deltaPosition;
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                // A release counts as a fling only if the last drag step moved more than 20 px
                // vertically. The speed is half that step divided by the touch's deltaTime,
                // truncated to int: 40 px over 0.02 s gives 40 * 0.5 / 0.02 = 1000 px/s.
                if (Mathf.Abs(lastDeltaPos.y) > 20)
                {
                    scrollVelocity = (int)(lastDeltaPos.y * 0.5 / Input.GetTouch(0).deltaTime);
                    print(scrollVelocity);
                }
                // Cleared so that a later release without a drag does not reuse an old delta;
                // timeTouchPhaseEnded starts the fade clock.
                lastDeltaPos = Vector2.zero;
                timeTouchPhaseEnded = Time.time;
            }
        }
        else if (scrollVelocity != 0)
        {
            // With no finger down, the fling fades linearly to zero over inertiaDuration.
            // Mathf.Lerp clamps t to 0..1, so 0.25 s after release t is 0.5 and a 1000 px/s fling
            // moves 500 * Time.deltaTime px that frame; once t reaches 1 the speed is zeroed and
            // this branch stops.
            float t = (Time.time - timeTouchPhaseEnded) / inertiaDuration;
            float frameVelocity = Mathf.Lerp(scrollVelocity, 0, t);
            scrollPosition.y += frameVelocity * Time.deltaTime;
            if (t >= 1)
            {
                scrollVelocity = 0;
            }
        }

        //换场景
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.F12))
        {
            // The back key (Escape on Android, or F12 on any platform, since && binds before ||)
            // closes the topmost overlay in the order clear dialog, profile editor, error box.
            // Only with none of them open does it leave the screen.
            if (isClear)
            {
                isClear = false;
                isHit = true;
            }
            else if (isPersonalInfo)
            {
                isPersonalInfo = false;
                isHit = true;
            }
            else if (isError)
            {
                isError = false;
                isHit = true;
            }
            else
            {
                // Leaving goes through the ChangeScene scene: the WaitingSys on the object named
                // ChangeScene is given the target scene and mode, then ChangeScene loads. That
                // object must be present in this scene.
                WaitingSys ws = GameObject.Find("ChangeScene").GetComponent<WaitingSys>();
                ws.SceneName = "HomePage";
                ws.currentMode = GameMode.HomePageMode;
                Application.LoadLevel("ChangeScene");
            }
        }
    }

    /// <summary>
    /// Immediate-mode GUI: draws layers in order, so later blocks (spinner, profile panel, flag
    /// picker, clear dialog, error box) cover earlier ones. It also handles clicks and reads the
    /// static flags the worker threads set.
    /// </summary>
    void OnGUI()
    {
        // Everything, including the overlays, is drawn only in HighScoreMode.
        if (Config.CurrentMode == GameMode.HighScoreMode)
        {
            GUI.DrawTexture(bgRect, background);

            // The header is hidden while the flag picker list is open.
            if (!isSelet)
            {
                if (Config.personalInfoList.Count > 0)
                {
                    // Every entry in personalInfoList is drawn into the same rects, so with
                    // several entries the later ones paint over earlier ones. An entry with a
                    // score key shows its user_display_name over any displayName.
                    for (int i = 0; i < Config.personalInfoList.Count; i++)
                    {
                        if (Config.personalInfoList[i].ContainsKey("displayName"))
                        {
                            GUI.Label(detailNameRect, Config.personalInfoList[i]["displayName"].ToString(), detailStyle);
                        }

                        if (Config.personalInfoList[i].ContainsKey("score"))
                        {
                            if (Config.personalInfoList[i].ContainsKey("user_display_name"))
                            {
                                GUI.Label(detailNameRect, Config.personalInfoList[i]["user_display_name"].ToString(), detailStyle);
                            }

                            // Missions 0 and 1 show the score as a number followed by 分; missions
                            // 2 to 5 pass it through StringConvertToTime, so "12345" shows as
                            // "01:23:45".
                            switch (taskTag)
                            {
                                case 0:
                                case 1:
                                    GUI.Label(detailScoreRect, Config.personalInfoList[i]["score"].ToString() + "分", scoreStyle);
                                    break;
                                case 2:
                                case 3:
                                case 4:
                                case 5:
                                    GUI.Label(detailScoreRect, StringConvertToTime(Config.personalInfoList[i]["score"].ToString()), scoreStyle);
                                    break;
                            }
                            
                        }

                        if (Config.personalInfoList[i].ContainsKey("seq"))
                        {
                            // The seq value is shown as the player's rank, wrapped in 第 and 名.
                            GUI.Label(detailRankRect, "第" + Config.personalInfoList[i]["seq"].ToString() + "名", scoreStyle);
                        }


                        // A missing or empty country falls back to the CN flag; a code with no
                        // texture in flagDic looks up null.
                        if (Config.personalInfoList[i].ContainsKey("country") && !Config.personalInfoList[i]["country"].ToString().Equals(String.Empty))
                        {
                            GUI.DrawTexture(FlagRect, (Texture2D)flagDic[Config.personalInfoList[i]["country"].ToString()]);
                        }
                        else
                        {
                            GUI.DrawTexture(FlagRect, (Texture2D)flagDic["CN"]);
                        }

                        // A missing or empty icon uses head "0"; otherwise the icon string is used
                        // directly as the headDic key, so it must match a head texture name.
                        if (!Config.personalInfoList[i].ContainsKey("icon") || Config.personalInfoList[i]["icon"].ToString().Equals(String.Empty))
                        {
                            GUI.DrawTexture(defaultHeadRect, (Texture2D)headDic["0"]);
                        }
                        else
                        {
                            GUI.DrawTexture(defaultHeadRect, (Texture2D)headDic[Config.personalInfoList[i]["icon"].ToString()]);
                        }
                    }
                }
                else
                {
                    // Before any profile has been loaded, the header shows head 0, the generic
                    // flag and Config.LocalName.
                    GUI.DrawTexture(defaultHeadRect, (Texture2D)headDic["0"]);
                    GUI.DrawTexture(FlagRect, Flag);
                    GUI.Label(detailNameRect, Config.LocalName, detailStyle);
                }
            }

            // Bottom-row controls depend on the tab: the local tab gets Clear and profile buttons,
            // the daily and all-time tabs get paging.
            switch (staticTag)
            {
                case 0:
                    if (GUI.Button(clearBtnRect, string.Empty, clearBtnStyle))
                    {
                        if (isHit)
                        {
                            // Clear only opens the confirmation; nothing is erased until OK is
                            // pressed there.
                            isClear = true;
                            isHit = false;
                        }
                    }

                    if (GUI.Button(personalInfoBtnRect, string.Empty, personalInfoBtnStyle))
                    {
                        if (isHit)
                        {
                            // Before the profile editor opens, the name field is seeded from the
                            // first entry's displayName. GetPersonalInfo then runs on a new thread
                            // and may replace it with user_display_name; until it finishes the
                            // panel shows the spinner.
                            if (Config.personalInfoList.Count > 0 && Config.personalInfoList[0].ContainsKey("displayName"))
                            {
                                Config.LocalName = Config.personalInfoList[0]["displayName"].ToString();
                            }
                            ThreadControl tc = new ThreadControl();
                            Thread t = new Thread(tc.GetPersonalInfo);
                            t.Start();
                            isPersonalInfo = true;
                            isHit = false;
                        }
                    }
                    break;
                case 1:
                    // Next appears only when the current page came back full (exactly ten rows).
                    // Pressing it raises pageIndex by 10 at once and fetches ranks pageIndex to
                    // pageIndex + 9, e.g. 11 to 20 from page 1; until the fetch replaces
                    // Config.highScoreDayList, the old rows are shown with the new rank numbers.
                    if (Config.highScoreDayList.Count == 10)
                    {
                        if (GUI.Button(nextPageRect, string.Empty, nextStyle))
                        {
                            pageIndex += 10;
                            ThreadControl tc = new ThreadControl(pageIndex, 10 + pageIndex - 1, staticTag, taskTag);
                            Thread t = new Thread(tc.GetHighscoreDay);
                            t.Start();
                        }
                    }

                    // Previous shows from the second page on (pageIndex 11, 21 and so on), because
                    // page 1 has pageIndex 1; pressing it on page 11 goes back to 1 and requests
                    // ranks 1 to 10.
                    if (pageIndex >= 10)
                    {
                        if (GUI.Button(prevPageRect, string.Empty, prevStyle))
                        {
                            pageIndex -= 10;
                            ThreadControl tc = new ThreadControl(pageIndex, 10 + pageIndex - 1, staticTag, taskTag);
                            Thread t = new Thread(tc.GetHighscoreDay);
                            t.Start();
                        }
                    }
                    break;
                case 2:
                    // The all-time tab pages the same way over Config.highscoreAllList, fetching
                    // with GetHighscoreAll.
                    if (Config.highscoreAllList.Count == 10)
                    {
                        if (GUI.Button(nextPageRect, string.Empty, nextStyle))
                        {
                            pageIndex += 10;
                            ThreadControl tc = new ThreadControl(pageIndex, 10 + pageIndex - 1, staticTag, taskTag);
                            Thread t = new Thread(tc.GetHighscoreAll);
                            t.Start();
                        }
                    }

                    if (pageIndex >= 10)
                    {
                        if (GUI.Button(prevPageRect, string.Empty, prevStyle))
                        {
                            pageIndex -= 10;
                            ThreadControl tc = new ThreadControl(pageIndex, 10 + pageIndex - 1, staticTag, taskTag);
                            Thread t = new Thread(tc.GetHighscoreAll);
                            t.Start();
                        }
                    }
                    break;
            }

            // Draws the active tab with its highlighted texture and the other two as buttons. Each
            // button draws its normal texture and the matching "no" texture is then drawn over the
            // same rect, so inactive tabs look dimmed while still taking clicks.
            switch (staticTag)
            {
                case 0:
                    GUI.DrawTexture(localRect, local);

                    if (GUI.Button(hourRect, hour, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            // Switching to daily resets the page and starts two threads: one
                            // refreshes the profile, one fetches ranks 1 to 10 for the current
                            // mission. staticTag stays 0 until GetHighscoreDay succeeds and sets
                            // it to 1.
                            pageIndex = 1;
                            ThreadControl tc1 = new ThreadControl(1, 10, 1, taskTag);
                            Thread t1 = new Thread(tc1.GetPersonalInfo);
                            t1.Start();
                            ThreadControl tc2 = new ThreadControl(1, 10, 1, taskTag);
                            Thread t2 = new Thread(tc2.GetHighscoreDay);
                            t2.Start();
                        }
                    }
                    GUI.DrawTexture(hourRect, nohour);

                    if (GUI.Button(historyRect, history, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            // Switching to all-time: GetHighAllInfo loads the player's own
                            // all-time entry for the header, and GetHighscoreAll loads the top ten
                            // and sets staticTag to 2 on success.
                            pageIndex = 1;
                            ThreadControl tc1 = new ThreadControl(1, 10, 2, taskTag);
                            Thread t1 = new Thread(tc1.GetHighAllInfo);
                            t1.Start();
                            ThreadControl tc2 = new ThreadControl(1, 10, 2, taskTag);
                            Thread t2 = new Thread(tc2.GetHighscoreAll);
                            t2.Start();
                        }
                    }
                    GUI.DrawTexture(historyRect, nohistory);
                    break;
                case 1:
                    GUI.DrawTexture(hourRect, hour);

                    if (GUI.Button(localRect, local, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            // Local lists are already in Config, so returning to the local tab
                            // changes staticTag at once and only the profile is refreshed.
                            staticTag = 0;
                            ThreadControl tc = new ThreadControl();
                            Thread t = new Thread(tc.GetPersonalInfo);
                            t.Start();
                        }
                    }
                    GUI.DrawTexture(localRect, nolocal);

                    if (GUI.Button(historyRect, history, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            // Same switch to all-time as from the local tab; the two threads run
                            // independently, so the header and the table may update on different
                            // passes.
                            pageIndex = 1;
                            ThreadControl tc1 = new ThreadControl(1, 10, 2, taskTag);
                            Thread t1 = new Thread(tc1.GetHighAllInfo);
                            t1.Start();
                            ThreadControl tc2 = new ThreadControl(1, 10, 2, taskTag);
                            Thread t2 = new Thread(tc2.GetHighscoreAll);
                            t2.Start();
                        }
                    }
                    GUI.DrawTexture(historyRect, nohistory);
                    break;
                case 2:
                    GUI.DrawTexture(historyRect, history);

                    if (GUI.Button(localRect, local, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            // Returning to local from all-time works as from daily; the header
                            // keeps whatever GetPersonalInfo stores in personalInfoList.
                            staticTag = 0;
                            ThreadControl tc = new ThreadControl();
                            Thread t = new Thread(tc.GetPersonalInfo);
                            t.Start();
                        }
                    }
                    GUI.DrawTexture(localRect, nolocal);

                    if (GUI.Button(hourRect, hour, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            // Switching from all-time to daily resets the page to 1 before ranks 1
                            // to 10 are fetched for the current mission.
                            pageIndex = 1;
                            ThreadControl tc1 = new ThreadControl(1, 10, 1, taskTag);
                            Thread t1 = new Thread(tc1.GetPersonalInfo);
                            t1.Start();
                            ThreadControl tc2 = new ThreadControl(1, 10, 1, taskTag);
                            Thread t2 = new Thread(tc2.GetHighscoreDay);
                            t2.Start();
                        }
                    }
                    GUI.DrawTexture(hourRect, nohour);
                    break;
            }

            // Returns to HomePage the same way as the back key, but only while no overlay has
            // cleared isHit.
            if (GUI.Button(closeBtnRect, closeBtn, closeStyle))
            {
                if (isHit)
                {
                    WaitingSys ws = GameObject.Find("ChangeScene").GetComponent<WaitingSys>();
                    ws.SceneName = "HomePage";
                    ws.currentMode = GameMode.HomePageMode;
                    Application.LoadLevel("ChangeScene");
                }
            }

            // One case per selected mission: it draws all six mission images with the selected one
            // pressed, then adds click targets for the other five. On the local tab a click only
            // changes taskTag; on the daily or all-time tab it fetches that mission's board and
            // leaves taskTag to be set by the thread on success.
            switch (taskTag)
            {
                case 0:
                    GUI.DrawTexture(mission1Rect, mission1press);
                    GUI.DrawTexture(mission2Rect, mission2);
                    GUI.DrawTexture(mission3Rect, mission3);
                    GUI.DrawTexture(mission4Rect, mission4);
                    GUI.DrawTexture(mission5Rect, mission5);
                    GUI.DrawTexture(mission6Rect, mission6);
                    // Mission 1 chosen from mission 0. The daily branch fetches ranks 1 to 10 of
                    // mission 1's board; the all-time branch also reloads the player's own
                    // all-time entry, which GetHighAllInfo stores in personalInfoList for the
                    // header.
                    if (GUI.Button(mission2Rect, string.Empty, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            // The page resets before any fetch, so the rank labels restart at 1 as
                            // soon as the click is handled.
                            pageIndex = 1;
                            switch (staticTag)
                            {
                                case 0:
                                    // On the local tab nothing is fetched; the next pass simply
                                    // reads Config.Standard2List instead of Standard1List.
                                    taskTag = 1;
                                    break;
                                case 1:
                                    // The new mission is passed as taskTagTemp, which picks the
                                    // board name in GetScoreName and becomes taskTag once the
                                    // fetch succeeds.
                                    ThreadControl tc1 = new ThreadControl(1, 10, staticTag, 1);
                                    Thread t1 = new Thread(tc1.GetHighscoreDay);
                                    t1.Start();
                                    break;
                                case 2:
                                    ThreadControl tc2 = new ThreadControl(1, 10, staticTag, 1);
                                    Thread t2 = new Thread(tc2.GetHighscoreAll);
                                    t2.Start();
                                    ThreadControl tc3 = new ThreadControl(1, 10, staticTag, 1);
                                    Thread t3 = new Thread(tc3.GetHighAllInfo);
                                    t3.Start();
                                    break;
                            }
                        }
                    }

                    // Mission 2 is the first mission whose scores are shown as times, so choosing
                    // it also changes the score format in the header and table.
                    if (GUI.Button(mission3Rect, string.Empty, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            pageIndex = 1;
                            switch (staticTag)
                            {
                                case 0:
                                    taskTag = 2;
                                    break;
                                case 1:
                                    ThreadControl tc1 = new ThreadControl(1, 10, staticTag, 2);
                                    Thread t1 = new Thread(tc1.GetHighscoreDay);
                                    t1.Start();
                                    break;
                                case 2:
                                    ThreadControl tc2 = new ThreadControl(1, 10, staticTag, 2);
                                    Thread t2 = new Thread(tc2.GetHighscoreAll);
                                    t2.Start();
                                    ThreadControl tc3 = new ThreadControl(1, 10, staticTag, 2);
                                    Thread t3 = new Thread(tc3.GetHighAllInfo);
                                    t3.Start();
                                    break;
                            }
                        }
                    }

                    if (GUI.Button(mission4Rect, string.Empty, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            pageIndex = 1;
                            switch (staticTag)
                            {
                                case 0:
                                    taskTag = 3;
                                    break;
                                case 1:
                                    ThreadControl tc1 = new ThreadControl(1, 10, staticTag, 3);
                                    Thread t1 = new Thread(tc1.GetHighscoreDay);
                                    t1.Start();
                                    break;
                                case 2:
                                    ThreadControl tc2 = new ThreadControl(1, 10, staticTag, 3);
                                    Thread t2 = new Thread(tc2.GetHighscoreAll);
                                    t2.Start();
                                    ThreadControl tc3 = new ThreadControl(1, 10, staticTag, 3);
                                    Thread t3 = new Thread(tc3.GetHighAllInfo);
                                    t3.Start();
                                    break;
                            }
                        }
                    }

                    if (GUI.Button(mission5Rect, string.Empty, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            pageIndex = 1;
                            switch (staticTag)
                            {
                                case 0:
                                    taskTag = 4;
                                    break;
                                case 1:
                                    ThreadControl tc1 = new ThreadControl(1, 10, staticTag, 4);
                                    Thread t1 = new Thread(tc1.GetHighscoreDay);
                                    t1.Start();
                                    break;
                                case 2:
                                    ThreadControl tc2 = new ThreadControl(1, 10, staticTag, 4);
                                    Thread t2 = new Thread(tc2.GetHighscoreAll);
                                    t2.Start();
                                    ThreadControl tc3 = new ThreadControl(1, 10, staticTag, 4);
                                    Thread t3 = new Thread(tc3.GetHighAllInfo);
                                    t3.Start();
                                    break;
                            }
                        }
                    }

                    if (GUI.Button(mission6Rect, string.Empty, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            pageIndex = 1;
                            switch (staticTag)
                            {
                                case 0:
                                    taskTag = 5;
                                    break;
                                case 1:
                                    ThreadControl tc1 = new ThreadControl(1, 10, staticTag, 5);
                                    Thread t1 = new Thread(tc1.GetHighscoreDay);
                                    t1.Start();
                                    break;
                                case 2:
                                    ThreadControl tc2 = new ThreadControl(1, 10, staticTag, 5);
                                    Thread t2 = new Thread(tc2.GetHighscoreAll);
                                    t2.Start();
                                    ThreadControl tc3 = new ThreadControl(1, 10, staticTag, 5);
                                    Thread t3 = new Thread(tc3.GetHighAllInfo);
                                    t3.Start();
                                    break;
                            }
                        }
                    }
                    break;
                // taskTag 1: the second mission image is pressed; click targets for missions 0, 2,
                // 3, 4 and 5 follow the same three-way pattern.
                case 1:
                    GUI.DrawTexture(mission1Rect, mission1);
                    GUI.DrawTexture(mission2Rect, mission2press);
                    GUI.DrawTexture(mission3Rect, mission3);
                    GUI.DrawTexture(mission4Rect, mission4);
                    GUI.DrawTexture(mission5Rect, mission5);
                    GUI.DrawTexture(mission6Rect, mission6);

                    if (GUI.Button(mission1Rect, string.Empty, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            pageIndex = 1;
                            switch (staticTag)
                            {
                                case 0:
                                    // Going back to mission 0 on the local tab switches the table
                                    // to Config.Standard1List on the next pass, still with plain
                                    // number scores.
                                    taskTag = 0;
                                    break;
                                case 1:
                                    // On the daily tab, mission 0's board replaces
                                    // highScoreDayList only if the call returns a list; on null
                                    // the error box opens and the mission stays 1.
                                    ThreadControl tc1 = new ThreadControl(1, 10, staticTag, 0);
                                    Thread t1 = new Thread(tc1.GetHighscoreDay);
                                    t1.Start();
                                    break;
                                case 2:
                                    ThreadControl tc2 = new ThreadControl(1, 10, staticTag, 0);
                                    Thread t2 = new Thread(tc2.GetHighscoreAll);
                                    t2.Start();
                                    ThreadControl tc3 = new ThreadControl(1, 10, staticTag, 0);
                                    Thread t3 = new Thread(tc3.GetHighAllInfo);
                                    t3.Start();
                                    break;
                            }
                        }
                    }

                    if (GUI.Button(mission3Rect, string.Empty, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            pageIndex = 1;
                            switch (staticTag)
                            {
                                case 0:
                                    taskTag = 2;
                                    break;
                                case 1:
                                    ThreadControl tc1 = new ThreadControl(1, 10, staticTag, 2);
                                    Thread t1 = new Thread(tc1.GetHighscoreDay);
                                    t1.Start();
                                    break;
                                case 2:
                                    ThreadControl tc2 = new ThreadControl(1, 10, staticTag, 2);
                                    Thread t2 = new Thread(tc2.GetHighscoreAll);
                                    t2.Start();
                                    ThreadControl tc3 = new ThreadControl(1, 10, staticTag, 2);
                                    Thread t3 = new Thread(tc3.GetHighAllInfo);
                                    t3.Start();
                                    break;
                            }
                        }
                    }

                    if (GUI.Button(mission4Rect, string.Empty, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            pageIndex = 1;
                            switch (staticTag)
                            {
                                case 0:
                                    taskTag = 3;
                                    break;
                                case 1:
                                    ThreadControl tc1 = new ThreadControl(1, 10, staticTag, 3);
                                    Thread t1 = new Thread(tc1.GetHighscoreDay);
                                    t1.Start();
                                    break;
                                case 2:
                                    ThreadControl tc2 = new ThreadControl(1, 10, staticTag, 3);
                                    Thread t2 = new Thread(tc2.GetHighscoreAll);
                                    t2.Start();
                                    ThreadControl tc3 = new ThreadControl(1, 10, staticTag, 3);
                                    Thread t3 = new Thread(tc3.GetHighAllInfo);
                                    t3.Start();
                                    break;
                            }
                        }
                    }

                    if (GUI.Button(mission5Rect, string.Empty, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            pageIndex = 1;
                            switch (staticTag)
                            {
                                case 0:
                                    taskTag = 4;
                                    break;
                                case 1:
                                    ThreadControl tc1 = new ThreadControl(1, 10, staticTag, 4);
                                    Thread t1 = new Thread(tc1.GetHighscoreDay);
                                    t1.Start();
                                    break;
                                case 2:
                                    ThreadControl tc2 = new ThreadControl(1, 10, staticTag, 4);
                                    Thread t2 = new Thread(tc2.GetHighscoreAll);
                                    t2.Start();
                                    ThreadControl tc3 = new ThreadControl(1, 10, staticTag, 4);
                                    Thread t3 = new Thread(tc3.GetHighAllInfo);
                                    t3.Start();
                                    break;
                            }
                        }
                    }

                    if (GUI.Button(mission6Rect, string.Empty, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            pageIndex = 1;
                            switch (staticTag)
                            {
                                case 0:
                                    taskTag = 5;
                                    break;
                                case 1:
                                    ThreadControl tc1 = new ThreadControl(1, 10, staticTag, 5);
                                    Thread t1 = new Thread(tc1.GetHighscoreDay);
                                    t1.Start();
                                    break;
                                case 2:
                                    ThreadControl tc2 = new ThreadControl(1, 10, staticTag, 5);
                                    Thread t2 = new Thread(tc2.GetHighscoreAll);
                                    t2.Start();
                                    ThreadControl tc3 = new ThreadControl(1, 10, staticTag, 5);
                                    Thread t3 = new Thread(tc3.GetHighAllInfo);
                                    t3.Start();
                                    break;
                            }
                        }
                    }
                    break;
                // taskTag 2: the third mission image is pressed. Missions 2 to 5 all show times,
                // so moving among them changes only the list and the board name, not the format.
                case 2:
                    GUI.DrawTexture(mission1Rect, mission1);
                    GUI.DrawTexture(mission2Rect, mission2);
                    GUI.DrawTexture(mission3Rect, mission3press);
                    GUI.DrawTexture(mission4Rect, mission4);
                    GUI.DrawTexture(mission5Rect, mission5);
                    GUI.DrawTexture(mission6Rect, mission6);

                    // From a time mission back to mission 0, scores in the table return to plain
                    // numbers once taskTag becomes 0.
                    if (GUI.Button(mission1Rect, string.Empty, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            pageIndex = 1;
                            switch (staticTag)
                            {
                                case 0:
                                    taskTag = 0;
                                    break;
                                case 1:
                                    ThreadControl tc1 = new ThreadControl(1, 10, staticTag, 0);
                                    Thread t1 = new Thread(tc1.GetHighscoreDay);
                                    t1.Start();
                                    break;
                                case 2:
                                    ThreadControl tc2 = new ThreadControl(1, 10, staticTag, 0);
                                    Thread t2 = new Thread(tc2.GetHighscoreAll);
                                    t2.Start();
                                    ThreadControl tc3 = new ThreadControl(1, 10, staticTag, 0);
                                    Thread t3 = new Thread(tc3.GetHighAllInfo);
                                    t3.Start();
                                    break;
                            }
                        }
                    }

                    // Mission 1 uses Config.Standard2List locally and the second board name from
                    // GetScoreName on the server tabs.
                    if (GUI.Button(mission2Rect, string.Empty, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            pageIndex = 1;
                            switch (staticTag)
                            {
                                case 0:
                                    taskTag = 1;
                                    break;
                                case 1:
                                    ThreadControl tc1 = new ThreadControl(1, 10, staticTag, 1);
                                    Thread t1 = new Thread(tc1.GetHighscoreDay);
                                    t1.Start();
                                    break;
                                case 2:
                                    ThreadControl tc2 = new ThreadControl(1, 10, staticTag, 1);
                                    Thread t2 = new Thread(tc2.GetHighscoreAll);
                                    t2.Start();
                                    ThreadControl tc3 = new ThreadControl(1, 10, staticTag, 1);
                                    Thread t3 = new Thread(tc3.GetHighAllInfo);
                                    t3.Start();
                                    break;
                            }
                        }
                    }

                    if (GUI.Button(mission4Rect, string.Empty, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            pageIndex = 1;
                            switch (staticTag)
                            {
                                case 0:
                                    taskTag = 3;
                                    break;
                                case 1:
                                    ThreadControl tc1 = new ThreadControl(1, 10, staticTag, 3);
                                    Thread t1 = new Thread(tc1.GetHighscoreDay);
                                    t1.Start();
                                    break;
                                case 2:
                                    ThreadControl tc2 = new ThreadControl(1, 10, staticTag, 3);
                                    Thread t2 = new Thread(tc2.GetHighscoreAll);
                                    t2.Start();
                                    ThreadControl tc3 = new ThreadControl(1, 10, staticTag, 3);
                                    Thread t3 = new Thread(tc3.GetHighAllInfo);
                                    t3.Start();
                                    break;

                            }
                        }
                    }

                    if (GUI.Button(mission5Rect, string.Empty, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            pageIndex = 1;
                            switch (staticTag)
                            {
                                case 0:
                                    taskTag = 4;
                                    break;
                                case 1:
                                    ThreadControl tc1 = new ThreadControl(1, 10, staticTag, 4);
                                    Thread t1 = new Thread(tc1.GetHighscoreDay);
                                    t1.Start();
                                    break;
                                case 2:
                                    ThreadControl tc2 = new ThreadControl(1, 10, staticTag, 4);
                                    Thread t2 = new Thread(tc2.GetHighscoreAll);
                                    t2.Start();
                                    ThreadControl tc3 = new ThreadControl(1, 10, staticTag, 4);
                                    Thread t3 = new Thread(tc3.GetHighAllInfo);
                                    t3.Start();
                                    break;
                            }
                        }
                    }

                    if (GUI.Button(mission6Rect, string.Empty, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            pageIndex = 1;
                            switch (staticTag)
                            {
                                case 0:
                                    taskTag = 5;
                                    break;
                                case 1:
                                    ThreadControl tc1 = new ThreadControl(1, 10, staticTag, 5);
                                    Thread t1 = new Thread(tc1.GetHighscoreDay);
                                    t1.Start();
                                    break;
                                case 2:
                                    ThreadControl tc2 = new ThreadControl(1, 10, staticTag, 5);
                                    Thread t2 = new Thread(tc2.GetHighscoreAll);
                                    t2.Start();
                                    ThreadControl tc3 = new ThreadControl(1, 10, staticTag, 5);
                                    Thread t3 = new Thread(tc3.GetHighAllInfo);
                                    t3.Start();
                                    break;
                            }
                        }
                    }
                    break;
                // taskTag 3: the fourth mission image is pressed; the local table reads
                // Config.Distance2List.
                case 3:
                    GUI.DrawTexture(mission1Rect, mission1);
                    GUI.DrawTexture(mission2Rect, mission2);
                    GUI.DrawTexture(mission3Rect, mission3);
                    GUI.DrawTexture(mission4Rect, mission4press);
                    GUI.DrawTexture(mission5Rect, mission5);
                    GUI.DrawTexture(mission6Rect, mission6);

                    // Each click target sits at the same rect as its drawn image and uses
                    // GUIStyle.none, so the button itself draws nothing over the mission picture.
                    if (GUI.Button(mission1Rect, string.Empty, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            pageIndex = 1;
                            switch (staticTag)
                            {
                                case 0:
                                    taskTag = 0;
                                    break;
                                case 1:
                                    ThreadControl tc1 = new ThreadControl(1, 10, staticTag, 0);
                                    Thread t1 = new Thread(tc1.GetHighscoreDay);
                                    t1.Start();
                                    break;
                                case 2:
                                    ThreadControl tc2 = new ThreadControl(1, 10, staticTag, 0);
                                    Thread t2 = new Thread(tc2.GetHighscoreAll);
                                    t2.Start();
                                    ThreadControl tc3 = new ThreadControl(1, 10, staticTag, 0);
                                    Thread t3 = new Thread(tc3.GetHighAllInfo);
                                    t3.Start();
                                    break;
                            }
                        }
                    }

                    if (GUI.Button(mission2Rect, string.Empty, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            // As in every mission case, pageIndex is reset even on the local tab,
                            // where it is not used for row labels.
                            pageIndex = 1;
                            switch (staticTag)
                            {
                                case 0:
                                    taskTag = 1;
                                    break;
                                case 1:
                                    ThreadControl tc1 = new ThreadControl(1, 10, staticTag, 1);
                                    Thread t1 = new Thread(tc1.GetHighscoreDay);
                                    t1.Start();
                                    break;
                                case 2:
                                    ThreadControl tc2 = new ThreadControl(1, 10, staticTag, 1);
                                    Thread t2 = new Thread(tc2.GetHighscoreAll);
                                    t2.Start();
                                    ThreadControl tc3 = new ThreadControl(1, 10, staticTag, 1);
                                    Thread t3 = new Thread(tc3.GetHighAllInfo);
                                    t3.Start();
                                    break;
                            }
                        }
                    }

                    if (GUI.Button(mission3Rect, string.Empty, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            pageIndex = 1;
                            switch (staticTag)
                            {
                                case 0:
                                    taskTag = 2;
                                    break;
                                case 1:
                                    ThreadControl tc1 = new ThreadControl(1, 10, staticTag, 2);
                                    Thread t1 = new Thread(tc1.GetHighscoreDay);
                                    t1.Start();
                                    break;
                                case 2:
                                    ThreadControl tc2 = new ThreadControl(1, 10, staticTag, 2);
                                    Thread t2 = new Thread(tc2.GetHighscoreAll);
                                    t2.Start();
                                    ThreadControl tc3 = new ThreadControl(1, 10, staticTag, 2);
                                    Thread t3 = new Thread(tc3.GetHighAllInfo);
                                    t3.Start();
                                    break;
                            }
                        }
                    }

                    if (GUI.Button(mission5Rect, string.Empty, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            pageIndex = 1;
                            switch (staticTag)
                            {
                                case 0:
                                    taskTag = 4;
                                    break;
                                case 1:
                                    ThreadControl tc1 = new ThreadControl(1, 10, staticTag, 4);
                                    Thread t1 = new Thread(tc1.GetHighscoreDay);
                                    t1.Start();
                                    break;
                                case 2:
                                    ThreadControl tc2 = new ThreadControl(1, 10, staticTag, 4);
                                    Thread t2 = new Thread(tc2.GetHighscoreAll);
                                    t2.Start();
                                    ThreadControl tc3 = new ThreadControl(1, 10, staticTag, 4);
                                    Thread t3 = new Thread(tc3.GetHighAllInfo);
                                    t3.Start();
                                    break;
                            }
                        }
                    }

                    if (GUI.Button(mission6Rect, string.Empty, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            pageIndex = 1;
                            switch (staticTag)
                            {
                                case 0:
                                    taskTag = 5;
                                    break;
                                case 1:
                                    ThreadControl tc1 = new ThreadControl(1, 10, staticTag, 5);
                                    Thread t1 = new Thread(tc1.GetHighscoreDay);
                                    t1.Start();
                                    break;
                                case 2:
                                    ThreadControl tc2 = new ThreadControl(1, 10, staticTag, 5);
                                    Thread t2 = new Thread(tc2.GetHighscoreAll);
                                    t2.Start();
                                    ThreadControl tc3 = new ThreadControl(1, 10, staticTag, 5);
                                    Thread t3 = new Thread(tc3.GetHighAllInfo);
                                    t3.Start();
                                    break;
                            }
                        }
                    }
                    break;
                // taskTag 4: the fifth mission image is pressed; the local table reads
                // Config.Distance3List.
                case 4:
                    GUI.DrawTexture(mission1Rect, mission1);
                    GUI.DrawTexture(mission2Rect, mission2);
                    GUI.DrawTexture(mission3Rect, mission3);
                    GUI.DrawTexture(mission4Rect, mission4);
                    GUI.DrawTexture(mission5Rect, mission5press);
                    GUI.DrawTexture(mission6Rect, mission6);

                    // In the all-time branch two separate threads fetch the board and the personal
                    // entry; only the board fetch shows the spinner and switches taskTag.
                    if (GUI.Button(mission1Rect, string.Empty, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            pageIndex = 1;
                            switch (staticTag)
                            {
                                case 0:
                                    taskTag = 0;
                                    break;
                                case 1:
                                    ThreadControl tc1 = new ThreadControl(1, 10, staticTag, 0);
                                    Thread t1 = new Thread(tc1.GetHighscoreDay);
                                    t1.Start();
                                    break;
                                case 2:
                                    ThreadControl tc2 = new ThreadControl(1, 10, staticTag, 0);
                                    Thread t2 = new Thread(tc2.GetHighscoreAll);
                                    t2.Start();
                                    ThreadControl tc3 = new ThreadControl(1, 10, staticTag, 0);
                                    Thread t3 = new Thread(tc3.GetHighAllInfo);
                                    t3.Start();
                                    break;
                            }
                        }
                    }

                    if (GUI.Button(mission2Rect, string.Empty, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            pageIndex = 1;
                            switch (staticTag)
                            {
                                case 0:
                                    taskTag = 1;
                                    break;
                                case 1:
                                    ThreadControl tc1 = new ThreadControl(1, 10, staticTag, 1);
                                    Thread t1 = new Thread(tc1.GetHighscoreDay);
                                    t1.Start();
                                    break;
                                case 2:
                                    ThreadControl tc2 = new ThreadControl(1, 10, staticTag, 1);
                                    Thread t2 = new Thread(tc2.GetHighscoreAll);
                                    t2.Start();
                                    ThreadControl tc3 = new ThreadControl(1, 10, staticTag, 1);
                                    Thread t3 = new Thread(tc3.GetHighAllInfo);
                                    t3.Start();
                                    break;
                            }
                        }
                    }

                    if (GUI.Button(mission3Rect, string.Empty, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            pageIndex = 1;
                            switch (staticTag)
                            {
                                case 0:
                                    taskTag = 2;
                                    break;
                                case 1:
                                    ThreadControl tc1 = new ThreadControl(1, 10, staticTag, 2);
                                    Thread t1 = new Thread(tc1.GetHighscoreDay);
                                    t1.Start();
                                    break;
                                case 2:
                                    ThreadControl tc2 = new ThreadControl(1, 10, staticTag, 2);
                                    Thread t2 = new Thread(tc2.GetHighscoreAll);
                                    t2.Start();
                                    ThreadControl tc3 = new ThreadControl(1, 10, staticTag, 2);
                                    Thread t3 = new Thread(tc3.GetHighAllInfo);
                                    t3.Start();
                                    break;
                            }
                        }
                    }

                    if (GUI.Button(mission4Rect, string.Empty, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            pageIndex = 1;
                            switch (staticTag)
                            {
                                case 0:
                                    taskTag = 3;
                                    break;
                                case 1:
                                    ThreadControl tc1 = new ThreadControl(1, 10, staticTag, 3);
                                    Thread t1 = new Thread(tc1.GetHighscoreDay);
                                    t1.Start();
                                    break;
                                case 2:
                                    ThreadControl tc2 = new ThreadControl(1, 10, staticTag, 3);
                                    Thread t2 = new Thread(tc2.GetHighscoreAll);
                                    t2.Start();
                                    ThreadControl tc3 = new ThreadControl(1, 10, staticTag, 3);
                                    Thread t3 = new Thread(tc3.GetHighAllInfo);
                                    t3.Start();
                                    break;
                            }
                        }
                    }

                    if (GUI.Button(mission6Rect, string.Empty, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            pageIndex = 1;
                            switch (staticTag)
                            {
                                case 0:
                                    taskTag = 5;
                                    break;
                                case 1:
                                    ThreadControl tc1 = new ThreadControl(1, 10, staticTag, 5);
                                    Thread t1 = new Thread(tc1.GetHighscoreDay);
                                    t1.Start();
                                    break;
                                case 2:
                                    ThreadControl tc2 = new ThreadControl(1, 10, staticTag, 5);
                                    Thread t2 = new Thread(tc2.GetHighscoreAll);
                                    t2.Start();
                                    ThreadControl tc3 = new ThreadControl(1, 10, staticTag, 5);
                                    Thread t3 = new Thread(tc3.GetHighAllInfo);
                                    t3.Start();
                                    break;
                            }
                        }
                    }
                    break;
                // taskTag 5: the sixth mission image is pressed; the local table reads
                // Config.TimeLimitList, and this case has no target for mission 6's own rect.
                case 5:
                    GUI.DrawTexture(mission1Rect, mission1);
                    GUI.DrawTexture(mission2Rect, mission2);
                    GUI.DrawTexture(mission3Rect, mission3);
                    GUI.DrawTexture(mission4Rect, mission4);
                    GUI.DrawTexture(mission5Rect, mission5);
                    GUI.DrawTexture(mission6Rect, mission6press);

                    // Mission 0 chosen from mission 5 on the daily tab fetches with staticTag
                    // still 1, so the tab does not change, only the mission.
                    if (GUI.Button(mission1Rect, string.Empty, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            pageIndex = 1;
                            switch (staticTag)
                            {
                                case 0:
                                    taskTag = 0;
                                    break;
                                case 1:
                                    ThreadControl tc1 = new ThreadControl(1, 10, staticTag, 0);
                                    Thread t1 = new Thread(tc1.GetHighscoreDay);
                                    t1.Start();
                                    break;
                                case 2:
                                    ThreadControl tc2 = new ThreadControl(1, 10, staticTag, 0);
                                    Thread t2 = new Thread(tc2.GetHighscoreAll);
                                    t2.Start();
                                    ThreadControl tc3 = new ThreadControl(1, 10, staticTag, 0);
                                    Thread t3 = new Thread(tc3.GetHighAllInfo);
                                    t3.Start();
                                    break;
                            }
                        }
                    }

                    if (GUI.Button(mission2Rect, string.Empty, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            pageIndex = 1;
                            switch (staticTag)
                            {
                                case 0:
                                    taskTag = 1;
                                    break;
                                case 1:
                                    ThreadControl tc1 = new ThreadControl(1, 10, staticTag, 1);
                                    Thread t1 = new Thread(tc1.GetHighscoreDay);
                                    t1.Start();
                                    break;
                                case 2:
                                    ThreadControl tc2 = new ThreadControl(1, 10, staticTag, 1);
                                    Thread t2 = new Thread(tc2.GetHighscoreAll);
                                    t2.Start();
                                    ThreadControl tc3 = new ThreadControl(1, 10, staticTag, 1);
                                    Thread t3 = new Thread(tc3.GetHighAllInfo);
                                    t3.Start();
                                    break;
                            }
                        }
                    }

                    if (GUI.Button(mission3Rect, string.Empty, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            pageIndex = 1;
                            switch (staticTag)
                            {
                                case 0:
                                    taskTag = 2;
                                    break;
                                case 1:
                                    ThreadControl tc1 = new ThreadControl(1, 10, staticTag, 2);
                                    Thread t1 = new Thread(tc1.GetHighscoreDay);
                                    t1.Start();
                                    break;
                                case 2:
                                    ThreadControl tc2 = new ThreadControl(1, 10, staticTag, 2);
                                    Thread t2 = new Thread(tc2.GetHighscoreAll);
                                    t2.Start();
                                    ThreadControl tc3 = new ThreadControl(1, 10, staticTag, 2);
                                    Thread t3 = new Thread(tc3.GetHighAllInfo);
                                    t3.Start();
                                    break;
                            }
                        }
                    }

                    if (GUI.Button(mission4Rect, string.Empty, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            pageIndex = 1;
                            switch (staticTag)
                            {
                                case 0:
                                    taskTag = 3;
                                    break;
                                case 1:
                                    ThreadControl tc1 = new ThreadControl(1, 10, staticTag, 3);
                                    Thread t1 = new Thread(tc1.GetHighscoreDay);
                                    t1.Start();
                                    break;
                                case 2:
                                    ThreadControl tc2 = new ThreadControl(1, 10, staticTag, 3);
                                    Thread t2 = new Thread(tc2.GetHighscoreAll);
                                    t2.Start();
                                    ThreadControl tc3 = new ThreadControl(1, 10, staticTag, 3);
                                    Thread t3 = new Thread(tc3.GetHighAllInfo);
                                    t3.Start();
                                    break;
                            }
                        }
                    }

                    // Last target of the last case; any taskTag outside 0 to 5 would draw no
                    // mission images at all, since the switch has no default.
                    if (GUI.Button(mission5Rect, string.Empty, GUIStyle.none))
                    {
                        if (isHit)
                        {
                            pageIndex = 1;
                            switch (staticTag)
                            {
                                case 0:
                                    taskTag = 4;
                                    break;
                                case 1:
                                    ThreadControl tc1 = new ThreadControl(1, 10, staticTag, 4);
                                    Thread t1 = new Thread(tc1.GetHighscoreDay);
                                    t1.Start();
                                    break;
                                case 2:
                                    ThreadControl tc2 = new ThreadControl(1, 10, staticTag, 4);
                                    Thread t2 = new Thread(tc2.GetHighscoreAll);
                                    t2.Start();
                                    ThreadControl tc3 = new ThreadControl(1, 10, staticTag, 4);
                                    Thread t3 = new Thread(tc3.GetHighAllInfo);
                                    t3.Start();
                                    break;
                            }
                        }
                    }
                    break;
            }

            // Draws up to ten table rows for the current tab. Row i uses item1Rects to
            // item4Rects[i] for rank, flag, name and score, and rows 0 to 2 also get the gold,
            // silver and bronze medals.
            switch (staticTag)
            {
                case 0:
                    // The local tab shows one Config list per mission, numbered from 1 since it is
                    // not paged.
                    switch (taskTag)
                    {
                        case 0:
                            // Local entries have name and score fields. Only a row whose name
                            // equals the first profile entry's displayName gets that profile's
                            // country flag; every other row gets the generic flag.
                            for (int i = 0; i < Config.Standard1List.Count; i++)
                            {
                                GUI.Label(item1Rects[i], (i + 1).ToString(), itemStyle);

                                switch (i)
                                {
                                    case 0:
                                        GUI.DrawTexture(goldRect, gold);
                                        break;
                                    case 1:
                                        GUI.DrawTexture(silverRect, silver);
                                        break;
                                    case 2:
                                        GUI.DrawTexture(bronzeRect, bronze);
                                        break;
                                }

                                if (Config.personalInfoList.Count > 0)
                                {
                                    if (Config.Standard1List[i].name.Equals(Config.personalInfoList[0]["displayName"]))
                                    {
                                        // The profile's country value is used directly as the
                                        // flagDic key; a code with no flag texture looks up null.
                                        GUI.DrawTexture(item2Rects[i], (Texture2D)flagDic[Config.personalInfoList[0]["country"]]);
                                    }
                                    else
                                    {
                                        GUI.DrawTexture(item2Rects[i], Flag);
                                    }
                                }
                                else
                                {
                                    GUI.DrawTexture(item2Rects[i], Flag);
                                }
                                
                                GUI.Label(item3Rects[i], Config.Standard1List[i].name, itemStyle);
                                // Standard missions show the integer score as is, without the 分
                                // suffix used in the header.
                                GUI.Label(item4Rects[i], Config.Standard1List[i].score.ToString(), itemStyle);
                            }
                            break;
                        case 1:
                            // Mission 1 reads Config.Standard2List with the same row layout as
                            // mission 0.
                            for (int i = 0; i < Config.Standard2List.Count; i++)
                            {
                                GUI.Label(item1Rects[i], (i + 1).ToString(), itemStyle);

                                switch (i)
                                {
                                    case 0:
                                        GUI.DrawTexture(goldRect, gold);
                                        break;
                                    case 1:
                                        GUI.DrawTexture(silverRect, silver);
                                        break;
                                    case 2:
                                        GUI.DrawTexture(bronzeRect, bronze);
                                        break;
                                }

                                if (Config.personalInfoList.Count > 0)
                                {
                                    if (Config.Standard2List[i].name.Equals(Config.personalInfoList[0]["displayName"]))
                                    {
                                        GUI.DrawTexture(item2Rects[i], (Texture2D)flagDic[Config.personalInfoList[0]["country"]]);
                                    }
                                    else
                                    {
                                        GUI.DrawTexture(item2Rects[i], Flag);
                                    }
                                }
                                else
                                {
                                    GUI.DrawTexture(item2Rects[i], Flag);
                                }

                                GUI.Label(item3Rects[i], Config.Standard2List[i].name, itemStyle);
                                GUI.Label(item4Rects[i], Config.Standard2List[i].score.ToString(), itemStyle);
                            }
                            break;
                        case 2:
                            // Distance missions keep scores as whole seconds and format them with
                            // TimeConvertToString: 75 shows as "00:01:15".
                            for (int i = 0; i < Config.Distance1List.Count; i++)
                            {
                                GUI.Label(item1Rects[i], (i + 1).ToString(), itemStyle);

                                switch (i)
                                {
                                    case 0:
                                        GUI.DrawTexture(goldRect, gold);
                                        break;
                                    case 1:
                                        GUI.DrawTexture(silverRect, silver);
                                        break;
                                    case 2:
                                        GUI.DrawTexture(bronzeRect, bronze);
                                        break;
                                }

                                if (Config.personalInfoList.Count > 0)
                                {
                                    if (Config.Distance1List[i].name.Equals(Config.personalInfoList[0]["displayName"]))
                                    {
                                        GUI.DrawTexture(item2Rects[i], (Texture2D)flagDic[Config.personalInfoList[0]["country"]]);
                                    }
                                    else
                                    {
                                        GUI.DrawTexture(item2Rects[i], Flag);
                                    }
                                }
                                else
                                {
                                    GUI.DrawTexture(item2Rects[i], Flag);
                                }

                                GUI.Label(item3Rects[i], Config.Distance1List[i].name, itemStyle);
                                GUI.Label(item4Rects[i], TimeConvertToString(Config.Distance1List[i].score), itemStyle);
                            }
                            break;
                        case 3:
                            // Mission 3 reads Config.Distance2List, with scores formatted as for
                            // mission 2.
                            for (int i = 0; i < Config.Distance2List.Count; i++)
                            {
                                GUI.Label(item1Rects[i], (i + 1).ToString(), itemStyle);

                                switch (i)
                                {
                                    case 0:
                                        GUI.DrawTexture(goldRect, gold);
                                        break;
                                    case 1:
                                        GUI.DrawTexture(silverRect, silver);
                                        break;
                                    case 2:
                                        GUI.DrawTexture(bronzeRect, bronze);
                                        break;
                                }

                                if (Config.personalInfoList.Count > 0)
                                {
                                    if (Config.Distance2List[i].name.Equals(Config.personalInfoList[0]["displayName"]))
                                    {
                                        GUI.DrawTexture(item2Rects[i], (Texture2D)flagDic[Config.personalInfoList[0]["country"]]);
                                    }
                                    else
                                    {
                                        GUI.DrawTexture(item2Rects[i], Flag);
                                    }
                                }
                                else
                                {
                                    GUI.DrawTexture(item2Rects[i], Flag);
                                }

                                GUI.Label(item3Rects[i], Config.Distance2List[i].name, itemStyle);
                                GUI.Label(item4Rects[i], TimeConvertToString(Config.Distance2List[i].score), itemStyle);
                            }
                            break;
                        case 4:
                            // Mission 4 reads Config.Distance3List, with scores formatted as for
                            // mission 2.
                            for (int i = 0; i < Config.Distance3List.Count; i++)
                            {
                                GUI.Label(item1Rects[i], (i + 1).ToString(), itemStyle);

                                switch (i)
                                {
                                    case 0:
                                        GUI.DrawTexture(goldRect, gold);
                                        break;
                                    case 1:
                                        GUI.DrawTexture(silverRect, silver);
                                        break;
                                    case 2:
                                        GUI.DrawTexture(bronzeRect, bronze);
                                        break;
                                }

                                if (Config.personalInfoList.Count > 0)
                                {
                                    if (Config.Distance3List[i].name.Equals(Config.personalInfoList[0]["displayName"]))
                                    {
                                        GUI.DrawTexture(item2Rects[i], (Texture2D)flagDic[Config.personalInfoList[0]["country"]]);
                                    }
                                    else
                                    {
                                        GUI.DrawTexture(item2Rects[i], Flag);
                                    }
                                }
                                else
                                {
                                    GUI.DrawTexture(item2Rects[i], Flag);
                                }

                                GUI.Label(item3Rects[i], Config.Distance3List[i].name, itemStyle);
                                GUI.Label(item4Rects[i], TimeConvertToString(Config.Distance3List[i].score), itemStyle);
                            }
                            break;
                        case 5:
                            // Mission 5 reads Config.TimeLimitList; its int scores also go through
                            // TimeConvertToString.
                            for (int i = 0; i < Config.TimeLimitList.Count; i++)
                            {
                                GUI.Label(item1Rects[i], (i + 1).ToString(), itemStyle);

                                switch (i)
                                {
                                    case 0:
                                        GUI.DrawTexture(goldRect, gold);
                                        break;
                                    case 1:
                                        GUI.DrawTexture(silverRect, silver);
                                        break;
                                    case 2:
                                        GUI.DrawTexture(bronzeRect, bronze);
                                        break;
                                }

                                if (Config.personalInfoList.Count > 0)
                                {
                                    if (Config.TimeLimitList[i].name.Equals(Config.personalInfoList[0]["displayName"]))
                                    {
                                        GUI.DrawTexture(item2Rects[i], (Texture2D)flagDic[Config.personalInfoList[0]["country"]]);
                                    }
                                    else
                                    {
                                        GUI.DrawTexture(item2Rects[i], Flag);
                                    }
                                }
                                else
                                {
                                    GUI.DrawTexture(item2Rects[i], Flag);
                                }

                                GUI.Label(item3Rects[i], Config.TimeLimitList[i].name, itemStyle);
                                GUI.Label(item4Rects[i], TimeConvertToString(Config.TimeLimitList[i].score), itemStyle);
                            }
                            break;
                    }
                    break;
                case 1:
                    // Server rows are Hashtables. Rank labels continue across pages, so on the
                    // page starting at 11 row 0 reads 11, while the medals still mark the first
                    // three rows of every page.
                    for (int i = 0; i < Config.highScoreDayList.Count; i++)
                    {
                        GUI.Label(item1Rects[i], (pageIndex + i).ToString(), itemStyle);

                        switch (i)
                        {
                            case 0:
                                GUI.DrawTexture(goldRect, gold);
                                break;
                            case 1:
                                GUI.DrawTexture(silverRect, silver);
                                break;
                            case 2:
                                GUI.DrawTexture(bronzeRect, bronze);
                                break;
                        }

                        // Unlike the local tab, each server row carries its own country; missing
                        // or empty codes fall back to the generic flag.
                        if (Config.highScoreDayList[i].ContainsKey("country") && !Config.highScoreDayList[i]["country"].Equals(string.Empty))
                        {
                            GUI.DrawTexture(item2Rects[i], (Texture2D)flagDic[Config.highScoreDayList[i]["country"]]);
                        }
                        else
                        {
                            GUI.DrawTexture(item2Rects[i], Flag);
                        }

                        // Rows without user_display_name leave the name cell empty.
                        if (Config.highScoreDayList[i].ContainsKey("user_display_name"))
                        {
                            GUI.Label(item3Rects[i], Config.highScoreDayList[i]["user_display_name"].ToString(), itemStyle);
                        }
                        
                        // Server scores are strings; missions 2 to 5 format them with
                        // StringConvertToTime, so "5230" becomes "00:52:30".
                        switch (taskTag)
                        {
                            case 0:
                                GUI.Label(item4Rects[i], Config.highScoreDayList[i]["score"].ToString(), itemStyle);
                                break;
                            case 1:
                                GUI.Label(item4Rects[i], Config.highScoreDayList[i]["score"].ToString(), itemStyle);
                                break;
                            case 2:
                                GUI.Label(item4Rects[i], StringConvertToTime(Config.highScoreDayList[i]["score"].ToString()), itemStyle);
                                break;
                            case 3:
                                GUI.Label(item4Rects[i], StringConvertToTime(Config.highScoreDayList[i]["score"].ToString()), itemStyle);
                                break;
                            case 4:
                                GUI.Label(item4Rects[i], StringConvertToTime(Config.highScoreDayList[i]["score"].ToString()), itemStyle);
                                break;
                            case 5:
                                GUI.Label(item4Rects[i], StringConvertToTime(Config.highScoreDayList[i]["score"].ToString()), itemStyle);
                                break;
                        }
                    }
                    break;
                case 2:
                    // The all-time tab mirrors the daily one over Config.highscoreAllList, with
                    // the same ranks, flags, names and score formats.
                    for (int i = 0; i < Config.highscoreAllList.Count; i++)
                    {
                        GUI.Label(item1Rects[i], (pageIndex + i).ToString(), itemStyle);

                        switch (i)
                        {
                            case 0:
                                GUI.DrawTexture(goldRect, gold);
                                break;
                            case 1:
                                GUI.DrawTexture(silverRect, silver);
                                break;
                            case 2:
                                GUI.DrawTexture(bronzeRect, bronze);
                                break;
                        }

                        if (Config.highscoreAllList[i].ContainsKey("country") && !Config.highscoreAllList[i]["country"].Equals(string.Empty))
                        {
                            GUI.DrawTexture(item2Rects[i], (Texture2D)flagDic[Config.highscoreAllList[i]["country"]]);
                        }
                        else
                        {
                            GUI.DrawTexture(item2Rects[i], Flag);
                        }

                        if (Config.highscoreAllList[i].ContainsKey("user_display_name"))
                        {
                            GUI.Label(item3Rects[i], Config.highscoreAllList[i]["user_display_name"].ToString(), itemStyle);
                        }

                        switch (taskTag)
                        {
                            case 0:
                                GUI.Label(item4Rects[i], Config.highscoreAllList[i]["score"].ToString(), itemStyle);
                                break;
                            case 1:
                                GUI.Label(item4Rects[i], Config.highscoreAllList[i]["score"].ToString(), itemStyle);
                                break;
                            case 2:
                                GUI.Label(item4Rects[i], StringConvertToTime(Config.highscoreAllList[i]["score"].ToString()), itemStyle);
                                break;
                            case 3:
                                GUI.Label(item4Rects[i], StringConvertToTime(Config.highscoreAllList[i]["score"].ToString()), itemStyle);
                                break;
                            case 4:
                                GUI.Label(item4Rects[i], StringConvertToTime(Config.highscoreAllList[i]["score"].ToString()), itemStyle);
                                break;
                            case 5:
                                GUI.Label(item4Rects[i], StringConvertToTime(Config.highscoreAllList[i]["score"].ToString()), itemStyle);
                                break;
                        }
                    }
                    break;
            }

            // Drawn after the table so the spinner and its mask cover it, but before the overlays
            // below.
            LoadingAnimation();

            if (isPersonalInfo)
            {
                // The panel appears only after GetPersonalInfo has finished once; until then
                // isLoading is forced on each pass so the spinner keeps showing. Since
                // isGetInfoSuccess stays true until the next Reset, later openings show the panel
                // at once with the values held while the new fetch runs.
                if (isGetInfoSuccess)
                {
                    // Cleared on each pass while the panel is up, so the spinner does not cover
                    // it.
                    isLoading = false;
                    GUI.DrawTexture(maskBgRect, personalMask);
                    GUI.DrawTexture(personalBackgroundRect, personalBackground);

                    // Closing also shuts the flag picker and re-enables the buttons beneath.
                    if (GUI.Button(personalCloseRect, closeBtn, GUIStyle.none))
                    {
                        isPersonalInfo = false;
                        isSelet = false;
                        isHit = true;
                    }

                    // Head 0 is drawn when the profile has no icon, but the head for headIndex is
                    // drawn over the same rect just below.
                    if (Config.personalInfoList.Count > 0 && (!Config.personalInfoList[0].ContainsKey("icon") || Config.personalInfoList[0]["icon"].ToString().Equals(string.Empty)))
                    {
                        GUI.DrawTexture(personalHeadRect, (Texture2D)headDic["0"]);
                    }

                    // The arrows keep headIndex within 0 to headDic.Count - 1: with five heads,
                    // the left arrow is hidden at 0 and the right one at 4.
                    if (headIndex > 0)
                    {
                        if (GUI.Button(personalLeftBtnRect, string.Empty, personalPrevStyle))
                        {
                            headIndex--;
                        }
                    }

                    if (headIndex < headDic.Count - 1)
                    {
                        if (GUI.Button(personalRightBtnRect, string.Empty, personalNextStyle))
                        {
                            headIndex++;
                        }
                    }

                    // The index is turned into a string to match the head texture names used as
                    // keys.
                    GUI.DrawTexture(personalHeadRect, (Texture2D)headDic[headIndex.ToString()]);

                    // Save is hidden while the flag list is open, so a save always sends a chosen
                    // flag rather than one mid-selection.
                    if (!isSelet)
                    {
                        // Save sets isHit back to true and starts SaveInfo, which sends the name,
                        // head index and country, then clears isPersonalInfo to close the panel.
                        if (GUI.Button(saveBtnRect, string.Empty, saveBtnStyle))
                        {
                            isHit = true;
                            ThreadControl tc = new ThreadControl();
                            Thread t = new Thread(tc.SaveInfo);
                            t.Start();
                            ThreadControl tc1 = new ThreadControl();
                            // The lambda captures t, so t.Join blocks this second thread, not the
                            // GUI, and GetPersonalInfo reloads the profile only after the save
                            // call has returned.
                            Thread t1 = new Thread(() => { t.Join(); tc1.GetPersonalInfo(); });
                            t1.Start();
                        }
                    }

                    // Each edit is written straight into Config.LocalName, which SaveInfo later
                    // sends.
                    Config.LocalName = GUI.TextField(personalKuangRect, Config.LocalName, kuangStyle);

                    // The flag box toggles the picker list, so a second press closes it without a
                    // change.
                    if (GUI.Button(personalKuangRect2, string.Empty, kuang2Style))
                    {
                        isSelet = !isSelet;
                    }

                    // myCountry must be a key of flagDic for a flag texture to be found.
                    GUI.DrawTexture(personalFlagRect, (Texture2D)flagDic[myCountry]);
                }
                else
                {
                    isLoading = true;
                }
            }

            // Drawn after the profile panel so the list overlaps it.
            if (isSelet)
            {
                scrollPosition = GUI.BeginScrollView(scrollRect, scrollPosition, viewRect, false, false);

                // tag pairs each Hashtable entry with the next cell rect. Hashtable enumeration
                // order is not sorted, so the list shows flags in the table's internal order, and
                // there is exactly one cell per entry.
                int tag = 0;
                foreach (DictionaryEntry de in flagDic)
                {
                    // Picking a flag closes the list and sets myCountry; it is only sent to the
                    // server when Save is pressed.
                    if (GUI.Button(personalFlagRects[tag], string.Empty, personalFlagItemBgStyle))
                    {
                        isSelet = false;
                        myCountry = (string)de.Key;
                    }

                    // Each flag is centred in its cell at scalingX size: for a 200 px wide cell
                    // and a 40 px flag at scale 1, the flag starts 80 px in.
                    GUI.DrawTexture(new Rect(personalFlagRects[tag].x + personalFlagRects[tag].width / 2 - ((Texture2D)de.Value).width * GUIConfig.scalingX / 2,
                    personalFlagRects[tag].y + personalFlagRects[tag].height / 2 - ((Texture2D)de.Value).height * GUIConfig.scalingX / 2,
                    ((Texture2D)de.Value).width * GUIConfig.scalingX,
                    ((Texture2D)de.Value).height * GUIConfig.scalingX),
                    (Texture2D)de.Value);
                    tag++;
                }

                GUI.EndScrollView();
            }

            // The clear dialog and its mask cover the table and the profile panel.
            if (isClear)
            {
                GUI.DrawTexture(maskBgRect, personalMask);
                GUI.DrawTexture(clearBgRect, clearBg);

                if (GUI.Button(clearOkRect, string.Empty, clearOkStyle))
                {
                    // Only the selected mission's local data is erased: the in-memory list is
                    // cleared, its stored string emptied and its best value zeroed through
                    // PlayerGameStatusSys. Missions 0 and 1 share the BestScore key, so clearing
                    // either zeroes it.
                    switch (taskTag)
                    {
                        case 0:
                            Config.Standard1List.Clear();
                            PlayerGameStatusSys.SetString(GameDataKey.HighScore_Standard1.ToString(), string.Empty);
                            PlayerGameStatusSys.SetInt(GameDataKey.BestScore.ToString(), 0);
                            break;
                        case 1:
                            Config.Standard2List.Clear();
                            PlayerGameStatusSys.SetString(GameDataKey.HighScore_Standard2.ToString(), string.Empty);
                            PlayerGameStatusSys.SetInt(GameDataKey.BestScore.ToString(), 0);
                            break;
                        case 2:
                            Config.Distance1List.Clear();
                            PlayerGameStatusSys.SetString(GameDataKey.HighScore_Distance1.ToString(), string.Empty);
                            PlayerGameStatusSys.SetFloat(GameDataKey.BestDistance1.ToString(), 0);
                            break;
                        case 3:
                            Config.Distance2List.Clear();
                            PlayerGameStatusSys.SetString(GameDataKey.HighScore_Distance2.ToString(), string.Empty);
                            PlayerGameStatusSys.SetFloat(GameDataKey.BestDistance2.ToString(), 0);
                            break;
                        case 4:
                            Config.Distance3List.Clear();
                            PlayerGameStatusSys.SetString(GameDataKey.HighScore_Distance3.ToString(), string.Empty);
                            PlayerGameStatusSys.SetFloat(GameDataKey.BestDistance3.ToString(), 0);
                            break;
                        case 5:
                            Config.TimeLimitList.Clear();
                            PlayerGameStatusSys.SetString(GameDataKey.HighScore_TimeLimit.ToString(), string.Empty);
                            PlayerGameStatusSys.SetInt(GameDataKey.BestTimeLimit.ToString(), 0);
                            break;
                    }
                    // Flush runs once after whichever case applied, before the dialog closes.
                    PlayerGameStatusSys.Flush();
                    isClear = false;
                    isHit = true;
                }

                if (GUI.Button(clearCannelRect, string.Empty, clearCannelStyle))
                {
                    isClear = false;
                    isHit = true;
                }
            }

            // Drawn last, so the error box covers every other layer; ThreadControl raises it when
            // a service call returns null.
            if (isError)
            {
                GUI.DrawTexture(maskBgRect, maskBg);
                GUI.DrawTexture(errorTigRect, errorTig);

                // Closing also clears isLoading, so a spinner left on by a request stops, and
                // re-enables the buttons beneath.
                if (GUI.Button(errorCloseBtnRect, errorCloseBtn, GUIStyle.none))
                {
                    isError = false;
                    isLoading = false;
                    isHit = true;
                }
            }
        }
    }
    #endregion

    #region Method
    /// <summary>
    /// Steps the spinner every 0.1 s while isLoading is true. The pass that advances the frame
    /// draws nothing; the other passes draw the mask and the current frame. With eight frames the
    /// index runs 0 to 7 and then wraps to 0.
    /// </summary>
    void LoadingAnimation()
    {
        if (isLoading)
        {
            if (Time.time - changeTextureTime > 0.1f)
            {
                loadingIndex++;
                changeTextureTime = Time.time;
                if (loadingIndex >= loadings.Length)
                {
                    loadingIndex = 0;
                }
            }
            else
            {
                GUI.DrawTexture(maskBgRect, maskBg); 
                GUI.DrawTexture(loadingRect, loadings[loadingIndex]);
            }
        }
    }
    /// <summary>
    /// 初始化国旗
    /// </summary>
    void InitFlagResource()
    {
        // Loads every asset under the flag path and keys it by name. The foreach casts each object
        // to Texture2D, so any other asset type there throws InvalidCastException, and two assets
        // with the same name make Hashtable.Add throw.
        UnityEngine.Object[] texs = Resource.LoadResourceAll(Config.ResourcePath.flagPath);
        foreach (Texture2D tex in texs)
        {
            flagDic.Add(tex.name, tex);
        }
    }
    /// <summary>
    /// 装载头像资源
    /// </summary>
    void InitHeadresource()
    {
        // Same as for flags; the head textures are looked up by index strings, so they are
        // expected to be named "0" up to the count minus one.
        UnityEngine.Object[] texs = Resource.LoadResourceAll(Config.ResourcePath.headPath);
        foreach (Texture2D tex in texs)
        {
            headDic.Add(tex.name, tex);
        }
    }
    /// <summary>
    /// 时间转字符串
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    string StringConvertToTime(string time)
    {
        // Formats a server score string as three two-digit groups separated by colons. Empty
        // strings and strings longer than six characters give an empty result.
        string timeStr = string.Empty;
        if (!time.Equals(string.Empty))
        {
            if (time.Length == 6)
            {
                // Six characters are split as they stand: "012345" gives "01:23:45".
                timeStr = time.Substring(0, 2) + ":" + time.Substring(2, 2) + ":" + time.Substring(4, 2);
            }
            else if (time.Length < 6)
            {
                // Shorter strings are parsed as an int and 1000000 is added to pad them to seven
                // digits, then the leading 1 is skipped: "930" becomes 1000930, giving "00:09:30".
                // A short non-numeric string makes int.Parse throw FormatException.
                string padded = (int.Parse(time) + 1000000).ToString();
                timeStr = padded.Substring(1, 2) + ":" + padded.Substring(3, 2) + ":" + padded.Substring(5, 2);
            }
        }
        return timeStr;
    }
    /// <summary>
    /// 把整数转为时间
    /// </summary>
    /// <param name="time">单位为秒</param>
    /// <returns></returns>
    public string TimeConvertToString(int time)
    {
        // Turns whole seconds into 00:MM:SS: 125 gives minute 2, second 5 and "00:02:05". The
        // first group is always the literal 00, so 3600 seconds shows as "00:60:00", and
        // minute.ToString("00") widens past two digits from 100 minutes on.
        string timeStr = string.Empty;
        int minute = time / 60;
        int second = time % 60;

        // Seconds below 10 get their leading zero added by hand: 65 seconds gives "00:01:05".
        if (second < 10)
        {
            timeStr = "00:" + minute.ToString("00") + ":0" + second;
        }
        else
        {
            timeStr = "00:" + minute.ToString("00") + ":" + second;
        }

        return timeStr;
    }
    /// <summary>
    /// 重置数据
    /// </summary>
    private void Reset()
    {
        // Clears the static overlay and loading flags that survive scene loads, re-enables the
        // buttons and returns to the local tab.
        isLoading = false;
        isError = false;
        isGetInfoSuccess = false;
        isPersonalInfo = false;
        isHit = true;
        staticTag = 0;
        // Coming from a game over keeps whatever taskTag was last set, and the one-shot
        // Config.isFromGameOver flag is cleared here.
        if (!Config.isFromGameOver)
        {
            taskTag = 0;
        }
        else
        {
            Config.isFromGameOver = false;
        }
        // Emptied so InitFlagResource and InitHeadresource can add every texture again without
        // duplicate keys.
        flagDic.Clear();
        headDic.Clear();
        // Restores normal time so the Time.time and Time.deltaTime values used by the spinner and
        // the fling fade advance.
        Time.timeScale = 1;
    }
    #endregion

    /// <summary>
    /// Carries a rank range plus the tab and mission to apply, so each request runs on its own
    /// Thread. Results go into Config lists and the static fields of GUIHighScore, which OnGUI
    /// reads on later passes.
    /// </summary>
    class ThreadControl
    {
        /// <summary>
        /// First and last rank requested, sent to HighScoreService as strings; OnGUI always passes
        /// a range of ten.
        /// </summary>
        private int from;
        private int to;
        /// <summary>
        /// Tab and mission applied after a successful board fetch; taskTagTemp also picks the board
        /// name. The parameterless constructor leaves them 0, and the methods run with it,
        /// GetPersonalInfo and SaveInfo, do not read them.
        /// </summary>
        private int staticTagTemp;
        private int taskTagTemp;

        public ThreadControl()
        {

        }

        public ThreadControl(int from, int to, int staticTagTemp, int taskTagTemp)
        {
            this.from = from;
            this.to = to;
            this.staticTagTemp = staticTagTemp;
            this.taskTagTemp = taskTagTemp;
        }

        public void GetHighscoreDay()
        {
            // Shows the spinner, asks for ranks from to to of this mission's daily board, and
            // replaces Config.highScoreDayList with the result. A null result raises the shared
            // error flag and keeps the old list.
            isLoading = true;
            List<Hashtable> result = HighScoreService.HighscoreDay(GetScoreName(), from.ToString(), to.ToString());
            if (result == null)
            {
                isError = true;
            }
            else
            {
                Config.highScoreDayList = result;
            }
            isLoading = false;
            // Because isError is shared, the tab and mission are applied only while no error is
            // pending, including one raised earlier and not yet dismissed.
            if (!isError)
            {
                staticTag = staticTagTemp;
                taskTag = taskTagTemp;
            }
        }

        public void GetHighscoreAll()
        {
            // Same flow as GetHighscoreAll's daily counterpart, storing into
            // Config.highscoreAllList and applying the tags only while no error is pending.
            isLoading = true;
            List<Hashtable> result = HighScoreService.HighscoreAll(GetScoreName(), from.ToString(), to.ToString());
            if (result == null)
            {
                isError = true;
            }
            else
            {
                Config.highscoreAllList = result;
            }
            isLoading = false;
            if (!isError)
            {
                staticTag = staticTagTemp;
                taskTag = taskTagTemp;
            }
        }

        public void GetHighAllInfo()
        { 
            // Fetches the player's own all-time record for this mission for the header, with "0"
            // as the third argument. An empty or null result falls back to the plain user info; if
            // that is also null, personalInfoList keeps its old contents. This method does not
            // touch isLoading, isError or the tags.
            List<Hashtable> result = HighScoreService.MyscoreAll(Config.userId.ToString(), GetScoreName(), "0");
            if (result != null && result.Count > 0)
            {
                Config.personalInfoList = result;
            }
            else
            {
                List<Hashtable> info = HighScoreService.GetUserInfo(Config.userId.ToString());
                if (info != null)
                {
                    Config.personalInfoList = info;
                }
            }
        }

        public void GetPersonalInfo()
        {
            isLoading = true;
            // Whatismyip is called first; its result is used only when the profile has no country
            // of its own.
            string CurrentCountry = HighScoreService.Whatismyip();
            List<Hashtable> info = HighScoreService.GetUserInfo(Config.userId.ToString());
            // On null the error box is raised and personalInfoList keeps its old contents, but the
            // method still goes on to read them below.
            if (info != null)
            {
                Config.personalInfoList = info;
            }
            else
            {
                isError = true;
                isLoading = false;
            }

            // Copies the first entry's fields into the editor state. Hashtable returns null for a
            // missing key, so the null checks also cover absent keys. The icon must be an integer
            // string, since int.Parse throws otherwise; "3" selects head 3.
            if (Config.personalInfoList.Count > 0)
            {
                if (Config.personalInfoList[0]["user_display_name"] != null && !Config.personalInfoList[0]["user_display_name"].Equals(string.Empty))
                {
                    Config.LocalName = Config.personalInfoList[0]["user_display_name"].ToString();
                }
                if (Config.personalInfoList[0]["icon"] != null && !Config.personalInfoList[0]["icon"].Equals(string.Empty))
                {
                    headIndex = int.Parse(Config.personalInfoList[0]["icon"].ToString());
                }
                if (Config.personalInfoList[0]["country"] != null && !Config.personalInfoList[0]["country"].ToString().Equals(string.Empty))
                {
                    myCountry = Config.personalInfoList[0]["country"].ToString();
                } else if(CurrentCountry != string.Empty) {
                    myCountry = CurrentCountry;
                }
            }

            isLoading = false;
            // Set on both paths, including after a failed user-info call, so the profile panel can
            // open with whatever values remain.
            isGetInfoSuccess = true;
        }

        public void SaveInfo()
        {
            isLoading = true;
            // Sends the edited profile: "1", user id, Config.AppID, Config.DevicesID, the name
            // from the text field, headIndex as a string and myCountry. A null reply raises the
            // error box.
            Hashtable info = HighScoreService.UserInfo("1", Config.userId.ToString(), Config.AppID, Config.DevicesID, Config.LocalName, headIndex.ToString(), myCountry);
            if (info == null)
            {
                isError = true;
            }
            // Cleared whatever the reply, closing the profile panel; the thread joined in OnGUI
            // then reloads the profile.
            isPersonalInfo = false;
            isLoading = false;
        }

        private string GetScoreName()
        {
            // Maps taskTagTemp 0 to 5 to six fixed board names passed to HighScoreService; any
            // other value gives an empty name.
            string scoreName = string.Empty;
            switch (taskTagTemp)
            {
                case 0:
                    scoreName = "MOTO2CNS1";
                    break;
                case 1:
                    scoreName = "MOTO2CNS2";
                    break;
                case 2:
                    scoreName = "MOTO2CNT1";
                    break;
                case 3:
                    scoreName = "MOTO2CNT2";
                    break;
                case 4:
                    scoreName = "MOTO2CNT3";
                    break;
                case 5:
                    scoreName = "MOTO2CNT4";
                    break;
            }

            return scoreName;
        }
    }
}

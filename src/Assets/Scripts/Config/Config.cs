/*
 * Holds the game's mutable global state as public static fields with no methods: current mode and
 * task type, item lists, leaderboard lists per task, daily-mission letters, item durations, gold
 * values, and distance and time-limit targets. Scripts read and write these fields directly from
 * their Update and OnGUI calls. A value one script sets is visible to the others on their next
 * read, with nothing ordering those accesses. The class is partial, and its other parts add store,
 * score and resource-path data.
 */
using System.Collections.Generic;
using UnityEngine;

public static partial class Config {

    public static string AppID = "YOUR_APP_ID";
    public static string DevicesID = "YOUR_DEVICE_ID";

    /// <summary>
    /// InputController reads this and runs its idle-throttle hint only in TimeLimit tasks.
    /// </summary>
    public static TaskType currentTaskType;

    public static float saveMeZ = 0;

    public static float saveMeScore = 0;

    public static int prevCamera = 0;

    public static float gameoverTime = 0;

    public static float ambulanceDuration = 0;

    public static float playTotalTime = 0;

    public static float playTotalDistance = 0;

    public static int perfectTime = 0;

    public static float speedupTime = 0;

    public static int timeLimitCurrentTime = 0;

    /// <summary>
    /// This is the central state switch. InputController, Panel and the effect logic in BgSoundSys
    /// act only in MainPlayMode, and OnKeyDown moves between modes on the back key, for example
    /// from PauseMode back to MainPlayMode.
    /// </summary>
    public static GameMode CurrentMode = GameMode.HomePageMode;
    /// <summary>
    /// 使用道具列表
    /// </summary>
    public static List<ItemType> useItemTypeList = new List<ItemType>();

    /// <summary>
    /// 积分榜单
    /// </summary>
    public static List<UserData> RankList = new List<UserData>();

    #region

    public static List<UserData> Standard1List = new List<UserData>();
    public static List<UserData> Standard2List = new List<UserData>();

    #endregion

    #region

    public static List<UserData> Distance1List = new List<UserData>();
    public static List<UserData> Distance2List = new List<UserData>();
    public static List<UserData> Distance3List = new List<UserData>();

    #endregion

    #region

    public static List<UserData> TimeLimitList = new List<UserData>();

    #endregion

    /// <summary>
    /// 是否Crash
    /// </summary>
    public static bool isCrash = false;

    /// <summary>
    /// 是否SaveMe
    /// </summary>
    public static bool isSaveMe = false;

    /// <summary>
    /// 救我
    /// </summary>
    public static float saveMeTime = 3;

    /// <summary>
    /// 成就列表
    /// </summary>
    public static List<int> achievementList = new List<int>();

    /// <summary>
    /// ×××完每天任务计数
    /// </summary>
    public static List<int> dailyMissionList = new List<int>();

    public static bool isShake = true;

    /// <summary>
    /// While this is false, BgSoundSys disables its four effect sources every frame and returns
    /// early, so any pending audio_mode request stays queued until sound is turned back on.
    /// </summary>
    public static bool isPlaySound = true;

    public static bool isCameraHorizontal = false;

    public static int gameTime = 0;

    public static int inputControl = 0;

    /// <summary>
    /// When true, Panel labels the gauge KM and multiplies its mile-based figure by 1.6. When
    /// false, it shows the unscaled figure as MPH.
    /// </summary>
    public static bool isKph = true;

    public static bool isFirst = true;

    public static int savemeTime = 5;

    public static int currentEmerald = 1;

    public static int currentEmeraldPow = 0;

    public static int defaultEmerald = 5;

    public static bool isLogin = true;

    public static bool SoundSetting = false;

    public static int personType = 0;

    public static int zhangSkillLevel = 0;

    public static int xueSkillLevel = 0;

    public static int weiSkillLevel = 0;


    /// <summary>
    /// 大过级助手
    /// </summary>
    public static string[] words = {"ahead", "champ", "elite", "anima", "creme", "ideal", "magic", "motor", "racer",
        "sport", "youth", "vigor", "match", "cheer", "funny", "mango", "lemon",  "whale", "koala", "tiger", "kitty",
        "camel", "zebra", "horse", "goose", "tulip", "yucca", "drink", "score", "lupin", "caper", "melon",  "juice",
        "clove", "salad", "bread", "chips", "steak", "salon", "style", "lorry", "house", "stair", "ionic", "doric",
        "essay", "novel", "story", "farce", "drama", "light", "green", "dance", "smart", "study", "opera", "brock",
        "libra", "primo", "fairy", "space", "draco", "pilot", "wings", "happy", "paint", "speed", "depot", "orbit",
        "cycle"};

    /// <summary>
    /// 已获得letter数量
    /// </summary>
    public static int letterCount = 0;

    /// <summary>
    /// 已获得letter
    /// </summary>
    public static string word = string.Empty;

    /// <summary>
    /// 是否是本地加载图片
    /// </summary>
    public static bool isLoadLetter;

    /// <summary>
    /// 连续登陆天数
    /// </summary>
    public static int seriesDays = 0;

    /// <summary>
    /// 上次完成每日任务时间
    /// </summary>
    public static string lastCompleteTime = string.Empty;

    /// <summary>
    /// 上次关闭游戏时间
    /// </summary>
    public static string shutDownTime = string.Empty;

    /// <summary>
    /// 是否关闭提示
    /// </summary>
    public static bool isTip = false;

    public static float tipTime = 0;

    public static string currentDailyMissionLetter = string.Empty;

    public static int currentItem = 0;

    public static bool isLoadData = false;


    public static int RateStarCount = 0;
    public static int LoginTimes = 0;
    public static int ComboLoginTimes = 0;

    public static float GameTotalDistance = 0;
    public static int OverCarCount = 0;
    public static int PerfectOverCarCount = 0;
    public static int CompleteDailyMissions = 0;
    public static float GamePlayTotalTime = 0;

    /// <summary>
    /// OnKeyDown sets this when the back key leaves SaveMeMode for GameOverMode.
    /// </summary>
    public static bool isGameOver = false;

    public static string shareUrl = string.Empty;

    public static string shareText = "#Zorvik 3D摩托2# 和朋友比赛，和家人PK, 和各国玩家一决高下！ 一起体验速度与激情！";

    #region 指示针持续时间

    public static float lodestoneDuration = 20;

    public static float nitrogenDuration = 13;

    public static float nitrogenGuangDuration = 3;

    public static float invincibleDuration = 15;

    public static float invincibleGuangDuration = 3;

    //指示针作用时间
    public static float nitrogenMaxSpeed = 53.6448f;

    public static float TimeAdd = 15;

    public static bool isPublic = false;

    public static bool isUseItemAndPublicByNitrogen = false;

    public static bool isUseItemAndPublicByInvincible = false;

    public static bool isUseItemAndPublicByLodestone = false;

    public static bool isUseItemAndPublicByTime = false;

    public static bool isPauseTime = false;
    #endregion

    #region 金币

    public static int minGold = 10;

    public static int maxGold = 15;

    public static float goldIntervalDistance = 2.5f;

    public static float goldDestoryDuration = 12;

    public static float goldAddTime = 8;

    #endregion

    public static bool isUseItem = false;

    public static bool isUseSaveme = false;

    #region Distance  任务统计

    public static int tapCount = -1;

    public static int distance1Count = 1;

    public static int distance2Count = 3;

    public static int distance3Count = 5;

    /// <summary>
    /// Together with isTimeLimitSuccess, this flag keeps BgSoundSys from playing the game-over clip
    /// while isCrash is set.
    /// </summary>
    public static bool isDistanceSuccess = false;

    public static int outHoleCount = 0;

    /// <summary>
    /// The three distance targets are 3200, 3 × 3200 and 5 × 3200, the same 1:3:5 ratio as
    /// distance1Count to distance3Count above.
    /// </summary>
    public static int distance1 = 3200;

    public static int distance2 = 9600;

    public static int distance3 = 16000;

    #endregion

    #region TimeLimit

    /// <summary>
    /// These are time-limit task values. isTimeLimitSuccess below also gates the game-over sound in
    /// BgSoundSys.
    /// </summary>
    public static int timeLimitMaxSpeed = 35;

    public static int timeLimitMaxTime = 300;

    public static bool isBestTimeLimit = false;

    public static bool isTimeLimitSuccess = false;

    public static int timeLimitDistance = 4000;

    #endregion
}

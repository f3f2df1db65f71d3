/*
 * Declares the shared enums and one struct that give names to game objects, resources, screen
 * modes, control schemes, task kinds, saved-data keys, scene tags and player options. Members
 * without explicit values are numbered from 0 in declaration order, so reordering or inserting a
 * member changes the number of every later member.
 */
using System;

/// <summary>
/// Numbered implicitly from CloseCarPre = 0 to GoldRoad = 27. These numbers do not line up with
/// ResourceName: Road1 is 23 here but 17 there, so casting one enum's number to the other gives a
/// different member.
/// </summary>
public enum OrignalObjectName
{
    CloseCarPre,
    PickupCarPre,
    FreightCarPre,
    FireTruckCarPre,
    PikaCarPre,
    SchoolBusPre,
    AmbulancePre,
    SquadCarPre,
    Moto2Pre,
    LetterPre,
    Moto1,
    Moto2,
    Moto3,
    Moto4,
    Magnet,
    Nitrogen,
    Invincible,
    Time,
    MagnetGift,
    NitrogenGift,
    InvincibleGift,
    TimeGift,
    Emerald,
    Road1,
    Road2,
    Road3,
    Road4,
    GoldRoad
}
/// <summary>
/// Explicitly numbered 1 to 20. This leaves default(ResourceName) as 0, which matches no member.
/// </summary>
public enum ResourceName
{
    ClosedCar = 1,
    PickupCar = 2,
    FreightCar = 3,
    FireTruckCar = 4,
    PikaCar = 5,
    SchoolBus = 6,
    Ambulance = 7,
    SquadCar = 8,
    Moto1 = 9,
    Moto2 = 10,
    Moto3 = 11,
    Moto4 = 12,
    Magnet = 13,
    Nitrogen = 14,
    Invincible = 15,
    Time = 16,
    Road1 = 17,
    Road2 = 18,
    Road3 = 19,
    Road4 = 20,
}
public enum GlobalCacheType
{
    ObstacleCar, Moto2, OrignalObject, Other
}

/// <summary>
/// Starts at 1, so the remaining members continue from it, with SelectMotorMode = 2 through
/// MainPlayPayMode = 18. The default value 0 is unnamed.
/// </summary>
public enum GameMode
{
    HomePageMode = 1, // 主界面切换
    SelectMotorMode, //选择摩托切换
    MissionMode, //选择任务切换
    BuyMode, //购买隐藏摩托切换
    SelectCharacterMode, //选择角色切换
    SettingMode, //设置下一级页切换
    PauseMode, //暂停下一级界面切换
    HelpMode, //帮助下一级页切换
    MainPlayMode, //游玩主界面切换 
    GameOverMode, //失败下一级界面切换
    DailyMissionsMode, //每日任务下一级页切换
    PropsMode, // 道具页切换
    Achievement, // 成就
    HighScoreMode, // 历史最高分切换
    SaveMeMode, // 复活切换
    MainPlayBuyMode, // 购买摩托车免费切换
    PayMode,// 购买界面
    MainPlayPayMode, // 游戏进行过程中购买界面
}


/// <summary>
/// DEFAULT is 0, so it is also the value of an unassigned ControlMode.
/// </summary>
public enum ControlMode
{
    DEFAULT = 0, // 默认
    JOYSTICK = 1, // 摇杆
    KEY_SPEED = 2, // 按键,手动加速
    AUTO_SPEED = 3 // 自动加速
}

public enum TaskType
{
    Endless, //无尽
    TimeLimit, //限时
    Distance1, //距离1
    Distance2,//距离2 
    Distance3,//距离3
    Live,//生存
    GetItem,//道具得分
    Standard1,//标准1
    Standard2, //标准2
    Daily //每日任务
}

/// <summary>
/// As a struct, copying a TaskProperties copies the array references, so both copies share the same
/// roads, obstacle and item arrays. Unassigned arrays are null.
/// </summary>
public struct TaskProperties
{
    public TaskType taskType;
    public string taskGoal;
    public string[] roads;
    public string[] staticObstacle;
    public string[] movingObstacle;
    public string[] items;
    public int getItemCount;
    public float playTimeCount;
    public float driveDistance;
}
/// <summary>
/// None is 0, so it is also the value of an unassigned ItemType.
/// </summary>
public enum ItemType
{
    None,
    Lodestone,
    Nitrogen,
    Invincible,
    Time
}
/// <summary>
/// Numbered implicitly from Score = 0. Adding a key anywhere but the end shifts the numeric value
/// of every key after it.
/// </summary>
public enum GameDataKey
{
    Score, BestScore,
    ControlMode, IsKph, IsPlaySound,
    IsShake, CameraHorizontal,
    Road, Gold, Emerald, Letter, word, seriesDays, completeTime, shutDownTime, gameTime,
    InputControl,
    PlayName,
    Distance1,
    Distance2,
    Distance3,
    BestDistance1,
    BestDistance2,
    BestDistance3,
    TimeLimit,
    BestTimeLimit,
    Props1,
    Props2,
    Props3,
    Props4,
    Casque2LifeValue,
    NitrogenCount,
    MagnetCount,
    PropsUnlock,
    LoginTimes,
    CombeLoginTimes,
    GameTotalDistance,
    OverCount,
    CompleteDailyMissions,
    DailyMissionStatus,
    GamePlayTotalTime,
    PerfectOverCarCount,
    AchievementDistance1,
    AchievementDistance2,
    AchievementDistance3,
    AchievementStandard1,
    AchievementStandard2,
    AchievementTimeLimit,
    AchievementStatus,
    LockStandard1,
    LockStandard2,
    LockDistance1,
    LockDistance2,
    LockDistance3,
    LockTimeLimit,
    HighScore_Standard1,
    HighScore_Standard2,
    HighScore_Distance1,
    HighScore_Distance2,
    HighScore_Distance3,
    HighScore_TimeLimit,
    DailyBonusTime,
    HasShownHelp,
    GiveEmeraldTime,
    AmbulanceTaskIsCompleted,
    HelenCurrentLifeValue,
    /// <summary>
    /// 驾驶技巧！！！！
    /// </summary>
    driverSkillsZhang, driverSkillsXue, driverSkillsWei, lastTaskType,

    // 分享平台使用状态
    shareSinaStatus, shareTencentStatus, shareRenrenStatus
}
public enum GameObjectTagName
{
	CameraControl,
	PaticleSystem,
	MotorGen,
	MotorAI,
	MoveObstacleGen,
	PropertiesGen,
	RoadGen,
	StaticObstacleGen,
	TaskSystem,
	MainPlay,
    MissionComplete,
    Fire1,
    Fire2,
    Fire3,
    Fire4,
    Fire5,
    Guang,
}
/// <summary>
/// MotoType.Moto1 is 1, while ResourceName.Moto1 is 9.
/// </summary>
public enum MotoType
{
    Moto0, Moto1, Moto2, Moto3
}

public enum CasqueType
{
    Red1, Blue1
}

public enum DriverType
{
    Male, Female
}
public enum ExhaustPipeType
{
    Single, Double,DoubleRed
}
public enum GUITaskType
{
    Distance1, Distance2, Distance3,Basic
}

public enum SoundType
{
    Low, Medium, High, Ultrahigh
}

public enum SpeedMoveStatus
{
    Free, Acceleration, Brake
}

/// <summary>
/// Its only member is 3, so the default value 0 is unnamed.
/// </summary>
public enum MotoCameraStatusType
{
    Collision = 3
}

/// <summary>
/// Value 1 has no member between Zhang and Wei.
/// </summary>
public enum PersonType
{
    Zhang = 0, Wei = 2
}

public enum ListRowName
{
    Props2 = 1, Props3 = 2
}

/// <summary>
/// This type is separate from the same-named members ListRowName.Props2 and GameDataKey.Props2.
/// HelmetStart is 0 and is the default.
/// </summary>
public enum Props2
{
    HelmetStart, EnableHelmet, None
}

/// <summary>
/// None is 0, and value 1 is unnamed.
/// </summary>
public enum Props3
{
    None = 0, HelenStart = 2
}

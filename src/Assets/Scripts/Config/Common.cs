/*
 * Static fields hold app-wide settings and run state (music, vibration, speed unit, auto-lock,
 * chosen motor, play time) that any script can read or write directly. lockScreen returns screen
 * sleep to the system setting and unlockScreen keeps the display awake. Each call overwrites
 * Screen.sleepTimeout, so the last call wins.
 */
using UnityEngine;

/// <summary>
/// 公共类
/// </summary>
public class Common {
    public static int runTime;
    /// <summary>
    /// 记录玩家是否评到五星
    /// </summary>
    public static bool isRate;
    public static int gameRoad;
    public static int highScore;
    public static bool isMusic = true;
    public static bool isVibrat = true;
    public static string lastRunTime = string.Empty;
    public static string currentUser = string.Empty;
    /// <summary>
    /// 时速单位对应代表 false公里/小时  true英里/小时
    /// </summary>
    public static bool isMph = true;
    public static bool isAutoLock = true;

    public static int currentMotor;
    public static int gameVisualAngle;
    public static float playTime = 0;
    public static bool gameIsStart;

    /// <summary>
    /// 屏幕休眠采用系统设置
    /// </summary>
    public static void lockScreen () {
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
    }

    /// <summary>
    /// 屏幕不休眠
    /// </summary>
    public static void unlockScreen () {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
}

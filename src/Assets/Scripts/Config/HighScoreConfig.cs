using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 配置信息数据类
/// </summary>
public static partial class Config {

    /// <summary>
    /// This is the fallback name. The fields below are static and keep their values for the whole
    /// run until reassigned.
    /// </summary>
    public static string LocalName = "Player";

    /// <summary>
    /// 记录任务花费多少时间
    /// </summary>
    public static float taskTime = 0;

    /// <summary>
    /// 保存玩家headImage
    /// </summary>
    public static int userId;


    /// <summary>
    /// 保存玩家每天最高分
    /// </summary>
    public static List<Hashtable> highScoreDayList = new List<Hashtable>();

    /// <summary>
    /// 保存玩家历史最高分
    /// </summary>
    public static List<Hashtable> highscoreAllList = new List<Hashtable>();

    /// <summary>
    /// 保存玩家个人信息
    /// </summary>
    public static List<Hashtable> personalInfoList = new List<Hashtable>();

    public static string scoreName;

    public static bool isFromGameOver = false;

    public static int quicklyCount = 0;
}

/*
 * GetRateLevel ignores the score and returns 0 for every input.
 */
using UnityEngine;

/// <summary>
/// 界面请求类
/// </summary>
public class RequestSystem
{
    public static int GetRateLevel (float score)
    {
        return 0;
    }
}

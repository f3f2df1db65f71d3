/*
 * Static read helpers for the player progress figures used by mission checks: most read a value
 * from PlayerGameStatusSys under a GameDataKey name and pass the matching Config field with the
 * key, while the over-car counts come straight from Config.
 */
using UnityEngine;

public class MissionSys : MonoBehaviour
{
    public static int GetTotalRate ()
	{
        // Adds six stored values: the three distance keys, the two standard keys and the
        // time-limit key. For example, six stored values of 3 give a total of 18.
        int rateDistanceOne=PlayerGameStatusSys.GetInt(GameDataKey.AchievementDistance1.ToString(),Config.RateStarCount);
		int rateDistanceTwo =PlayerGameStatusSys.GetInt(GameDataKey.AchievementDistance2.ToString(),Config.RateStarCount);
		int rateDistanceThree =PlayerGameStatusSys.GetInt(GameDataKey.AchievementDistance3.ToString(),Config.RateStarCount);

		int rateStandardOne = PlayerGameStatusSys.GetInt(GameDataKey.AchievementStandard1.ToString(),Config.RateStarCount);
		int rateStandardTwo =PlayerGameStatusSys.GetInt(GameDataKey.AchievementStandard2.ToString(),Config.RateStarCount);
		int rateTimeLimit =PlayerGameStatusSys.GetInt(GameDataKey.AchievementTimeLimit.ToString(),Config.RateStarCount);

		return rateDistanceOne+ rateDistanceTwo+ rateDistanceThree+ rateStandardOne+ rateStandardTwo+ rateTimeLimit;
	}

    public static int GetLoginTimes ()
	{
        // The login count and the combo login count below are plain integer reads from the same
        // store.
        return PlayerGameStatusSys.GetInt (GameDataKey.LoginTimes.ToString (), Config.LoginTimes);
	}

	public static int GetComboLoginTimes ()
	{
        return PlayerGameStatusSys.GetInt(GameDataKey.CombeLoginTimes.ToString(), Config.ComboLoginTimes);
	}

    //游戏总里程
    public static  float GetTotalDistance ()
    {

        return PlayerGameStatusSys.GetFloat (GameDataKey.GameTotalDistance.ToString (), Config.GameTotalDistance);

	}

	//get over car count
	public static int GetOverCarCount ()
	{
        // Returns the live Config value instead of stored data, as GetPerfectOverCarCount also
        // does.
        return Config.OverCarCount;
	}

	//get complete daily mission times
	public static int GetCompleteDailyMissions ()
	{
        return PlayerGameStatusSys.GetInt (GameDataKey.CompleteDailyMissions.ToString (), Config.CompleteDailyMissions);
	}
	
    // get total play time
    public static float GetGamePlayTotalTime()
    {
        return PlayerGameStatusSys.GetFloat(GameDataKey.GamePlayTotalTime.ToString(), Config.GamePlayTotalTime);
    }
    
	//get prefect over car count
	public static int GetPerfectOverCarCount ()
	{
        return Config.PerfectOverCarCount;
	}
}

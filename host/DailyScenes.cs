// The daily-mission and achievement scenes and the share picture's pieces.
using UnityEngine;

public static partial class Scenes
{
	static void ShareAssets ()
	{
	}

	static void DailyMission ()
	{
	}

	static void DailyAchievement ()
	{
	}
}

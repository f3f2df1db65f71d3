// The leaderboard scene and its assets (country flags, head images).
using UnityEngine;

public static partial class Scenes
{
	static void LeaderboardAssets ()
	{
	}

	static void HighScore ()
	{
	}
}

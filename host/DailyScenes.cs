// The daily-mission and achievement scenes and the share picture's pieces.
using UnityEngine;

public static partial class Scenes
{
	// The tiles GUIAchievement.ShareAchievement joins into the share picture, with the sizes it copies them at.
	static void ShareAssets ()
	{
		// Each entry is a blank texture of the given pixel size under a Share/ resource path, and
		// every full-width tile is 800 pixels wide so that stacked tiles line up.
		Engine.AddAsset ("Share/share_bg_title", new Texture2D (800, 312));
		Engine.AddAsset ("Share/star", new Texture2D (800, 100));
		Engine.AddAsset ("Share/share_bottom", new Texture2D (800, 108));
		// Ten digit tiles, number_0 to number_9, then the one number_ke tile.
		for (int i = 0; i < 10; i++) Engine.AddAsset ("Share/number_" + i, new Texture2D (23, 32));
		Engine.AddAsset ("Share/number_ke", new Texture2D (33, 33));
		// Three tiers for each daily kind (login1..login3 and so on) and four for each running
		// total (totalDistance1..totalDistance4 and so on), the same counts as the background
		// arrays that DailyAchievement gives GUIAchievement.
		foreach (string line in new[] { "login", "comboLogin", "dailyMissionComplete" })
			for (int i = 1; i <= 3; i++) Engine.AddAsset ("Share/" + line + i, new Texture2D (800, 100));
		foreach (string line in new[] { "totalDistance", "overCarCount", "totalPlayTime", "perfectOverCar" })
			for (int i = 1; i <= 4; i++) Engine.AddAsset ("Share/" + line + i, new Texture2D (800, 100));
	}

	static void DailyMission ()
	{
		Add ("DailyMission", typeof (GUIDailyMission), typeof (OnKeyDown));
	}

	static void DailyAchievement ()
	{
		// Add returns the scene object, so GetComponent reaches the GUIAchievement it just
		// attached; each array below holds blank textures named after the field plus an index, for
		// example loginBg0..loginBg2.
		GUIAchievement achievement = Add ("DailyAchievement", typeof (GUIAchievement), typeof (OnKeyDown)).GetComponent<GUIAchievement> ();
		achievement.loginBg = Textures ("loginBg", 3);
		achievement.comboLoginBg = Textures ("comboLoginBg", 3);
		achievement.dailyMissionCompleteBg = Textures ("dailyMissionCompleteBg", 3);
		achievement.totalDistanceBg = Textures ("totalDistanceBg", 4);
		achievement.overCarCountBg = Textures ("overCarCountBg", 4);
		achievement.totalPlayTimeBg = Textures ("totalPlayTimeBg", 4);
		achievement.perfectOverCarCountBg = Textures ("perfectOverCarCountBg", 4);
	}
}

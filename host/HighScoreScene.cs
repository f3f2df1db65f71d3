// The leaderboard scene and its assets (country flags, head images).
using UnityEngine;

public static partial class Scenes
{
	// Resources/Flag: one flag per country code (the flag list shows them all, Start needs at least 13, "CN" the default);
	// Resources/HeadImage: the player heads "0".."7".
	static readonly string[] Countries = { "CN", "HK", "TW", "JP", "KR", "US", "CA", "GB", "DE", "FR", "IT", "ES", "RU", "IN", "BR", "AU" };

	static void LeaderboardAssets ()
	{
		foreach (string code in Countries) Engine.AddAsset ("Flag/" + code, new Texture2D (48, 32));
		for (int i = 0; i < 8; i++) Engine.AddAsset ("HeadImage/" + i, new Texture2D (96, 96));
	}

	static void HighScore ()
	{
		GameObject board = Add ("HighScore", typeof (GUIHighScore), typeof (OnKeyDown));
		board.GetComponent<GUIHighScore> ().loadings = Textures ("loadings", 8);
	}
}

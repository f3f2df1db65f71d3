// The race scene (GamePlay) and the prefabs it loads: motos, cars, the ambulance, roads, gifts, coins and letters.
using UnityEngine;

public static partial class Scenes
{
	static void RaceAssets ()
	{
	}

	static void GamePlay ()
	{
	}
}

// The scenes and assets of the game, as the Unity project's scene files and Resources folder held them: the
// objects the game looks up (names, tags), the scripts attached to them, the arrays they index and, for the race,
// collider boxes and child names. Art is blank: the engine stand-in gives each script's texture, font, sound and
// style fields a placeholder named after the field.
using System;
using UnityEngine;

public static partial class Scenes
{
	public static void Register ()
	{
		Engine.AddScene ("HomePage", HomePage);
		Engine.AddScene ("ChangeScene", ChangeScene);
		Engine.AddScene ("HighScore", HighScore);
		Engine.AddScene ("DailyMission", DailyMission);
		Engine.AddScene ("DailyAchievement", DailyAchievement);
		Engine.AddScene ("Props", Props);
		Engine.AddScene ("GamePlay", GamePlay);
		LeaderboardAssets ();
		ShareAssets ();
		PropsAssets ();
		RaceAssets ();
	}

	// A scene object carrying the given scripts, in that order (their Start runs in that order too).
	static GameObject Add (string name, params Type[] scripts)
	{
		GameObject go = new GameObject (name);
		foreach (Type t in scripts) go.AddComponent (t);
		return go;
	}

	// Blank textures name0..name(n-1), for the art arrays the inspector filled.
	static Texture2D[] Textures (string name, int n)
	{
		Texture2D[] all = new Texture2D[n];
		for (int i = 0; i < n; i++) all[i] = new Texture2D (64, 64) { name = name + i };
		return all;
	}

	static void HomePage ()
	{
		Add ("ChangeScene", typeof (WaitingSys));
		GameObject home = Add ("HomePage", typeof (GUIHomePage), typeof (GUISetting), typeof (GUIHelp), typeof (GUIMission), typeof (OnKeyDown));
		GUIHelp help = home.GetComponent<GUIHelp> ();
		help.helpTextures = Textures ("helpTextures", 3);
		help.helpIndexTexture = Textures ("helpIndexTexture", 3);
		GUIMission mission = home.GetComponent<GUIMission> ();
		mission.rateBgs = Textures ("rateBgs", 6);
		mission.icons = Textures ("icons", 6);
	}

	static void ChangeScene ()
	{
		Add ("LodingChangeScene", typeof (LodingChangeScene));
	}
}

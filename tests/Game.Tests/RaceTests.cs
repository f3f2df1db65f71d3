using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The race (GamePlay, Standard1) from the home page's Go to game over.
public class RaceTests : GameTest
{
	/// <summary>
	/// Six flags, all true, so that Race skips the first-run help. That help holds Time.timeScale
	/// at 0 until it is tapped.
	/// </summary>
	const string HelpSeen = "true|true|true|true|true|true";

	/// <summary>
	/// Looked up anew on each use rather than cached, so it always reads the bike of the scene that
	/// is loaded now.
	/// </summary>
	static MotorAI Moto { get { return ComponentFactory.motorGen.GetMotorAI (); } }

	// A player with these saved values presses Go on the home page; the race has started when this returns.
	static void Race (params object[] saved)
	{
		// The saved pairs below can still override these help flags.
		PlayerGameStatusSys.SetString ("HasShownHelp", HelpSeen);
		// The values come as key/value pairs. An int goes to SetInt and anything else is cast to
		// string, so a float value throws InvalidCastException and an odd count throws
		// IndexOutOfRangeException.
		for (int i = 0; i < saved.Length; i += 2)
			if (saved[i + 1] is int) PlayerGameStatusSys.SetInt ((string)saved[i], (int)saved[i + 1]);
			else PlayerGameStatusSys.SetString ((string)saved[i], (string)saved[i + 1]);
		// Both are set before the load, so the home page opens in its home mode with the first
		// bike.
		Config.moto = ResourceName.Moto1;
		Config.CurrentMode = GameMode.HomePageMode;
		Load ("HomePage");
		// One frame lets the home page draw, so Press can find goBtnStyle.
		Frames (1);
		Press ("goBtnStyle");
		// The press loads GamePlay; two frames let the scene switch land before the check.
		Frames (2);
		Assert.Equal ("GamePlay", Application.loadedLevelName);
	}

	// Past "go": the bike rides from 2 s on.
	static void Go () { Frames (65); }

	// The shield item, as the HUD uses it: cars no longer stop the bike.
	static void Shield () { ComponentFactory.taskSystem.UseItems (ItemType.Invincible); }

	/// <summary>
	/// Either way the same number of frames pass, so the distance ridden differs only by the
	/// throttle.
	/// </summary>
	static void Ride (bool throttle, int frames)
	{
		if (throttle) Engine.Hold (KeyCode.W, frames);
		else Frames (frames);
	}

	// A standing car in the bike's lane, placed as the traffic is, then frames until the bike hits it.
	static void HitACar ()
	{
		// The car is 15 m ahead at x 0, the lane the bike starts in, turned 180° to face it.
		ComponentFactory.moveObstacleGen.ProduceObstacles (ResourceName.ClosedCar, 0, false, 0, 2,
			new Vector3 (0, 0, Moto.GetCurrentPosition ().z + 15), Quaternion.Euler (0, 180, 0), 10);
		// Waits at most 150 frames (5 s at 30 fps); the assert fails if the bike never reaches the
		// car.
		for (int i = 0; i < 150 && !Config.isCrash; i++) Frames (1);
		Assert.True (Config.isCrash);
	}

	// A crash and its one-second shake: the save-me screen is up.
	static void Crash ()
	{
		HitACar ();
		// 35 frames cover the shake: the crash test sees SaveMeMode after 10 + 25 frames.
		Frames (35);
	}

	static float Needle ()
	{
		// The last Rotate draw is the needle. Its angle is the shown speed minus 110, so 40 km/h
		// reads -70. It is parsed invariantly so a comma-decimal locale reads it the same.
		return float.Parse (GUI.LastFrame.Last (d => d.Kind == "Rotate").Text, System.Globalization.CultureInfo.InvariantCulture);
	}

	static int[] Records ()
	{
		// Records are "score,name" joined by '#'. Only call this with at least one record saved,
		// since an empty string makes int.Parse throw.
		return PlayerGameStatusSys.GetString ("HighScore_Standard1").Split ('#').Select (r => int.Parse (r.Split (',')[0])).ToArray ();
	}

	[Fact]
	public void GoShowsTheFirstRunHelpUntilTappedThenReadyAndGo ()
	{
		// All flags false, so the first help page shows.
		PlayerGameStatusSys.SetString ("HasShownHelp", "false|false|false|false|false|false");
		Config.CurrentMode = GameMode.HomePageMode;
		Load ("HomePage");
		Frames (1);
		Press ("goBtnStyle");
		Frames (4);
		Assert.True (Drawn ("helpTextures0"));
		// The help holds the game at timeScale 0 until it is tapped.
		Assert.Equal (0, Time.timeScale);
		Press ("helpTextures0");
		Assert.Equal (1, Time.timeScale);
		// Tapping sets only the first flag; the rest stay false.
		Assert.StartsWith ("true|false", PlayerGameStatusSys.GetString ("HasShownHelp"));
		Frames (2);
		Assert.True (Drawn ("readyGUI"));
		Assert.True (Drawn ("pauseStyle"));
		Frames (40);
		Assert.True (Drawn ("goGUI"));
		// During ready and go the bike still stands at its start z of 6.
		Assert.Equal (new Vector3 (0, 0, 6), Moto.GetCurrentPosition ());
	}

	[Fact]
	public void AcceleratingSpeedsTheBikeUpTheScoreGrowsAndTiltSteers ()
	{
		// IsKph 0 selects miles, hence the MPH label.
		Race ("IsKph", 0);
		Go ();
		Assert.True (Drawn ("MPH"));
		// The idle speed of 25 mph, that is 11.18 m/s or about 40 km/h, puts the needle at -85.
		Assert.Equal (25 - 110, Needle ());
		Assert.Equal (1, Moto.GetGear ());
		int idleScore = Moto.GetScore ();
		Assert.True (idleScore > 0);
		Engine.Hold (KeyCode.W, 60);
		Assert.True (Moto.GetCurrentSpeed () > 13 && Moto.GetGear () >= 2);
		Assert.True (Needle () > 25 - 110);
		// At the idle rate alone, 60 frames (2 s) × 11.18 × gear 1 × 1.5 would add 33.5 points.
		// Scoring more shows that the faster speed and the higher gear raised the rate.
		Assert.True (Moto.GetScore () > idleScore + 60 * 11.18f * 1.5f / 30);
		Frames (60);
		// With the throttle released the bike falls back to exactly its idle speed within 2 s.
		Assert.Equal (11.18f, Moto.GetCurrentSpeed ());
		Engine.Tilt (0.5f);
		Frames (10);
		Assert.True (Moto.GetCurrentPosition ().x > 0.5f);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void EightySecondsOfRacingBringRoadsAndTrafficAheadWithoutAnError ()
	{
		Race ();
		Go ();
		// Used once at the start of the 80 s.
		ComponentFactory.taskSystem.UseItems (ItemType.Nitrogen);
		int ahead = 0, moving = 0;
		Dictionary<GameObject, float> seen = new Dictionary<GameObject, float> ();
		// 80 samples, one per second at 30 fps.
		for (int s = 0; s < 80; s++)
		{
			Frames (30);
			foreach (GameObject car in GameObject.FindGameObjectsWithTag ("car"))
			{
				float z = car.transform.position.z, before;
				if (z > Moto.GetCurrentPosition ().z) ahead++;
				// A car counts as moving when it gained 6 to 9 m in one second (about 22 to 32
				// km/h). The first sighting of a car only records its z.
				if (seen.TryGetValue (car, out before) && z - before > 6 && z - before < 9) moving++;
				seen[car] = z;
			}
		}
		Assert.True (ahead > 20 && moving > 20, ahead + " ahead, " + moving + " moving");
		Assert.True (Moto.GetCurrentPosition ().z > 4000);
		Transform road = GameObject.Find ("RoadHighwayOne(Clone)").transform;
		// These are fixed z values of the road pieces once the bike has passed 4000 m; both are
		// multiples of 640.
		Assert.Equal (4480, road.Find ("NewBridgeRoad").position.z);
		Assert.Equal (3840, GameObject.Find ("GoldRoads(Clone)").transform.position.z);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void DrivingIntoACarCrashesShakesTheCameraAndShowsTheSaveMeCost ()
	{
		Race ();
		Go ();
		Transform camera = GameObject.FindGameObjectWithTag ("CameraControl").transform;
		HitACar ();
		// The crash vibrates because IsShake is not saved as off.
		Assert.Contains ("[vibrate]", Engine.Log);
		HashSet<Vector3> shake = new HashSet<Vector3> ();
		// The camera is sampled for 10 frames; more than 5 distinct positions means it shook.
		for (int i = 0; i < 10; i++) { Frames (1); shake.Add (camera.position); }
		Assert.True (shake.Count > 5);
		// 10 + 25 = 35 frames, the same wait that Crash uses.
		Frames (25);
		Assert.Equal (GameMode.SaveMeMode, Config.CurrentMode);
		Assert.True (Drawn ("x1") && Drawn ("useStyle") && Drawn ("quicklyStyle"));
		// BestScore equals the score because Race saved no earlier best.
		Assert.Equal ((int)Config.saveMeScore, PlayerGameStatusSys.GetInt ("Score"));
		Assert.Equal ((int)Config.saveMeScore, PlayerGameStatusSys.GetInt ("BestScore"));
	}

	[Fact]
	public void UsingEmeraldsRevivesTheBikeWhereItCrashedWithItsScore ()
	{
		// The first revive costs 1 emerald, so 3 leave 2.
		Race ("Emerald", 3);
		Go ();
		Crash ();
		Press ("useStyle");
		Assert.Equal (GameMode.MainPlayMode, Config.CurrentMode);
		Assert.Equal (new Vector3 (0, 0, Config.saveMeZ), Moto.GetCurrentPosition ());
		Assert.Equal ((int)Config.saveMeScore, Moto.GetScore ());
		Assert.Equal (2, PlayerGameStatusSys.GetInt ("Emerald"));
		// After the revive the bike stands for at least 85 frames before riding on.
		Frames (85);
		Assert.Equal (Config.saveMeZ, Moto.GetCurrentPosition ().z);
		Frames (15);
		Assert.True (Moto.GetCurrentPosition ().z > Config.saveMeZ + 2);
	}

	[Fact]
	public void WithoutEmeraldsQuickPayIsUnpaidThenTheStoreOpensAndTheBarEndsTheRun ()
	{
		Race ("Emerald", 0);
		Go ();
		Crash ();
		// With no emeralds, quick pay and the next four presses of use each try billing code 004.
		// This makes five unpaid attempts while the save-me screen stays up.
		Press ("quicklyStyle");
		for (int i = 0; i < 4; i++) Press ("useStyle");
		Assert.Equal (5, Engine.Log.Count (l => l == "[billing] 004 not paid"));
		Assert.Equal (5, AndroidJavaObject.Calls.Count (c => c == "smsBillingFail()"));
		Assert.Equal (GameMode.SaveMeMode, Config.CurrentMode);
		// A failed payment leaves time running.
		Assert.Equal (1, Time.timeScale);
		Press ("useStyle");
		Assert.Equal (GameMode.MainPlayBuyMode, Config.CurrentMode);
		Frames (1);
		Press ("backStyle");
		Assert.Equal (GameMode.SaveMeMode, Config.CurrentMode);
		// 160 frames (about 5.3 s) let the save-me bar run out.
		Frames (160);
		Assert.Equal (GameMode.GameOverMode, Config.CurrentMode);
		Assert.Equal (0, PlayerGameStatusSys.GetInt ("Emerald"));
	}

	[Theory]
	[InlineData (true, "replayStyle", "GamePlay", GameMode.MainPlayMode)]
	[InlineData (true, "homepageStyle", "HomePage", GameMode.HomePageMode)]
	[InlineData (true, "missionBtnStyle", "HomePage", GameMode.MissionMode)]
	[InlineData (true, "propsBtnStyle", "Props", GameMode.PropsMode)]
	[InlineData (false, "replayBtnStyle", "GamePlay", GameMode.MainPlayMode)]
	[InlineData (false, "homeBtnStyle", "HomePage", GameMode.HomePageMode)]
	[InlineData (false, "missionBtnStyle", "HomePage", GameMode.MissionMode)]
	[InlineData (false, "propsBtnStyle", "Props", GameMode.PropsMode)]
	public void GameOverAndPauseButtonsReplayOrLeaveAndGameOverKeepsTheRun (bool gameOver, string button, string scene, GameMode mode)
	{
		// The empty record string and the cleared list make this run's score the only possible
		// record.
		Race ("HighScore_Standard1", "");
		Config.Standard1List.Clear ();
		Go ();
		if (gameOver)
		{
			Crash ();
			Frames (160);
			Assert.Equal (GameMode.GameOverMode, Config.CurrentMode);
			Assert.True (Drawn (PlayerGameStatusSys.GetInt ("Score").ToString ()));
		}
		else Press ("pauseStyle");
		// Read before the press, since a replay resets the score to 0.
		int score = Moto.GetScore ();
		Press (button);
		Frames (2);
		Assert.Equal (scene, Application.loadedLevelName);
		Assert.Equal (mode, Config.CurrentMode);
		Assert.Equal (1, Time.timeScale);
		if (scene == "GamePlay") Assert.Equal (0, Moto.GetScore ());
		// Only game over writes a record; leaving from pause saves none.
		Assert.Equal (gameOver, PlayerGameStatusSys.GetString ("HighScore_Standard1") != "");
		if (gameOver) Assert.Equal (new[] { score }, Records ());
	}

	[Fact]
	public void PauseStopsTimeUntilPlayAndItsTogglesAreSaved ()
	{
		Race ("IsShake", 1, "IsPlaySound", 1, "CameraHorizontal", 0);
		Go ();
		Press ("pauseStyle");
		Assert.Equal (GameMode.PauseMode, Config.CurrentMode);
		Assert.Equal (0, Time.timeScale);
		Vector3 at = Moto.GetCurrentPosition ();
		// At timeScale 0, 30 frames leave the bike where it was.
		Frames (30);
		Assert.Equal (at, Moto.GetCurrentPosition ());
		Press ("shakeOnBtn");
		Press ("soundOnBtn");
		Press ("cameraVerticalBtn");
		// The defaults are the opposite of the expected values, so each assert proves a saved
		// value.
		Assert.False (PlayerGameStatusSys.GetBool ("IsShake", true));
		Assert.False (PlayerGameStatusSys.GetBool ("IsPlaySound", true));
		Assert.True (PlayerGameStatusSys.GetBool ("CameraHorizontal", false));
		Press ("playBtnStyle");
		Frames (2);
		Assert.Equal (GameMode.MainPlayMode, Config.CurrentMode);
		Assert.True (Moto.GetCurrentPosition ().z > at.z);
		// F12 toggles pause in both directions.
		Engine.Key (KeyCode.F12);
		Assert.Equal (GameMode.PauseMode, Config.CurrentMode);
		Engine.Key (KeyCode.F12);
		Assert.Equal (GameMode.MainPlayMode, Config.CurrentMode);
		// Losing focus pauses the game like the pause button does.
		Engine.Broadcast ("OnApplicationPause", true);
		Assert.Equal (GameMode.PauseMode, Config.CurrentMode);
		Assert.Equal (0, Time.timeScale);
	}

	// The shop's speeds, in km/h on the panel's needle: each bike idles at its low end, and holding the throttle
	// climbs the gears 1 to 5 up to its top speed.
	[Theory]
	[InlineData (0, 40, 80)]
	[InlineData (1, 45, 85)]
	[InlineData (2, 50, 90)]
	[InlineData (3, 60, 100)]
	public void EachBikeIdlesAndTopsAtItsSpeedsThroughFiveGears (int moto, int idleKmh, int topKmh)
	{
		Race ("Props1", moto, "IsKph", 1);
		Go ();
		// The shield lets no car end the 600-frame climb.
		Shield ();
		Assert.True (Drawn ("KM"));
		Assert.Equal (idleKmh - 110, Needle ());
		List<int> gears = new List<int> { Moto.GetGear () };
		// 600 frames is 20 s of throttle. Only changes are recorded, so the list must read 1 to 5
		// exactly, with no skipped or repeated gear.
		for (int i = 0; i < 600; i++)
		{
			Engine.Hold (KeyCode.W, 1);
			if (gears.Last () != Moto.GetGear ()) gears.Add (Moto.GetGear ());
		}
		Assert.Equal (new[] { 1, 2, 3, 4, 5 }, gears);
		Assert.Equal (topKmh - 110, Needle ());
	}

	// Score per second = speed * gear * the bike's factor, raised by Helen Wei's skill in fifth gear and by
	// William Zhang's on the fourth bike after 200 m.
	[Theory]
	[InlineData (0, 0, 3, 0, false, 1.5f)]
	[InlineData (1, 1, 3, 0, false, 1.7f)]
	[InlineData (2, 0, 3, 0, false, 2.0f)]
	[InlineData (3, 0, 3, 0, false, 2.2f)]
	[InlineData (3, 0, 3, 450, false, 2.2f * 1.15f)]
	[InlineData (0, 2, 4, 0, false, 1.5f)]
	[InlineData (0, 2, 4, 600, true, 1.5f * 1.3f)]
	public void ScoreGrowsWithSpeedGearBikeAndDriverSkill (int moto, int driver, int skill, int ride, bool throttle, float factor)
	{
		Race ("Props1", moto, "Props3", driver, "driverSkillsZhang", skill, "driverSkillsWei", skill);
		// Replaces Race's Moto1 with the chosen bike, which assumes the bike values follow on from
		// Moto1.
		Config.moto = ResourceName.Moto1 + moto;
		Go ();
		Shield ();
		// 450 frames is 15 s. At 60 km/h idle that covers about 250 m, past the 200 m the skill
		// needs.
		Ride (throttle, ride);
		int before = Moto.GetScore ();
		Ride (throttle, 30);
		// The 30 frames are one second, so the points gained equal the per-second rate, allowed
		// ±1.
		float expected = Moto.GetCurrentSpeed () * Moto.GetGear () * factor;
		Assert.InRange (Moto.GetScore () - before, expected - 1, expected + 1);
	}

	[Fact]
	public void EachReviveDoublesTheEmeraldCost ()
	{
		// 31 = 1 + 2 + 4 + 8 + 16, exactly enough for the five revives.
		Race ("Emerald", 31);
		Go ();
		foreach (int cost in new[] { 1, 2, 4, 8, 16 })
		{
			Crash ();
			Assert.True (Drawn ("x" + cost));
			// Quick pay is offered only while the cost is under 10, so it is shown for x1 to x8
			// but not x16.
			Assert.Equal (cost < 10, Drawn ("quicklyStyle"));
			Press ("useStyle");
			Frames (100);
		}
		Assert.Equal (0, PlayerGameStatusSys.GetInt ("Emerald"));
		// The cost has doubled once more, to 32, for the next revive.
		Assert.Equal (32, Config.currentEmerald);
	}

	// The crash saves the run's score, and as best when higher than the best (or when there is none yet, as in the
	// crash test); game over shows the record background when the score reaches the best.
	[Theory]
	[InlineData (1, true)]
	[InlineData (1000000, false)]
	public void ACrashSavesTheScoreAndABetterBest (int best, bool record)
	{
		// A best of 1 is beaten by any run; 1000000 is beaten by none.
		Race ("BestScore", best);
		Go ();
		Crash ();
		int score = (int)Config.saveMeScore;
		Assert.Equal (score, PlayerGameStatusSys.GetInt ("Score"));
		Assert.Equal (record ? score : best, PlayerGameStatusSys.GetInt ("BestScore"));
		Frames (160);
		Assert.Equal (record, Drawn ("gameoverBg2"));
		Assert.Equal (!record, Drawn ("gameoverBg"));
	}

	[Fact]
	public void TheLocalRecordListKeepsTheTenBestInOrder ()
	{
		Race ();
		Config.Standard1List.Clear ();
		// The run's score must fall between 1 and 92000 to replace the 1 as tenth.
		foreach (int s in new[] { 1, 100000, 99000, 98000, 97000, 96000, 95000, 94000, 93000, 92000 })
			Config.Standard1List.Add (new UserData { name = "Rider", score = s });
		Go ();
		Crash ();
		Frames (160);
		int score = Moto.GetScore ();
		Press ("homepageStyle");
		// Leaving through the home page writes the list sorted from highest to lowest.
		Assert.Equal (new[] { 100000, 99000, 98000, 97000, 96000, 95000, 94000, 93000, 92000, score }, Records ());
	}
}

using System.Linq;
using UnityEngine;
using Xunit;

// The distance and time-limit tasks, and game over for each task: stars, totals, records and the submit.
public class TaskTests : RideTest
{
	static float SavedTime (string key) { return PlayerGameStatusSys.GetFloat (key); }

	/// <summary>
	/// 725 s formats as "00:12:05". Minutes are not capped at 59, so 3600 s gives "00:60:00".
	/// </summary>
	static string Clock (int seconds) { return string.Format ("00:{0:00}:{1:00}", seconds / 60, seconds % 60); }

	static void RideTheLaps ()
	{
		// Laps are 3200 m from z 8, so z 6408 makes 2. The check is skipped on the gate that ends
		// the run.
		while (Config.CurrentMode == GameMode.MainPlayMode)
		{
			NextGate ();
			if (Config.CurrentMode == GameMode.MainPlayMode) Assert.Equal ((int)((Z - 8) / 3200), Config.tapCount);
		}
		// One frame for the game-over screen to draw.
		Frames (1);
	}

	// The ambulance has gone 4000 m ahead; the bike is seeded 8 m behind it in its lane and catches it at full throttle.
	static void CatchTheAmbulance ()
	{
		GameObject ambulance = GameObject.Find ("jiuhuche(Clone)");
		Assert.True (Ride (() => ambulance.transform.position.z > Z + 3900, 3));
		// The bike is put 8 m behind the ambulance, at the ambulance's own x.
		Place (ambulance.transform.position.x, ambulance.transform.position.z - 8);
		// Full throttle for at most 150 frames (5 s), until the catch ends the run.
		for (int i = 0; i < 150 && Config.CurrentMode == GameMode.MainPlayMode; i++) Engine.Hold (KeyCode.W, 1);
		Frames (1);
	}

	// Laps count at the finish line (the first pass at the start makes 0); the task ends at its laps with its time.
	[Theory]
	[InlineData (TaskType.Distance1, 1)]
	[InlineData (TaskType.Distance2, 3)]
	[InlineData (TaskType.Distance3, 5)]
	public void ADistanceTaskSucceedsAfterItsLapsWithItsTimeAsBestAndRecord (TaskType task, int laps)
	{
		Race (task, "Best" + task, 0f, "HighScore_" + task, "");
		(task == TaskType.Distance1 ? Config.Distance1List : task == TaskType.Distance2 ? Config.Distance2List : Config.Distance3List).Clear ();
		Assert.Equal (0, Config.tapCount);
		RideTheLaps ();
		Assert.Equal (laps, Config.tapCount);
		Assert.True (Config.isDistanceSuccess);
		Assert.Equal (GameMode.GameOverMode, Config.CurrentMode);
		// Game over removes the bike.
		Assert.True (Moto == null);
		float time = SavedTime (task.ToString ());
		Assert.True (time > 0);
		// A saved best of 0 counts as none, so the first time becomes the best.
		Assert.Equal (time, SavedTime ("Best" + task));
		Assert.True (Drawn ("congratulationBg2") && Drawn (Clock ((int)time)));
		Press ("homepageStyle");
		// Each record is the time truncated to whole seconds, then a comma and the local name.
		Assert.Equal ((int)time + "," + Config.LocalName, PlayerGameStatusSys.GetString ("HighScore_" + task));
		Assert.Empty (Engine.Errors);
	}

	// A finished task plays no game-over sound; the next race's crash does.
	[Theory]
	[InlineData (TaskType.Distance1)]
	[InlineData (TaskType.TimeLimit)]
	public void AfterAFinishedTaskTheNextCrashPlaysTheGameOverSound (TaskType task)
	{
		Race (task);
		Shield ();
		if (task == TaskType.Distance1) RideTheLaps ();
		else CatchTheAmbulance ();
		Frames (30);
		Press ("homepageStyle");
		Race (TaskType.Standard1);
		// A finished task leaves no game-over sound pending for the next race.
		Assert.Equal (0, Played ("gameover"));
		CarAhead ();
		Assert.Equal (1, Played ("gameover"));
	}

	// The best time is the lower one; the record list keeps times in rising order.
	[Theory]
	[InlineData (999f, true)]
	[InlineData (1f, false)]
	public void TheDistanceBestIsTheLowerTime (float best, bool record)
	{
		Race (TaskType.Distance1, "BestDistance1", best);
		Config.Distance1List.Clear ();
		Config.Distance1List.Add (new UserData { name = "A", score = 1 });
		Config.Distance1List.Add (new UserData { name = "B", score = 500 });
		RideTheLaps ();
		float time = SavedTime ("Distance1");
		Assert.Equal (record ? time : best, SavedTime ("BestDistance1"));
		Assert.Equal (record, Drawn ("congratulationBg2"));
		Assert.Equal (!record, Drawn ("congratulationBg"));
		Press ("replayStyle");
		// The time is assumed to fall between 1 and 500 s, so it sorts between A and B.
		Assert.Equal ("1,A#" + (int)time + "," + Config.LocalName + "#500,B", PlayerGameStatusSys.GetString ("HighScore_Distance1"));
	}

	// A crash ends a distance task unfinished: no time, no record, no submit. Times from ten minutes show as 00:MM:SS.
	[Fact]
	public void ACrashFailsADistanceTask ()
	{
		// 725 s is the best that shows as 00:12:05.
		Race (TaskType.Distance1, "Emerald", 0, "Distance1", 0f, "BestDistance1", 725f, "HighScore_Distance1", "");
		CrashAndGiveUp ();
		Assert.False (Config.isDistanceSuccess);
		Assert.True (Drawn ("gameoverBg") && Drawn ("failBg2") && Drawn ("00:12:05"));
		Assert.False (Drawn ("submitBtnStyle"));
		Assert.Equal (0, SavedTime ("Distance1"));
		Press ("homepageStyle");
		Assert.Equal ("", PlayerGameStatusSys.GetString ("HighScore_Distance1"));
	}

	// The first catch is a new best too; Helen's life is refilled.
	[Fact]
	public void CatchingTheAmbulanceCompletesTheTimeLimitTask ()
	{
		Race (TaskType.TimeLimit, "BestTimeLimit", 0, "HelenCurrentLifeValue", 3, "AmbulanceTaskIsCompleted", 0, "HighScore_TimeLimit", "");
		Config.TimeLimitList.Clear ();
		Shield ();
		Assert.True (GameObject.Find ("jiuhuche(Clone)").transform.position.z > Z);
		CatchTheAmbulance ();
		Assert.Equal (GameMode.GameOverMode, Config.CurrentMode);
		Assert.True (Config.isTimeLimitSuccess);
		Assert.True (Moto == null);
		// Seconds used are the limit minus what is left on the clock.
		int used = Config.timeLimitMaxTime - Config.timeLimitCurrentTime;
		Assert.InRange (used, 3, 8);
		Assert.Equal (used, Saved ("BestTimeLimit"));
		Assert.Equal (100, Saved ("HelenCurrentLifeValue"));
		Assert.Equal (1, Saved ("AmbulanceTaskIsCompleted"));
		Assert.True (Drawn ("congratulationBg2") && Drawn (Clock (used)) && Drawn ("submitBtnStyle"));
		Press ("homepageStyle");
		Assert.Equal (used + "," + Config.LocalName, PlayerGameStatusSys.GetString ("HighScore_TimeLimit"));
		Assert.Empty (Engine.Errors);
	}

	[Theory]
	[InlineData (1000, true)]
	[InlineData (1, false)]
	public void TheTimeLimitBestIsTheLowerTime (int best, bool record)
	{
		Race (TaskType.TimeLimit, "BestTimeLimit", best);
		Shield ();
		CatchTheAmbulance ();
		Assert.Equal (record ? Config.timeLimitMaxTime - Config.timeLimitCurrentTime : best, Saved ("BestTimeLimit"));
		Assert.Equal (record, Drawn ("congratulationBg2"));
	}

	// A replay in the revive's countdown starts a new run: the ambulance sets off from the start again.
	[Fact]
	public void AReplayRightAfterAReviveStartsTheAmbulanceAgain ()
	{
		Race (TaskType.TimeLimit, "Emerald", 1);
		GameObject ambulance = GameObject.Find ("jiuhuche(Clone)");
		Assert.True (Ride (() => ambulance.transform.position.z > Z + 3900, 3));
		CarAhead ();
		Frames (35);
		Press ("useStyle");
		Frames (1);
		Press ("pauseStyle");
		Press ("replayBtnStyle");
		Assert.Equal (GameMode.MainPlayMode, Config.CurrentMode);
		Assert.InRange (ambulance.transform.position.z, 10, 20);
	}

	// The HUD counts down from 5 minutes; at 0 the run is over, failed, and rated on its whole time: 5 for 300 s,
	// less one for the score under 10000 and one for the item used (a helmet's lives carry the ride after a gift).
	// A clock gift, caught, would stop the clock and lengthen the run: each one is taken off the road as it comes.
	[Fact]
	public void TheClockRunningOutEndsTheTimeLimitRun ()
	{
		Race (TaskType.TimeLimit, "AchievementTimeLimit", 0, "Props2", 1, "Casque2LifeValue", 1000);
		Shield ();
		// Shortly after the start the clock reads under 5 minutes, counting down.
		Assert.Contains (GUI.LastFrame, d => d.Text != null && d.Text.StartsWith ("00:04:5"));
		Assert.True (Ride (() => {
			GameObject clockGift = GameObject.Find ("lock(Clone)");
			if (clockGift != null) clockGift.SetActive (false);
			return Config.CurrentMode == GameMode.GameOverMode;
		}, 370));
		// The run ends on the clock reaching exactly 0.
		Assert.Equal (0, Config.timeLimitCurrentTime);
		Frames (1);
		Assert.False (Config.isTimeLimitSuccess);
		Assert.True (Moto == null);
		Assert.True (Drawn ("failBg") && Drawn ("00:05:00"));
		Assert.False (Drawn ("submitBtnStyle"));
		// 3 = 5 − 1 for the low score − 1 for the item.
		Assert.Equal (3, Saved ("AchievementTimeLimit"));
		Assert.Empty (Engine.Errors);
	}

	// Game over (the save-me bar run out) rates each task: here 1 star (the score under 10000 costs one), saved as the
	// task's stars when more than before; the run's kilometres and hours are added to the player's totals.
	[Theory]
	[InlineData (TaskType.Standard1, 0, 1)]
	[InlineData (TaskType.Standard2, 2, 2)]
	[InlineData (TaskType.Distance1, 0, 1)]
	[InlineData (TaskType.Distance2, 0, 1)]
	[InlineData (TaskType.Distance3, 0, 1)]
	[InlineData (TaskType.TimeLimit, 4, 4)]
	public void GameOverRatesTheRunAndAddsItsDistanceAndTime (TaskType task, int saved, int kept)
	{
		// The totals are seeded at 2 km and 1 hour.
		Race (task, "Emerald", 0, "Achievement" + task, saved, "GameTotalDistance", 2f, "GamePlayTotalTime", 1f);
		Frames (60);
		CrashAndGiveUp ();
		Assert.Equal (1, TaskSystem.rateStar);
		Assert.Equal (1, GUI.LastFrame.Count (d => d.Texture == "starOn"));
		Assert.Equal (kept, Saved ("Achievement" + task));
		Assert.True (Config.playTotalDistance > 40 && Config.playTotalTime > 3);
		// Distance is tracked in metres and time in seconds, and the totals in kilometres and
		// hours.
		Assert.Equal (2 + Config.playTotalDistance / 1000, SavedTime ("GameTotalDistance"), 4);
		Assert.Equal (1 + Config.playTotalTime / 3600, SavedTime ("GamePlayTotalTime"), 5);
	}

	// The speed-up time that the rating compares with the play time is the time the throttle was held.
	[Fact]
	public void TheSpeedUpTimeIsTheTimeTheThrottleWasHeld ()
	{
		Race (TaskType.Standard1, "Emerald", 0);
		Engine.Hold (KeyCode.W, 60);
		CrashAndGiveUp ();
		// 60 frames at 30 fps are 2 s, with 0.1 s of tolerance.
		Assert.InRange (Config.speedupTime, 1.9f, 2.1f);
	}

	// Stars of a finished distance task: 5 for the whole distance, less one each for a score under 10000, a revive
	// and an item used from the HUD.
	[Theory]
	[InlineData (false, false, 4)]
	[InlineData (true, false, 3)]
	[InlineData (false, true, 3)]
	[InlineData (true, true, 2)]
	public void StarsAreTheDistanceLessScoreReviveAndItem (bool revive, bool item, int stars)
	{
		Race (TaskType.Distance1, "Emerald", 1, "Invincible", 1, "AchievementDistance1", 0);
		if (revive)
		{
			CarAhead ();
			Frames (35);
			Press ("useStyle");
			Frames (100);
		}
		if (item) TapItem (2);
		RideTheLaps ();
		Assert.True (Config.isDistanceSuccess);
		Assert.Equal (stars, TaskSystem.rateStar);
		Assert.Equal (stars, Saved ("AchievementDistance1"));
	}

	// Submit posts the run's score (times as 00MMSS) to the game server and opens the leaderboard on the task.
	[Theory]
	[InlineData (TaskType.Standard1, "MOTO2CNS1", 0)]
	[InlineData (TaskType.Distance1, "MOTO2CNT1", 2)]
	[InlineData (TaskType.TimeLimit, "MOTO2CNT4", 5)]
	public void SubmitPostsTheScoreAndOpensTheLeaderboardOnTheTask (TaskType task, string board, int tag)
	{
		Race (task, "Emerald", 0);
		string score;
		if (task == TaskType.Standard1)
		{
			CrashAndGiveUp ();
			score = Saved ("Score").ToString ();
		}
		else
		{
			Shield ();
			if (task == TaskType.Distance1) RideTheLaps ();
			else CatchTheAmbulance ();
			// A distance time is truncated to whole seconds; a time-limit time is already whole.
			int time = task == TaskType.Distance1 ? (int)SavedTime ("Distance1") : Config.timeLimitMaxTime - Config.timeLimitCurrentTime;
			// Dropping the colons gives 00MMSS, so 125 s becomes "000205".
			score = Clock (time).Replace (":", "");
		}
		Press ("submitBtnStyle");
		// A request reads "POST path query": the third field is split on '&' and both parameters
		// must match exactly.
		Assert.True (Until (() => Server.Requests.Any (r => r.StartsWith ("POST LeaderBoard/score_save ")
			&& r.Split (' ')[2].Split ('&').Contains ("scorename=" + board) && r.Split (' ')[2].Split ('&').Contains ("score=" + score))));
		Frames (3);
		Assert.Equal ("HighScore", Application.loadedLevelName);
		Assert.Equal (tag, GUIHighScore.taskTag);
	}

	[Fact]
	public void SubmitWithTheNetworkOffShowsTheTip ()
	{
		Race (TaskType.Standard1, "Emerald", 0);
		CrashAndGiveUp ();
		Application.internetReachability = NetworkReachability.NotReachable;
		// Counted before the press; an unchanged count shows nothing was posted.
		int requests = Server.Requests.Count;
		Press ("submitBtnStyle");
		Assert.Equal ("showTip(网络异常,请检查网络连接!)", AndroidJavaObject.Calls.Last ());
		Frames (3);
		Assert.Equal (GameMode.GameOverMode, Config.CurrentMode);
		Assert.Equal (requests, Server.Requests.Count);
	}
}

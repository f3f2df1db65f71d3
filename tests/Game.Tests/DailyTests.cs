using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The menus reached from the home page: a player saved with the given values, started on the home page.
public abstract class MenuTest : GameTest, IDisposable
{
	/// <summary>
	/// The day of year is read once, when the type is first used, and Player saves it as today's
	/// completeTime.
	/// </summary>
	protected static readonly int Today = DateTime.Now.DayOfYear;

	// Leaves the screens' statics as the game starts with them, for tests that rely on that start.
	public new void Dispose ()
	{
		// MenuTest lists IDisposable again, so the interface call lands here and not on the hidden
		// GameTest.Dispose. base.Dispose still has to run, to clear the engine and delete the save
		// folder.
		Config.CurrentMode = GameMode.HomePageMode;
		GUIHomePage.isQuit = false;
		GUIAchievement.isShare = GUIAchievement.isShow = false;
		base.Dispose ();
	}

	// A player with no stats, today's word "lemon" and today's bonus already taken; kv overrides, in pairs.
	protected static void Player (params object[] kv)
	{
		// A DailyBonusTime of tomorrow marks today's bonus as paid, so the home page adds no gold
		// unless a test overrides it.
		List<object> all = new List<object> { "DailyBonusTime", DateTime.Today.AddDays (1).ToString (), "completeTime", Today,
			"gameTime", 1, "word", "lemon", "Letter", 0, "seriesDays", 0, "Gold", 0, "LoginTimes", 0, "CombeLoginTimes", 0,
			"GameTotalDistance", 0f, "OverCount", 0, "CompleteDailyMissions", 0, "GamePlayTotalTime", 0f, "PerfectOverCarCount", 0 };
		foreach (string mode in new[] { "Standard1", "Standard2", "Distance1", "Distance2", "Distance3", "TimeLimit" })
			all.AddRange (new object[] { "Achievement" + mode, 0 });
		// kv goes after the defaults, so its pair for a key is written later and wins.
		all.AddRange (kv);
		// Pairs are read two at a time, so an odd count throws on all[i + 1]. A value that is
		// neither int nor float is cast to string, so a double or a bool throws; keys seeded with
		// 0f stay floats.
		for (int i = 0; i < all.Count; i += 2)
		{
			string key = (string)all[i];
			if (all[i + 1] is int) PlayerGameStatusSys.SetInt (key, (int)all[i + 1]);
			else if (all[i + 1] is float) PlayerGameStatusSys.SetFloat (key, (float)all[i + 1]);
			else PlayerGameStatusSys.SetString (key, (string)all[i + 1]);
		}
		Config.isLogin = false;
		Config.CurrentMode = GameMode.HomePageMode;
		GUIHomePage.isQuit = false;
		GUIAchievement.isShare = GUIAchievement.isShow = false;
		// The 15 frames also cover the buttons' 12-frame slide-in.
		Home (() => { Load ("HomePage"); Frames (15); });
	}

	// Goes to the home page.
	protected static void Home (Action go)
	{
		go ();
		Assert.Equal ("HomePage", Application.loadedLevelName);
	}

	// A home-page button that changes scene, then the frames of the loading scene.
	protected static void Enter (string button)
	{
		Press (button);
		// Three frames: one for the press to load ChangeScene, then the ones ChangeScene takes to
		// load the target scene.
		Frames (3);
	}

	protected static int Saved (string key) { return PlayerGameStatusSys.GetInt (key); }

	protected static int Count (string name) { return GUI.LastFrame.Count (d => d.Named (name)); }
}

public class DailyTests : MenuTest
{
	[Fact]
	public void DailyScreenShowsTheWordCountdownAndDaysAndPaysAClaimedDay ()
	{
		Player ("seriesDays", 3, "Letter", 3, "DailyMissionStatus", "1#1#2#1#0#", "Gold", 50);
		Enter ("dailynissionsStyle");
		Frames (35);
		// With "lemon" and 3 letters found, L, E and M are each drawn twice and O and N once.
		foreach (string letter in new[] { "L", "E", "M", "O", "N" }) Assert.Equal ("LEM".Contains (letter) ? 2 : 1, Count (letter));
		// The countdown is the only 8-character label with ':' at index 2, as in hh:mm:ss.
		string left = GUI.LastFrame.First (d => d.Kind == "Label" && d.Text != null && d.Text.Length == 8 && d.Text[2] == ':').Text;
		// It counts down to midnight and must agree with the clock to within three seconds.
		Assert.InRange ((DateTime.Today.AddDays (1) - DateTime.Now - TimeSpan.Parse (left)).TotalSeconds, -3, 3);
		// Day n offers n * 200 gold: 200, 400, 600 and 800.
		for (int n = 1; n <= 4; n++) Assert.True (Drawn ("第" + n + "天") && Drawn (n * 200 + "金币"));
		Assert.True (Drawn ("fiveDayBg") && Drawn ("daliBtn"));
		// Today is day 3 % 5 + 1 = 4. Days 1 and 2 have status 1 and come before it, so they can
		// be claimed. Day 3 is already 2, and day 4 waits for the whole word.
		Assert.Equal (2, Count ("getGoldBtnStyle"));
		Press ("getGoldBtnStyle", 1);
		Assert.True (Drawn ("200金币") && Drawn ("IknowBtnStyle"));
		Press ("IknowBtnStyle");
		Press ("getGoldBtnStyle", 1);
		Press ("IknowBtnStyle");
		// 50 seeded + 200 + 400 = 650. After the first claim, the only button left is day 2's.
		Assert.Equal (650, Saved ("Gold"));
		Assert.Equal (0, Count ("getGoldBtnStyle"));
		Home (() => Enter ("homeBtnStyle"));
		// Claimed days are saved as 2 on the way home.
		Assert.Equal ("2#2#2#1#0#", PlayerGameStatusSys.GetString ("DailyMissionStatus"));
	}

	// Days before today's (seriesDays % 5) are claimable once done; today's only with the word complete; later days never.
	[Theory]
	[InlineData (2, 3, "1#1#1#0#0#", 2, "1#1#1#0#0#")]
	[InlineData (2, 5, "1#1#1#0#0#", 3, "1#1#1#0#0#")]
	[InlineData (1, 5, "1#1#1#1#0#", 2, "1#1#1#1#0#")]
	[InlineData (5, 5, "1#0#0#0#0#", 1, "1#0#0#0#0#")]
	[InlineData (5, 3, "1#1#0#0#0#", 0, "0#0#0#0#0#")]
	public void DaysClaimableInOrder (int seriesDays, int letters, string status, int claimable, string statusNow)
	{
		// For (5, 3), 5 % 5 = 0 makes day 1 today. Its word is unfinished, and the statuses read
		// back as all zeros.
		Player ("seriesDays", seriesDays, "Letter", letters, "DailyMissionStatus", status);
		Enter ("dailynissionsStyle");
		Assert.Equal (claimable, Count ("getGoldBtnStyle"));
		Assert.Equal (statusNow, PlayerGameStatusSys.GetString ("DailyMissionStatus"));
	}

	[Theory]
	[InlineData (4, 5, true)]
	[InlineData (4, 3, false)]
	[InlineData (3, 5, false)]
	public void FifthDayRouletteStopsOnAPrize (int seriesDays, int letters, bool claimable)
	{
		// Day 5 is today only for seriesDays 4 (4 % 5 = 4), and it also needs all five letters.
		Player ("seriesDays", seriesDays, "Letter", letters, "DailyMissionStatus", "2#2#2#2#1#", "Gold", 10);
		Enter ("dailynissionsStyle");
		Assert.Equal (claimable, Drawn ("getFiveDayStyle"));
		if (!claimable) return;
		Press ("getFiveDayStyle");
		Press ("stopBtnStyle");
		Frames (1);
		string prize = GUI.LastFrame.First (d => d.Kind == "Label" && d.Text != null && d.Text.Contains ("x")).Text;
		Press ("IknowBtnStyle");
		Dictionary<string, string> keys = new Dictionary<string, string> {
			{ "氮气x5", "Nitrogen" }, { "盾牌x5", "Invincible" }, { "时间x5", "Time" }, { "金币x1500", "Gold" } };
		// The gold prize adds 1500 to the seeded 10. Each other prize sets to 5 a key this fresh
		// save folder never had.
		Assert.Equal (prize == "金币x1500" ? 1510 : 5, Saved (keys[prize]));
		Home (() => Enter ("homeBtnStyle"));
		Assert.Equal ("2#2#2#2#2#", PlayerGameStatusSys.GetString ("DailyMissionStatus"));
	}

	// The day's first start of the home page: a word finished the day before keeps the streak, else it restarts.
	[Theory]
	[InlineData (1, 5, 4, 5)]
	[InlineData (1, 4, 4, 0)]
	[InlineData (2, 5, 4, 0)]
	[InlineData (0, 5, 4, 4)]
	public void SeriesDaysOnTheDaysFirstStart (int daysAgo, int letters, int seriesDays, int seriesNow)
	{
		// A DailyBonusTime of today makes this the day's first start, which pays 100 gold. For (1,
		// 5, 4, 5) the word finished yesterday lifts the streak to 5. (1, 4) and (2, 5) restart it
		// at 0, and (0, 5) leaves it as it was.
		Player ("DailyBonusTime", DateTime.Today.ToString (), "completeTime", Today - daysAgo, "Letter", letters, "seriesDays", seriesDays, "Gold", 0);
		Assert.Equal (100, Saved ("Gold"));
		Assert.Equal (seriesNow, Saved ("seriesDays"));
		// The letters reset unless the word was finished today.
		Assert.Equal (daysAgo == 0 ? letters : 0, Saved ("Letter"));
		// CombeLoginTimes follows seriesDays only when the streak grows.
		if (seriesNow > seriesDays) Assert.Equal (seriesNow, Saved ("CombeLoginTimes"));
	}

	// On 1 January the last day of the year before counts as yesterday: 365 or 366 days back, by that year.
	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void SeriesDaysAcrossNewYear (bool yesterday)
	{
		int lastYearsDays = DateTime.IsLeapYear (DateTime.Now.Year - 1) ? 366 : 365;
		// For example, on 1 January after a 365-day year, 1 + 365 - 1 = 365, the day of year of 31
		// December.
		Player ("DailyBonusTime", DateTime.Today.ToString (), "completeTime", Today + lastYearsDays - (yesterday ? 1 : 0), "Letter", 5, "seriesDays", 2);
		Assert.Equal (yesterday ? 3 : 0, Saved ("seriesDays"));
	}

	[Fact]
	public void HomeBadgesCountClaimableAchievementsAndDailyRewards ()
	{
		Player ("LoginTimes", 150, "CombeLoginTimes", 3, "GameTotalDistance", 9.9f, "CompleteDailyMissions", 5, "AchievementStatus", "2#" + string.Concat (Enumerable.Repeat ("0#", 24)),
			"seriesDays", 2, "Letter", 5, "DailyMissionStatus", "1#2#1#0#0#");
		List<string> badges = new List<string> ();
		// Each badge's count is the label drawn right after its giftNumBG. Stopping one short
		// keeps i + 1 in range.
		for (int i = 0; i < GUI.LastFrame.Count - 1; i++)
			if (GUI.LastFrame[i].Named ("giftNumBG")) badges.Add (GUI.LastFrame[i + 1].Text);
		Assert.Equal (new[] { "2", "3" }, badges);
	}
}

/*
 * Drives the home page from fresh starts and checks what a start saves: the login, the start
 * count, the daily bonus and the word of the day. It also walks the settings, help, mission list
 * and about screens, and the error path when the login fails. Two tests reload the saved-value
 * store from disk to act as a restart, one of them after running Program.Main on a scripted
 * console, and one test checks WaitingSys switching scenes.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class HomePageTests : GameTest
{
	// A start of the program: the game's once-per-process flags are fresh.
	static void Start ()
	{
		// isLogin and a cleared isQuit make a load count as a fresh start: a bare Load of HomePage
		// adds no login.
		Config.isLogin = true;
		Config.CurrentMode = GameMode.HomePageMode;
		GUIHomePage.isQuit = false;
		Load ("HomePage");
		// Fifteen frames give the buttons time to slide in to their resting place.
		Frames (15);
	}

	/// <summary>
	/// These read PlayerPrefs directly, by the key's name.
	/// </summary>
	static string Saved (GameDataKey key) { return PlayerPrefs.GetString (key.ToString ()); }
	static int SavedInt (GameDataKey key) { return PlayerPrefs.GetInt (key.ToString ()); }

	[Fact]
	public void StartShowsTheHomePageButtonsSlidIn ()
	{
		Start ();
		foreach (string button in new[] { "goBtnStyle", "modelBtnStyle", "depotBtnStyle", "achievementStyle", "dailynissionsStyle",
			"rateusBtnStyle", "highScoreBtnStyle", "helpBtnStyle", "settingBtnStyle", "aboutMeBGStyle", "v1.0", "mainBG" })
			Assert.True (Drawn (button), button);
		// The drawn go button sits at goBtnRectCurrent, 64 pixels in from the right edge.
		Assert.Equal (GUIHomePage.goBtnRectCurrent.xMin, GUI.LastFrame.First (d => d.Named ("goBtnStyle")).Rect.x);
		Assert.Equal (Screen.width - 64, GUIHomePage.goBtnRectCurrent.xMin);
	}

	[Fact]
	public void LoginAtStartTakesTheIdAndNameFromTheServerAndCountsEachStart ()
	{
		Config.userId = 0;
		Config.LocalName = "";
		Config.LoginTimes = 0;
		Start ();
		// Waits for the login thread to store both the id and the name.
		Assert.True (Until (() => Config.userId != 0 && Config.LocalName != ""));
		GameServer.User user = Server.Users[Config.userId];
		// The server user was created with this device's id.
		Assert.Equal (Config.DevicesID, user.Device);
		Assert.Equal (user.Name, Config.LocalName);
		Assert.Equal (1, SavedInt (GameDataKey.LoginTimes));
		Start ();
		Assert.Equal (2, SavedInt (GameDataKey.LoginTimes));
		// A load without Start counts no extra login.
		Load ("HomePage");
		Frames (2);
		Assert.Equal (2, SavedInt (GameDataKey.LoginTimes));
	}

	[Fact]
	public void DailyBonusIsPaidOnceADayAndShownForTwoSeconds ()
	{
		Start ();
		// The save folder is fresh, so this gold is the first start's bonus of 100.
		Assert.Equal (100, SavedInt (GameDataKey.Gold));
		// The next bonus is due at midnight tomorrow.
		Assert.Equal (DateTime.Today.AddDays (1), DateTime.Parse (Saved (GameDataKey.DailyBonusTime)));
		Assert.True (Drawn ("dailyBonus"));
		Frames (50);
		Assert.False (Drawn ("dailyBonus"));
		// A second start on the same day pays nothing and draws no banner.
		Start ();
		Assert.Equal (100, SavedInt (GameDataKey.Gold));
		Assert.False (Drawn ("dailyBonus"));
	}

	[Fact]
	public void ANewPlayerGetsAWordOfTheDay ()
	{
		Start ();
		// The word is taken from Config.words, saved, and gameTime is set to 1.
		Assert.Contains (Saved (GameDataKey.word), Config.words);
		Assert.Equal (Config.word, Saved (GameDataKey.word));
		Assert.Equal (1, SavedInt (GameDataKey.gameTime));
		string word = Config.word;
		Start ();
		// A later start keeps the saved word.
		Assert.Equal (word, Config.word);
	}

	[Fact]
	public void ALaterStartOfTheDayKeepsTheStreakAndTheWord ()
	{
		// Saved state of a player who already started today: the next bonus is due tomorrow, with
		// a streak of 3 and Letter 2.
		PlayerPrefs.SetString ("DailyBonusTime", DateTime.Today.AddDays (1).ToString ());
		PlayerPrefs.SetInt ("completeTime", DateTime.Now.DayOfYear - 3);
		PlayerPrefs.SetInt ("Letter", 2);
		PlayerPrefs.SetInt ("seriesDays", 3);
		PlayerPrefs.SetInt ("gameTime", 1);
		PlayerPrefs.SetString ("word", "apple");
		Start ();
		Assert.Equal (3, SavedInt (GameDataKey.seriesDays));
		Assert.Equal (2, SavedInt (GameDataKey.Letter));
		Assert.Equal ("apple", Config.word);
	}

	// User info without a display name: the login keeps the rest of it.
	[Fact]
	public void LoginKeepsUserInfoThatHasNoDisplayName ()
	{
		Config.personalInfoList = new System.Collections.Generic.List<System.Collections.Hashtable> ();
		// The login gets id 7; every other request gets info that has a country but no display
		// name.
		HighScoreService.URL = Serve ((method, path, body) => path.StartsWith ("Social/userLogin")
			? "{\"ERROR\":\"null\",\"id\":\"7\"}" : "{\"ERROR\":\"null\",\"user_display_name\":\"Ann\",\"country\":\"NZ\"}");
		Start ();
		// The country is still stored from that info.
		Assert.True (Until (() => Config.personalInfoList.Count == 1 && "NZ".Equals (Config.personalInfoList[0]["country"])));
	}

	[Fact]
	public void SettingsTogglesAreSavedAndLeadToTheMissionListOrHome ()
	{
		Start ();
		Press ("settingBtnStyle");
		Frames (1);
		Assert.Equal (GameMode.SettingMode, Config.CurrentMode);
		Assert.True (Drawn ("mainBG") && Drawn ("goBtn") && Drawn ("settingBtn"));
		// One press of each toggle flips it from its default, as the saved values below show.
		foreach (string toggle in new[] { "btnMph", "btnMusic", "btnShock", "btnVideo", "btnRight" }) Press (toggle);
		Frames (1);
		Assert.Equal (0, SavedInt (GameDataKey.IsKph));
		Assert.Equal (0, SavedInt (GameDataKey.IsPlaySound));
		Assert.Equal (0, SavedInt (GameDataKey.IsShake));
		Assert.Equal (1, SavedInt (GameDataKey.CameraHorizontal));
		Assert.Equal (1, SavedInt (GameDataKey.ControlMode));
		Assert.True (Drawn ("btnMphOn") && Drawn ("btnRightOn"));
		// Pressing the other side of a pair sets it back.
		Press ("btnKph");
		Press ("btnLeft");
		Assert.Equal (1, SavedInt (GameDataKey.IsKph));
		Assert.Equal (0, SavedInt (GameDataKey.ControlMode));
		// Go leads to the mission list; from there, home and then settings' home page button lead
		// back home.
		Press ("btnGoStyle");
		Assert.Equal (GameMode.MissionMode, Config.CurrentMode);
		Press ("homeBtnStyle");
		Frames (1);
		Press ("settingBtnStyle");
		Press ("btnHomepageStyle");
		Assert.Equal (GameMode.HomePageMode, Config.CurrentMode);
	}

	[Fact]
	public void HelpPagesFollowTheDragAndHomeReturns ()
	{
		Start ();
		Press ("helpBtnStyle");
		Frames (1);
		Assert.True (Drawn ("helpTextures0"));
		// A left drag of 100 pixels moves a whole screen: after 20 frames, page 0 sits at -width,
		// then -2·width, and a right drag brings it back to -width.
		Engine.Drag (600, 600, -100, 0);
		Frames (20);
		Assert.Equal (-Screen.width, GUIHelp.HelpRect[0].xMin);
		Engine.Drag (600, 600, -100, 0);
		Frames (20);
		Assert.Equal (-2 * Screen.width, GUIHelp.HelpRect[0].xMin);
		Engine.Drag (600, 600, 100, 0);
		Frames (20);
		Assert.Equal (-Screen.width, GUIHelp.HelpRect[0].xMin);
		Press ("homeStyle");
		Assert.Equal (GameMode.HomePageMode, Config.CurrentMode);
	}

	[Fact]
	public void ChoosingATaskSavesItAndStartsTheRaceThroughChangeScene ()
	{
		// With Distance1's achievement at 3, rateBgs3 is drawn.
		PlayerPrefs.SetInt ("AchievementDistance1", 3);
		Start ();
		Press ("modelBtnStyle");
		Frames (1);
		Assert.Equal (GameMode.MissionMode, Config.CurrentMode);
		Assert.Equal (6, GUI.LastFrame.Count (d => d.Named ("itemBg")));
		Assert.True (Drawn ("rateBgs3"));
		// The third task is Distance1. It is saved by name, and WaitingSys in ChangeScene targets
		// GamePlay.
		Press ("itemBg", 3);
		Assert.Equal ("ChangeScene", Application.loadedLevelName);
		Assert.Equal (TaskType.Distance1, Config.currentTaskType);
		Assert.Equal ("Distance1", Saved (GameDataKey.lastTaskType));
		Assert.Equal ("GamePlay", GameObject.Find ("ChangeScene").GetComponent<WaitingSys> ().SceneName);
	}

	// A flick sets the task list gliding until it stops; a later plain tap sets nothing going again.
	[Fact]
	public void ATapAfterAFlickLeavesTheTaskListStill ()
	{
		Start ();
		Press ("modelBtnStyle");
		Frames (1);
		GUIMission list = GameObject.Find ("HomePage").GetComponent<GUIMission> ();
		Engine.Drag (400, 900, 0, -100);
		// A tap right after the flick leaves the glide going.
		Engine.Tap (700, 1200);
		Assert.NotEqual (0, list.scrollVelocity);
		Frames (20);
		// Twenty frames bring it to rest, and a later tap starts nothing.
		Assert.Equal (0, list.scrollVelocity);
		Engine.Tap (700, 1200);
		Assert.Equal (0, list.scrollVelocity);
	}

	[Fact]
	public void MissionListHomeSlidesTheButtonsInAgain ()
	{
		Start ();
		Press ("modelBtnStyle");
		Press ("homeBtnStyle");
		Assert.Equal (GameMode.HomePageMode, Config.CurrentMode);
		// Going home puts the go button back at the screen edge, and it slides in to width-64
		// within 12 frames.
		Assert.Equal (Screen.width, GUIHomePage.goBtnRectCurrent.xMin);
		Frames (12);
		Assert.Equal (Screen.width - 64, GUIHomePage.goBtnRectCurrent.xMin);
	}

	// The login thread finds no server and fails: the error is logged, the home page goes on and its buttons answer.
	[Fact]
	public void TheHomePageGoesOnAfterItsLoginFails ()
	{
		HighScoreService.URL = ClosedPort ();
		Start ();
		// The failed login is logged as a NullReferenceException in Engine.Errors.
		Assert.True (Until (() => Engine.Errors.Count > 0));
		Assert.IsType<NullReferenceException> (Engine.Errors[0]);
		HighScoreService.URL = Server.Url;
		// With the URL restored, the high-score button still works.
		Press ("highScoreBtnStyle");
		Frames (3);
		Assert.Equal ("HighScore", Application.loadedLevelName);
	}

	// The host writes the saved values when it ends, as the player does at quit: a setting toggled just before is kept.
	[Fact]
	public void ASettingToggledBeforeQuitIsKeptOverARestart ()
	{
		Config.isLogin = true;
		Config.CurrentMode = GameMode.HomePageMode;
		string folder = Directory.GetCurrentDirectory ();
		TextReader keyboard = Console.In;
		// Main runs in the save folder with the console fed a command script; both are restored in
		// finally, so later tests are not affected.
		Directory.SetCurrentDirectory (Application.persistentDataPath);
		try
		{
			Console.SetIn (new StringReader ("frames 15\npress settingBtnStyle\nframes 2\npress btnMph\nframes 2\nquit\n"));
			Program.Main (new string[0]);
		}
		finally
		{
			Directory.SetCurrentDirectory (folder);
			Console.SetIn (keyboard);
		}
		// Setting the path again reloads the store from disk, as a restart does. IsKph reads false
		// despite a default of true, so the toggle was written when quitting.
		Application.persistentDataPath = Application.persistentDataPath;
		Assert.False (PlayerGameStatusSys.GetBool (GameDataKey.IsKph.ToString (), true));
	}

	[Fact]
	public void AboutOpensItsPage ()
	{
		Start ();
		Press ("aboutMeBGStyle");
		// Opening a link is recorded in Engine.Log as a [url] line.
		Assert.Contains ("[url] http://www.studio-host.example/about", Engine.Log);
	}

	[Fact]
	public void SavedValuesAndDefaultsSurviveARestart ()
	{
		// A missing int reads 0 and a missing string reads empty.
		Assert.Equal (0, PlayerGameStatusSys.GetInt ("Gold"));
		Assert.Equal ("", PlayerGameStatusSys.GetString ("word"));
		Assert.Equal (5, PlayerGameStatusSys.GetInt ("Emerald", 5));
		// The second read returns 5, not 9: the first read's default was kept as the value.
		Assert.Equal (5, PlayerGameStatusSys.GetInt ("Emerald", 9));
		Assert.True (PlayerGameStatusSys.GetBool ("IsKph", true));
		PlayerGameStatusSys.SetBool ("IsShake", false);
		PlayerGameStatusSys.SetFloat ("BestDistance1", 61.5f);
		PlayerGameStatusSys.SetString ("word", "apple");
		// Everything set so far is flushed; the Gold set after it is not.
		PlayerGameStatusSys.Flush ();
		PlayerGameStatusSys.SetInt ("Gold", 7);
		// Reloads from disk: the flushed values and the default Emerald stay, and Gold reads 0
		// again.
		Application.persistentDataPath = Application.persistentDataPath;
		Assert.Equal (5, PlayerGameStatusSys.GetInt ("Emerald"));
		Assert.True (PlayerGameStatusSys.GetBool ("IsKph", false));
		Assert.False (PlayerGameStatusSys.GetBool ("IsShake", true));
		Assert.Equal (61.5f, PlayerGameStatusSys.GetFloat ("BestDistance1"));
		Assert.Equal ("apple", PlayerGameStatusSys.GetString ("word", "pear"));
		Assert.Equal (0, PlayerGameStatusSys.GetInt ("Gold"));
	}

	[Fact]
	public void WaitingSysLoadsTheSceneInTheModeItWasGiven ()
	{
		Start ();
		GameObject home = GameObject.Find ("HomePage");
		WaitingSys ws = GameObject.Find ("ChangeScene").GetComponent<WaitingSys> ();
		ws.currentMode = GameMode.HighScoreMode;
		// The mode given to WaitingSys is set at once, and isShow turns on.
		ws.CallLoadScene ("HomePage|true");
		Assert.True (WaitingSys.isShow);
		Assert.Equal (GameMode.HighScoreMode, Config.CurrentMode);
		Frames (1);
		// Unity's == null is true for a destroyed object, so the old HomePage is gone and a new
		// one exists.
		Assert.True (home == null);
		Assert.NotNull (GameObject.Find ("HomePage"));
		Assert.True (WaitingSys.isShow);
		Frames (1);
		// One more frame hides the waiting screen.
		Assert.False (WaitingSys.isShow);
	}
}

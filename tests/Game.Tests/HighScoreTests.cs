/*
 * Drives the high-score board through the same taps a player makes. Tests either create users and
 * scores on the game server through HighScoreService, or seed the saved local records. They then
 * open the board from the home page, tap tabs, mode pictures and dialog buttons, and check the
 * labels the last frame drew. To make requests fail, stall or return odd answers, some tests point
 * HighScoreService.URL at a closed port or at a server built with Serve. The last group calls
 * HighScoreService directly to pin down how answers parse into Hashtables and that a failed
 * request returns null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using UnityEngine;
using Xunit;

public class HighScoreTests : GameTest
{
	/// <summary>
	/// Shared by the relaying server in the profile test, which forwards each request it gets to
	/// the game server.
	/// </summary>
	static readonly HttpClient http = new HttpClient ();
	/// <summary>
	/// Indexed by mode number minus one: AllTimeListsEachModeBestFirst with mode 3 saves to
	/// "MOTO2CNT1".
	/// </summary>
	static readonly string[] Boards = { "MOTO2CNS1", "MOTO2CNS2", "MOTO2CNT1", "MOTO2CNT2", "MOTO2CNT3", "MOTO2CNT4" };

	// Home page (its login answered) → high-score button → ChangeScene → HighScore.
	static void OpenBoard ()
	{
		// The mode and game-over flag make the home page open in its home state. The three fresh
		// lists make the wait below depend on this run's login answer, not on one left from an
		// earlier test.
		Config.isFromGameOver = false;
		Config.CurrentMode = GameMode.HomePageMode;
		Config.personalInfoList = new List<Hashtable> ();
		Config.highScoreDayList = new List<Hashtable> ();
		Config.highscoreAllList = new List<Hashtable> ();
		Load ("HomePage");
		Frames (15);
		// The login runs on a thread, so frames are driven until its answer fills
		// personalInfoList; only then is the board opened, with the player's info in place.
		Assert.True (Until (() => Config.personalInfoList.Count > 0));
		Press ("highScoreBtnStyle");
		// The press passes through the ChangeScene scene; three frames are what these tests allow
		// for HighScore to be loaded.
		Frames (3);
	}

	// The saved local records, read by the home page while Config.isFirst.
	static void SeedLocal (GameDataKey key, string records)
	{
		// isFirst makes the home page read the saved records again, and the six lists are emptied
		// so that only this test's records appear.
		Config.isFirst = true;
		foreach (List<UserData> list in new[] { Config.Standard1List, Config.Standard2List, Config.Distance1List, Config.Distance2List, Config.Distance3List, Config.TimeLimitList })
			list.Clear ();
		// Records are score,name pairs joined by '#', e.g. "1500,Ann#900,Bob".
		PlayerGameStatusSys.SetString (key.ToString (), records);
	}

	static int NewUser ()
	{
		// A fresh random device id makes each call create a new user. The "id" of the login answer
		// is parsed, so a failed login throws here and fails the test.
		return int.Parse (HighScoreService.UserLogin ("device-" + Guid.NewGuid ().ToString ("N"), Config.AppID, "guest")["id"].ToString ());
	}

	/// <summary>
	/// Asserting a non-null answer fails the test at the save itself, rather than later at a board
	/// that is missing a row.
	/// </summary>
	static void Save (int user, string board, string score) { Assert.NotNull (HighScoreService.ScoreSave (user.ToString (), board, score)); }

	/// <summary>
	/// Only Label items are collected, in drawing order; textures and buttons are skipped.
	/// </summary>
	static List<string> Labels () { return GUI.LastFrame.Where (d => d.Kind == "Label").Select (d => d.Text).ToList (); }

	// The mode buttons have no name: tap the middle of the mode's picture (1..6).
	static void TapMode (int n)
	{
		// First throws when no "mission"+n texture was drawn, which fails the test; the tap lands
		// at the centre of that picture's rect.
		DrawItem d = GUI.LastFrame.First (i => i.Texture == "mission" + n);
		Engine.Tap (d.Rect.center.x, d.Rect.center.y);
	}

	// The texts were drawn as labels in this order.
	static void InOrder (params string[] texts)
	{
		List<string> labels = Labels ();
		int at = -1;
		foreach (string t in texts)
		{
			// Each search starts just past the previous match, so other labels may come in between
			// but a repeated text needs a second label. For texts "A","B","A", the labels must
			// hold A, then B, then another A.
			at = labels.IndexOf (t, at + 1);
			Assert.True (at >= 0, t + " not drawn in order: " + string.Join (" | ", labels));
		}
	}

	[Fact]
	public void HighScoreButtonOpensTheBoard ()
	{
		OpenBoard ();
		Assert.Equal ("HighScore", Application.loadedLevelName);
		Assert.Equal (GameMode.HighScoreMode, Config.CurrentMode);
		// The board opens on the local tab: the three tab buttons and mission1press are drawn.
		Assert.True (Drawn ("local") && Drawn ("hour") && Drawn ("history") && Drawn ("mission1press"));
		Assert.Contains (Config.LocalName, Labels ());
	}

	[Fact]
	public void LocalTabListsTheSavedRecordsOfEachMode ()
	{
		// SeedLocal sets isFirst and clears the lists once; the other five modes' records are
		// written directly.
		SeedLocal (GameDataKey.HighScore_Standard1, "1500,Ann#900,Bob");
		PlayerGameStatusSys.SetString (GameDataKey.HighScore_Standard2.ToString (), "800,Dee");
		PlayerGameStatusSys.SetString (GameDataKey.HighScore_Distance1.ToString (), "125,Eve#200,Fay");
		PlayerGameStatusSys.SetString (GameDataKey.HighScore_Distance2.ToString (), "65,Gus");
		PlayerGameStatusSys.SetString (GameDataKey.HighScore_Distance3.ToString (), "640,Hal#701,Ivy");
		PlayerGameStatusSys.SetString (GameDataKey.HighScore_TimeLimit.ToString (), "290,Jo");
		OpenBoard ();
		// Standard scores show as saved. Distance and time-limit scores are seconds shown as
		// hh:mm:ss, e.g. 125 → 00:02:05 and 701 → 00:11:41. Ranks count 1, 2 in saved order.
		string[][] shown = {
			new[] { "1", "Ann", "1500", "2", "Bob", "900" }, new[] { "1", "Dee", "800" },
			new[] { "1", "Eve", "00:02:05", "2", "Fay", "00:03:20" }, new[] { "1", "Gus", "00:01:05" },
			new[] { "1", "Hal", "00:10:40", "2", "Ivy", "00:11:41" }, new[] { "1", "Jo", "00:04:50" } };
		for (int mode = 0; mode < 6; mode++)
		{
			// Mode index m is picture m+1, and taskTag follows it as m; mode 0 is already showing,
			// so it takes no tap.
			if (mode > 0) TapMode (mode + 1);
			Frames (1);
			Assert.Equal (mode, GUIHighScore.taskTag);
			InOrder (shown[mode]);
		}
	}

	[Fact]
	public void TodayTabShowsTheServerRowsAndAModeButtonSwitchesThem ()
	{
		int a = NewUser (), b = NewUser ();
		// On a standard board the higher number ranks first, so user a leads.
		Save (a, "MOTO2CNS1", "2000000002");
		Save (b, "MOTO2CNS1", "2000000001");
		// On this time board the smaller value ranks first, so b's 000001 leads, drawn as
		// 00:00:01.
		Save (a, "MOTO2CNT1", "000002");
		Save (b, "MOTO2CNT1", "000001");
		OpenBoard ();
		Press ("hour");
		// staticTag 1 is the today tab; the wait covers the fetch thread.
		Assert.True (Until (() => GUIHighScore.staticTag == 1 && Drawn ("Player" + a)));
		InOrder ("Player" + a, "2000000002", "Player" + b, "2000000001");
		TapMode (3);
		Assert.True (Until (() => GUIHighScore.taskTag == 2 && Drawn ("00:00:01")));
		// Switching mode keeps the tab that was chosen.
		Assert.Equal (1, GUIHighScore.staticTag);
		InOrder ("Player" + b, "00:00:01", "Player" + a, "00:00:02");
	}

	[Fact]
	public void AllTimeNextShowsRowsElevenOnAndPrevGoesBack ()
	{
		// Thirteen users with falling scores fill more than one page of ten on MOTO2CNS2.
		for (int i = 0; i < 13; i++) Save (NewUser (), "MOTO2CNS2", (2000000100 - i).ToString ());
		// the rows the server ranks 1-10 and 11-20, as "rank", name, score
		Func<int, string[]> page = from => HighScoreService.HighscoreAll ("MOTO2CNS2", from.ToString (), (from + 9).ToString ())
			.SelectMany (r => new[] { (string)r["seq"], (string)r["user_display_name"], (string)r["score"] }).ToArray ();
		string[] first = page (1), second = page (11);
		OpenBoard ();
		TapMode (2);
		Press ("history");
		// The wait needs the first row's score and the next button, so the page is fully drawn.
		Assert.True (Until (() => Labels ().Contains (first[2]) && Drawn ("nextStyle")));
		InOrder (first);
		Press ("nextStyle");
		Assert.True (Until (() => Labels ().Contains (second[2])));
		Assert.Equal ("11", second[0]);
		InOrder (second);
		// No label "1" means the rank column moved on to 11 and the first page's ranks are gone.
		Assert.DoesNotContain ("1", Labels ());
		Press ("prevStyle");
		// Back on the first page, the prev button is no longer drawn.
		Assert.True (Until (() => Labels ().Contains (first[2]) && !Drawn ("prevStyle")));
		InOrder (first);
	}

	[Fact]
	public void AllTimeHeaderShowsThePlayersOwnRankAndScore ()
	{
		// This user's 000001 beats the player's 000002 on a time board, so the player ranks
		// second.
		Save (NewUser (), "MOTO2CNT3", "000001");
		OpenBoard ();
		// The player's id is set after the board is open, so the all-time fetch below uses it.
		Config.userId = NewUser ();
		Save (Config.userId, "MOTO2CNT3", "000002");
		TapMode (5);
		Press ("history");
		// the header (name, time, rank) above the list, where the player's row shows again
		Assert.True (Until (() => Labels ().Count (t => t == "00:00:02") == 2));
		// Header name, time and rank text come first, then the list row with rank 2.
		InOrder ("Player" + Config.userId, "00:00:02", "第2名", "2", "Player" + Config.userId, "00:00:02");
	}

	[Fact]
	public void ClearConfirmEmptiesTheModesRecordsAndCancelKeepsThem ()
	{
		SeedLocal (GameDataKey.HighScore_Distance1, "125,Ann");
		// Saved so the test can check that clearing also resets the mode's best distance.
		PlayerGameStatusSys.SetFloat (GameDataKey.BestDistance1.ToString (), 125);
		OpenBoard ();
		// Picture 3 is the Distance1 mode.
		TapMode (3);
		Press ("clearBtnStyle");
		Press ("clearCannelStyle");
		// Cancel leaves both the list and the saved best untouched.
		Assert.Single (Config.Distance1List);
		Assert.Equal (125f, PlayerGameStatusSys.GetFloat (GameDataKey.BestDistance1.ToString ()));
		Press ("clearBtnStyle");
		Press ("clearOkStyle");
		Frames (1);
		Assert.Empty (Config.Distance1List);
		// Clearing writes an empty record string and a best of 0, and the next frame no longer
		// draws the name.
		Assert.Equal ("", PlayerGameStatusSys.GetString (GameDataKey.HighScore_Distance1.ToString ()));
		Assert.Equal (0f, PlayerGameStatusSys.GetFloat (GameDataKey.BestDistance1.ToString ()));
		Assert.False (Drawn ("Ann"));
	}

	[Fact]
	public void ProfileDialogSavesNameHeadAndCountry ()
	{
		OpenBoard ();
		// the server takes a second to save
		HighScoreService.URL = Serve ((method, path, body) => {
			HttpRequestMessage m = new HttpRequestMessage (new HttpMethod (method), Server.Url + path);
			if (method == "POST")
			{
				Thread.Sleep (1000);
				m.Content = new StringContent (body);
			}
			return http.Send (m).Content.ReadAsStringAsync ().Result;
		});
		Press ("personalInfoBtnStyle");
		// Up to 20 seconds, since the dialog's info is fetched through the relay.
		Assert.True (Until (() => Drawn ("saveBtnStyle"), 20));
		while (Drawn ("personalPrevStyle")) Press ("personalPrevStyle");
		Press ("personalNextStyle");
		Press ("personalNextStyle");
		Engine.Type ("Rider");
		Frames (1);
		Press ("kuang2Style");
		List<DrawItem> frame = GUI.LastFrame.ToList ();
		List<DrawItem> flags = frame.Where (d => d.Style == "personalFlagItemBgStyle").ToList ();
		// Finds the flag row whose next drawn item is the "US" texture; Press counts from 1, so
		// the index is raised by one.
		Press ("personalFlagItemBgStyle", 1 + flags.FindIndex (d => frame[frame.IndexOf (d) + 1].Texture == "US"));
		Frames (1);
		// Counts the POSTs made so far, so the wait sees only the one made by the save.
		int posts = Server.Requests.Count (r => r.StartsWith ("POST Social/userInfo"));
		Press ("saveBtnStyle");
		// The dialog closes only after the new POST has been made.
		Assert.True (Until (() => Server.Requests.Count (r => r.StartsWith ("POST Social/userInfo")) > posts && !Drawn ("saveBtnStyle")));
		GameServer.User user = Server.Users[Config.userId];
		Assert.Equal (new[] { "Rider", "2", "US" }, new[] { user.Name, user.Icon, user.Country });
		// The board then redraws the new name, flag and head.
		Assert.True (Until (() => Labels ().Contains ("Rider") && Drawn ("US") && Drawn ("2")));
	}

	[Fact]
	public void ProfileDialogOpensForInfoWithoutDisplayNameOrHead ()
	{
		OpenBoard ();
		int asked = 0;
		// Each answer has a name and a country but no "displayName" or "icon" key. Requests are
		// counted with Interlocked because the handler runs on pool threads.
		HighScoreService.URL = Serve ((method, path, body) => {
			Interlocked.Increment (ref asked);
			return "{\"ERROR\":\"null\",\"user_display_name\":\"Ann\",\"country\":\"JP\"}";
		});
		// once to fetch that info, once more with it
		for (int i = 1; i <= 2; i++)
		{
			Press ("personalInfoBtnStyle");
			// Each opening makes exactly one more request, and the dialog still opens.
			Assert.True (Until (() => Drawn ("saveBtnStyle") && asked == i));
			// k = 2 presses the second closeBtn drawn in the frame, which closes the dialog.
			Press ("closeBtn", 2);
		}
	}

	[Fact]
	public void UnreachableServerShowsTheErrorOverlayAndTheBoardGoesOn ()
	{
		OpenBoard ();
		HighScoreService.URL = ClosedPort ();
		Press ("history");
		Assert.True (Until (() => Drawn ("errorTig")));
		// The failed request leaves the tab at 0.
		Assert.Equal (0, GUIHighScore.staticTag);
		Press ("errorCloseBtn");
		Frames (1);
		Assert.False (Drawn ("errorTig"));
		HighScoreService.URL = Server.Url;
		Press ("history");
		// With the server back, the all-time tab (staticTag 2) loads with no overlay.
		Assert.True (Until (() => GUIHighScore.staticTag == 2));
		Assert.False (Drawn ("errorTig"));
		// a server whose answer is empty
		int asked = 0;
		HighScoreService.URL = Serve ((method, path, body) => {
			Interlocked.Increment (ref asked);
			return string.Empty;
		});
		Press ("hour");
		// Both requests of the today tab reach the server before the overlay shows; the tab stays
		// at 2.
		Assert.True (Until (() => Drawn ("errorTig") && asked == 2));
		Assert.Equal (2, GUIHighScore.staticTag);
	}

	[Fact]
	public void CloseGoesBackToTheHomePage ()
	{
		OpenBoard ();
		Press ("closeBtn");
		Frames (3);
		Assert.Equal ("HomePage", Application.loadedLevelName);
		Assert.Equal (GameMode.HomePageMode, Config.CurrentMode);
	}

	// ---- the rules the jobs rest on ----

	[Fact]
	public void ResponsesParseIntoRowsOfStrings ()
	{
		// A random board name, so the board starts empty.
		string board = "MOTO2CNS" + Guid.NewGuid ().ToString ("N");
		// An empty board parses to an empty list, not null.
		Assert.Empty (HighScoreService.HighscoreAll (board, "1", "10"));
		int a = NewUser ();
		// Gives the new user the name Neo, head "3" and country JP.
		Assert.NotNull (HighScoreService.UserInfo ("1", a.ToString (), Config.AppID, "d", "Neo", "3", "JP"));
		Save (a, board, "1200");
		Hashtable row = Assert.Single (HighScoreService.HighscoreAll (board, "1", "10"));
		// All row values come back as strings, keyed by these field names.
		Assert.Equal (new[] { "1", "Neo", "1200", "JP", "3" }, new[] { "seq", "user_display_name", "score", "country", "icon" }.Select (k => (string)row[k]));
		Hashtable info = Assert.Single (HighScoreService.GetUserInfo (a.ToString ()));
		// ERROR comes back as the string "null" on success.
		Assert.Equal (new[] { "null", "Neo", "3", "JP" }, new[] { "ERROR", "displayName", "icon", "country" }.Select (k => (string)info[k]));
	}

	[Theory]
	[InlineData (1, "2100000001", "2100000000")]
	[InlineData (2, "2100000001", "2100000000")]
	[InlineData (3, "000003", "000004")]
	[InlineData (4, "000003", "000005")]
	[InlineData (5, "000004", "000005")]
	[InlineData (6, "000003", "000006")]
	public void AllTimeListsEachModeBestFirst (int mode, string better, string worse)
	{
		int a = NewUser (), b = NewUser ();
		// The worse score is saved first, so the order checked is the server's ranking and not the
		// order of saving.
		Save (b, Boards[mode - 1], worse);
		Save (a, Boards[mode - 1], better);
		OpenBoard ();
		// Mode 1 is the board's starting mode and needs no tap.
		if (mode > 1) TapMode (mode);
		Press ("history");
		Assert.True (Until (() => Drawn ("Player" + a) && Drawn ("Player" + b)));
		Assert.Equal (mode - 1, GUIHighScore.taskTag);
		InOrder ("Player" + a, "Player" + b);
	}

	[Fact]
	public void AnErrorAnswerShowsTheErrorOverlay ()
	{
		OpenBoard ();
		Config.userId = 0;
		// Id 0 gets an error answer, which UserInfo turns into null.
		Assert.Null (HighScoreService.UserInfo ("1", "0", Config.AppID, "d", "Neo", "1", "CN"));
		Press ("personalInfoBtnStyle");
		// The dialog's fetch gets the same error and shows the overlay.
		Assert.True (Until (() => Drawn ("errorTig"), 20));
		Assert.Null (HighScoreService.MyscoreAll ("0", "MOTO2CNS1", "0"));
	}

	[Fact]
	public void AFailedRequestLeavesTheNextPostWorking ()
	{
		HighScoreService.URL = ClosedPort ();
		// Requests to a closed port return null instead of throwing.
		Assert.Null (HighScoreService.GetUserInfo ("1"));
		Assert.Null (HighScoreService.MyscoreDay ("1", "MOTO2CNS1", "0"));
		HighScoreService.URL = Server.Url;
		Hashtable login = HighScoreService.UserLogin ("device-" + Guid.NewGuid ().ToString ("N"), Config.AppID, "guest");
		// A login after those failures still parses to exactly the ERROR and id keys.
		Assert.Equal (new[] { "ERROR", "id" }, login.Keys.Cast<string> ().OrderBy (k => k));
	}
}

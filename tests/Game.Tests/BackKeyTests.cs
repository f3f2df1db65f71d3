using UnityEngine;
using Xunit;

public class BackKeyTests : MenuTest
{
	[Fact]
	public void BackOnTheHomePageOpensTheQuitDialog ()
	{
		Player ("OverCount", 12);
		Engine.Key (KeyCode.Escape);
		Frames (1);
		Assert.True (Drawn ("exitBtnStyle") && Drawn ("defaultRecommand") && !Drawn ("goBtnStyle"));
		Press ("cancelBtnStyle");
		Frames (1);
		Assert.True (Drawn ("goBtnStyle"));
		// The press below asserts that the exit button is drawn, so F12 has to bring the quit
		// dialog back after the cancel.
		Engine.Key (KeyCode.F12);
		Frames (1);
		Press ("exitBtnStyle");
		Assert.True (Engine.QuitRequested);
		// Quitting leaves the value Player saved as it was.
		Assert.Equal (12, Saved ("OverCount"));
	}

	[Theory]
	[InlineData ("settingBtnStyle", GameMode.SettingMode)]
	[InlineData ("helpBtnStyle", GameMode.HelpMode)]
	[InlineData ("modelBtnStyle", GameMode.MissionMode)]
	public void BackReturnsToTheHomePage (string button, GameMode screen)
	{
		Player ();
		Press (button);
		Assert.Equal (screen, Config.CurrentMode);
		Engine.Key (KeyCode.Escape);
		Assert.Equal (GameMode.HomePageMode, Config.CurrentMode);
	}

	[Fact]
	public void BackFromDailyMissionsSavesTheirStatusesAndGoesHome ()
	{
		Player ("seriesDays", 1, "Letter", 2, "DailyMissionStatus", "1#1#0#0#0#", "Gold", 0);
		Enter ("dailynissionsStyle");
		Press ("getGoldBtnStyle");
		Press ("IknowBtnStyle");
		Home (() => { Engine.Key (KeyCode.Escape); Frames (2); });
		Assert.Equal ("2#1#0#0#0#", PlayerGameStatusSys.GetString ("DailyMissionStatus"));
		Assert.Equal (200, Saved ("Gold"));
	}

	[Fact]
	public void BackFromAchievementsWaitsForTheDialogThenSavesAndGoesHome ()
	{
		Player ("LoginTimes", 10);
		Enter ("achievementStyle");
		Press ("getItemBtnStyle");
		// The first Escape, while the reward dialog is up, leaves the scene where it is. Only
		// after the dialog is dismissed does Escape go home.
		Engine.Key (KeyCode.Escape);
		Frames (2);
		Assert.Equal ("DailyAchievement", Application.loadedLevelName);
		Press ("IknowBtnStyle");
		Home (() => { Engine.Key (KeyCode.Escape); Frames (2); });
		// There are 25 entries: the first achievement is claimed (2) and the other 24 stay at 0.
		Assert.Equal ("2#" + string.Concat (System.Linq.Enumerable.Repeat ("0#", 24)), PlayerGameStatusSys.GetString ("AchievementStatus"));
	}
}

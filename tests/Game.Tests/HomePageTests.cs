using UnityEngine;
using Xunit;

public class HomePageTests : GameTest
{
	[Fact]
	public void StartShowsTheHomePageButtonsSlidIn ()
	{
		Load ("HomePage");
		Frames (15);
		foreach (string button in new[] { "goBtnStyle", "modelBtnStyle", "depotBtnStyle", "achievementStyle", "dailynissionsStyle",
			"rateusBtnStyle", "highScoreBtnStyle", "helpBtnStyle", "settingBtnStyle", "aboutMeBGStyle", "v1.0", "mainBG" })
			Assert.True (Drawn (button), button);
	}
}

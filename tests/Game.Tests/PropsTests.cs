/*
 * Covers the shop as a player reaches it. ShopTest opens the Props scene through the home page
 * with a chosen unlock string and a gold amount, and reads drawn texts back. PropsTests picks
 * items, checks the totals on the checkout list, exchanges, upgrades skills and leaves the shop,
 * then checks gold, saved choices, counts and the unlock string. Unlocked builds the string
 * expected after one more item is bought.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The shop as the player reaches it: the home page's depot (or rate) button, through the ChangeScene scene.
public abstract class ShopTest : GameTest
{
	// Config.propsUnlock as the game ships it: motos, casques, drivers, pipes.
	protected const string DefaultUnlock = "|.True.False.False.False|.False.False.True.True|.True.False.False.True|.False.False.True.True";

	// Opens the shop with this unlock string; the gold is set once there (the home page adds a daily bonus).
	protected static void OpenShop (int gold, string unlock = DefaultUnlock, string button = "depotBtnStyle")
	{
		// Saved before loading, so the shop reads this unlock string.
		PlayerGameStatusSys.SetString (GameDataKey.PropsUnlock.ToString (), unlock);
		Config.CurrentMode = GameMode.HomePageMode;
		Load ("HomePage");
		Frames (15);
		Press (button);
		Frames (3);
		// The button's path goes through ChangeScene, and three frames reach Props.
		Assert.Equal ("Props", Application.loadedLevelName);
		Gold = gold;
		Frames (1);
	}

	// Leaves the shop, through the ChangeScene scene.
	protected static void LeaveShop (System.Action leave)
	{
		leave ();
		Frames (3);
		Assert.Equal ("HomePage", Application.loadedLevelName);
	}

	protected static int Gold
	{
		// Gold is read and written in the saved-value store under the Gold key.
		get { return Saved (GameDataKey.Gold.ToString ()); }
		set { PlayerGameStatusSys.SetInt (GameDataKey.Gold.ToString (), value); }
	}

	protected static int Saved (string key) { return PlayerGameStatusSys.GetInt (key); }

	// The text drawn right after the named texture (the checkout total after listTotalBG, the missing coins after buyBG).
	protected static string After (string name)
	{
		IList<DrawItem> f = GUI.LastFrame;
		// Stops one short of the end, so the name missing or drawn last gives null.
		for (int i = 0; i + 1 < f.Count; i++) if (f[i].Named (name)) return f[i + 1].Text;
		return null;
	}

	/// <summary>
	/// Items with no text are skipped.
	/// </summary>
	protected static bool LabelStarts (string text) { return GUI.LastFrame.Any (d => d.Text != null && d.Text.StartsWith (text)); }

	protected static void PressAll (params string[] names) { foreach (string n in names) Press (n); }
}

public class PropsTests : ShopTest
{
	[Fact]
	public void OpenShowsGoldEmeraldsTheMotoTabAndTheChosenBike ()
	{
		PlayerGameStatusSys.SetInt (GameDataKey.Props1.ToString (), 2);
		PlayerGameStatusSys.SetInt (GameDataKey.Props2.ToString (), 1);
		OpenShop (1234, "|.True.False.True.False|.False.True.True.True|.True.False.False.True|.False.False.True.True");
		// Set after opening; the next frame draws the count 7.
		PlayerGameStatusSys.SetInt (GameDataKey.Emerald.ToString (), 7);
		Frames (1);
		Assert.Equal (GameMode.PropsMode, Config.CurrentMode);
		Assert.True (Drawn ("1234") && Drawn ("7") && Drawn ("props1-0") && Drawn ("rockBtnStyle"));
		Assert.True (LabelStarts ("大熊摩托"));
		GameObject moto = Assert.Single (GameObject.FindGameObjectsWithTag ("MotorAI"));
		// The shop's single bike stands at the props position; with Props2 = 1 it shows toukui02
		// and hides toukui01.
		Assert.True (moto.transform.position == Config.motoPositionInProps);
		Assert.True (moto.transform.Find ("toukui02").gameObject.activeSelf);
		Assert.False (moto.transform.Find ("toukui01").gameObject.activeSelf);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void ChoosingAnOwnedBikeSelectsItAndLeavingSavesIt ()
	{
		// Bike 1 is already unlocked here, so choosing it needs no checkout.
		OpenShop (0, "|.True.True.False.False|.False.False.True.True|.True.False.False.True|.False.False.True.True");
		Press ("props1-1");
		Assert.True (Drawn ("rockBtnStyle"));
		LeaveShop (() => Press ("homeBtnStyle"));
		Assert.Equal (1, Saved (GameDataKey.Props1.ToString ()));
	}

	[Fact]
	public void LockedBikePreviewsAndExchangeUnlocksItForItsGold ()
	{
		OpenShop (5000);
		Press ("props1-1");
		// A locked bike shows checkout in place of the rock button.
		Assert.True (Drawn ("checkOutBtnStyle") && !Drawn ("rockBtnStyle"));
		Assert.True (LabelStarts ("猎豹摩托"));
		PressAll ("checkOutBtnStyle", "listExchangeStyle");
		// 5000 less the bike's 2000 leaves 3000; the bike becomes the chosen one and its cell is
		// set to True.
		Assert.Equal (3000, Gold);
		Assert.Equal (1, Saved (GameDataKey.Props1.ToString ()));
		Assert.Equal (Unlocked (0, 1), PlayerGameStatusSys.GetString (GameDataKey.PropsUnlock.ToString ()));
		Frames (1);
		Assert.True (Drawn ("rockBtnStyle"));
	}

	[Fact]
	public void ExchangeWithoutEnoughGoldShowsTheMissingCoins ()
	{
		OpenShop (100);
		PressAll ("props1-1", "checkOutBtnStyle", "listExchangeStyle");
		// 2000 needed less 100 held: 1900 is shown as missing, and no gold is taken.
		Assert.Equal ("1900", After ("buyBG"));
		Assert.Equal (100, Gold);
		Press ("buyMoreBtnStyle");
		Assert.Equal (GameMode.BuyMode, Config.CurrentMode);
		Assert.Equal (DefaultUnlock, PlayerGameStatusSys.GetString (GameDataKey.PropsUnlock.ToString ()));
	}

	[Fact]
	public void CheckoutSumsTickedRowsAndCancelRevertsTheUntickedOnes ()
	{
		OpenShop (0);
		PressAll ("props1-1", "exhaustPipeBtn", "props4-1", "checkOutBtnStyle");
		// Bike 1 (2000) plus pipe 1 (3000) makes 5000; unticking the first row drops the bike,
		// leaving 3000.
		Assert.Equal ("5000", After ("listTotalBG"));
		Press ("listFrame", 1);
		Assert.Equal ("3000", After ("listTotalBG"));
		Press ("btnCancelStyle");
		Frames (1);
		Assert.True (Drawn ("checkOutBtnStyle"));
		Press ("MotoBtn");
		// After cancel the bike goes back to the first one, and leaving saves Props1 as 0, Props4
		// as 2 and no gold spent.
		Assert.True (LabelStarts ("幸福摩托"));
		LeaveShop (() => Press ("homeBtnStyle"));
		Assert.Equal (0, Saved (GameDataKey.Props1.ToString ()));
		Assert.Equal (2, Saved (GameDataKey.Props4.ToString ()));
		Assert.Equal (0, Gold);
	}

	[Fact]
	public void ExchangeGivesHelenAndTheBlueHelmetTheirLives ()
	{
		PlayerGameStatusSys.SetInt (GameDataKey.HelenCurrentLifeValue.ToString (), 0);
		OpenShop (52500);
		PressAll ("driverBtn", "props3-2", "casqueBtn", "props2-1", "checkOutBtnStyle");
		// Driver 2 (50000) plus casque 1 (2500) makes 52500.
		Assert.Equal ("52500", After ("listTotalBG"));
		Press ("listExchangeStyle");
		Assert.Equal (0, Gold);
		// The exchange sets Helen's life to 100 and the second casque's life to 2.
		Assert.Equal (100, Saved (GameDataKey.HelenCurrentLifeValue.ToString ()));
		Assert.Equal (2, Saved (GameDataKey.Casque2LifeValue.ToString ()));
		Assert.Equal (1, Saved (GameDataKey.Props2.ToString ()));
		Assert.Equal (2, Saved (GameDataKey.Props3.ToString ()));
	}

	[Fact]
	public void ItemsQueuePacksAndExchangeSavesTheCounts ()
	{
		OpenShop (10000);
		// Each pack press adds to the item chosen before it, starting with Nitrogen on the tab.
		// The last pack, on Time, is cleared, so Time stays 0.
		PressAll ("propsBtn", "btnX10", "props5-1", "btnX20", "props5-2", "btnX50", "props5-3", "btnX10", "btnClearStyle", "checkOutBtnStyle");
		Assert.Equal ("6050", After ("listTotalBG"));
		Press ("listExchangeStyle");
		// 10000 less 6050 leaves 3950.
		Assert.Equal (3950, Gold);
		Assert.Equal (new[] { 5, 10, 20, 0 }, new[] { "Nitrogen", "Lodestone", "Invincible", "Time" }.Select (Saved));
		Frames (1);
		Assert.True (Drawn ("x5") && Drawn ("x10") && Drawn ("x20") && Drawn ("rockBtnStyle"));
	}

	[Fact]
	public void SkillUpgradesLevelByLevelToTheLast ()
	{
		OpenShop (200000);
		Press ("driverBtn");
		// Five levels cost 5000+10000+25000+50000+100000 = 190000, leaving 10000 of the 200000.
		for (int i = 0; i < 5; i++) PressAll ("skillUpgradeBtnStyle", "skillUpgradeOKStyle");
		Assert.Equal (5, Saved (GameDataKey.driverSkillsZhang.ToString ()));
		Assert.Equal (10000, Gold);
		Press ("skillUpgradeBtnStyle");
		// At level 5 the upgrade offers no OK button and shows 30%.
		Assert.False (Drawn ("skillUpgradeOKStyle"));
		Assert.True (Drawn ("30%"));
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void SkillUpgradeWithoutEnoughGoldOpensThePopup ()
	{
		OpenShop (100);
		PressAll ("driverBtn", "props3-1", "skillUpgradeBtnStyle", "skillUpgradeOKStyle");
		// The first level costs 5000, so 100 held leaves 4900 missing and the level stays at 0.
		Assert.Equal ("4900", After ("buyBG"));
		Assert.Equal (0, Saved (GameDataKey.driverSkillsXue.ToString ()));
		Assert.Equal (100, Gold);
	}

	[Theory]
	[InlineData ("homeBtnStyle", GameMode.HomePageMode)]
	[InlineData ("rockBtnStyle", GameMode.MissionMode)]
	[InlineData ("Escape", GameMode.HomePageMode)]
	[InlineData ("F12", GameMode.HomePageMode)]
	public void LeavingGoesToTheHomePage (string how, GameMode mode)
	{
		OpenShop (0);
		LeaveShop (() => {
			// Style names are pressed; the other cases send Escape or F12.
			if (how.EndsWith ("Style")) Press (how);
			else Engine.Key (how == "F12" ? KeyCode.F12 : KeyCode.Escape);
		});
		Assert.Equal (mode, Config.CurrentMode);
		// Each way out records a closeTrack() call.
		Assert.Contains ("closeTrack()", AndroidJavaObject.Calls);
	}

	[Fact]
	public void BackKeyClosesTheCheckoutListFirst ()
	{
		OpenShop (0);
		PressAll ("props1-1", "checkOutBtnStyle");
		// Escape closes the open checkout list and stays in the shop.
		Engine.Key (KeyCode.Escape);
		Assert.Equal ("Props", Application.loadedLevelName);
		Assert.True (Drawn ("checkOutBtnStyle") && !Drawn ("listExchangeStyle"));
	}

	[Fact]
	public void TouchDragScrollsTheCheckoutList ()
	{
		OpenShop (0);
		PressAll ("props1-1", "propsBtn", "btnX10", "props5-1", "btnX10", "props5-2", "btnX10", "checkOutBtnStyle");
		float top = GUI.LastFrame.First (d => d.Named ("listFrame")).Rect.y;
		Engine.Drag (400, 900, 0, -150);
		// An upward drag of 150 moves the list's first row up by exactly 150, and the total is
		// unchanged.
		Assert.Equal (top - 150, GUI.LastFrame.First (d => d.Named ("listFrame")).Rect.y);
		Assert.Equal ("5050", After ("listTotalBG"));
	}

	// ---- rules ----

	[Theory]
	[InlineData ("MotoBtn", "props1-1", 0, 1, 2000)]
	[InlineData ("MotoBtn", "props1-2", 0, 2, 20000)]
	[InlineData ("MotoBtn", "props1-3", 0, 3, 50000)]
	[InlineData ("casqueBtn", "props2-0", 1, 0, 500)]
	[InlineData ("casqueBtn", "props2-1", 1, 1, 2500)]
	[InlineData ("driverBtn", "props3-1", 2, 1, 20000)]
	[InlineData ("driverBtn", "props3-2", 2, 2, 50000)]
	[InlineData ("exhaustPipeBtn", "props4-0", 3, 0, 2000)]
	[InlineData ("exhaustPipeBtn", "props4-1", 3, 1, 3000)]
	public void UnlockCostsItsPriceAndIsSavedInPropsUnlock (string tab, string slot, int row, int column, int cost)
	{
		// Gold equals the price, so a correct charge leaves 0.
		OpenShop (cost);
		PressAll (tab, slot, "checkOutBtnStyle");
		Assert.Equal (cost.ToString (), After ("listTotalBG"));
		Press ("listExchangeStyle");
		Assert.Equal (0, Gold);
		Assert.Equal (Unlocked (row, column), PlayerGameStatusSys.GetString (GameDataKey.PropsUnlock.ToString ()));
		// The bought column is also saved as the row's choice, in Props1..Props4.
		Assert.Equal (column, Saved ("Props" + (row + 1)));
	}

	[Theory]
	[InlineData ("props5-0", "btnX10", "Nitrogen", 5, 1500)]
	[InlineData ("props5-0", "btnX20", "Nitrogen", 10, 2750)]
	[InlineData ("props5-0", "btnX50", "Nitrogen", 20, 5000)]
	[InlineData ("props5-1", "btnX10", "Lodestone", 5, 300)]
	[InlineData ("props5-2", "btnX20", "Invincible", 10, 2250)]
	[InlineData ("props5-3", "btnX50", "Time", 20, 5000)]
	public void ItemPacksCostTheirPrice (string item, string pack, string key, int count, int price)
	{
		// Starting from 1 shows that the pack adds to the count rather than replacing it.
		PlayerGameStatusSys.SetInt (key, 1);
		OpenShop (price);
		PressAll ("propsBtn", item, pack, "checkOutBtnStyle");
		Assert.Equal (price.ToString (), After ("listTotalBG"));
		Press ("listExchangeStyle");
		Assert.Equal (0, Gold);
		Assert.Equal (1 + count, Saved (key));
	}

	[Theory]
	[InlineData (0, 5000, "115%")]
	[InlineData (1, 10000, "120%")]
	[InlineData (2, 25000, "125%")]
	[InlineData (3, 50000, "130%")]
	[InlineData (4, 100000, "135%")]
	public void SkillUpgradeCostsTheNextLevelsPrice (int level, int cost, string next)
	{
		// Starting at level L, the upgrade shows the next level's percentage and price, e.g. level
		// 2 costs 25000 and shows 125%.
		PlayerGameStatusSys.SetInt (GameDataKey.driverSkillsWei.ToString (), level);
		OpenShop (cost);
		PressAll ("driverBtn", "props3-2", "skillUpgradeBtnStyle");
		Assert.True (Drawn (next));
		Assert.True (LabelStarts ("技能升级：最高速时得分值提升至 x " + next + "\n需要" + cost + "金币"));
		Press ("skillUpgradeOKStyle");
		Assert.Equal (level + 1, Saved (GameDataKey.driverSkillsWei.ToString ()));
		Assert.Equal (0, Gold);
	}

	// The default unlock string with one more item unlocked.
	static string Unlocked (int row, int column)
	{
		// Rows and cells both begin with a separator, so row r is rows[r+1] and column c is
		// cells[c+1]. Unlocked(0, 1) turns "|.True.False.False.False" into
		// "|.True.True.False.False" and leaves the other rows as they were.
		string[] rows = DefaultUnlock.Split ('|');
		string[] cells = rows[row + 1].Split ('.');
		cells[column + 1] = "True";
		rows[row + 1] = string.Join (".", cells);
		return string.Join ("|", rows);
	}
}

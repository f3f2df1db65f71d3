using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests : ShopTest
{
	/// <summary>
	/// The count is taken from the last frame drawn; the store shows 14 packs.
	/// </summary>
	static int PriceFrames () { return GUI.LastFrame.Count (d => d.Kind == "Button" && d.Named ("priceFrameStyle")); }

	// The store from the shop's buy button, then the pay dialog of the k-th pack; the pay buttons ignore clicks
	// within a second of the last one (and of the game's start).
	static void OpenPayDialog (int gold, int pack)
	{
		OpenShop (gold);
		Press ("buyBtnStyle");
		Press ("priceFrameStyle", pack);
		// 31 frames is just over one second at 30 fps, past the pay buttons' click guard.
		Frames (31);
	}

	[Fact]
	public void BuyButtonOpensThePacksAndThePayDialogNeverCredits ()
	{
		OpenShop (100);
		Press ("buyBtnStyle");
		Assert.Equal (GameMode.BuyMode, Config.CurrentMode);
		Assert.Equal (14, PriceFrames ());
		Assert.True (Drawn ("￥3") && Drawn ("￥198"));
		Press ("priceFrameStyle", 1);
		Assert.Equal (GameMode.PayMode, Config.CurrentMode);
		Frames (31);
		// Pack 1 costs 3, the price the pay dialog shows.
		Assert.True (Drawn ("yidongStyle") && Drawn ("3"));
		Press ("yidongStyle");
		Assert.Contains ("smsBillingFail()", AndroidJavaObject.Calls);
		Frames (31);
		Press ("zhifubaoStyle");
		Assert.Contains ("qihooAlipay(3, 2000Coin, ScreenStore)", AndroidJavaObject.Calls);
		// Offline, the same button shows a tip instead of calling the payment.
		Application.internetReachability = NetworkReachability.NotReachable;
		Frames (31);
		Press ("zhifubaoStyle");
		Assert.Contains ("showTip(网络异常,请检查网络连接!)", AndroidJavaObject.Calls);
		// No press in the dialog credits any gold.
		Assert.Equal (100, Gold);
		Press ("closeStyle");
		Frames (1);
		Assert.Equal (GameMode.BuyMode, Config.CurrentMode);
		Press ("backStyle");
		Assert.Equal (GameMode.PropsMode, Config.CurrentMode);
	}

	[Fact]
	public void RateButtonOnTheHomePageOpensTheStoreAndBackGoesToTheShop ()
	{
		OpenShop (0, button: "rateusBtnStyle");
		Assert.Equal (GameMode.BuyMode, Config.CurrentMode);
		Assert.Equal (14, PriceFrames ());
		Engine.Key (KeyCode.Escape);
		Assert.Equal (GameMode.PropsMode, Config.CurrentMode);
		Assert.Equal ("Props", Application.loadedLevelName);
	}

	// Packs under ten yuan go by SMS (codes 000..003); the billing answers unpaid unless a test says paid,
	// and in neither case does the game credit coins: that is the activity's later call.
	[Theory]
	[InlineData (1, "000", false, "smsBillingFail()")]
	[InlineData (2, "001", false, "smsBillingFail()")]
	[InlineData (8, "002", false, "smsBillingFail()")]
	[InlineData (9, "003", false, "smsBillingFail()")]
	[InlineData (1, "000", true, "smsBillingSuccess(3, 2000Coin)")]
	public void SmsBillingTellsTheActivityAndAddsNoCoins (int pack, string code, bool paid, string call)
	{
		OpenPayDialog (100, pack);
		// AnswerPaid is reset in finally, because the shared instance would otherwise answer paid
		// in later tests.
		CmBillingAndroid.Instance.AnswerPaid = paid;
		try { Press ("yidongStyle"); }
		finally { CmBillingAndroid.Instance.AnswerPaid = false; }
		Assert.Contains ("[billing] " + code + (paid ? " paid" : " not paid"), Engine.Log);
		// Exactly one sms call per press, whichever answer billing gave.
		Assert.Equal (new[] { call }, AndroidJavaObject.Calls.Where (c => c.StartsWith ("sms")));
		Assert.Equal (100, Gold);
		Assert.Equal (5, Saved (GameDataKey.Emerald.ToString ()));
	}

	[Fact]
	public void PacksOfTenYuanOrMoreOfferOnlyAlipay ()
	{
		// Pack 3 costs 10, so only zhifubaoStyle is drawn.
		OpenPayDialog (0, 3);
		Assert.False (Drawn ("yidongStyle"));
		Press ("zhifubaoStyle");
		Assert.Contains ("qihooAlipay(10, 12000Coin, ScreenStore)", AndroidJavaObject.Calls);
	}
}

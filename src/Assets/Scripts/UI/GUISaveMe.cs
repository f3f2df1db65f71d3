/*
 * Draws a save-me prompt while Config.CurrentMode is SaveMeMode, and a payment panel while it is
 * PayMode, both through Unity's immediate-mode OnGUI. Start lays out every rectangle once from
 * texture sizes times the GUIConfig scaling factors, so GUIConfig.GetGUIConfig must run before
 * those factors are read. During save-me, a mask bar grows over a countdown bar in fixed steps,
 * and the mode switches to GameOverMode once it covers the whole bar. Spending stored emeralds
 * resumes play by resetting the bar, the moving obstacle generator and the task mode, then
 * doubling the emerald cost. quicklyPay pauses time and starts a billing request, OnBillingResult
 * handles the reply, and QuickPlay runs the same resume path without taking emeralds.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUISaveMe : MonoBehaviour
{
    public Texture2D saveme_backwards_bg; 
    public Texture2D saveme_backwards_mask; 
    public Texture2D saveme_bg_mask;
    public Texture2D saveme_ico_diamond;
    public Texture2D bg_mask;
    public Texture2D savemeBtn;
    public Texture2D useBtn;
    public Texture2D quicklyBtn;
    /// <summary>
    /// 购买界面的背景
    /// </summary>
    public Texture2D pay_bg;
    public Texture2D yidongBtn;
    public Texture2D zhifubaoBtn;
    public Texture2D closeBtn;
    public Texture2D black_bg;
    private Rect saveme_bgRect;
    private Rect diamondRect;
    private Rect textRect;
    private Rect backward_bgRect;
    private Rect backward_bgRect2;
    private Rect useBtnRect;
    private Rect quicklyBtnRect;
    private Rect useBtnRect2;
    private Rect pay_bgRect;
    private Rect yidongBtnRect;
    private Rect zhifubaoBtnRect;
    private Rect closeBtnRect;
    private Rect black_bgRect;
    private Rect rmbRect;
    private GUIStyle textStyle;
    private GUIStyle rmbStyle;
    public GUIStyle useStyle;
    public GUIStyle quicklyStyle;
    public GUIStyle closeStyle;
    public GUIStyle yidongStyle;
    public GUIStyle zhifubaoStyle;
    /// <summary>
    /// Price shown on the pay panel, set by quicklyPay from the current emerald cost. OnGUI shows
    /// two payment buttons while it is below 10 and one button otherwise.
    /// </summary>
    public static float rmb = 0;
    public Font FZZYJW;
    /// <summary>
    /// Number of steps the countdown mask takes to cover the bar; offset is the bar width divided
    /// by this value.
    /// </summary>
    private float count = 10f;
    private float offset;
    /// <summary>
    /// Time.time of the last mask step; it starts at 0.
    /// </summary>
    private float gameTime;
    /// <summary>
    /// When true, the pay panel's close button goes to MainPlayBuyMode instead of back to
    /// SaveMeMode.
    /// </summary>
    public static bool isStore = false;
    /// <summary>
    /// Item label sent to the Android activity when a purchase succeeds.
    /// </summary>
    private string goods;

    private static Dictionary<string, int> am;

    void Start()
    {
        GUIConfig.GetGUIConfig();
        // Centres the dialog on screen, for example screen width 1280 and a 600 px texture at
        // scaling 1 gives x = (1280 - 600) / 2 = 340.
        saveme_bgRect = new Rect((Screen.width - saveme_bg_mask.width* GUIConfig.scalingX) / 2, (Screen.height - saveme_bg_mask.height * GUIConfig.scalingY) / 2, saveme_bg_mask.width* GUIConfig.scalingX, saveme_bg_mask.height* GUIConfig.scalingY);
        diamondRect = new Rect((Screen.width - saveme_ico_diamond.width* GUIConfig.scalingX)/2, saveme_bgRect.y + saveme_bgRect.height / 2 - 30 * GUIConfig.scalingY, saveme_ico_diamond.width* GUIConfig.scalingX, saveme_ico_diamond.height* GUIConfig.scalingY);
        textRect = new Rect(diamondRect.x + diamondRect.width, diamondRect.y + diamondRect.height / 2, 50* GUIConfig.scalingX, 40* GUIConfig.scalingY);

        backward_bgRect = new Rect((Screen.width - saveme_backwards_bg.width * GUIConfig.scalingX) / 2, saveme_bgRect.y + saveme_bgRect.width * 0.65f, saveme_backwards_bg.width * GUIConfig.scalingX, saveme_backwards_bg.height * GUIConfig.scalingY);
        // The mask starts with zero width at the same origin as the bar, so its width is the part
        // of the countdown already used.
        backward_bgRect2 = new Rect((Screen.width - saveme_backwards_bg.width * GUIConfig.scalingX) / 2, saveme_bgRect.y + saveme_bgRect.width * 0.65f, 0, saveme_backwards_bg.height * GUIConfig.scalingY);

        // useBtnRect and quicklyBtnRect sit side by side for the two-button layout, and
        // useBtnRect2 is centred for the single-button layout.
        useBtnRect = new Rect(saveme_bgRect.x + useBtn.width * GUIConfig.scalingX * 0.04f, saveme_bgRect.y + saveme_bgRect.height * 1.05f, useBtn.width * GUIConfig.scalingX, useBtn.height * GUIConfig.scalingY);
        useBtnRect2 = new Rect((Screen.width - useBtn.width * GUIConfig.scalingX) / 2, saveme_bgRect.y + saveme_bgRect.height * 1.05f, useBtn.width * GUIConfig.scalingX, useBtn.height * GUIConfig.scalingY);
        quicklyBtnRect = new Rect(useBtnRect.x + useBtn.width * GUIConfig.scalingX + 10 * GUIConfig.scalingX, saveme_bgRect.y + saveme_bgRect.height * 1.05f, quicklyBtn.width * GUIConfig.scalingX, quicklyBtn.height * GUIConfig.scalingY);

        textStyle = new GUIStyle();
        textStyle.font = FZZYJW;
        textStyle.fontSize = (int)(40f* GUIConfig.scalingX);
        textStyle.normal.textColor = new Color(0.98f, 0.67f, 0.09f);
        // Width of one mask step, for example a 300 px bar over 10 steps gives 30 px per step.
        offset = backward_bgRect.width / count;
        rmbStyle = new GUIStyle();
        rmbStyle.fontSize = (int)(40f * GUIConfig.scalingX);
        rmbStyle.normal.textColor = Color.gray;
        rmbStyle.alignment = TextAnchor.UpperCenter;


        //购买界面的相关区域数据
        black_bgRect = new Rect(0, 0,Screen.width, Screen.height);
        pay_bgRect = new Rect((Screen.width - pay_bg.width* GUIConfig.scalingX) / 2, (Screen.height - pay_bg.height* GUIConfig.scalingY) / 2, pay_bg.width* GUIConfig.scalingX, pay_bg.height* GUIConfig.scalingY);
        closeBtnRect = new Rect(pay_bgRect.x + pay_bgRect.width - (closeBtn.width + 10) * GUIConfig.scalingX, pay_bgRect.y + 10 * GUIConfig.scalingY, closeBtn.width * GUIConfig.scalingX, closeBtn.height * GUIConfig.scalingY);
        yidongBtnRect = new Rect(Screen.width / 2 - yidongBtn.width * GUIConfig.scalingX * 1.2f, (Screen.height - yidongBtn.height * GUIConfig.scalingY) / 2, yidongBtn.width * GUIConfig.scalingX, yidongBtn.height * GUIConfig.scalingY);
        zhifubaoBtnRect = new Rect(Screen.width / 2 + zhifubaoBtn.width * GUIConfig.scalingX * 0.15f, (Screen.height - zhifubaoBtn.height * GUIConfig.scalingY) / 2, zhifubaoBtn.width * GUIConfig.scalingX, zhifubaoBtn.height * GUIConfig.scalingY);
        rmbRect = new Rect(Screen.width / 2 - 5 * GUIConfig.scalingX, closeBtnRect.y + 115 * GUIConfig.scalingY, 60 * GUIConfig.scalingX, 40 * GUIConfig.scalingY);
    }

    /// <summary>
    /// On the Android back key, or F12, during save-me, the mask width is reset to zero, which
    /// restarts the countdown without leaving the mode.
    /// </summary>
    void Update()
    {
        if ((Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape)) || Input.GetKeyDown(KeyCode.F12))
        {
            if (Config.CurrentMode == GameMode.SaveMeMode)
            {
                backward_bgRect2.Set(backward_bgRect2.x, backward_bgRect2.y, 0, backward_bgRect2.height);
            }
        }
    }

    void OnGUI()
    {
        if (Config.CurrentMode == GameMode.SaveMeMode)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_mask);
            GUI.DrawTexture(saveme_bgRect, saveme_bg_mask);
            GUI.DrawTexture(diamondRect, saveme_ico_diamond);
            GUI.Label(textRect, "x" + Config.currentEmerald, textStyle);
            GUI.DrawTexture(backward_bgRect, saveme_backwards_bg);
            GUI.DrawTexture(backward_bgRect2, saveme_backwards_mask);
            // Steps the mask at most once per 0.5 s of Time.time, so the step rate does not depend
            // on how often OnGUI runs. With count 10, the bar fills in about ten steps, roughly
            // five seconds.
            if ((Time.time - gameTime > 0.5f) && (backward_bgRect2.width < backward_bgRect.width))
            {
                backward_bgRect2.Set(backward_bgRect2.x, backward_bgRect2.y, backward_bgRect2.width + offset, backward_bgRect2.height);
                gameTime = Time.time;
            }
            // A full bar ends the run, and the width is reset so the next save-me starts from an
            // empty bar.
            if (backward_bgRect2.width >= backward_bgRect.width)
            {
                Config.CurrentMode = GameMode.GameOverMode;
                Config.isGameOver = true;
                backward_bgRect2.Set(backward_bgRect2.x, backward_bgRect2.y, 0, backward_bgRect2.height);
            }
            // The cost is 2 to the power Config.currentEmeraldPow, so costs 1, 2, 4 and 8 get a
            // quick-buy button next to the use button. A cost of 16 or more gets only the centred
            // use button.
            if (Config.currentEmerald < 10)
            {
                if (GUI.Button(quicklyBtnRect, string.Empty, quicklyStyle))
                {
                    quicklyPay();
                }
                if (GUI.Button(useBtnRect, string.Empty, useStyle))
                {
                    // Reads the stored emerald count, which must cover the current cost for a free
                    // revive.
                    int holdingNum = PlayerGameStatusSys.GetInt(GameDataKey.Emerald.ToString());
                    if (holdingNum >= Config.currentEmerald)//判断是否能免费使用，不能则购买
                    {
                        backward_bgRect2.Set(backward_bgRect2.x, backward_bgRect2.y, 0, backward_bgRect2.height);
                        if (!Config.isUseSaveme)
                        {
                            Config.isUseSaveme = true;
                        }
                        ComponentFactory.moveObstacleGen.ResetMoveObstacleGen();
                        ComponentFactory.taskSystem.setSaveMeTaskMode(Config.currentTaskType);
                        // Subtracts the cost and writes it back to the store, then Flush persists
                        // it.
                        holdingNum -= Config.currentEmerald;
                        PlayerGameStatusSys.SetInt(GameDataKey.Emerald.ToString(), holdingNum);
                        PlayerGameStatusSys.Flush();
                        // Doubles the cost for the next revive, for example pow 1 (cost 2) becomes
                        // pow 2 (cost 4).
                        Config.currentEmeraldPow++;
                        Config.currentEmerald = (int)Mathf.Pow(2, Config.currentEmeraldPow);
                    }
                    else
                    {
                        // Without enough emeralds, the first four such presses, counted in
                        // Config.quicklyCount, start a quick purchase. Later presses go to the buy
                        // screen.
                        if (Config.quicklyCount < 4)
                        {
                            ++Config.quicklyCount;
                            quicklyPay();
                        }
                        else
                        {
                            Config.CurrentMode = GameMode.MainPlayBuyMode;
                        } 
                    }
                }
            }
            else
            {
                if (GUI.Button(useBtnRect2, string.Empty, useStyle))
                {
                    // In this branch the bar is reset before the emerald check, and
                    // Config.isUseSaveme is not changed.
                    backward_bgRect2.Set(backward_bgRect2.x, backward_bgRect2.y, 0, backward_bgRect2.height);
                    int holdingNum = PlayerGameStatusSys.GetInt(GameDataKey.Emerald.ToString());
                    if (holdingNum >= Config.currentEmerald)//判断是否能免费使用，不能则购买
                    {
                        ComponentFactory.moveObstacleGen.ResetMoveObstacleGen();
                        ComponentFactory.taskSystem.setSaveMeTaskMode(Config.currentTaskType);
                        holdingNum -= Config.currentEmerald;
                        PlayerGameStatusSys.SetInt(GameDataKey.Emerald.ToString(), holdingNum);
                        PlayerGameStatusSys.Flush();
                        Config.currentEmeraldPow++;
                        Config.currentEmerald = (int)Mathf.Pow(2, Config.currentEmeraldPow);
                    }
                    else
                    {
                        Config.CurrentMode = GameMode.MainPlayBuyMode;
                    }
                }
            }
            
        }
        if (Config.CurrentMode == GameMode.PayMode)
        {
            GUI.DrawTexture(black_bgRect, black_bg);
            GUI.DrawTexture(pay_bgRect, pay_bg);
            // With a price below 10, both payment buttons are drawn. Otherwise a single button
            // with zhifubaoStyle is drawn in the left slot.
            if (rmb < 10)
            {
                GUI.Button(yidongBtnRect, string.Empty, yidongStyle);
                GUI.Button(zhifubaoBtnRect, string.Empty, zhifubaoStyle);
            }else
            {
                GUI.Button(yidongBtnRect, string.Empty, zhifubaoStyle);
            }
            if (isStore)
            {
                if (GUI.Button(closeBtnRect, string.Empty, closeStyle))
                {
                    Config.CurrentMode = GameMode.MainPlayBuyMode;
                }
            }
            else
            {
                switch (Config.currentEmerald)
                {
                    case 1:
                        break;
                    case 2:
                        break;
                    case 4:
                        break;
                    case 8:
                        break;
                }

                // Closing outside the store returns to the save-me prompt, where the countdown
                // continues from its current width.
                if (GUI.Button(closeBtnRect, string.Empty, closeStyle))
                {
                    Config.CurrentMode = GameMode.SaveMeMode;
                }
            }

            // Shows the price set by quicklyPay.
            GUI.Label(rmbRect, rmb.ToString(), rmbStyle);
        }
    }
    /// <summary>
    /// 快速购买
    /// </summary>
    void quicklyPay()
    {

        // Freezes the game until a billing reply arrives. OnBillingResult sets timeScale back to 1
        // on cancel or failure, and QuickPlay sets it back on the resume path.
        Time.timeScale = 0f;
        // Only costs 1, 2, 4 and 8 have a product code. Each sets rmb and goods for the panel and
        // for the success report.
        switch (Config.currentEmerald)
        {
            case 1:
                // The last two arguments are "SaveMe" and "OnBillingResult", the second matching
                // the name of the reply handler below.
                CmBillingAndroid.Instance.DoBilling(true, true, "004", "SaveMe", "OnBillingResult");
                rmb = 1f;
                goods = "1Jewel";
                break;
            case 2:
                CmBillingAndroid.Instance.DoBilling(true, true, "005", "SaveMe", "OnBillingResult");
                rmb = 2f;
                goods = "2Jewel";
                break;
            case 4:
                CmBillingAndroid.Instance.DoBilling(true, true, "006", "SaveMe", "OnBillingResult");
                rmb = 3f;
                goods = "4Jewel";
                break;
            case 8:
                CmBillingAndroid.Instance.DoBilling(true, true, "007", "SaveMe", "OnBillingResult");
                rmb = 5f;
                goods = "8Jewel";
                break;


        }
    }
    /// <summary>
    /// Splits the reply on '|' and switches on the second field: "3" is cancelled, "1" success, "2"
    /// failed and "0" none. A reply with no '|' makes sResults[1] throw IndexOutOfRangeException.
    /// </summary>
    void OnBillingResult(string result)
    {
        Debug.Log("BillingResult=" + result);
        string[] sResults = result.Split('|');
        switch(sResults[1]){
            case "3":
                print("SaveMe CANCELLED");
                Time.timeScale = 1f;
                break;
            case "1":
                print("SaveMe SUCCESS");
                //GA统计
           		AndroidJavaClass unityplayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
           		AndroidJavaObject jo = unityplayer.GetStatic<AndroidJavaObject>("currentActivity");
           		jo.Call("quicklyBillingSuccess", rmb.ToString(),goods);
                break;
            case "2":
                print("SaveMe FAILED");

                // Reports failure by calling smsBillingFail on the current activity, then unpauses
                // the game.
                AndroidJavaClass unityplayer2 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
                AndroidJavaObject ja = unityplayer2.GetStatic<AndroidJavaObject>("currentActivity");
                ja.Call("smsBillingFail");

                Time.timeScale = 1f;
                break;
            case "0":
                // Status "0" is only logged, and the time scale stays as it was.
                print("SaveMe NONE");
                break;
        }
    }

    /// <summary>
    /// 去除计费代码，点击购买道具是直接获取
    /// </summary>
    public void QuickPlay(string product)
    {
        // Undoes the pause from quicklyPay, restarts the countdown, and resets obstacles and task
        // mode so play resumes.
        Time.timeScale = 1f;

        backward_bgRect2.Set(backward_bgRect2.x, backward_bgRect2.y, 0, backward_bgRect2.height);

        if (!Config.isUseSaveme)
        {
            Config.isUseSaveme = true;
        }

        ComponentFactory.moveObstacleGen.ResetMoveObstacleGen();
        ComponentFactory.taskSystem.setSaveMeTaskMode(Config.currentTaskType);
        // Caps the power at 3, so the cost rises through 2, 4 and 8 and then stays 8, always one
        // of the priced values in quicklyPay. For example, pow 3 stays 3 and the cost stays 8.
        if (Config.currentEmeraldPow < 3)
        {
            Config.currentEmeraldPow++;
        }
        Config.currentEmerald = (int)Mathf.Pow(2, Config.currentEmeraldPow);

    }
}

/*
 * Draws a fourteen-item store screen and a payment dialog over it with Unity's immediate-mode GUI,
 * switching between them through the shared Config.CurrentMode value: BuyMode shows the grid,
 * PayMode shows the dialog, and leaving goes to PropsMode. Start computes every rectangle once
 * from the screen size and the texture sizes, scaling against an 800x1280 reference through
 * MyGUIConfig. A click on a tile copies that tile's price and goods code from Config.storePrice
 * and Config.storeGoods into rmb and goods. The dialog buttons, OnBillingResult and the Android
 * Java calls all read those two fields later. BuyCoins turns a goods code into gold and emerald
 * credits stored through PlayerGameStatusSys.
 */
using UnityEngine;

/// <summary>
/// 冒险商店界面
/// </summary>
public class GUIStore : MonoBehaviour {
	
	//背景图
	public Texture mainBG;
	public Texture back;
	public Texture coinTexture;// 金币图标
	public Texture emeraldTexture;// 宝石图标
	public Texture priceFrameTexture;
	public Texture pay_bg;
	public Texture yidongBtn;
	public Texture zhifubaoBtn;
	public Texture closeBtn;
	public Texture black_bg;
	
	
	/// <summary>
	/// Price of the item picked in the grid. Below 10 the dialog offers two payment buttons,
	/// otherwise one. It is also compared by exact value against Config.storePrice entries and sent
	/// as text to the Java side.
	/// </summary>
	private float rmb;	// 人民币
	/// <summary>
	/// A tap is acted on only if more than one second has passed since this time. Because it starts
	/// at 0, no payment tap is accepted during the first second after startup.
	/// </summary>
	private float clickTime;// 点击时间用于控制购买按钮的频率
	/// <summary>
	/// Goods code of the picked item, paired with rmb. It stays set after the dialog closes until
	/// another tile is clicked.
	/// </summary>
	private string goods;// 商品代号
	
	//所有的rect
	private Rect mainBGRect;
	private Rect backRect;
	private Rect coinNumRect;
	private Rect coinTextureRect;
	private Rect emeraldTextureRect;
	private Rect emeraldNumRect;
	/// <summary>
	/// Fourteen clickable price frames: 1-4 form the top row, 5-7 the second, 8-11 the third and
	/// 12-14 the bottom. Frame n matches index n-1 of Config.storePrice and Config.storeGoods.
	/// </summary>
	private Rect priceFrameRect1;
	private Rect priceFrameRect2;
	private Rect priceFrameRect3;
	private Rect priceFrameRect4;
	private Rect priceFrameRect5;
	private Rect priceFrameRect6;
	private Rect priceFrameRect7;
	private Rect priceFrameRect8;
	private Rect priceFrameRect9;
	private Rect priceFrameRect10;
	private Rect priceFrameRect11;
	private Rect priceFrameRect12;
	private Rect priceFrameRect13;
	private Rect priceFrameRect14;
	/// <summary>
	/// Label areas for the price text, each shifted 20 scaled pixels right of its frame.
	/// </summary>
	private Rect priceRect1;
	private Rect priceRect2;
	private Rect priceRect3;
	private Rect priceRect4;
	private Rect priceRect5;
	private Rect priceRect6;
	private Rect priceRect7;
	private Rect priceRect8;
	private Rect priceRect9;
	private Rect priceRect10;
	private Rect priceRect11;
	private Rect priceRect12;
	private Rect priceRect13;
	private Rect priceRect14;
	/// <summary>
	/// Square picture buttons above each frame; clicking one does the same as clicking its frame.
	/// </summary>
	private Rect pictureBtnRect1;
	private Rect pictureBtnRect2;
	private Rect pictureBtnRect3;
	private Rect pictureBtnRect4;
	private Rect pictureBtnRect5;
	private Rect pictureBtnRect6;
	private Rect pictureBtnRect7;
	private Rect pictureBtnRect8;
	private Rect pictureBtnRect9;
	private Rect pictureBtnRect10;
	private Rect pictureBtnRect11;
	private Rect pictureBtnRect12;
	private Rect pictureBtnRect13;
	private Rect pictureBtnRect14;
	private Rect pay_bgRect;
	private Rect yidongBtnRect;
	private Rect zhifubaoBtnRect;
	private Rect closeBtnRect;
	private Rect black_bgRect;
	
	// 数字提示标签
	private Rect rmbRect;
	/// <summary>
	/// Gray, top-centred style for the price shown in the payment dialog.
	/// </summary>
	private GUIStyle rmbStyle;
	
	//所有样式
	public GUIStyle backStyle;// 返回按钮样式
	public GUIStyle priceFrameStyle;// 价格框样式
	public GUIStyle pictureBtnStyle;// 图片按钮样式
	public GUIStyle closeStyle;// 关闭按钮样式
	public GUIStyle yidongStyle;// 移动按钮样式
	public GUIStyle zhifubaoStyle;// 支付宝按钮样式
	
	/// <summary>
	/// 金币种类样式
	/// </summary>
	private GUIStyle coinNumStyle;
	public Font coinNumFont;
		
	/// <summary>
	/// 用于分配屏幕控制
	/// </summary>
	public class MyGUIConfig
	{

		/// <summary>
		/// Ratios of the current screen to the 800x1280 reference, e.g. a 1080x1920 screen gives
		/// 1.35 and 1.5. Every layout offset and texture size in Start is multiplied by one of
		/// them, so X and Y scale independently and aspect ratio is not kept.
		/// </summary>
		public static float scalingX;// 图片缩放比例
		public static float scalingY;	//图片缩放比例
		/// <summary>
		/// Normalized (0 to 1) rect of a 720x1067 area centred inside the 800x1280 reference, or
		/// the full unit rect when the screen is at least that size.
		/// </summary>
		public static Rect standardBGCoords;
		public static float standardBGWidth = 720;
		public static float standardBGHeight = 1067;
		public static float maxBGWidth = 800;
		public static float maxBGHeight = 1280;
		/// <summary>
		/// Screen centre in pixels. Screen.width and Screen.height are ints, so the halves are
		/// integer divisions, e.g. a width of 1081 gives 540.
		/// </summary>
		public static Vector2 centreVector;

		/// <summary>
		/// Must run before any layout that reads these statics, which is why Start calls it first.
		/// The values are taken once and are not refreshed here after a resolution change.
		/// </summary>
		public static void GetMyGUIConfig()
		{

			if (Screen.height >= maxBGHeight && Screen.width >= maxBGWidth)
			{
				standardBGCoords = new Rect(0, 0, 1, 1);
			}
			else
			{
				// Worked example: x = (800-720)/2/800 = 0.05, y = (1280-1067)/2/1280 ≈ 0.083,
				// width = 720/800 = 0.9, height = 1067/1280 ≈ 0.834.
				standardBGCoords = new Rect((maxBGWidth - standardBGWidth) / 2 / maxBGWidth, (maxBGHeight - standardBGHeight) / 2 / maxBGHeight, standardBGWidth / maxBGWidth, standardBGHeight / maxBGHeight);

			}

			scalingX = Screen.width / maxBGWidth;// 缩放比例
			scalingY = Screen.height / maxBGHeight;

			centreVector = new Vector2(Screen.width / 2, Screen.height / 2);
		}
	}

	//初始化
	void Start () 
	{
		// 重计算tip上所有组件的位置
		MyGUIConfig.GetMyGUIConfig();
		
		// Builds every rect once, and the order matters because later rects are defined from
		// earlier ones: the emerald row from the coin rect, rows 2-4 from row 1, and labels and
		// picture buttons from the frames. The textures must already be assigned, since their
		// pixel sizes set the rect sizes.
		mainBGRect = new Rect(0, 0, Screen.width, Screen.height);
		//安卓系统的屏幕发生很大变化
		backRect=new Rect(Screen.width*0.05f, Screen.height*0.02f, back.width*MyGUIConfig.scalingX, back.height*MyGUIConfig.scalingY);
		// Coin icon anchored from the screen centre. On a 1280-high screen scalingY is 1, so its
		// top is 640 - 620 = 20 pixels from the top.
		coinTextureRect=new Rect(MyGUIConfig.centreVector.x+195*MyGUIConfig.scalingX, MyGUIConfig.centreVector.y - 620 * MyGUIConfig.scalingY, coinTexture.width * MyGUIConfig.scalingX, coinTexture.height * MyGUIConfig.scalingY);
		coinNumRect=new Rect(MyGUIConfig.centreVector.x+250*MyGUIConfig.scalingX, coinTextureRect.yMin, 120*MyGUIConfig.scalingX, 40*MyGUIConfig.scalingY);
		// Emerald icon sits 2 scaled pixels below the coin icon and 5 to its left; its count label
		// shares the coin count's left edge.
		emeraldTextureRect=new Rect(coinTextureRect.xMin-5*MyGUIConfig.scalingX, coinTextureRect.yMax+2*MyGUIConfig.scalingY, emeraldTexture.width*MyGUIConfig.scalingX, emeraldTexture.height*MyGUIConfig.scalingY);
		emeraldNumRect=new Rect(coinNumRect.xMin, emeraldTextureRect.yMin, 120*MyGUIConfig.scalingX, 40*MyGUIConfig.scalingY);
		
		// Top row: four frames starting at 4% of width and 23.8% of height, each next one 40
		// scaled pixels after the previous frame's right edge.
		priceFrameRect1=new Rect(Screen.width*0.04f, Screen.height*0.238f, priceFrameTexture.width*MyGUIConfig.scalingX, priceFrameTexture.height*MyGUIConfig.scalingY);
		priceFrameRect2=new Rect(priceFrameRect1.xMax+40*MyGUIConfig.scalingX, priceFrameRect1.yMin, priceFrameRect1.width, priceFrameRect1.height);
		priceFrameRect3=new Rect(priceFrameRect2.xMax+40*MyGUIConfig.scalingX, priceFrameRect1.yMin, priceFrameRect1.width, priceFrameRect1.height);
		priceFrameRect4=new Rect(priceFrameRect3.xMax+40*MyGUIConfig.scalingX, priceFrameRect1.yMin, priceFrameRect1.width, priceFrameRect1.height);
		
		// Second row at 46.3% of height holds three frames, offset from the first three top-row
		// columns by 30, 100 and 160 scaled pixels.
		priceFrameRect5=new Rect(priceFrameRect1.xMin+30*MyGUIConfig.scalingX, Screen.height*0.463f, priceFrameTexture.width*MyGUIConfig.scalingX, priceFrameTexture.height*MyGUIConfig.scalingY);
		priceFrameRect6=new Rect(priceFrameRect2.xMin+100 * MyGUIConfig.scalingX, priceFrameRect5.yMin, priceFrameRect1.width, priceFrameRect1.height);
		priceFrameRect7=new Rect(priceFrameRect3.xMin+160 * MyGUIConfig.scalingX, priceFrameRect5.yMin, priceFrameRect1.width, priceFrameRect1.height);
		
		// Third row at 65.6% reuses the four top-row columns exactly.
		priceFrameRect8=new Rect(priceFrameRect1.xMin, Screen.height*0.656f, priceFrameTexture.width*MyGUIConfig.scalingX, priceFrameTexture.height*MyGUIConfig.scalingY);
		priceFrameRect9=new Rect(priceFrameRect2.xMin, priceFrameRect8.yMin, priceFrameRect1.width, priceFrameRect1.height);
		priceFrameRect10=new Rect(priceFrameRect3.xMin, priceFrameRect8.yMin, priceFrameRect1.width, priceFrameRect1.height);
		priceFrameRect11=new Rect(priceFrameRect4.xMin, priceFrameRect8.yMin, priceFrameRect1.width, priceFrameRect1.height);
		
		// Bottom row at 86.2% repeats the staggered three-frame pattern of the second row.
		priceFrameRect12=new Rect(priceFrameRect1.xMin+30*MyGUIConfig.scalingX, Screen.height*0.862f, priceFrameTexture.width*MyGUIConfig.scalingX, priceFrameTexture.height*MyGUIConfig.scalingY);
		priceFrameRect13=new Rect(priceFrameRect2.xMin+100 * MyGUIConfig.scalingX, priceFrameRect12.yMin, priceFrameRect1.width, priceFrameRect1.height);
		priceFrameRect14=new Rect(priceFrameRect3.xMin+160 * MyGUIConfig.scalingX, priceFrameRect12.yMin, priceFrameRect1.width, priceFrameRect1.height);
		
		//所有价格框中标签的rect
		priceRect1=new Rect(priceFrameRect1.xMin+20*MyGUIConfig.scalingX, priceFrameRect1.yMin, priceFrameRect1.width, priceFrameRect1.height);
		priceRect2=new Rect(priceFrameRect2.xMin+20*MyGUIConfig.scalingX, priceFrameRect2.yMin, priceFrameRect1.width, priceFrameRect1.height);
		priceRect3=new Rect(priceFrameRect3.xMin+20*MyGUIConfig.scalingX, priceFrameRect3.yMin, priceFrameRect1.width, priceFrameRect1.height);
		priceRect4=new Rect(priceFrameRect4.xMin+20*MyGUIConfig.scalingX, priceFrameRect4.yMin, priceFrameRect1.width, priceFrameRect1.height);
		priceRect5=new Rect(priceFrameRect5.xMin+20*MyGUIConfig.scalingX, priceFrameRect5.yMin, priceFrameRect1.width, priceFrameRect1.height);
		priceRect6=new Rect(priceFrameRect6.xMin+20*MyGUIConfig.scalingX, priceFrameRect6.yMin, priceFrameRect1.width, priceFrameRect1.height);
		priceRect7=new Rect(priceFrameRect7.xMin+20*MyGUIConfig.scalingX, priceFrameRect7.yMin, priceFrameRect1.width, priceFrameRect1.height);
		priceRect8=new Rect(priceFrameRect8.xMin+20*MyGUIConfig.scalingX, priceFrameRect8.yMin, priceFrameRect1.width, priceFrameRect1.height);
		priceRect9=new Rect(priceFrameRect9.xMin+20*MyGUIConfig.scalingX, priceFrameRect9.yMin, priceFrameRect1.width, priceFrameRect1.height);
		priceRect10=new Rect(priceFrameRect10.xMin+20*MyGUIConfig.scalingX, priceFrameRect10.yMin, priceFrameRect1.width, priceFrameRect1.height);
		priceRect11=new Rect(priceFrameRect11.xMin+20*MyGUIConfig.scalingX, priceFrameRect11.yMin, priceFrameRect1.width, priceFrameRect1.height);
		priceRect12=new Rect(priceFrameRect12.xMin+20*MyGUIConfig.scalingX, priceFrameRect12.yMin, priceFrameRect1.width, priceFrameRect1.height);
		priceRect13=new Rect(priceFrameRect13.xMin+20*MyGUIConfig.scalingX, priceFrameRect13.yMin, priceFrameRect1.width, priceFrameRect1.height);
		priceRect14=new Rect(priceFrameRect14.xMin+20*MyGUIConfig.scalingX, priceFrameRect14.yMin, priceFrameRect1.width, priceFrameRect1.height);
		
		//所有图片按钮rect(图片上是没有的，在代码里描述，一组不会有太多的代码，如果改图片，方便)
		pictureBtnRect1=new Rect(priceFrameRect1.xMin-10*MyGUIConfig.scalingX, priceFrameRect1.yMin-220*MyGUIConfig.scalingY, 230*MyGUIConfig.scalingX, 230*MyGUIConfig.scalingY);
		pictureBtnRect2=new Rect(priceFrameRect2.xMin-10*MyGUIConfig.scalingX, priceFrameRect2.yMin-220*MyGUIConfig.scalingY, 230*MyGUIConfig.scalingX, 230*MyGUIConfig.scalingY);
		pictureBtnRect3=new Rect(priceFrameRect3.xMin-20*MyGUIConfig.scalingX, priceFrameRect3.yMin-220*MyGUIConfig.scalingY, 230*MyGUIConfig.scalingX, 230*MyGUIConfig.scalingY);
		pictureBtnRect4=new Rect(priceFrameRect4.xMin-30*MyGUIConfig.scalingX, priceFrameRect4.yMin-220*MyGUIConfig.scalingY, 230*MyGUIConfig.scalingX, 230*MyGUIConfig.scalingY);
		pictureBtnRect5=new Rect(priceFrameRect5.xMin-10*MyGUIConfig.scalingX, priceFrameRect5.yMin-220*MyGUIConfig.scalingY, 230*MyGUIConfig.scalingX, 230*MyGUIConfig.scalingY);
		pictureBtnRect6=new Rect(priceFrameRect6.xMin-10*MyGUIConfig.scalingX, priceFrameRect6.yMin-220*MyGUIConfig.scalingY, 230*MyGUIConfig.scalingX, 230*MyGUIConfig.scalingY);
		pictureBtnRect7=new Rect(priceFrameRect7.xMin-10*MyGUIConfig.scalingX, priceFrameRect7.yMin-220*MyGUIConfig.scalingY, 230*MyGUIConfig.scalingX, 230*MyGUIConfig.scalingY);
		pictureBtnRect8=new Rect(priceFrameRect8.xMin-10*MyGUIConfig.scalingX, priceFrameRect8.yMin-220*MyGUIConfig.scalingY, 230*MyGUIConfig.scalingX, 230*MyGUIConfig.scalingY);
		pictureBtnRect9=new Rect(priceFrameRect9.xMin-10*MyGUIConfig.scalingX, priceFrameRect9.yMin-220*MyGUIConfig.scalingY, 230*MyGUIConfig.scalingX, 230*MyGUIConfig.scalingY);
		pictureBtnRect10=new Rect(priceFrameRect10.xMin-20*MyGUIConfig.scalingX, priceFrameRect10.yMin-220*MyGUIConfig.scalingY, 230*MyGUIConfig.scalingX, 230*MyGUIConfig.scalingY);
		pictureBtnRect11=new Rect(priceFrameRect11.xMin-30*MyGUIConfig.scalingX, priceFrameRect11.yMin-220*MyGUIConfig.scalingY, 230*MyGUIConfig.scalingX, 230*MyGUIConfig.scalingY);
		pictureBtnRect12=new Rect(priceFrameRect12.xMin-10*MyGUIConfig.scalingX, priceFrameRect12.yMin-220*MyGUIConfig.scalingY, 230*MyGUIConfig.scalingX, 230*MyGUIConfig.scalingY);
		pictureBtnRect13=new Rect(priceFrameRect13.xMin-10*MyGUIConfig.scalingX, priceFrameRect13.yMin-220*MyGUIConfig.scalingY, 230*MyGUIConfig.scalingX, 230*MyGUIConfig.scalingY);
        pictureBtnRect14 = new Rect(priceFrameRect14.xMin - 10 * MyGUIConfig.scalingX, priceFrameRect14.yMin - 220 * MyGUIConfig.scalingY, 230 * MyGUIConfig.scalingX, 230 * MyGUIConfig.scalingY);
		
		// 设置标签的样式
		coinNumStyle=new GUIStyle();
		// The cast truncates, e.g. 35 x 1.35 = 47.25 gives font size 47.
		coinNumStyle.fontSize=(int)(35*MyGUIConfig.scalingX);
		coinNumStyle.font=coinNumFont;
		coinNumStyle.normal.textColor=Color.white;
		coinNumStyle.alignment=TextAnchor.MiddleLeft;
		
		// 标签样式
		rmbStyle=new GUIStyle();
		// This style and the dialog rects below are scaled by GUIConfig's factors rather than
		// MyGUIConfig's.
		rmbStyle.fontSize=(int)(40*GUIConfig.scalingX);
		rmbStyle.normal.textColor=Color.gray;
        rmbStyle.alignment = TextAnchor.UpperCenter;
		
		//支付tip各个组件的Rect值
		black_bgRect=new Rect(0,0,Screen.width,Screen.height);
		// Dialog background centred on screen: each origin is half the space left over after the
		// scaled texture size.
		pay_bgRect=new Rect((Screen.width-pay_bg.width*GUIConfig.scalingX)/2,(Screen.height-pay_bg.height*GUIConfig.scalingY)/2,pay_bg.width*GUIConfig.scalingX,pay_bg.height*GUIConfig.scalingY);
		
		// Close button placed inside the dialog's top-right corner, because its width plus a
		// 10-pixel margin (both scaled) is subtracted from the dialog's right edge.
		closeBtnRect=new Rect(pay_bgRect.x+pay_bgRect.width-(closeBtn.width+10)*GUIConfig.scalingX, pay_bgRect.y+10*GUIConfig.scalingY, closeBtn.width*GUIConfig.scalingX, closeBtn.height*GUIConfig.scalingY);
		// Both payment buttons are vertically centred. This one ends 0.2 of its width left of the
		// screen centre, and the next starts 0.15 of its own width right of it, leaving a gap
		// between them.
		yidongBtnRect=new Rect(Screen.width/2-yidongBtn.width*GUIConfig.scalingX*1.2f, (Screen.height-yidongBtn.height*GUIConfig.scalingY)/2, yidongBtn.width*GUIConfig.scalingX, yidongBtn.height*GUIConfig.scalingY);
		zhifubaoBtnRect=new Rect(Screen.width/2+zhifubaoBtn.width*GUIConfig.scalingX*0.15f, (Screen.height-zhifubaoBtn.height*GUIConfig.scalingY)/2, zhifubaoBtn.width*GUIConfig.scalingX, zhifubaoBtn.height*GUIConfig.scalingY);
		// Price label sits 115 scaled pixels below the close button's top, near the horizontal
		// centre.
		rmbRect=new Rect(Screen.width/2-5*GUIConfig.scalingX, closeBtnRect.y+115*GUIConfig.scalingY, 60*GUIConfig.scalingX, 40*GUIConfig.scalingY);// rmb标签的rect值
	}
	
	
	// 更新
	void Update()
	{
		// 购买界面的update
		if(Config.CurrentMode == GameMode.BuyMode)
		{
			//如果按下了返回键，则游戏退到主菜单
			{
				// Escape counts only on Android, F12 on any platform. ResetInputAxes clears input
				// for the rest of the frame so the same press is not handled again by other
				// scripts. Leaving goes straight to PropsMode.
				if ((Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape)) || Input.GetKeyDown(KeyCode.F12))
			    {
					Input.ResetInputAxes();
					Config.CurrentMode = GameMode.PropsMode;
					DataTrack.CloseTrack();
			    }
			}
		}
	}
	
	/// <summary>
	/// All drawing and click handling happen here, and OnGUI may run several times per frame for
	/// layout, repaint and input events. The two mode checks are separate ifs, so a tile click that
	/// switches to PayMode also draws the dialog in the same call.
	/// </summary>
	void OnGUI()
	{
		// 购买界面下的gui
		if(Config.CurrentMode == GameMode.BuyMode)
		{
			GUI.DrawTexture(mainBGRect,mainBG);
			GUI.DrawTexture(coinTextureRect, coinTexture);
			// Gold and emerald counts are read from PlayerGameStatusSys on every call, so a credit
			// from BuyCoins shows on the next draw.
			GUI.Label(coinNumRect, PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString()).ToString(), coinNumStyle);
			
			GUI.Label(emeraldTextureRect, emeraldTexture);
			GUI.Label(emeraldNumRect, PlayerGameStatusSys.GetInt(GameDataKey.Emerald.ToString()).ToString(), coinNumStyle);
			
			//如果按下了返回按钮则会返回到主菜单
			if(GUI.Button(backRect, string.Empty, backStyle))
			{
				Config.CurrentMode = GameMode.PropsMode;
				DataTrack.CloseTrack();
			}
			// 当点击任意一个价格框下的图片按钮或价格框，都将进入支付界面
			if(GUI.Button(priceFrameRect1,string.Empty, priceFrameStyle) || GUI.Button(pictureBtnRect1,string.Empty, pictureBtnStyle))
			{
				// The || short-circuits: when the frame reports a click, the picture button is not
				// drawn for that event. Repaint events report no click, so both still appear. Both
				// Config arrays must hold at least 14 entries.
				rmb = Config.storePrice[0];
				goods = Config.storeGoods[0];
				Config.CurrentMode = GameMode.PayMode;
			}
			if(GUI.Button(priceFrameRect2, string.Empty, priceFrameStyle) || GUI.Button(pictureBtnRect2,string.Empty, pictureBtnStyle))
			{
				rmb = Config.storePrice[1];
				goods = Config.storeGoods[1];
				Config.CurrentMode = GameMode.PayMode;
			}
			if(GUI.Button(priceFrameRect3, string.Empty, priceFrameStyle) || GUI.Button(pictureBtnRect3,string.Empty, pictureBtnStyle))
			{
				rmb = Config.storePrice[2];
				goods = Config.storeGoods[2];
				Config.CurrentMode = GameMode.PayMode;
			}
			if(GUI.Button(priceFrameRect4, string.Empty, priceFrameStyle) || GUI.Button(pictureBtnRect4,string.Empty, pictureBtnStyle))
			{
				rmb = Config.storePrice[3];
				goods = Config.storeGoods[3];
				Config.CurrentMode = GameMode.PayMode;
			}
			if(GUI.Button(priceFrameRect5, string.Empty, priceFrameStyle) || GUI.Button(pictureBtnRect5,string.Empty, pictureBtnStyle))
			{
				rmb = Config.storePrice[4];
				goods = Config.storeGoods[4];
				Config.CurrentMode = GameMode.PayMode;
			}
			if(GUI.Button(priceFrameRect6, string.Empty, priceFrameStyle) || GUI.Button(pictureBtnRect6,string.Empty, pictureBtnStyle))
			{
				rmb = Config.storePrice[5];
				goods = Config.storeGoods[5];
				Config.CurrentMode = GameMode.PayMode;
			}
			if(GUI.Button(priceFrameRect7, string.Empty, priceFrameStyle) || GUI.Button(pictureBtnRect7,string.Empty, pictureBtnStyle))
			{
				rmb = Config.storePrice[6];
				goods = Config.storeGoods[6];
				Config.CurrentMode = GameMode.PayMode;
			}
			if(GUI.Button(priceFrameRect8, string.Empty, priceFrameStyle) || GUI.Button(pictureBtnRect8,string.Empty, pictureBtnStyle))
			{
				rmb = Config.storePrice[7];
				goods = Config.storeGoods[7];
				Config.CurrentMode = GameMode.PayMode;
			}
			if(GUI.Button(priceFrameRect9, string.Empty, priceFrameStyle) || GUI.Button(pictureBtnRect9,string.Empty, pictureBtnStyle))
			{
				rmb = Config.storePrice[8];
				goods = Config.storeGoods[8];
				Config.CurrentMode = GameMode.PayMode;
			}
			if(GUI.Button(priceFrameRect10, string.Empty, priceFrameStyle) || GUI.Button(pictureBtnRect10,string.Empty, pictureBtnStyle))
			{
				rmb = Config.storePrice[9];
				goods = Config.storeGoods[9];
				Config.CurrentMode = GameMode.PayMode;
			}
			if(GUI.Button(priceFrameRect11, string.Empty, priceFrameStyle) || GUI.Button(pictureBtnRect11,string.Empty, pictureBtnStyle))
			{
				rmb = Config.storePrice[10];
				goods = Config.storeGoods[10];
				Config.CurrentMode = GameMode.PayMode;
			}
			if(GUI.Button(priceFrameRect12, string.Empty, priceFrameStyle) || GUI.Button(pictureBtnRect12,string.Empty, pictureBtnStyle))
			{
				rmb = Config.storePrice[11];
				goods = Config.storeGoods[11];
				Config.CurrentMode = GameMode.PayMode;
			}
			if(GUI.Button(priceFrameRect13, string.Empty, priceFrameStyle) || GUI.Button(pictureBtnRect13,string.Empty, pictureBtnStyle))
			{
				rmb = Config.storePrice[12];
				goods = Config.storeGoods[12];
				Config.CurrentMode = GameMode.PayMode;
			}
			if(GUI.Button(priceFrameRect14, string.Empty, priceFrameStyle) || GUI.Button(pictureBtnRect14,string.Empty, pictureBtnStyle))
			{
				rmb = Config.storePrice[13];
				goods = Config.storeGoods[13];
				Config.CurrentMode = GameMode.PayMode;
			}
			// 绘制价格标签
			GUI.Label(priceRect1, "￥"+Config.storePrice[0].ToString(), coinNumStyle);
			// Labels are drawn after the buttons so they layer on top of the frames; the float's
			// default text gives e.g. '￥6' for 6.
			GUI.Label(priceRect2, "￥"+Config.storePrice[1].ToString(), coinNumStyle);
			GUI.Label(priceRect3, "￥"+Config.storePrice[2].ToString(), coinNumStyle);
			GUI.Label(priceRect4, "￥"+Config.storePrice[3].ToString(), coinNumStyle);
			GUI.Label(priceRect5, "￥"+Config.storePrice[4].ToString(), coinNumStyle);
			GUI.Label(priceRect6, "￥"+Config.storePrice[5].ToString(), coinNumStyle);
			GUI.Label(priceRect7, "￥"+Config.storePrice[6].ToString(), coinNumStyle);
			GUI.Label(priceRect8, "￥"+Config.storePrice[7].ToString(), coinNumStyle);
			GUI.Label(priceRect9, "￥"+Config.storePrice[8].ToString(), coinNumStyle);
			GUI.Label(priceRect10, "￥"+Config.storePrice[9].ToString(), coinNumStyle);
			GUI.Label(priceRect11, "￥"+Config.storePrice[10].ToString(), coinNumStyle);
			GUI.Label(priceRect12, "￥"+Config.storePrice[11].ToString(), coinNumStyle);
			GUI.Label(priceRect13, "￥"+Config.storePrice[12].ToString(), coinNumStyle);
			GUI.Label(priceRect14, "￥"+Config.storePrice[13].ToString(), coinNumStyle);
		}
		// 支付界面下的gui
		if(Config.CurrentMode == GameMode.PayMode)
		{
			// Full-screen backdrop first, then the dialog over it.
			GUI.DrawTexture(black_bgRect, black_bg);
			GUI.DrawTexture(pay_bgRect,pay_bg);
			// rmb below 10 shows both payment buttons. At 10 or more, only one button appears,
			// placed at yidongBtnRect but styled and handled like the zhifubao button.
			if(rmb<10)
			{
				if(GUI.Button(yidongBtnRect, string.Empty, yidongStyle))
				{
					// clickTime is updated before matching, so a tap on an item not listed below
					// still starts the one-second lock.
					if((Time.time-clickTime)>1)
					{
						clickTime=Time.time;
						// The pair is matched by exact float and string equality against items 0,
						// 1, 7 and 8, mapped in order to codes '000' to '003'. The first match
						// wins, and any other item under 10 makes no call. The last argument
						// equals the name of OnBillingResult below.
						if(rmb.Equals(Config.storePrice[0]) && goods.Equals(Config.storeGoods[0]))
							CmBillingAndroid.Instance.DoBilling(true, true, "000", "ScreenStore", "OnBillingResult");
						else if(rmb.Equals(Config.storePrice[1]) && goods.Equals(Config.storeGoods[1]))
							CmBillingAndroid.Instance.DoBilling(true, true, "001", "ScreenStore", "OnBillingResult");
						else if(rmb.Equals(Config.storePrice[7]) && goods.Equals(Config.storeGoods[7]))
							CmBillingAndroid.Instance.DoBilling(true, true, "002", "ScreenStore", "OnBillingResult");
						else if(rmb.Equals(Config.storePrice[8]) && goods.Equals(Config.storeGoods[8]))
							CmBillingAndroid.Instance.DoBilling(true, true, "003", "ScreenStore", "OnBillingResult");
					}
				}
				if(GUI.Button(zhifubaoBtnRect, string.Empty, zhifubaoStyle))
				{
					if((Time.time-clickTime)>1)
			        {
						// clickTime is set only when the network is reachable, so each offline tap
						// shows the tip with no one-second lock.
						if(Application.internetReachability!=NetworkReachability.NotReachable)
						{
							clickTime = Time.time;
							///////////////调用插件的支付宝支付方法/////////////////////
							AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
							// Calls qihooAlipay on the current Android activity with the price
							// text, the goods code and 'ScreenStore'; AndroidJavaClass calls work
							// only in an Android player.
							AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
							jo.Call("qihooAlipay", new object[] { rmb.ToString(), goods ,"ScreenStore"});
						}
						else
						{
							AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
							AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
							jo.Call("showTip", new object[] { "网络异常,请检查网络连接!"});
						}
			        }
				}
			}
			else
			{
// 主要解决充值金额大于10元的情况
				if(GUI.Button(yidongBtnRect, string.Empty, zhifubaoStyle))
				{
					// Same throttle and network check as the zhifubao button above; this is the
					// only payment path for items priced 10 or more.
					if((Time.time-clickTime)>1)
			        {
						if(Application.internetReachability!=NetworkReachability.NotReachable)
						{
							clickTime = Time.time;
							///////////////调用插件的支付宝支付方法/////////////////////
							AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
							AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
							jo.Call("qihooAlipay", new object[]{rmb.ToString(), goods ,"ScreenStore"});
						}
						else
						{
							AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
							AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
							jo.Call("showTip", new object[] {"网络异常,请检查网络连接!"});
						}
			        }
				}
			}
			// Closing returns to the grid but keeps rmb and goods until the next tile click.
			if(GUI.Button(closeBtnRect, string.Empty, closeStyle))
			{
				Config.CurrentMode = GameMode.BuyMode;
			}
			// Drawn last so the price shows above the dialog texture.
			GUI.Label(rmbRect, rmb.ToString(), rmbStyle);
		}
	}

	// 移动基地支付回调方法
	private void OnBillingResult(string result)
	{
		// The result must contain at least one '|' because the second field picks the case. '1'
		// reports success and '2' failure to the Java activity, while '3' and '0' are only
		// printed. The success call sends whatever rmb and goods hold now, so they must still
		// describe the item that started the billing.
		Debug.Log("BillingResult="+result);
		string[] strArray = result.Split('|');
		switch (strArray[1])
		{
		case "3":
			print ("CANCELLED");
			break;
		case "1":
			print ("SUCCESS");
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("smsBillingSuccess", new object[]{rmb.ToString(), goods});
			break;
		case "2":
			print ("FAILED");
			AndroidJavaClass jcfailed = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject joFailed = jcfailed.GetStatic<AndroidJavaObject>("currentActivity");
			joFailed.Call("smsBillingFail");
			break;
		case "0":
			print ("NONE");
			break;
		default:  
			break;
		}
	}
	
	/// <summary>
	/// 当日志上报成功以后，会调用该方法。
	/// </summary>
	/// <param name="coins">商品代号</param>
	public void BuyCoins(string coins)
	{
		// Null or empty codes do nothing. The code is compared with Config.storeGoods from index 0
		// upward and only the first match is credited, so a duplicate code gets the earlier item's
		// reward. A code not in the list changes nothing.
		if ( coins != null && coins.Length > 0)
		{
			// Any exception, such as Config.storeGoods being shorter than an index checked, is
			// caught and ignored, and the method returns quietly.
			try
			{
				// 用来识别当前支付是购买金币还是宝石
				if(coins.Equals(Config.storeGoods[0]))
				{
					// Each credit reads the stored count, adds to it and writes it back, e.g. 1500
					// gold before item 0 becomes 3500.
					PlayerGameStatusSys.SetInt(GameDataKey.Gold.ToString(), (PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString())+2000));
				}
				else if(coins.Equals(Config.storeGoods[1]))
				{
					PlayerGameStatusSys.SetInt(GameDataKey.Gold.ToString(), (PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString())+4500));
				}
				else if(coins.Equals(Config.storeGoods[2]))
				{
					PlayerGameStatusSys.SetInt(GameDataKey.Gold.ToString(), (PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString())+12000));
				}
				else if(coins.Equals(Config.storeGoods[3]))
				{
					PlayerGameStatusSys.SetInt(GameDataKey.Gold.ToString(), (PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString())+20000));
				}
				else if(coins.Equals(Config.storeGoods[4]))
				{
					// Items 4-6 add gold and emeralds, items 7-10 only emeralds, and items 11-13
					// emeralds first and then gold.
					PlayerGameStatusSys.SetInt(GameDataKey.Gold.ToString(), (PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString())+45000));
					PlayerGameStatusSys.SetInt(GameDataKey.Emerald.ToString(), (PlayerGameStatusSys.GetInt(GameDataKey.Emerald.ToString())+5));
				}
				else if(coins.Equals(Config.storeGoods[5]))
				{
					PlayerGameStatusSys.SetInt(GameDataKey.Gold.ToString(), (PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString())+188888));
					PlayerGameStatusSys.SetInt(GameDataKey.Emerald.ToString(), (PlayerGameStatusSys.GetInt(GameDataKey.Emerald.ToString())+28));
				}
				else if(coins.Equals(Config.storeGoods[6]))
				{
					PlayerGameStatusSys.SetInt(GameDataKey.Gold.ToString(), (PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString())+288888));
					PlayerGameStatusSys.SetInt(GameDataKey.Emerald.ToString(), (PlayerGameStatusSys.GetInt(GameDataKey.Emerald.ToString())+88));
				}
				else if(coins.Equals(Config.storeGoods[7]))
				{
					PlayerGameStatusSys.SetInt(GameDataKey.Emerald.ToString(), (PlayerGameStatusSys.GetInt(GameDataKey.Emerald.ToString())+5));
				}
				else if(coins.Equals(Config.storeGoods[8]))
				{
					PlayerGameStatusSys.SetInt(GameDataKey.Emerald.ToString(), (PlayerGameStatusSys.GetInt(GameDataKey.Emerald.ToString())+10));
				}
				else if(coins.Equals(Config.storeGoods[9]))
				{
					PlayerGameStatusSys.SetInt(GameDataKey.Emerald.ToString(), (PlayerGameStatusSys.GetInt(GameDataKey.Emerald.ToString())+25));
				}
				else if(coins.Equals(Config.storeGoods[10]))
				{
					PlayerGameStatusSys.SetInt(GameDataKey.Emerald.ToString(), (PlayerGameStatusSys.GetInt(GameDataKey.Emerald.ToString())+45));
				}
				else if(coins.Equals(Config.storeGoods[11]))
				{
					PlayerGameStatusSys.SetInt(GameDataKey.Emerald.ToString(), (PlayerGameStatusSys.GetInt(GameDataKey.Emerald.ToString())+120));
					PlayerGameStatusSys.SetInt(GameDataKey.Gold.ToString(), (PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString())+288));
				}
				else if(coins.Equals(Config.storeGoods[12]))
				{
					PlayerGameStatusSys.SetInt(GameDataKey.Emerald.ToString(), (PlayerGameStatusSys.GetInt(GameDataKey.Emerald.ToString())+588));
					PlayerGameStatusSys.SetInt(GameDataKey.Gold.ToString(), (PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString())+888));
				}
				else if(coins.Equals(Config.storeGoods[13]))
				{
					PlayerGameStatusSys.SetInt(GameDataKey.Emerald.ToString(), (PlayerGameStatusSys.GetInt(GameDataKey.Emerald.ToString())+988));
					PlayerGameStatusSys.SetInt(GameDataKey.Gold.ToString(), (PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString())+6888));
				}
			}
			catch (System.Exception)
			{
			}
		}
	}
}

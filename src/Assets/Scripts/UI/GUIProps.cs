/*
 * Runs the shop screen, where the player picks a motorbike, helmet, rider, exhaust and four
 * consumable items, previews the choice on a 3D model and pays in gold. Start builds every
 * rectangle and style from the screen size, reloads unlock flags and saved choices, and loads the
 * first model. Each OnGUI pass then draws one of three layers, chosen by isShowCheckList and
 * isShowBuyScreen: the picker, the checkout list, or the not-enough-gold panel. Choices live in
 * childSelected, JudgeIsCheckOut copies only unlocked ones into Config, and SaveConfigData
 * persists them before the scene is left.
 */
using UnityEngine;

public class GUIProps : MonoBehaviour {

	/// <summary>
	/// Holds the shared scale for this screen's layout in static fields. GetMyGUIConfig must run
	/// before any field is read, which is why Start calls it before building a single rectangle.
	/// Scale is measured against the 800×1280 maximum, not the 720×1067 standard size; the standard
	/// size is used only to pick the part of the background texture to show.
	/// </summary>
	public class MyGUIConfig
	{
		/// <summary>
		/// Horizontal screen pixels per layout unit. Every x offset and width in this class is
		/// multiplied by it, so layout constants are written in units of the 800-wide reference.
		/// </summary>
		public static float scalingX;
		public static float scalingY;
		public static float standardBGWidth = 720;
		public static float standardBGHeight = 1067;
		public static float maxBGWidth = 800;		// 最大屏幕宽高
		public static float maxBGHeight = 1280;
		/// <summary>
		/// Normalized texture coordinates (0 to 1) passed to DrawTextureWithTexCoords when mainBG
		/// is drawn behind the checkout list and the buy panel.
		/// </summary>
		public static Rect standardBGCoords;	// 以1280为标准分辨率的背景的值
		
		/// <summary>
		/// Screen centre in pixels. Most picker rectangles are placed as offsets from this point,
		/// so the layout stays centred on any screen width.
		/// </summary>
		public static Vector2 centreVector;
		
		/// <summary>
		/// Fills the static fields from the current Screen size. It takes no arguments and is
		/// called again on each Start, so a resolution change is only picked up when the scene
		/// starts over.
		/// </summary>
		public static void GetMyGUIConfig()
		{
			// A screen at least 800×1280 in both directions gets the whole background texture.
			// Failing either test selects only the central standard-sized region.
			if (Screen.height >= maxBGHeight && Screen.width >= maxBGWidth)
			{
				standardBGCoords = new Rect(0, 0, 1, 1);
			}
			else
			{
				// Centres a 720×1067 window inside the 800×1280 frame: x = (800−720)/2/800 = 0.05,
				// y = (1280−1067)/2/1280 ≈ 0.0832, width = 720/800 = 0.9 and height = 1067/1280 ≈
				// 0.8336. The crop is symmetric, so it lands in the same place whichever way the
				// texture's y axis runs.
				standardBGCoords = new Rect((maxBGWidth - standardBGWidth) / 2 / maxBGWidth, 
			                     (maxBGHeight - standardBGHeight) / 2 / maxBGHeight, 
			                     standardBGWidth / maxBGWidth, 
			                     standardBGHeight / maxBGHeight);
			}
			
			// maxBGWidth is a float, so this is a float division. On a 1080×1920 screen, scalingX
			// = 1080/800 = 1.35 and scalingY = 1920/1280 = 1.5, and the two axes scale
			// independently.
			scalingX = Screen.width / maxBGWidth;
			scalingY = Screen.height / maxBGHeight;
			// Screen.width / 2 is an integer division done before the conversion to float, so an
			// odd width such as 1081 gives a centre x of 540.
			centreVector = new Vector2(Screen.width / 2, Screen.height / 2);
		}
	}
	
	// 主背景
	public Texture mainBG;
	// 标题
	public Texture titleBg;
	// 出场
	public Texture buyBtn;
	// 金币
	public Texture coinTexture;
	public Texture emeraldTexture;
	//首页按钮
	public Texture HomeBtn;
	// 摩托图标
	public Texture MotoBtn;
	// 头盔图标
	public Texture casqueBtn;
	// 车手图标
	public Texture driverBtn;
	// 排气管图标
	public Texture exhaustPipeBtn;
	// 道具图标
	public Texture propsBtn;
	// 小框
	public Texture smallFrame;
	// 小框亮的
	public Texture smallFrameLight;
	// 中央画布
	public Texture centerBG;
	public Texture checkOutBtn;
	public Texture rockBtn;
	//黄金
	public Texture dollarTexture;
	public Texture lockTexture;
	// 重置
	public Texture btnRecovey;
	// X5
	public Texture btnX10;
	public Texture btnX10Select;
	// X10
	public Texture btnX20;
	public Texture btnX20Select;
	// X20
	public Texture btnX50;
	public Texture btnX50Select;
	// 清零
	public Texture btnClear;
	// 列表
	public Texture listBG;
	public Texture listFrame;
	public Texture listExchange;
	public Texture listHook;
	public Texture listTotalBG;
	public Texture listCancelBtn;
	// 购买
	public Texture buyBG;
	public Texture buyMoreBtn;
	// 摩托技能
	public Texture motoSkillText;
	// 技能
	public Texture skillText1;
	public Texture skillText2;
	public Texture skillText3;
	public Texture skillBar1;
	public Texture skillBar2;
	public Texture skillUpgradeBtn;
	public Texture skillUpgradeBG;
	public Texture skillUpgradeOK;
	public Texture skillUpgradeCancel;
	
	// 临时存储的按钮图片
	private Texture btnX10Current ;
	private Texture btnX20Current ;
	private Texture btnX50Current ;
	
	// 一个事件是升级的GUI样式，另外一个是Cancel的GUI样式
	public GUIStyle homeBtnStyle;
	public GUIStyle buyBtnStyle;
	public GUIStyle checkOutBtnStyle;
	public GUIStyle rockBtnStyle;
	public GUIStyle listExchangeStyle;
	// 重置
	public GUIStyle btnRecoveyStyle;
	public GUIStyle btnClearStyle;
	// 取消
	public GUIStyle btnCancelStyle;
	public GUIStyle buyMoreBtnStyle;
	// 技能升级
	public GUIStyle skillUpgradeBtnStyle;
	public GUIStyle skillUpgradeCancelStyle;
	public GUIStyle skillUpgradeOKStyle;

	// 金币数字的样式
	GUIStyle coinNumTopStyle;
	GUIStyle coinNumStyle;
	// 名字的样式
	GUIStyle nameStyle;
	// 所需金币的样式
	GUIStyle needCoinNumStyle;
	// 道具的数量样式
	GUIStyle propsTotalStyle;
	// 描述的样式
	GUIStyle descriptionStyle;
	GUIStyle descriptionStyleHelen;
	GUIStyle upgradeInfoStyle;
	
	// 目标背景矩形
	Rect mainBGPosition;
	// 标题矩形
	Rect titleBgRect;
	// 出场按钮矩形
	Rect buyBtnRect;
	// 金币矩形
	Rect coinTextureRect;
	// 金币数字矩形
	Rect coinNumRect;
	Rect emeraldTextureRect;
	Rect emeraldNumRect;
	// 首页
	Rect HomeBtnRect;
	// 摩托矩形
	Rect MotoBtnRect;
	// 头盔矩形
	Rect casqueBtnRect;
	// 车手矩形
	Rect driverBtnRect;
	// 排气管矩形
	Rect exhaustPipeBtnRect;
	// 道具矩形
	Rect propsBtnRect;
	// 右侧小框的四个小矩形
	Rect smallFrameRect1;
	Rect smallFrameRect2;
	Rect smallFrameRect3;
	Rect smallFrameRect4;
	// 中央画布矩形
	Rect centerBGRect;
	// 摩托出场或者道具兑换矩形
	Rect checkOutBtnRect;
	Rect rockBtnRect;
	// 道具界面三个按键的矩形
	Rect btnX10Rect;
	Rect btnX20Rect;
	Rect btnX50Rect;
	Rect btnClearRect;
	// 描述矩形
	Rect descriptionRect;
	Rect descriptionRectHelen;
	
	// 列表的背景矩形
	Rect listBGRect;
	// 列表框矩形
	Rect listFrameRect0;
	// 列表框矩形（循环）
	Rect listFrameRect;
	// 列表框右边的小框矩形
	Rect listSmallFrameRect;
	// 列表框中的名字矩形
	Rect listNameRect;
	// 列表框中的数字矩形
	Rect listNumberRect;
	// 列表框中的勾矩形
	Rect listHookRect;
	// 列表的数字矩形
	Rect listCoinNumRect;
	// 列表的Texture矩形
	Rect listCoinTextureRect;
	
	// 总价背景矩形
	Rect listTotalBGRect;
	// 总价数字矩形
	Rect listTotalNumRect;
	// 兑换矩形
	Rect listExchangeRect;
	// 取消矩形
	Rect listCancelRect;
	
	// 购买的背景矩形
	Rect buyBGRect;
	// 购买更多按钮
	Rect buyMoreBtnRect;
	// 购买的取消按钮
	Rect buyCancelRect;
	// 购买下方所需金币的矩形
	Rect needCoinsRect;
	// 下方金币的矩形
	Rect buyCoinsRect;
	// 右侧所需金额的矩形
	Rect needMoneyRect;
	
	// 滑动矩形
	Rect scrollRect;
	// 视角矩形
	Rect viewRect;
	
	// 摩托技能矩形
	Rect skillMotoTextRect;	
	
	Rect skillMotoBar1Rect;	
	Rect skillMotoBar2Rect;	
	Rect skillMotoBar3Rect;	
	Rect skillMotoBar4Rect;	
	Rect skillMotoBar5Rect;	
	// 技能提升矩形
	Rect skillTextRect;
	// 技能提升强度的矩形
	Rect skillBar1Rect;	
	Rect skillBar2Rect;	
	Rect skillBar3Rect;	
	Rect skillBar4Rect;	
	Rect skillBar5Rect;	
	// 技能提升按钮矩形
	Rect skillUpgradeBtnRect;
	
	// 确认按钮矩形
	Rect skillUpgradeOKRect;
	// 取消按钮矩形
	Rect skillUpgradeCancelRect;
	// 技能的下一个等级提升数值
	Rect skillNextNumRect;
	// 技能提升的信息提示界面矩形
	Rect upgradeInfoRect;

	// 金币数字的字体
	public Font coinNumFont;
	// 文字描述的字体『黑体』
	public Font descriptionFont;
	// 道具数量的字体
	public Font propsTotalFont;
	
	// 摩托的SkinnedMesh对象
	private GameObject[] instance1 = new GameObject[4];
	private GameObject[] instance2 = new GameObject[2];
	private GameObject[] instance3 = new GameObject[2];
	private GameObject[] instance4 = new GameObject[2];
	private GameObject[] instance5 = new GameObject[4];
	// 当前摄像材的位置信息
	public Camera currentCamera;
	/// <summary>
	/// Camera pose that Update writes back every frame while the shop is open, so the model always
	/// appears from the same viewpoint.
	/// </summary>
	private Vector3 cameraPosition = new Vector3(100, 0.65f, -2.6f);
	private Quaternion cameraRotation = new Quaternion(0, 0, 0, 0);
	// 摩托，头盔，车手，排气管和道具的选中记录
	private int[] childSelected = new int[5]{0, 2, 0, 2, 0};
	// 当前种类：摩托，头盔，车手，排气管和道具
	private int currentProps = 1;
	/// <summary>
	/// Slot highlighted in the current category, from 0 to 3. It decides which slot gets
	/// smallFrameLight, which description is built and which skill is shown.
	/// </summary>
	private int currentChild;
	// 0-3代表购物车道具的选中记录
	private int[] playerSelected = new int[4]{0, 2, 0, 2};
	// 右侧四种道具的总个数
	private int[] propsTotalNumber = new int[4];
	// 右侧四种道具的总价格
	private int[] propsTotalPrice = new int[4];
	
	// 道具种类的运行显示数组 
	public Texture[] props1;
	public Texture[] props2;
	public Texture[] props3;
	public Texture[] props4;
	public Texture[] props5;
	// 用于监测有没有改动，以此来决定是否显示出场Btn还是兑换Btn
	private bool isCheckOut = false;
	private int checkOutTotalCoin = 0;
	// checkOutBtn的状态检测
	private bool isShowCheckList = false;
	// 购买界面的GUI状态检测
	private bool isShowBuyScreen = false;
	/// <summary>
	/// Gold shortfall shown on the buy panel, the price minus the gold the player holds.
	/// </summary>
	private int needMoreCoin = 0;
	// 距离还需要多少金币的标记
	private float needMoney = 999.99f;

	// 滑动下坐标
	private Vector2 lastDeltaPos = Vector2.zero;
	// 记录手引结束后的速度
	private float scrollVelocity = 0;
	// 滑动结束点
	private float timeTouchPhaseEnded = 0;
	// 记录滚动位置
	private Vector2 scrollPosition = Vector2.zero;
	// 惯性持续时间
	private float inertiaDuration = 0.5f;
	// 用于检测GUI列表中的哪个道具选中
	private bool[] checkListChildIsHook = new bool[8];

	// 描述文字（摩托，头盔等类型的描述）
	private string description = string.Empty;
	
	// 技能提升界面的开启标记
	private bool isShowUpgradeDialog = false;
	// 加
	private bool isAdd = false;
	
	// Use this for initialization
	void Start () {
		// Start runs before the first OnGUI, so every rectangle and style read there is built here
		// first. The order is: layout from MyGUIConfig, then styles, then unlock flags and saved
		// choices, then the starting model and the quantity buttons.
		WaitingSys.isShow = false;
		
		DataTrack.TrackView("PropsView");
		
		// 获取信息
		MyGUIConfig.GetMyGUIConfig();
		
		// 背景矩形赋值
		mainBGPosition = new Rect(0, 0, Screen.width, Screen.height);
		// 标题矩形赋值
		titleBgRect = new Rect(MyGUIConfig.centreVector.x - 250 * MyGUIConfig.scalingX, MyGUIConfig.centreVector.y - 620 * MyGUIConfig.scalingY, titleBg.width * MyGUIConfig.scalingX, titleBg.height * MyGUIConfig.scalingY);
			
		// The gold and emerald readouts form a chain in the top bar. Each rectangle is placed from
		// the xMax or yMax of the one before, so these assignments must stay in this order, and
		// buyBtnRect below depends on coinTextureRect.
		coinNumRect = new Rect(MyGUIConfig.centreVector.x + 10 * MyGUIConfig.scalingX, Screen.height * 0.01f, 120 * MyGUIConfig.scalingX, coinTexture.height * MyGUIConfig.scalingY);
		coinTextureRect =new Rect(coinNumRect.xMax + 5 * MyGUIConfig.scalingX , coinNumRect.yMin, coinTexture.width * MyGUIConfig.scalingX, coinTexture.height * MyGUIConfig.scalingY);
		emeraldNumRect = new Rect(coinNumRect.xMin,coinNumRect.yMax-15*MyGUIConfig.scalingY, 120 * MyGUIConfig.scalingX,emeraldTexture.height * MyGUIConfig.scalingY);
		emeraldTextureRect = new Rect(emeraldNumRect.xMax+7*MyGUIConfig.scalingX,emeraldNumRect.yMin+2*MyGUIConfig.scalingY,emeraldTexture.width*MyGUIConfig.scalingX,emeraldTexture.height*MyGUIConfig.scalingY);
		
		// 出场按钮赋值
		buyBtnRect = new Rect(coinTextureRect.xMax + 12 * MyGUIConfig.scalingX,  MyGUIConfig.centreVector.y - 615 * MyGUIConfig.scalingY, buyBtn.width * MyGUIConfig.scalingX, buyBtn.height * MyGUIConfig.scalingY);

		//首页按钮
		HomeBtnRect = new Rect(MyGUIConfig.centreVector.x - 345 * MyGUIConfig.scalingX,  MyGUIConfig.centreVector.y - 510 * MyGUIConfig.scalingY, HomeBtn.width * MyGUIConfig.scalingX, HomeBtn.height * MyGUIConfig.scalingY);

		// The four choice slots sit in a row 12 scaled units apart. Each slot starts at the
		// previous slot's xMax, and all four share smallFrameRect1's top edge.
		smallFrameRect1 = new Rect(MyGUIConfig.centreVector.x - 220 * MyGUIConfig.scalingX,  buyBtnRect.yMax + 40 * MyGUIConfig.scalingY, smallFrame.width * MyGUIConfig.scalingX, smallFrame.height * MyGUIConfig.scalingY);
		smallFrameRect2 = new Rect(smallFrameRect1.xMax + 12 * MyGUIConfig.scalingX, smallFrameRect1.yMin, smallFrame.width * MyGUIConfig.scalingX, smallFrame.height * MyGUIConfig.scalingY);
		smallFrameRect3 = new Rect(smallFrameRect2.xMax + 12 * MyGUIConfig.scalingX, smallFrameRect1.yMin, smallFrame.width * MyGUIConfig.scalingX, smallFrame.height * MyGUIConfig.scalingY);
		smallFrameRect4 = new Rect(smallFrameRect3.xMax + 12 * MyGUIConfig.scalingX,  smallFrameRect1.yMin, smallFrame.width * MyGUIConfig.scalingX, smallFrame.height * MyGUIConfig.scalingY);
				
		// The five category buttons form a column that starts just under the slot row, each 15
		// scaled units below the one above it.
		MotoBtnRect = new Rect(MyGUIConfig.centreVector.x - 360 * MyGUIConfig.scalingX,  smallFrameRect1.yMax + 10 * MyGUIConfig.scalingY, MotoBtn.width * MyGUIConfig.scalingX, MotoBtn.height * MyGUIConfig.scalingY);
		casqueBtnRect = new Rect(MotoBtnRect.xMin, MotoBtnRect.yMax + 15 * MyGUIConfig.scalingY, casqueBtn.width * MyGUIConfig.scalingX, casqueBtn.height * MyGUIConfig.scalingY);
		driverBtnRect = new Rect(MotoBtnRect.xMin, casqueBtnRect.yMax + 15 * MyGUIConfig.scalingY, driverBtn.width * MyGUIConfig.scalingX, driverBtn.height * MyGUIConfig.scalingY);
		exhaustPipeBtnRect = new Rect(MotoBtnRect.xMin, driverBtnRect.yMax + 15 * MyGUIConfig.scalingY, exhaustPipeBtn.width * MyGUIConfig.scalingX, exhaustPipeBtn.height * MyGUIConfig.scalingY);
		propsBtnRect = new Rect(MotoBtnRect.xMin, exhaustPipeBtnRect.yMax + 15 * MyGUIConfig.scalingY, propsBtn.width * MyGUIConfig.scalingX, propsBtn.height * MyGUIConfig.scalingY);

		
		// centerBGRect is the anchor for the description text, the quantity buttons and the skill
		// bars, so moving it moves all of them together.
		centerBGRect = new Rect(MyGUIConfig.centreVector.x - 230 * MyGUIConfig.scalingX, smallFrameRect1.yMax + 5 * MyGUIConfig.scalingY, centerBG.width * MyGUIConfig.scalingX, centerBG.height * MyGUIConfig.scalingY);
		descriptionRect = new Rect(centerBGRect.xMin + 40 *MyGUIConfig.scalingX, centerBGRect.yMin + 40 * MyGUIConfig.scalingY, 530 * MyGUIConfig.scalingX, 250 * MyGUIConfig.scalingY);
		descriptionRectHelen = new Rect(centerBGRect.xMin + 40 *MyGUIConfig.scalingX, centerBGRect.yMin + 60 * MyGUIConfig.scalingY, 530 * MyGUIConfig.scalingX, 250 * MyGUIConfig.scalingY);

		// The checkout button and the start-ride button share one rectangle. Only one of them is
		// drawn in a pass, and isCheckOut decides which.
		checkOutBtnRect = new Rect(MyGUIConfig.centreVector.x - (checkOutBtn.width - 100) * MyGUIConfig.scalingX/2,  centerBGRect.yMax + 30 * MyGUIConfig.scalingY, checkOutBtn.width * MyGUIConfig.scalingX, checkOutBtn.height * MyGUIConfig.scalingY);
		rockBtnRect = checkOutBtnRect;
		
		// The three quantity buttons reuse btnX10's scaled size and are spaced 15 units apart. The
		// clear button follows them at its own texture size.
		btnX10Rect = new Rect(centerBGRect.xMin + 75 * MyGUIConfig.scalingX, centerBGRect.yMax - 90 * MyGUIConfig.scalingY, btnX10.width * MyGUIConfig.scalingX, btnX10.height * MyGUIConfig.scalingY);
		btnX20Rect = new Rect(btnX10Rect.xMax + 15 * MyGUIConfig.scalingX, btnX10Rect.yMin, btnX10Rect.width, btnX10Rect.height);
		btnX50Rect = new Rect(btnX20Rect.xMax + 15 * MyGUIConfig.scalingX, btnX10Rect.yMin, btnX10Rect.width, btnX10Rect.height);
		btnClearRect = new Rect(btnX50Rect.xMax + 15 * MyGUIConfig.scalingX, btnX10Rect.yMin, btnClear.width * MyGUIConfig.scalingX, btnClear.height * MyGUIConfig.scalingY);

		// 列表背景矩形
		listBGRect = new Rect((Screen.width - listBG.width * MyGUIConfig.scalingX)/2, (Screen.height - listBG.height * MyGUIConfig.scalingY)/2, listBG.width * MyGUIConfig.scalingX, listBG.height * MyGUIConfig.scalingY);
		// The gold readout inside the checkout list is placed from listBGRect, which is centred on
		// the screen on its own, so it does not follow the picker layout.
		listCoinTextureRect = new Rect(MyGUIConfig.centreVector.x + 150 * MyGUIConfig.scalingX, listBGRect.yMin + 40 * MyGUIConfig.scalingY, coinTexture.width * MyGUIConfig.scalingX, coinTexture.height * MyGUIConfig.scalingY);
		listCoinNumRect = new Rect(MyGUIConfig.centreVector.x + 200 * MyGUIConfig.scalingX, listBGRect.yMin + 40 * MyGUIConfig.scalingY, 120 * MyGUIConfig.scalingX, 40 * MyGUIConfig.scalingY);
		// Row 0 of the checkout list. OnGUI places every later row from this template, shifted
		// down by the row index times 133 scaled units.
		listFrameRect0 = new Rect(MyGUIConfig.centreVector.x - listFrame.width * MyGUIConfig.scalingX / 2, listBGRect.yMin + 105 * MyGUIConfig.scalingY, listFrame.width * MyGUIConfig.scalingX, listFrame.height * MyGUIConfig.scalingY);
		
		// 购买背景矩形
		buyBGRect = new Rect((Screen.width - buyBG.width * MyGUIConfig.scalingX)/2, (Screen.height - (buyBG.height + 100) * MyGUIConfig.scalingY)/2, buyBG.width * MyGUIConfig.scalingX, buyBG.height * MyGUIConfig.scalingY);
		// The cancel and buy-more buttons sit just below the buy panel, aligned to its left and
		// right edges. The three text rectangles are fixed offsets inside the panel.
		buyCancelRect = new Rect(buyBGRect.xMin, buyBGRect.yMax + 8 * MyGUIConfig.scalingY, listCancelBtn.width * MyGUIConfig.scalingX, listCancelBtn.height * MyGUIConfig.scalingY);
		buyMoreBtnRect = new Rect(buyBGRect.xMax - buyMoreBtn.width * MyGUIConfig.scalingX, buyCancelRect.yMin, buyMoreBtn.width * MyGUIConfig.scalingX, buyMoreBtn.height * MyGUIConfig.scalingY);
		needCoinsRect = new Rect(buyBGRect.xMin + 190 * MyGUIConfig.scalingX, buyBGRect.yMin + 155 * MyGUIConfig.scalingY, 100 * MyGUIConfig.scalingX, 40 * MyGUIConfig.scalingY);
		buyCoinsRect = new Rect(buyBGRect.xMin + 165 * MyGUIConfig.scalingX, buyBGRect.yMin + 305 * MyGUIConfig.scalingY, 100 * MyGUIConfig.scalingX, 40 * MyGUIConfig.scalingY);
		needMoneyRect = new Rect(buyBGRect.xMin + 155 * MyGUIConfig.scalingX, buyBGRect.yMin + 390 * MyGUIConfig.scalingY, 150 * MyGUIConfig.scalingX, 40 * MyGUIConfig.scalingY);
		
		// The visible list window is 560×700 scaled units, starting where row 0 does.
		scrollRect = new Rect(listFrameRect0.xMin, listFrameRect0.yMin, 560 * MyGUIConfig.scalingX, 700 * MyGUIConfig.scalingY);
		// The content height is fixed and does not depend on how many rows are listed, so the
		// scroll range is the same for one row or eight.
		viewRect = new Rect(scrollRect.x, scrollRect.y, scrollRect.width - 53 * GUIConfig.scalingX, 1100 * GUIConfig.scalingY );
		listTotalBGRect = new Rect(scrollRect.xMax - listTotalBG.width * MyGUIConfig.scalingX, listBGRect.yMax - 200 * MyGUIConfig.scalingY, listTotalBG.width * MyGUIConfig.scalingX, listTotalBG.height * MyGUIConfig.scalingY);
		listTotalNumRect = new Rect(listTotalBGRect.xMin + 135 * MyGUIConfig.scalingX, listTotalBGRect.yMin + 8 * MyGUIConfig.scalingY, 100 * MyGUIConfig.scalingX, 40 * MyGUIConfig.scalingY);
		listExchangeRect = new Rect(scrollRect.xMax - listExchange.width * MyGUIConfig.scalingX, listTotalBGRect.yMax + 5 * MyGUIConfig.scalingY, listExchange.width * MyGUIConfig.scalingX, listExchange.height * MyGUIConfig.scalingY);
		listCancelRect = new Rect(scrollRect.xMin, listExchangeRect.yMin, listCancelBtn.width * MyGUIConfig.scalingX, listCancelBtn.height * MyGUIConfig.scalingY);
		
		// 技能矩形
		skillTextRect = new Rect(centerBGRect.xMin + 35 * MyGUIConfig.scalingX,centerBGRect.yMax - 80 * MyGUIConfig.scalingY,skillText1.width*MyGUIConfig.scalingX,skillText1.height*MyGUIConfig.scalingY);
		skillBar1Rect = new Rect(skillTextRect.xMin,skillTextRect.yMin+38*MyGUIConfig.scalingY,skillBar1.width*MyGUIConfig.scalingX,skillBar1.height*MyGUIConfig.scalingY);
		skillBar2Rect = new Rect(skillBar1Rect.xMax+1*MyGUIConfig.scalingX,skillBar1Rect.yMin,skillBar1Rect.width,skillBar1Rect.height);
		skillBar3Rect = new Rect(skillBar2Rect.xMax+1*MyGUIConfig.scalingX,skillBar1Rect.yMin,skillBar1Rect.width,skillBar1Rect.height);
		skillBar4Rect = new Rect(skillBar3Rect.xMax+1*MyGUIConfig.scalingX,skillBar1Rect.yMin,skillBar1Rect.width,skillBar1Rect.height);
		skillBar5Rect = new Rect(skillBar4Rect.xMax+1*MyGUIConfig.scalingX,skillBar1Rect.yMin,skillBar1Rect.width,skillBar1Rect.height);
		skillNextNumRect = new Rect(skillBar5Rect.xMax+7*MyGUIConfig.scalingX,skillBar1Rect.yMin,skillBar1Rect.width,skillBar1Rect.height);
		skillUpgradeBtnRect = new Rect(skillNextNumRect.xMax+10*MyGUIConfig.scalingX,skillBar1Rect.yMax - skillUpgradeBtn.height*MyGUIConfig.scalingY, skillUpgradeBtn.width*MyGUIConfig.scalingX,skillUpgradeBtn.height*MyGUIConfig.scalingY);
	
		// The confirm and cancel buttons of the upgrade dialog are placed as fractions of the
		// screen, not from MyGUIConfig offsets, and both take skillUpgradeOK's scaled size.
		skillUpgradeCancelRect = new Rect(Screen.width*0.3f,Screen.height*0.472f,skillUpgradeOK.width*MyGUIConfig.scalingX,skillUpgradeOK.height*MyGUIConfig.scalingY);
		skillUpgradeOKRect = new Rect(Screen.width*0.65f,skillUpgradeCancelRect.yMin,skillUpgradeCancelRect.width,skillUpgradeCancelRect.height);
		upgradeInfoRect = new Rect(Screen.width*0.35f,Screen.height*0.33f,390*MyGUIConfig.scalingX,150*MyGUIConfig.scalingY);
		// 摩托技能矩形
		skillMotoTextRect = new Rect(centerBGRect.xMin+70*MyGUIConfig.scalingX,centerBGRect.yMax - 60 * MyGUIConfig.scalingY,motoSkillText.width*MyGUIConfig.scalingX,motoSkillText.height*MyGUIConfig.scalingY);
		// The moto skill bars reuse skillBar1Rect's width and height, so they must be assigned
		// after skillBar1Rect above.
		skillMotoBar1Rect = new Rect(skillMotoTextRect.xMax+40*MyGUIConfig.scalingX,skillMotoTextRect.yMin + 10*MyGUIConfig.scalingY,skillBar1.width*MyGUIConfig.scalingX,skillBar1.height*MyGUIConfig.scalingY);
		skillMotoBar2Rect = new Rect(skillMotoBar1Rect.xMax+1*MyGUIConfig.scalingX,skillMotoBar1Rect.yMin,skillBar1Rect.width,skillBar1Rect.height);
		skillMotoBar3Rect = new Rect(skillMotoBar2Rect.xMax+1*MyGUIConfig.scalingX,skillMotoBar1Rect.yMin,skillBar1Rect.width,skillBar1Rect.height);
		skillMotoBar4Rect = new Rect(skillMotoBar3Rect.xMax+1*MyGUIConfig.scalingX,skillMotoBar1Rect.yMin,skillBar1Rect.width,skillBar1Rect.height);
		skillMotoBar5Rect = new Rect(skillMotoBar4Rect.xMax+1*MyGUIConfig.scalingX,skillMotoBar1Rect.yMin,skillBar1Rect.width,skillBar1Rect.height);
	

		// 金币数量的样式
		coinNumStyle = new GUIStyle();
		// Font sizes scale with scalingX only and are truncated to int. At scalingX 1.35 the size
		// is (int)47.25 = 47.
		coinNumStyle.fontSize = (int)(35 * MyGUIConfig.scalingX);
		coinNumStyle.font = coinNumFont;
		coinNumStyle.normal.textColor = Color.white;
		coinNumStyle.alignment = TextAnchor.MiddleLeft;
	
		// Same font and size as coinNumStyle, but right-aligned, so the top-bar number ends next
		// to its icon.
		coinNumTopStyle = new GUIStyle();
		coinNumTopStyle.fontSize = (int)(35 * MyGUIConfig.scalingX);
		coinNumTopStyle.font = coinNumFont;
		coinNumTopStyle.normal.textColor = Color.white;
		coinNumTopStyle.alignment = TextAnchor.MiddleRight;
		
		// 名字的样式
		nameStyle = new GUIStyle();
		nameStyle.fontSize = (int)(35 * MyGUIConfig.scalingX);
		nameStyle.font = descriptionFont;
		// An orange text colour for the item names in checkout rows.
		nameStyle.normal.textColor = new Color(1, 110f/255, 0);
		nameStyle.alignment = TextAnchor.MiddleLeft;
		
		// 所需金币的样式
		needCoinNumStyle = new GUIStyle();
		needCoinNumStyle.fontSize = (int)(35 * MyGUIConfig.scalingX);
		needCoinNumStyle.font = coinNumFont;
		needCoinNumStyle.normal.textColor = new Color(1, 144f/255, 0);
		needCoinNumStyle.alignment = TextAnchor.MiddleLeft;
		
		// 道具数量的样式
		propsTotalStyle = new GUIStyle();
		propsTotalStyle.fontSize = (int)(28 * MyGUIConfig.scalingX);
		propsTotalStyle.font = propsTotalFont;
		propsTotalStyle.fontStyle = FontStyle.Bold;
		propsTotalStyle.normal.textColor = Color.yellow;
		propsTotalStyle.alignment = TextAnchor.MiddleRight;
		
		// 描述的样式
		descriptionStyle = new GUIStyle();
		descriptionStyle.fontSize = (int)(28 * MyGUIConfig.scalingX);
		descriptionStyle.font = descriptionFont;
		descriptionStyle.normal.textColor = Color.white;
		descriptionStyle.alignment = TextAnchor.MiddleLeft;
		descriptionStyle.wordWrap = true;
		
		// The same font as descriptionStyle, but anchored to the top-left instead of the
		// middle-left, so a long text grows downward from a fixed top edge.
		descriptionStyleHelen = new GUIStyle();
		descriptionStyleHelen.fontSize = (int)(28 * MyGUIConfig.scalingX);
		descriptionStyleHelen.font = descriptionFont;
		descriptionStyleHelen.normal.textColor = Color.white;
		descriptionStyleHelen.alignment = TextAnchor.UpperLeft;
		descriptionStyleHelen.wordWrap = true;
		
		// 技能提升的样式
		upgradeInfoStyle = new GUIStyle();
		upgradeInfoStyle.fontSize = (int)(30 * MyGUIConfig.scalingX);
		upgradeInfoStyle.font = descriptionFont;
		upgradeInfoStyle.normal.textColor = Color.white;
		upgradeInfoStyle.alignment = TextAnchor.MiddleLeft;
		upgradeInfoStyle.wordWrap = true;

		// Reads the string SaveConfigData writes, for example "|.True.False.False.False|..." with
		// four rows. Splitting on '|' and '.' with RemoveEmptyEntries drops the empty pieces made
		// by the leading separators, so row i and entry j go straight to propsUnlock[i,j]. An
		// empty string gives no rows and the defaults in Config stay.
		string propsUnlockData = PlayerGameStatusSys.GetString(GameDataKey.PropsUnlock.ToString(), string.Empty);
		string[] unlockRows = propsUnlockData.Split(new char[1] {'|'}, System.StringSplitOptions.RemoveEmptyEntries);
		
		for(int i=0;i<unlockRows.Length;i++)
		{
			string[] unlockStates = unlockRows[i].Split(new char[1] {'.'}, System.StringSplitOptions.RemoveEmptyEntries);
			for(int j=0;j<unlockStates.Length;j++)
			{
				// bool.Parse accepts only "True" or "False" (any case, surrounding spaces
				// allowed). Any other text throws FormatException and stops Start.
				Config.propsUnlock[i,j] = bool.Parse (unlockStates[j]);
			}
		}
		
		// Unlock slot [2,2] always follows the stored life value, whatever the saved string says:
		// a value above 0 unlocks it, and 0 or less locks it.
		if(PlayerGameStatusSys.GetInt(GameDataKey.HelenCurrentLifeValue.ToString()) <= 0)
		{
			Config.propsUnlock[2,2] = false;
		}
		else
		{
			Config.propsUnlock[2,2] = true;
		}
			
		// Brings back the last committed choices. The current array values are passed as defaults,
		// so a first run gets {0, 2, 0, 2}.
		childSelected[0] = PlayerGameStatusSys.GetInt(GameDataKey.Props1.ToString(), childSelected[0]);
		childSelected[1] = PlayerGameStatusSys.GetInt(GameDataKey.Props2.ToString(), childSelected[1]);
		childSelected[2] = PlayerGameStatusSys.GetInt(GameDataKey.Props3.ToString(), childSelected[2]);
		childSelected[3] = PlayerGameStatusSys.GetInt(GameDataKey.Props4.ToString(), childSelected[3]);
		
		// Turns the moto index into a resource name. An index outside 0 to 3 matches no case and
		// leaves Config.moto as it was.
		switch(childSelected[0])
		{
		case 0:
			Config.moto = ResourceName.Moto1;
			break;
		case 1:
			Config.moto = ResourceName.Moto2;
			break;
		case 2:
			Config.moto = ResourceName.Moto3;
			break;
		case 3:
			Config.moto = ResourceName.Moto4;
			break;
		}
	
		// These three are copied without checking unlock flags. The saved values come from Config,
		// which JudgeIsCheckOut only ever sets from unlocked choices.
		Config.casque = childSelected[1];
		Config.driver = childSelected[2];
		Config.exhaustPipe = childSelected[3];

		// The screen opens on the moto category, since currentProps starts at 1, with the saved
		// moto highlighted.
		currentChild = childSelected[0];
		
		// 加载初始的模型
		if(childSelected[0] == 0 && instance1[0] == null)
		{
			GameObject go = GlobalCacheSys.GetGameObjectIgnoreIsUse(ResourceName.Moto1);
			if (go == null)
			{
				go = Resource.GetGameObject(Config.ResourcePath.moto1, OrignalObjectName.Moto1);
				instance1[0] = Instantiate(go) as GameObject; 
				GlobalCacheSys.AddCacheGameObject (instance1[0], ResourceName.Moto1, GlobalCacheType.Other);
				GlobalCacheSys.SetGameObjectIsUsed(instance1[0].GetInstanceID(), false);
				SetMotoRotateEnable(instance1[0]);
			}
		}
		if(childSelected[0] == 1 && instance1[1] == null)
		{
			GameObject go = GlobalCacheSys.GetGameObjectIgnoreIsUse(ResourceName.Moto2);
			if (go == null)
			{
				go = Resource.GetGameObject(Config.ResourcePath.moto2, OrignalObjectName.Moto2);
				instance1[1] = Instantiate(go) as GameObject; 
				GlobalCacheSys.AddCacheGameObject (instance1[1], ResourceName.Moto2, GlobalCacheType.Other);
				GlobalCacheSys.SetGameObjectIsUsed(instance1[1].GetInstanceID(), false);
				SetMotoRotateEnable(instance1[1]);
			}
		}
		if(childSelected[0] == 2 && instance1[2] == null)
		{
			GameObject go = GlobalCacheSys.GetGameObjectIgnoreIsUse(ResourceName.Moto3);
			if (go == null)
			{
				go = Resource.GetGameObject(Config.ResourcePath.moto3, OrignalObjectName.Moto3);
				instance1[2] = Instantiate(go) as GameObject; 
				GlobalCacheSys.AddCacheGameObject (instance1[2], ResourceName.Moto3, GlobalCacheType.Other);
				GlobalCacheSys.SetGameObjectIsUsed(instance1[2].GetInstanceID(), false);
				SetMotoRotateEnable(instance1[2]);
			}
		}
		if(childSelected[0] == 3 && instance1[3] == null)
		{
			GameObject go = GlobalCacheSys.GetGameObjectIgnoreIsUse(ResourceName.Moto4);
			if (go == null)
			{
				go = Resource.GetGameObject(Config.ResourcePath.moto4, OrignalObjectName.Moto4);
				instance1[3] = Instantiate(go) as GameObject; 
				GlobalCacheSys.AddCacheGameObject (instance1[3], ResourceName.Moto4, GlobalCacheType.Other);
				GlobalCacheSys.SetGameObjectIsUsed(instance1[3].GetInstanceID(), false);
				SetMotoRotateEnable(instance1[3]);
			}
		}

		// Shows the loaded moto with the saved helmet, rider and exhaust parts switched on.
		SetMotoShow();

		// 初始化按钮状态为未选中
		btnX10Current = btnX10;
		btnX20Current = btnX20;
		btnX50Current = btnX50;

	}
	
	// Update is called once per frame
	void Update () {
		// 如果是道具界面的话
		if (Config.CurrentMode == GameMode.PropsMode)
		{
			// 摄像机对正摩托
			currentCamera.transform.position = cameraPosition;
			// Update does nothing outside PropsMode. While the shop is open it puts the camera
			// back every frame, handles the back key and turns touches into list scrolling.
			currentCamera.transform.rotation = cameraRotation;
			
			// 返回键
			if (((Application.platform == RuntimePlatform.Android) && Input.GetKeyDown(KeyCode.Escape))
				|| Input.GetKeyDown(KeyCode.Insert))
			{
				// 清空，防止影响ScrollView
				Input.ResetInputAxes();
				// The back key closes the top layer first. Only when neither the list nor the buy
				// panel is open does it save and leave. Saving comes before the scene load because
				// SaveConfigData writes the committed choices and empties the object cache.
				if (isShowCheckList == false && isShowBuyScreen == false)
				{
					// 保存Config数据
					SaveConfigData();
					
					// Scene changes go through a loader: the "ChangeScene" object must exist in
					// this scene, because GameObject.Find returns null otherwise and GetComponent
					// would throw. The target scene and mode are set on it first, and then the
					// loader scene is loaded.
					WaitingSys ws = GameObject.Find("ChangeScene").GetComponent<WaitingSys>();
					ws.SceneName = "HomePage";
					ws.currentMode = GameMode.HomePageMode;
					Application.LoadLevel("ChangeScene");
					DataTrack.CloseTrack();
				
				}
				else if (isShowCheckList == true)
				{
					isShowCheckList = false;
				}
				else if (isShowBuyScreen == true)
				{
					isShowBuyScreen = false;
				}
			}
			
			// 触摸滑动	
			if(Input.touchCount > 0)
			{
				// 开始滑动
				if(Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					// Touch y grows upward while GUI scroll y grows downward, so adding the
					// finger's upward movement moves the list up with the finger.
					scrollPosition.y += Input.GetTouch(0).deltaPosition.y;
					lastDeltaPos = Input.GetTouch(0).deltaPosition;
				}
				else if(Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					// 变化小于阈值则忽略
					if(Mathf.Abs(lastDeltaPos.y) > 20)
					{
						// A release after a drag of more than 20 pixels in the last frame starts a
						// fling at half the last frame's speed. Example: 30 pixels over 0.02 s
						// gives 30 × 0.5 / 0.02 = 750 pixels per second, cut to an int.
						scrollVelocity = (int)(lastDeltaPos.y * 0.5 / Input.GetTouch(0).deltaTime);
					}
					// Cleared so that a later tap with no movement cannot reuse an old drag and
					// start a new fling.
					lastDeltaPos = Vector2.zero;
					timeTouchPhaseEnded = Time.time;
				}
			}
			else if(scrollVelocity != 0)
			{
				// The fling speed drops in a straight line to 0 over inertiaDuration. Example with
				// 750 and 0.5 s: 0.25 s after release t = 0.5, so 375 × deltaTime is added that
				// frame. Lerp clamps t at 1, and the speed is then set to 0 to stop the fling.
				float t = (Time.time - timeTouchPhaseEnded) / inertiaDuration;
				float dtscroll = Mathf.Lerp(scrollVelocity, 0, t);
				scrollPosition.y += dtscroll * Time.deltaTime;
				if (t >= 1)
					scrollVelocity = 0;
			}
		}
	}
	
	/// <summary>
	/// OnGUI can run several times per frame, once for layout, once for repaint and once per input
	/// event. So all lasting state is kept in fields, and locals such as the skill values are
	/// rebuilt on every pass. Nothing is drawn outside PropsMode, so switching Config.CurrentMode
	/// to BuyMode hides the whole screen.
	/// </summary>
	void OnGUI()
	{
		// 如果是道具界面的话
		if (Config.CurrentMode == GameMode.PropsMode)
		{
			// 摩托展示界面
			if (isShowCheckList == false && isShowBuyScreen == false)
			{
				// 购买按钮
				if (GUI.Button(buyBtnRect, string.Empty, buyBtnStyle) && isShowUpgradeDialog == false)
				{
					// The button call comes before the dialog check so the button is still drawn
					// while the dialog is open; only its click is ignored. The same order is used
					// for each gated button below.
					Config.CurrentMode = GameMode.BuyMode;
					DataTrack.TrackView("BuyView");
				}
				
				GUI.DrawTexture(titleBgRect, titleBg);
				GUI.DrawTexture(coinTextureRect, coinTexture);
				// 转换场景到主界面
				if (GUI.Button(HomeBtnRect, string.Empty, homeBtnStyle) && isShowUpgradeDialog == false)
				{
					// 保存Config数据
					SaveConfigData();
					
					WaitingSys ws = GameObject.Find("ChangeScene").GetComponent<WaitingSys>();
					ws.SceneName = "HomePage";
					ws.currentMode = GameMode.HomePageMode;
					Application.LoadLevel("ChangeScene");
					DataTrack.CloseTrack();
				}
				
				// Gold and emerald are read from the store on every pass, so a purchase shows up
				// at once.
				GUI.Label(coinNumRect, PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString()).ToString(), coinNumTopStyle);
				GUI.Label(emeraldTextureRect,emeraldTexture);
				GUI.Label(emeraldNumRect,PlayerGameStatusSys.GetInt(GameDataKey.Emerald.ToString()).ToString(),coinNumTopStyle);
				// 转增道具买更多金币
				if (GUI.Button(new Rect( coinTextureRect.xMin , coinTextureRect.yMin , 150 , 60 ), string.Empty, GUIStyle.none ) && isShowUpgradeDialog == false )
				{
					// A 150×60 pixel hit area with no style, placed over the gold icon, that also
					// opens the buy mode.
					Config.CurrentMode = GameMode.BuyMode;
					DataTrack.TrackView("BuyView");
				}
				
				// 摩托按钮
				GUI.DrawTexture(MotoBtnRect, smallFrame);
				// Each category button is drawn twice: a frame texture under it, and then the
				// button with the icon over it. A click switches the category and makes
				// currentChild that category's saved choice.
				if (GUI.Button(MotoBtnRect, MotoBtn, GUIStyle.none) && isShowUpgradeDialog == false )
				{
					currentProps = 1;
					currentChild = childSelected[0];
					
					// Loading follows the same pattern as in Start, so returning to the moto
					// category can rebuild the moto model before SetMotoShow needs it.
					if(instance1[0] == null)
					{
						GameObject go = GlobalCacheSys.GetGameObjectIgnoreIsUse(ResourceName.Moto1);
						if (go == null)
						{
							go = Resource.GetGameObject(Config.ResourcePath.moto1, OrignalObjectName.Moto1);
							instance1[0] = Instantiate(go) as GameObject; 
							GlobalCacheSys.AddCacheGameObject (instance1[0], ResourceName.Moto1, GlobalCacheType.Other);
							GlobalCacheSys.SetGameObjectIsUsed(instance1[0].GetInstanceID(), false);
							SetMotoRotateEnable(instance1[0]);
						}
					}
					SetMotoShow();
				}
				// 头盔按钮
				GUI.DrawTexture(casqueBtnRect, smallFrame);
				// The helmet, rider and exhaust are not separate models. They are children of the
				// moto model that SetMotoShow switches on and off, so these buttons load nothing.
				if (GUI.Button(casqueBtnRect, casqueBtn, GUIStyle.none) && isShowUpgradeDialog == false )
				{
					currentProps = 2;
					currentChild = childSelected[1];
					SetMotoShow();
				}
				// 车手按钮
				GUI.DrawTexture(driverBtnRect, smallFrame);
				if (GUI.Button(driverBtnRect, driverBtn, GUIStyle.none) && isShowUpgradeDialog == false )
				{
					currentProps = 3;
					currentChild = childSelected[2];
					SetMotoShow();
				}
				// 排气管按钮
				GUI.DrawTexture(exhaustPipeBtnRect, smallFrame);
				if (GUI.Button(exhaustPipeBtnRect, exhaustPipeBtn, GUIStyle.none) && isShowUpgradeDialog == false )
				{
					currentProps = 4;
					currentChild = childSelected[3];
					SetMotoShow();
				}
				// 特技按钮
				GUI.DrawTexture(propsBtnRect, smallFrame);
				// Only the nitrogen model is loaded here, because the item category opens showing
				// slot 0. The other item models are loaded when their slots are picked.
				if (GUI.Button(propsBtnRect, propsBtn, GUIStyle.none) && isShowUpgradeDialog == false )
				{
					currentProps = 5;
					currentChild = childSelected[4];
					
					if(instance5[0] == null)
					{
						GameObject go = GlobalCacheSys.GetGameObjectIgnoreIsUse(ResourceName.Nitrogen);
						if (go == null)
						{
							go = Resource.GetGameObject(Config.ResourcePath.nitrogen, OrignalObjectName.Nitrogen);
							instance5[0] = Instantiate(go) as GameObject; 
							GlobalCacheSys.AddCacheGameObject (instance5[0], ResourceName.Nitrogen, GlobalCacheType.Other);
							GlobalCacheSys.SetGameObjectIsUsed(instance5[0].GetInstanceID(), false);
						}
					}
					
					SetPropsShow();
				}
					
				// 右侧小框
				GUI.DrawTexture(smallFrameRect1, smallFrame);
				GUI.DrawTexture(smallFrameRect2, smallFrame);
				GUI.DrawTexture(smallFrameRect3, smallFrame);
				GUI.DrawTexture(smallFrameRect4, smallFrame);
				// In the helmet and exhaust categories, slot 3 is a reset button, not an item, so
				// choice 2 lights no slot there.
				switch(currentChild)
				{
				case 0:
					GUI.DrawTexture(smallFrameRect1, smallFrameLight);
					break;
				case 1:
					GUI.DrawTexture(smallFrameRect2, smallFrameLight);
					break;
				case 2:
					if(currentProps != 2 && currentProps != 4)
						GUI.DrawTexture(smallFrameRect3, smallFrameLight);
					break;
				case 3:
					GUI.DrawTexture(smallFrameRect4, smallFrameLight);
					break;
				}
				
				// 中央背景
				GUI.DrawTexture(centerBGRect, centerBG);
				
				// These locals are filled only by the rider category further down in this pass,
				// and the upgrade dialog reads them later in the same pass. The gating on
				// isShowUpgradeDialog keeps the rider category in place while the dialog is open.
				int currentSkillLevel = 0;
				int skillPayNum = 0;
				string skillMultipleValue = string.Empty;
				bool isMaxLevel = false;
				
				// 摩托
				switch(currentProps)
				{
				case 1:
					GUI.DrawTexture(MotoBtnRect, smallFrameLight);
					
					// A locked moto can still be picked and previewed. JudgeIsCheckOut then keeps
					// Config.moto on the last unlocked choice and sets isCheckOut, so the checkout
					// button appears.
					if (GUI.Button(smallFrameRect1, props1[0], GUIStyle.none))
					{
						childSelected[0] = 0;
						currentChild = 0;
						
						JudgeIsCheckOut();
						
						if(instance1[0] == null)
						{
							GameObject go = GlobalCacheSys.GetGameObjectIgnoreIsUse(ResourceName.Moto1);
							if (go == null)
							{
								go = Resource.GetGameObject(Config.ResourcePath.moto1, OrignalObjectName.Moto1);
								instance1[0] = Instantiate(go) as GameObject; 
								GlobalCacheSys.AddCacheGameObject (instance1[0], ResourceName.Moto1, GlobalCacheType.Other);
								GlobalCacheSys.SetGameObjectIsUsed(instance1[0].GetInstanceID(), false);
								SetMotoRotateEnable(instance1[0]);
							}
						}
						
						SetMotoShow();
					}
					if (GUI.Button(smallFrameRect2, props1[1], GUIStyle.none))
					{
						childSelected[0] = 1;
						currentChild = 1;
						JudgeIsCheckOut();
						
						if(instance1[1] == null)
						{
							GameObject go = GlobalCacheSys.GetGameObjectIgnoreIsUse(ResourceName.Moto2);
							if (go == null)
							{
								go = Resource.GetGameObject(Config.ResourcePath.moto2, OrignalObjectName.Moto2);
								instance1[1] = Instantiate(go) as GameObject; 
								GlobalCacheSys.AddCacheGameObject (instance1[1], ResourceName.Moto2, GlobalCacheType.Other);
								GlobalCacheSys.SetGameObjectIsUsed(instance1[1].GetInstanceID(), false);
								SetMotoRotateEnable(instance1[1]);
							}
						}
						
						
						SetMotoShow();
					}
					// The price tag is drawn after its button so it sits on top of the icon of a
					// locked slot.
					if(!Config.propsUnlock[0,1])
					{
						GUI.DrawTexture(smallFrameRect2,dollarTexture);
					}
					
					if (GUI.Button(smallFrameRect3, props1[2], GUIStyle.none))
					{
						childSelected[0] = 2;
						currentChild = 2;
						JudgeIsCheckOut();
						
						if(instance1[2] == null)
						{
							GameObject go = GlobalCacheSys.GetGameObjectIgnoreIsUse(ResourceName.Moto3);
							if (go == null)
							{
								go = Resource.GetGameObject(Config.ResourcePath.moto3, OrignalObjectName.Moto3);
								instance1[2] = Instantiate(go) as GameObject; 
								GlobalCacheSys.AddCacheGameObject (instance1[2], ResourceName.Moto3, GlobalCacheType.Other);
								GlobalCacheSys.SetGameObjectIsUsed(instance1[2].GetInstanceID(), false);
								SetMotoRotateEnable(instance1[2]);
							}
						}
						
						SetMotoShow();
					}
					if(!Config.propsUnlock[0,2])
					{
						GUI.DrawTexture(smallFrameRect3,dollarTexture);
					}
					
					if (GUI.Button(smallFrameRect4, props1[3], GUIStyle.none))
					{
						childSelected[0] = 3;
						currentChild = 3;
						JudgeIsCheckOut();
						
						if(instance1[3] == null)
						{
							GameObject go = GlobalCacheSys.GetGameObjectIgnoreIsUse(ResourceName.Moto4);
							if (go == null)
							{
								go = Resource.GetGameObject(Config.ResourcePath.moto4, OrignalObjectName.Moto4);
								instance1[3] = Instantiate(go) as GameObject; 
								GlobalCacheSys.AddCacheGameObject (instance1[3], ResourceName.Moto4, GlobalCacheType.Other);
								GlobalCacheSys.SetGameObjectIsUsed(instance1[3].GetInstanceID(), false);
								SetMotoRotateEnable(instance1[3]);
							}
						}
						
						SetMotoShow();
					}
					if(!Config.propsUnlock[0,3])
					{
						GUI.DrawTexture(smallFrameRect4,dollarTexture);
					}
					
					// The moto skill display depends only on the moto index: choice n fills n + 1
					// of the five bars. Example: choice 2 draws skillBar1 in three slots and
					// skillBar2 in two.
					GUI.DrawTexture(skillMotoTextRect,motoSkillText);
					switch(currentChild)
					{
					case 0:
						GUI.DrawTexture(skillMotoBar1Rect,skillBar1);
						GUI.DrawTexture(skillMotoBar2Rect,skillBar2);
						GUI.DrawTexture(skillMotoBar3Rect,skillBar2);
						GUI.DrawTexture(skillMotoBar4Rect,skillBar2);
						GUI.DrawTexture(skillMotoBar5Rect,skillBar2);
						break;
					case 1:
						GUI.DrawTexture(skillMotoBar1Rect,skillBar1);
						GUI.DrawTexture(skillMotoBar2Rect,skillBar1);
						GUI.DrawTexture(skillMotoBar3Rect,skillBar2);
						GUI.DrawTexture(skillMotoBar4Rect,skillBar2);
						GUI.DrawTexture(skillMotoBar5Rect,skillBar2);
						break;
					case 2:
						GUI.DrawTexture(skillMotoBar1Rect,skillBar1);
						GUI.DrawTexture(skillMotoBar2Rect,skillBar1);
						GUI.DrawTexture(skillMotoBar3Rect,skillBar1);
						GUI.DrawTexture(skillMotoBar4Rect,skillBar2);
						GUI.DrawTexture(skillMotoBar5Rect,skillBar2);
						break;
					case 3:
						GUI.DrawTexture(skillMotoBar1Rect,skillBar1);
						GUI.DrawTexture(skillMotoBar2Rect,skillBar1);
						GUI.DrawTexture(skillMotoBar3Rect,skillBar1);
						GUI.DrawTexture(skillMotoBar4Rect,skillBar1);
						GUI.DrawTexture(skillMotoBar5Rect,skillBar2);
						break;
					}
					
					break;
				case 2:
					GUI.DrawTexture(casqueBtnRect, smallFrameLight);
					
					if (GUI.Button(smallFrameRect1, props2[0], GUIStyle.none))
					{
						childSelected[1] = 0;
						currentChild = 0;
						JudgeIsCheckOut();
						SetMotoShow();
					}
					if (GUI.Button(smallFrameRect2, props2[1], GUIStyle.none))
					{
						childSelected[1] = 1;
						currentChild = 1;
						JudgeIsCheckOut();
						SetMotoShow();
					}
					// Slot 3 is drawn as the reset button and picks helmet 2. In SetMotoShow
					// choice 2 matches neither helmet child, so both are hidden.
					if (GUI.Button(smallFrameRect3, string.Empty, btnRecoveyStyle))
					{
						childSelected[1] = 2;
						currentChild = 2;
						JudgeIsCheckOut();
						SetMotoShow();
					}
					
					// An unlocked helmet shows a fixed "x1" count and a locked one shows the price
					// tag. Slot 3 has neither, because it is the reset button.
					if(!Config.propsUnlock[1,0])
					{
						GUI.DrawTexture(smallFrameRect1,dollarTexture);	
					}
					else
					{
						GUI.Label(new Rect( smallFrameRect1.xMax - 50 * MyGUIConfig.scalingX, 
							smallFrameRect1.yMax - 50 * MyGUIConfig.scalingY, 
							30 * MyGUIConfig.scalingX, 
							30 * MyGUIConfig.scalingY ), "x1", propsTotalStyle);
					}
					if(!Config.propsUnlock[1,1])
					{
						GUI.DrawTexture(smallFrameRect2,dollarTexture);	
					}
					else
					{
						GUI.Label(new Rect( smallFrameRect2.xMax - 50 * MyGUIConfig.scalingX, 
							smallFrameRect2.yMax - 50 * MyGUIConfig.scalingY, 
							30 * MyGUIConfig.scalingX, 
							30 * MyGUIConfig.scalingY ), "x1", propsTotalStyle);
					}
					
					break;
				case 3:
					GUI.DrawTexture(driverBtnRect, smallFrameLight);
					
					// Unlike the other categories, the rider slots ignore clicks while the upgrade
					// dialog is open, so currentChild cannot change under the dialog.
					if (GUI.Button(smallFrameRect1, props3[0], GUIStyle.none) && isShowUpgradeDialog == false )
					{
						childSelected[2] = 0;
						currentChild = 0;
						JudgeIsCheckOut();
						SetMotoShow();
					}
					if (GUI.Button(smallFrameRect2, props3[1], GUIStyle.none) && isShowUpgradeDialog == false )
					{
						childSelected[2] = 1;
						currentChild = 1;
						JudgeIsCheckOut();
						SetMotoShow();
					}
					if(!Config.propsUnlock[2,1])
					{
						GUI.DrawTexture(smallFrameRect2, dollarTexture);
					}
					if (GUI.Button(smallFrameRect3, props3[2], GUIStyle.none) && isShowUpgradeDialog == false )
					{
						childSelected[2] = 2;
						currentChild = 2;
						JudgeIsCheckOut();
						SetMotoShow();
					}
					// The lock icon is shown only while rider 2 is locked and the stored life
					// value is 0 or less. Start ties the unlock flag to that same value.
					if(!Config.propsUnlock[2,2])
					{
						if(PlayerGameStatusSys.GetInt(GameDataKey.HelenCurrentLifeValue.ToString()) <= 0)
						{
							GUI.DrawTexture(smallFrameRect3, lockTexture);
						}
					
					}
					// 技能展示
					currentSkillLevel = 0;
					skillPayNum = 0;
					skillMultipleValue = string.Empty;
					isMaxLevel = false;
					switch(currentChild)
					{
					case 0:
						GUI.DrawTexture(skillTextRect,skillText1);
						currentSkillLevel = PlayerGameStatusSys.GetInt(GameDataKey.driverSkillsZhang.ToString());
						// Both arrays are indexed at the next level, capped at the last entry. If
						// the arrays had 6 entries, level 2 would read index 3; level 5 would read
						// index 5 and set isMaxLevel, because 5 + 1 > 5.
						skillMultipleValue = Config.driverSkillsZhang[currentSkillLevel >= Config.driverSkillsZhang.Length - 1 ? currentSkillLevel: (currentSkillLevel+1)];
						skillPayNum = Config.driverSkillsZhangUpgrade[currentSkillLevel >= Config.driverSkillsZhang.Length - 1 ? currentSkillLevel: (currentSkillLevel+1)];
						if(currentSkillLevel+1 > Config.driverSkillsZhang.Length - 1)
						{
							isMaxLevel = true;
						}
						break;
					case 1:
						GUI.DrawTexture(skillTextRect,skillText2);
						currentSkillLevel = PlayerGameStatusSys.GetInt(GameDataKey.driverSkillsXue.ToString());
						skillMultipleValue = Config.driverSkillsXue[currentSkillLevel >= Config.driverSkillsXue.Length - 1 ? currentSkillLevel: (currentSkillLevel+1)];
						skillPayNum = Config.driverSkillsXueUpgrade[currentSkillLevel >= Config.driverSkillsXue.Length - 1 ? currentSkillLevel: (currentSkillLevel+1)];
						if(currentSkillLevel+1 > Config.driverSkillsXue.Length - 1)
						{
							isMaxLevel = true;
						}
						break;
					case 2:
						GUI.DrawTexture(skillTextRect,skillText3);
						currentSkillLevel = PlayerGameStatusSys.GetInt(GameDataKey.driverSkillsWei.ToString());
						skillMultipleValue = Config.driverSkillsWei[currentSkillLevel >= Config.driverSkillsWei.Length - 1 ? currentSkillLevel: (currentSkillLevel+1)];
						skillPayNum = Config.driverSkillsWeiUpgrade[currentSkillLevel >= Config.driverSkillsWei.Length - 1 ? currentSkillLevel: (currentSkillLevel+1)];
						if(currentSkillLevel+1 > Config.driverSkillsWei.Length - 1)
						{
							isMaxLevel = true;
						}
						break;
					}
					
					// Level n fills the first n of the five bar slots with skillBar1 and leaves
					// the rest as skillBar2. Example: level 3 gives three filled bars and two
					// empty ones. Levels above 5 look the same as 5.
					if(currentSkillLevel >= 1)
					{
						GUI.DrawTexture(skillBar1Rect,skillBar1);
					}
					else
					{
						GUI.DrawTexture(skillBar1Rect,skillBar2);
					}
					if(currentSkillLevel >= 2)
					{
						GUI.DrawTexture(skillBar2Rect,skillBar1);
					}
					else
					{
						GUI.DrawTexture(skillBar2Rect,skillBar2);
					}
					if(currentSkillLevel >= 3)
					{
						GUI.DrawTexture(skillBar3Rect,skillBar1);
					}
					else
					{
						GUI.DrawTexture(skillBar3Rect,skillBar2);
					}
					if(currentSkillLevel >= 4)
					{
						GUI.DrawTexture(skillBar4Rect,skillBar1);
					}
					else
					{
						GUI.DrawTexture(skillBar4Rect,skillBar2);
					}
					if(currentSkillLevel >= 5)
					{
						GUI.DrawTexture(skillBar5Rect,skillBar1);
					}
					else
					{
						GUI.DrawTexture(skillBar5Rect,skillBar2);
					}
					
					// 下一等级
					GUI.Label(skillNextNumRect,skillMultipleValue,propsTotalStyle);
					
					// 提升
					if(GUI.Button(skillUpgradeBtnRect,string.Empty,skillUpgradeBtnStyle) && isShowUpgradeDialog == false && !isMaxLevel)
					{
						// The dialog opens only when the button is clicked, no dialog is open yet
						// and a higher level exists.
						isShowUpgradeDialog = true;
					}
					break;
					
				case 4:
					// The exhaust slots behave like the helmet slots. Slot 3 resets to choice 2,
					// which in SetMotoShow shows the paiqiguan01 children.
					GUI.DrawTexture(exhaustPipeBtnRect, smallFrameLight);
					
					if (GUI.Button(smallFrameRect1, props4[0], GUIStyle.none))
					{
						childSelected[3] = 0;
						currentChild = 0;
						JudgeIsCheckOut();
						SetMotoShow();
					}
					if(!Config.propsUnlock[3,0])
					{
						GUI.DrawTexture(smallFrameRect1, dollarTexture);
					}
					if (GUI.Button(smallFrameRect2, props4[1], GUIStyle.none))
					{
						childSelected[3] = 1;
						currentChild = 1;
						JudgeIsCheckOut();
						SetMotoShow();
					}
					if(!Config.propsUnlock[3,1])
					{
						GUI.DrawTexture(smallFrameRect2, dollarTexture);
					}
					if (GUI.Button(smallFrameRect3, string.Empty, btnRecoveyStyle))
					{
						childSelected[3] = 2;
						currentChild = 2;
						JudgeIsCheckOut();
						SetMotoShow();
					}
					break;
					
				// Picking an item slot records the choice and loads that item's model the first
				// time it is needed. SetPropsShow then hides the moto and restores the quantity
				// buttons for that item.
				case 5:
					GUI.DrawTexture(propsBtnRect, smallFrameLight);
					
					if (GUI.Button(smallFrameRect1, props5[0], GUIStyle.none))
					{
						childSelected[4] = 0;
						currentChild = 0;
						if(instance5[0] == null)
						{
							GameObject go = GlobalCacheSys.GetGameObjectIgnoreIsUse(ResourceName.Nitrogen);
							if (go == null)
							{
								go = Resource.GetGameObject(Config.ResourcePath.nitrogen, OrignalObjectName.Nitrogen);
								instance5[0] = Instantiate(go) as GameObject; 
								GlobalCacheSys.AddCacheGameObject (instance5[0], ResourceName.Nitrogen, GlobalCacheType.Other);
								GlobalCacheSys.SetGameObjectIsUsed(instance5[0].GetInstanceID(), false);
							}
						}
						
						SetPropsShow();
					}
					if (GUI.Button(smallFrameRect2, props5[1], GUIStyle.none))
					{
						childSelected[4] = 1;
						currentChild = 1;
						if(instance5[1] == null)
						{
							GameObject go = GlobalCacheSys.GetGameObjectIgnoreIsUse(ResourceName.Magnet);
							if (go == null)
							{
								go = Resource.GetGameObject(Config.ResourcePath.magnet, OrignalObjectName.Magnet);
								instance5[1] = Instantiate(go) as GameObject; 
								GlobalCacheSys.AddCacheGameObject (instance5[1], ResourceName.Magnet, GlobalCacheType.Other);
								GlobalCacheSys.SetGameObjectIsUsed(instance5[1].GetInstanceID(), false);
							}
						}
						
						
						SetPropsShow();
					}
					if (GUI.Button(smallFrameRect3, props5[2], GUIStyle.none))
					{
						childSelected[4] = 2;
						currentChild = 2;
						if(instance5[2] == null)
						{
							GameObject go = GlobalCacheSys.GetGameObjectIgnoreIsUse(ResourceName.Invincible);
							if (go == null)
							{
								go = Resource.GetGameObject(Config.ResourcePath.invincible, OrignalObjectName.Invincible);
								instance5[2] = Instantiate(go) as GameObject; 
								GlobalCacheSys.AddCacheGameObject (instance5[2], ResourceName.Invincible, GlobalCacheType.Other);
								GlobalCacheSys.SetGameObjectIsUsed(instance5[2].GetInstanceID(), false);
							}
						}
						
						SetPropsShow();
					}
					if (GUI.Button(smallFrameRect4, props5[3], GUIStyle.none))
					{
						childSelected[4] = 3;
						currentChild = 3;
						if(instance5[3] == null)
						{
							GameObject go = GlobalCacheSys.GetGameObjectIgnoreIsUse(ResourceName.Time);
							if (go == null)
							{
								go = Resource.GetGameObject(Config.ResourcePath.time, OrignalObjectName.Time);
								instance5[3] = Instantiate(go) as GameObject; 
								GlobalCacheSys.AddCacheGameObject (instance5[3], ResourceName.Time, GlobalCacheType.Other);
								GlobalCacheSys.SetGameObjectIsUsed(instance5[3].GetInstanceID(), false);
							}
						}
						
						
						SetPropsShow();
					}
					

					
					// Owned counts come from the store under the ItemType names. Each label sits
					// at the bottom-right of its slot, and all four use smallFrameRect1's bottom
					// because the slots share one row.
					GUI.Label(new Rect( smallFrameRect1.xMax - 50 * MyGUIConfig.scalingX, 
						smallFrameRect1.yMax - 50 * MyGUIConfig.scalingY, 
						30 * MyGUIConfig.scalingX, 
						30 * MyGUIConfig.scalingY ), "x" + PlayerGameStatusSys.GetInt(ItemType.Nitrogen.ToString()).ToString(), propsTotalStyle);
					GUI.Label(new Rect( smallFrameRect2.xMax - 50 * MyGUIConfig.scalingX, 
						smallFrameRect1.yMax - 50 * MyGUIConfig.scalingY, 
						30 * MyGUIConfig.scalingX, 
						30 * MyGUIConfig.scalingY ), "x" + PlayerGameStatusSys.GetInt(ItemType.Lodestone.ToString()).ToString(), propsTotalStyle);
					GUI.Label(new Rect( smallFrameRect3.xMax - 50 * MyGUIConfig.scalingX, 
						smallFrameRect1.yMax - 50 * MyGUIConfig.scalingY, 
						30 * MyGUIConfig.scalingX, 
						30 * MyGUIConfig.scalingY ), "x" + PlayerGameStatusSys.GetInt(ItemType.Invincible.ToString()).ToString(), propsTotalStyle);
					GUI.Label(new Rect( smallFrameRect4.xMax - 50 * MyGUIConfig.scalingX, 
						smallFrameRect1.yMax - 50 * MyGUIConfig.scalingY, 
						30 * MyGUIConfig.scalingX, 
						30 * MyGUIConfig.scalingY ), "x" + PlayerGameStatusSys.GetInt(ItemType.Time.ToString()).ToString(), propsTotalStyle);
					
					// The three buttons put 5, 10 or 20 of the shown item in the cart at the price
					// in propsPrice[currentChild, 0, 1 or 2], and reset the other two buttons.
					// Clicking a selected button again keeps it selected. Example: the middle
					// button sets 10 at propsPrice[currentChild, 1].
					if (GUI.Button(btnX10Rect, btnX10Current, GUIStyle.none))
					{
						if (btnX10Current == btnX10)
						{
							btnX10Current = btnX10Select;
						}
						btnX20Current = btnX20;
						btnX50Current = btnX50;
						propsTotalNumber[currentChild] = 5;	
						propsTotalPrice[currentChild] = Config.propsPrice[currentChild,0];
						
						JudgeIsCheckOut();
					}
					if (GUI.Button(btnX20Rect, btnX20Current, GUIStyle.none))
					{
						if (btnX20Current == btnX20)
						{
							btnX20Current = btnX20Select;
						}
						btnX10Current = btnX10;
						btnX50Current = btnX50;
						propsTotalNumber[currentChild] = 10;
						propsTotalPrice[currentChild] = Config.propsPrice[currentChild,1];
						
						
						JudgeIsCheckOut();
					}
					if (GUI.Button(btnX50Rect, btnX50Current, GUIStyle.none))
					{
						if (btnX50Current == btnX50)
						{
							btnX50Current = btnX50Select;
						}
						btnX10Current = btnX10;
						btnX20Current = btnX20;
						propsTotalNumber[currentChild] = 20;
						propsTotalPrice[currentChild] = Config.propsPrice[currentChild,2];
						JudgeIsCheckOut();
					}
					// Removes only the shown item from the cart. JudgeIsCheckOut then switches
					// back to the start-ride button once nothing else is pending.
					if (GUI.Button(btnClearRect, string.Empty, btnClearStyle))
					{
						btnX10Current = btnX10;
						btnX20Current = btnX20;
						btnX50Current = btnX50;
						propsTotalNumber[currentChild] = 0;
						propsTotalPrice[currentChild] = 0;
						
						JudgeIsCheckOut();
					}
					break;
				}
				
				// 出厂按钮
				if (isCheckOut == true)
				{
					// Opening the checkout ticks all eight rows and scrolls the list to the top,
					// so by default every pending change is bought.
					if (GUI.Button(checkOutBtnRect, string.Empty, checkOutBtnStyle))
					{
						isShowCheckList = true;
						
						for(int i = 0; i < checkListChildIsHook.Length; i++)
						{
							checkListChildIsHook[i] = true;
						}
						scrollPosition = Vector2.zero;
					}
				}
				else
				{
					// With nothing to pay for, the shared button saves and goes to the HomePage
					// scene with MissionMode set on the loader.
					if (GUI.Button(checkOutBtnRect, string.Empty, rockBtnStyle))
					{
						// 保存Config数据
 						SaveConfigData();
						
						WaitingSys ws = GameObject.Find("ChangeScene").GetComponent<WaitingSys>();
						ws.SceneName = "HomePage";
						ws.currentMode = GameMode.MissionMode;
						Application.LoadLevel("ChangeScene");
						DataTrack.CloseTrack();
					}
				}
				
				// 显示每个道具的解释
				switch(currentProps)
				{
				// The description is rebuilt on every pass from currentProps and currentChild. For
				// a locked choice it adds the unlock price from Config.unlockCoins[category,
				// slot].
				case 1:
					switch(currentChild)
					{
					case 0:
						description = "幸福摩托：入门级摩托。\n\n启动速度：40km/h，最高速：80km/h。";
						break;
					case 1:
						description = "猎豹摩托：以车身长而稳健而闻名。\n\n启动速度：45km/h，最高速：85km/h。";
						if(!Config.propsUnlock[0,1])
						{
							description += "\n\n解锁条件：" + Config.unlockCoins[0,currentChild].ToString() + "金币";
						}
						break;
					case 2:
						description = "大熊摩托：仿美国骑警摩托，速度快而稳\n\n启动速度：50km/h，最高速：90km/h。";
						if(!Config.propsUnlock[0,2])
						{
							description += "\n\n解锁条件：" + Config.unlockCoins[0,currentChild].ToString() + "金币";
						}
						break;
					case 3:
						description = "沙漠王子：宝牛公司的最新力做，小巧，灵活，加速能力强。飚车一族最爱。和威廉张配合使用更具威效。\n\n启动速度：60km/h，最高速：100km/h。";
						if(!Config.propsUnlock[0,3])
						{
							description += "\n\n解锁条件：" + Config.unlockCoins[0,currentChild].ToString() + "金币";
						}
						break;
					}
					break;
				case 2:
					switch(currentChild)
					{
					case 0:
						description = "      红色诱惑：抵御一次车辆撞击。\n      最多拥有 1 个。\n\n      价格：" + Config.unlockCoins[1,currentChild].ToString() + " 金币/个";
						break;
					case 1:
						description = "      蓝色堡垒：抵御两次车辆撞击。\n      最多拥有 1 个。\n\n      价格：" + Config.unlockCoins[1,currentChild].ToString() + " 金币/个";
						break;
					default:
						description = "      购买头盔，可以增加生命。";
						break;
					}
					break;
				case 3:
					switch(currentChild)
					{
					case 0:
						// 如果解说文字大于4行则会盖住下方技能波段
						description = "威廉•张：182cm，90kg，B血型，金牛座\n\n空手道教练，曾加入某暴力集团，后退出。喜欢摩托飙车，把公路飞驰看做最大乐趣。最喜欢威士忌与美女。酷爱沙漠王子\n\n特殊技能：驾驶沙漠王子， 得分奖励 " + Config.driverSkillsZhang[PlayerGameStatusSys.GetInt(GameDataKey.driverSkillsZhang.ToString())];
						break;
					case 1:
						description = "萝莉•薛：165cm，48kg，O血型，猎户座\n\n从小乖乖女，尤其喜爱小动物。大学时突变为暴力女。以极限超车为最高乐趣，以单车游世界为职业。\n\n特殊技能：极限超车得分 x " + Config.driverSkillsXue[PlayerGameStatusSys.GetInt(GameDataKey.driverSkillsXue.ToString())];
						if(!Config.propsUnlock[2,1])
						{
							description += "\n解锁条件：" + Config.unlockCoins[2,currentChild].ToString() + "金币";
						}
						break;
					case 2:
						// This rider's text includes the stored life value. While that value is 0
						// or less, it also adds the unlock options, with the price from
						// unlockCoins[2,2].
						description = "海伦•韦：172cm，60kg，AB型，处女座\n生命力：" + PlayerGameStatusSys.GetInt(GameDataKey.HelenCurrentLifeValue.ToString()).ToString() + "\n\n金发美女。以极速为己任，导至常常需要救护车急救。血型为罕见的RH阴性AB型。摩托小组数次飞车将珍贵的配对血送到。\n\n特殊技能：最高速时得分值 x " + Config.driverSkillsWei[PlayerGameStatusSys.GetInt(GameDataKey.driverSkillsWei.ToString())];
						if(PlayerGameStatusSys.GetInt(GameDataKey.HelenCurrentLifeValue.ToString()) <= 0)
						{
							description += "\n解锁条件：完成一次救护车任务，\n                   或者支付" + Config.unlockCoins[2,currentChild].ToString() + "金币。";
						}
						break;
					}
					break;
				case 4:
					switch(currentChild)
					{
					case 0:
						description = "AE 拉风管：新手第一次改装必备品。";
						if(!Config.propsUnlock[3,0])
						{
							description += "\n\n解锁条件：" + Config.unlockCoins[3,currentChild].ToString() + "金币";
						}
						break;
					case 1:
						description = "皮卡拉风管：超大声响，皮卡功率。";
						if(!Config.propsUnlock[3,1])
						{
							description += "\n\n解锁条件：" + Config.unlockCoins[3,currentChild].ToString() + "金币";
						}
						break;
					default:
						description = "购买排气管，让你的摩托更加拉风。";
						break;
					}
					break;
				case 5:
					switch(currentChild)
					{
					case 0:
						description = "超级氮气：瞬间加速10秒，加速时无敌。";
						break;
					case 1:
						description = "吸金石：吸附赛道金币，持续20秒。";
						break;
					case 2:
						description = "无敌盾牌：无敌穿越状态 12秒。";
						break;
					case 3:
						description = "时间静止：固定时间任务，可延长时间15秒。";
						break;
					}
					// Items in the cart add a price line. Example: 10 units priced at P give
					// "价格：P金币/10个".
					if(propsTotalNumber[currentChild] > 0)
					{
						description += "\n\n价格：" + propsTotalPrice[currentChild].ToString() + "金币/" + propsTotalNumber[currentChild].ToString() + "个";
					}
					break;
				}
				
				// 下方说明
				// 海伦（避免技能文字不起来）
				if(currentProps == 3 && currentChild == 2)
				{
					// This rider's longer text uses the top-anchored style and starts 20 scaled
					// units lower, so it grows downward from a fixed line.
					GUI.Label(descriptionRectHelen, description, descriptionStyleHelen);
				}
				else
				{
					GUI.Label(descriptionRect, description, descriptionStyle);
				}
				
				// 技能提升按钮
				if(isShowUpgradeDialog)
				{
					// The dialog covers the whole screen with skillUpgradeBG and is drawn after
					// the picker, so it sits on top of it.
					GUI.DrawTexture(mainBGPosition,skillUpgradeBG);
					
					string upgradeString = string.Empty;
					int upgradeNum = 0;
					switch(currentChild)
					{
					case 0:
						upgradeString = "技能升级：驾驶沙漠王子\n50000米后，得分奖励提升至" + skillMultipleValue;
						// The cost shown here is read at the next level with no cap. The dialog
						// can only open below the max level, so current level + 1 is a valid
						// index.
						upgradeNum = Config.driverSkillsZhangUpgrade[PlayerGameStatusSys.GetInt(GameDataKey.driverSkillsZhang.ToString())+1];
						break;
					case 1:
						upgradeString = "技能升级：极限超车得分提升至 x " + skillMultipleValue;
						upgradeNum = Config.driverSkillsXueUpgrade[PlayerGameStatusSys.GetInt(GameDataKey.driverSkillsXue.ToString())+1];
						break;
					case 2:
						upgradeString = "技能升级：最高速时得分值提升至 x " + skillMultipleValue;
						upgradeNum = Config.driverSkillsWeiUpgrade[PlayerGameStatusSys.GetInt(GameDataKey.driverSkillsWei.ToString())+1];
						break;
					}
					
					upgradeString += "\n需要" + upgradeNum.ToString() + "金币，是否提升？";
					GUI.Label(upgradeInfoRect,upgradeString,upgradeInfoStyle);
					
					// 确认
					if(GUI.Button(skillUpgradeOKRect,string.Empty,skillUpgradeOKStyle))
					{
						// Charges skillPayNum, the price worked out earlier in this pass. Example:
						// a price of 3000 with 1200 gold closes the dialog and opens the buy panel
						// asking for 1800.
						int currentCoin = PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString());
						
						if(skillPayNum > currentCoin)
						{
							isShowBuyScreen = true;
							needMoreCoin = skillPayNum - currentCoin;
							isShowUpgradeDialog = false;
						}
						else
						{
							isShowUpgradeDialog = false;
							
							switch(currentChild)
							{
							case 0:
								// Raises the rider's stored skill level by one. The next pass
								// reads the new level, so the bars and next value update at once.
								PlayerGameStatusSys.SetInt(GameDataKey.driverSkillsZhang.ToString(), PlayerGameStatusSys.GetInt(GameDataKey.driverSkillsZhang.ToString())+1);
								break;
							case 1:
								PlayerGameStatusSys.SetInt(GameDataKey.driverSkillsXue.ToString(), PlayerGameStatusSys.GetInt(GameDataKey.driverSkillsXue.ToString())+1);
								break;
							case 2:
								PlayerGameStatusSys.SetInt(GameDataKey.driverSkillsWei.ToString(), PlayerGameStatusSys.GetInt(GameDataKey.driverSkillsWei.ToString())+1);
								break;
							}
							
							// The gold is taken only after the level has risen, and Flush writes
							// both changes to storage.
							PlayerGameStatusSys.SetInt(GameDataKey.Gold.ToString(), currentCoin - skillPayNum);
							PlayerGameStatusSys.Flush();
						}
					
					}
					
					// 取消
					if(GUI.Button(skillUpgradeCancelRect,string.Empty,skillUpgradeCancelStyle))
					{
						// Closes the dialog with nothing changed.
						isShowUpgradeDialog = false;
					}
				}
			}
			
			// 列表Layout
			if (isShowCheckList == true && isShowBuyScreen == false)
			{
				// 背景
				GUI.DrawTextureWithTexCoords(mainBGPosition, mainBG, MyGUIConfig.standardBGCoords);
				
				// 列表背景
				GUI.DrawTexture(listBGRect, listBG);
				// 列表当中的金币
				GUI.DrawTexture(listCoinTextureRect, coinTexture);
				// The checkout list draws over the picker's place with the cropped background.
				// This branch does not run while the buy panel is open.
				GUI.Label(listCoinNumRect, PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString()).ToString(), coinNumStyle);
				
				// BeginScrollView takes the scroll offset that Update changed from touches, clamps
				// it to the content and returns it, so both paths share one value.
				scrollPosition = GUI.BeginScrollView(scrollRect, scrollPosition, viewRect, false, true);
				
				// j counts the rows drawn so far, and each row sits j × 133 scaled units below row
				// 0. Rows with nothing pending are skipped, so the list has no gaps. Example: if
				// only the helmet and nitrogen are pending, the helmet is row 0 and nitrogen is
				// row 1. The total is reset and summed again on each pass.
				int j = 0;
				int dValue = 133;
				// 购物车总数
				checkOutTotalCoin = 0;
		
				// 摩托
				if(!Config.propsUnlock[0,childSelected[0]])
				{
					// A row is listed only if the chosen moto is still locked. Its image, name,
					// price and tick rectangles are fixed offsets from the row's rectangle.
					listFrameRect = new Rect(listFrameRect0.xMin, listFrameRect0.yMin + j * dValue * MyGUIConfig.scalingY, listFrameRect0.width, listFrameRect0.height);
				
					listSmallFrameRect = new Rect(listFrameRect.xMin + 1 * MyGUIConfig.scalingX, listFrameRect.yMin + 2 * MyGUIConfig.scalingY, smallFrame.width * MyGUIConfig.scalingX, smallFrame.height * MyGUIConfig.scalingY);
					listNameRect = new Rect(listFrameRect.xMin + 150 * MyGUIConfig.scalingX, listFrameRect.yMin + 20 * MyGUIConfig.scalingY, 100 * MyGUIConfig.scalingX, 40 * MyGUIConfig.scalingY);
					listNumberRect = new Rect(listFrameRect.xMin + 245 * MyGUIConfig.scalingX, listFrameRect.yMin + 67 * MyGUIConfig.scalingY, 80 * MyGUIConfig.scalingX, 30 * MyGUIConfig.scalingY);
					listHookRect = new Rect(listFrameRect.xMin + 460 * MyGUIConfig.scalingX, listFrameRect.yMin + 25 * MyGUIConfig.scalingY, listHook.width * MyGUIConfig.scalingX, listHook.height * MyGUIConfig.scalingY);
				
					
					// The whole row is an invisible button that flips the tick. The frame texture
					// is drawn again after it, so the row looks the same ticked or not, apart from
					// the tick mark.
					if(GUI.Button(listFrameRect, listFrame, GUIStyle.none))
					{
						checkListChildIsHook[0] = !checkListChildIsHook[0];
						
					}
					GUI.DrawTexture(listFrameRect, listFrame);
					GUI.DrawTexture(listSmallFrameRect, smallFrame);
					GUI.DrawTexture(listSmallFrameRect, props1[childSelected[0]]);
					GUI.Label(listNameRect,"摩托车",nameStyle);
					// The row's price is the unlock price of the chosen moto.
					GUI.Label(listNumberRect, Config.unlockCoins[0,childSelected[0]].ToString(), coinNumStyle);
					if(checkListChildIsHook[0])
					{
						GUI.DrawTexture(listHookRect, listHook);
					}
					
					if(checkListChildIsHook[0])
					{
						// Only ticked rows count toward the total. It is summed again on every
						// pass, so unticking a row lowers the total at once.
						checkOutTotalCoin += Config.unlockCoins[0,childSelected[0]]; 
					}
					j++;
				}
				
				// 头盔
				if(!Config.propsUnlock[1,childSelected[1]])
				{
					listFrameRect = new Rect(listFrameRect0.xMin, listFrameRect0.yMin + j * dValue * MyGUIConfig.scalingY, listFrameRect0.width, listFrameRect0.height);
				
					listSmallFrameRect = new Rect(listFrameRect.xMin + 1 * MyGUIConfig.scalingX, listFrameRect.yMin + 2 * MyGUIConfig.scalingY, smallFrame.width * MyGUIConfig.scalingX, smallFrame.height * MyGUIConfig.scalingY);
					listNameRect = new Rect(listFrameRect.xMin + 150 * MyGUIConfig.scalingX, listFrameRect.yMin + 20 * MyGUIConfig.scalingY, 100 * MyGUIConfig.scalingX, 40 * MyGUIConfig.scalingY);
					listNumberRect = new Rect(listFrameRect.xMin + 245 * MyGUIConfig.scalingX, listFrameRect.yMin + 67 * MyGUIConfig.scalingY, 80 * MyGUIConfig.scalingX, 30 * MyGUIConfig.scalingY);
					listHookRect = new Rect(listFrameRect.xMin + 460 * MyGUIConfig.scalingX, listFrameRect.yMin + 25 * MyGUIConfig.scalingY, listHook.width * MyGUIConfig.scalingX, listHook.height * MyGUIConfig.scalingY);
				
					if(GUI.Button(listFrameRect, listFrame, GUIStyle.none))
					{
						checkListChildIsHook[1] = !checkListChildIsHook[1];

					}
					GUI.DrawTexture(listFrameRect, listFrame);
					GUI.DrawTexture(listSmallFrameRect, smallFrame);
					GUI.DrawTexture(listSmallFrameRect, props2[childSelected[1]]);
					GUI.Label(listNameRect,"头盔",nameStyle);
					GUI.Label(listNumberRect, Config.unlockCoins[1,childSelected[1]].ToString(), coinNumStyle);
					if(checkListChildIsHook[1])
					{
						GUI.DrawTexture(listHookRect, listHook);
					}
					
					if(checkListChildIsHook[1])
					{
						checkOutTotalCoin += Config.unlockCoins[1,childSelected[1]]; 
					}
					j++;
				}
				
				// 车手
				if(!Config.propsUnlock[2,childSelected[2]])
				{
					listFrameRect = new Rect(listFrameRect0.xMin, listFrameRect0.yMin + j * dValue * MyGUIConfig.scalingY, listFrameRect0.width, listFrameRect0.height);
				
					listSmallFrameRect = new Rect(listFrameRect.xMin + 1 * MyGUIConfig.scalingX, listFrameRect.yMin + 2 * MyGUIConfig.scalingY, smallFrame.width * MyGUIConfig.scalingX, smallFrame.height * MyGUIConfig.scalingY);
					listNameRect = new Rect(listFrameRect.xMin + 150 * MyGUIConfig.scalingX, listFrameRect.yMin + 20 * MyGUIConfig.scalingY, 100 * MyGUIConfig.scalingX, 40 * MyGUIConfig.scalingY);
					listNumberRect = new Rect(listFrameRect.xMin + 245 * MyGUIConfig.scalingX, listFrameRect.yMin + 67 * MyGUIConfig.scalingY, 80 * MyGUIConfig.scalingX, 30 * MyGUIConfig.scalingY);
					listHookRect = new Rect(listFrameRect.xMin + 460 * MyGUIConfig.scalingX, listFrameRect.yMin + 25 * MyGUIConfig.scalingY, listHook.width * MyGUIConfig.scalingX, listHook.height * MyGUIConfig.scalingY);
				
					if(GUI.Button(listFrameRect, listFrame, GUIStyle.none))
					{
						checkListChildIsHook[2] = !checkListChildIsHook[2];

					}
					GUI.DrawTexture(listFrameRect, listFrame);
					GUI.DrawTexture(listSmallFrameRect, smallFrame);
					GUI.DrawTexture(listSmallFrameRect, props3[childSelected[2]]);
					GUI.Label(listNameRect,"车手",nameStyle);
					GUI.Label(listNumberRect, Config.unlockCoins[2,childSelected[2]].ToString(), coinNumStyle);
					if(checkListChildIsHook[2])
					{
						GUI.DrawTexture(listHookRect, listHook);
					}
					if(checkListChildIsHook[2])
					{
						checkOutTotalCoin += Config.unlockCoins[2,childSelected[2]]; 
					}
					j++;
				}
				
				// 排气管
				if(!Config.propsUnlock[3,childSelected[3]])
				{
					listFrameRect = new Rect(listFrameRect0.xMin, listFrameRect0.yMin + j * dValue * MyGUIConfig.scalingY, listFrameRect0.width, listFrameRect0.height);
				
					listSmallFrameRect = new Rect(listFrameRect.xMin + 1 * MyGUIConfig.scalingX, listFrameRect.yMin + 2 * MyGUIConfig.scalingY, smallFrame.width * MyGUIConfig.scalingX, smallFrame.height * MyGUIConfig.scalingY);
					listNameRect = new Rect(listFrameRect.xMin + 150 * MyGUIConfig.scalingX, listFrameRect.yMin + 20 * MyGUIConfig.scalingY, 100 * MyGUIConfig.scalingX, 40 * MyGUIConfig.scalingY);
					listNumberRect = new Rect(listFrameRect.xMin + 245 * MyGUIConfig.scalingX, listFrameRect.yMin + 67 * MyGUIConfig.scalingY, 80 * MyGUIConfig.scalingX, 30 * MyGUIConfig.scalingY);
					listHookRect = new Rect(listFrameRect.xMin + 460 * MyGUIConfig.scalingX, listFrameRect.yMin + 25 * MyGUIConfig.scalingY, listHook.width * MyGUIConfig.scalingX, listHook.height * MyGUIConfig.scalingY);
				
					if(GUI.Button(listFrameRect, listFrame, GUIStyle.none))
					{
						checkListChildIsHook[3] = !checkListChildIsHook[3];

					}
					GUI.DrawTexture(listFrameRect, listFrame);
					GUI.DrawTexture(listSmallFrameRect, smallFrame);
					GUI.DrawTexture(listSmallFrameRect, props4[childSelected[3]]);
					GUI.Label(listNameRect,"排气管",nameStyle);
					GUI.Label(listNumberRect, Config.unlockCoins[3,childSelected[3]].ToString(), coinNumStyle);
					if(checkListChildIsHook[3])
					{
						GUI.DrawTexture(listHookRect, listHook);
					}
					if(checkListChildIsHook[3])
					{
						checkOutTotalCoin += Config.unlockCoins[3,childSelected[3]]; 
					}
					j++;
				}
				
				// 氮气
				if(propsTotalNumber[0] > 0)
				{
					// Item rows use hook indices 4 to 7 and show the cart price from
					// propsTotalPrice rather than an unlock price.
					listFrameRect = new Rect(listFrameRect0.xMin, listFrameRect0.yMin + j * dValue * MyGUIConfig.scalingY, listFrameRect0.width, listFrameRect0.height);
				
					listSmallFrameRect = new Rect(listFrameRect.xMin + 1 * MyGUIConfig.scalingX, listFrameRect.yMin + 2 * MyGUIConfig.scalingY, smallFrame.width * MyGUIConfig.scalingX, smallFrame.height * MyGUIConfig.scalingY);
					listNameRect = new Rect(listFrameRect.xMin + 150 * MyGUIConfig.scalingX, listFrameRect.yMin + 20 * MyGUIConfig.scalingY, 100 * MyGUIConfig.scalingX, 40 * MyGUIConfig.scalingY);
					listNumberRect = new Rect(listFrameRect.xMin + 245 * MyGUIConfig.scalingX, listFrameRect.yMin + 67 * MyGUIConfig.scalingY, 80 * MyGUIConfig.scalingX, 30 * MyGUIConfig.scalingY);
					listHookRect = new Rect(listFrameRect.xMin + 460 * MyGUIConfig.scalingX, listFrameRect.yMin + 25 * MyGUIConfig.scalingY, listHook.width * MyGUIConfig.scalingX, listHook.height * MyGUIConfig.scalingY);
			
					if(GUI.Button(listFrameRect, listFrame, GUIStyle.none))
					{
						checkListChildIsHook[4] = !checkListChildIsHook[4];

					}
					GUI.DrawTexture(listFrameRect, listFrame);
					GUI.DrawTexture(listSmallFrameRect, smallFrame);
					GUI.DrawTexture(listSmallFrameRect, props5[0]);
					GUI.Label(listNameRect,"氮气",nameStyle);
					GUI.Label(listNumberRect, propsTotalPrice[0].ToString(), coinNumStyle);
					if(checkListChildIsHook[4])
					{
						GUI.DrawTexture(listHookRect, listHook);
					}
					if(checkListChildIsHook[4])
					{
						checkOutTotalCoin += propsTotalPrice[0]; 
					}
					j++;
				}
				
				// 吸铁石
				if(propsTotalNumber[1] > 0)
				{
					listFrameRect = new Rect(listFrameRect0.xMin, listFrameRect0.yMin + j * dValue * MyGUIConfig.scalingY, listFrameRect0.width, listFrameRect0.height);
				
					listSmallFrameRect = new Rect(listFrameRect.xMin + 1 * MyGUIConfig.scalingX, listFrameRect.yMin + 2 * MyGUIConfig.scalingY, smallFrame.width * MyGUIConfig.scalingX, smallFrame.height * MyGUIConfig.scalingY);
					listNameRect = new Rect(listFrameRect.xMin + 150 * MyGUIConfig.scalingX, listFrameRect.yMin + 20 * MyGUIConfig.scalingY, 100 * MyGUIConfig.scalingX, 40 * MyGUIConfig.scalingY);
					listNumberRect = new Rect(listFrameRect.xMin + 245 * MyGUIConfig.scalingX, listFrameRect.yMin + 67 * MyGUIConfig.scalingY, 80 * MyGUIConfig.scalingX, 30 * MyGUIConfig.scalingY);
					listHookRect = new Rect(listFrameRect.xMin + 460 * MyGUIConfig.scalingX, listFrameRect.yMin + 25 * MyGUIConfig.scalingY, listHook.width * MyGUIConfig.scalingX, listHook.height * MyGUIConfig.scalingY);
			
					if(GUI.Button(listFrameRect, listFrame, GUIStyle.none))
					{
						checkListChildIsHook[5] = !checkListChildIsHook[5];

					}
					GUI.DrawTexture(listFrameRect, listFrame);
					GUI.DrawTexture(listSmallFrameRect, smallFrame);
					GUI.DrawTexture(listSmallFrameRect, props5[1]);
					GUI.Label(listNameRect,"吸铁石",nameStyle);
					GUI.Label(listNumberRect, propsTotalPrice[1].ToString(), coinNumStyle);
					if(checkListChildIsHook[5])
					{
						GUI.DrawTexture(listHookRect, listHook);
					}
					if(checkListChildIsHook[5])
					{
						checkOutTotalCoin += propsTotalPrice[1]; 
					}
					j++;
				}
				
				// 无敌
				if(propsTotalNumber[2] > 0)
				{
					listFrameRect = new Rect(listFrameRect0.xMin, listFrameRect0.yMin + j * dValue * MyGUIConfig.scalingY, listFrameRect0.width, listFrameRect0.height);
				
					listSmallFrameRect = new Rect(listFrameRect.xMin + 1 * MyGUIConfig.scalingX, listFrameRect.yMin + 2 * MyGUIConfig.scalingY, smallFrame.width * MyGUIConfig.scalingX, smallFrame.height * MyGUIConfig.scalingY);
					listNameRect = new Rect(listFrameRect.xMin + 150 * MyGUIConfig.scalingX, listFrameRect.yMin + 20 * MyGUIConfig.scalingY, 100 * MyGUIConfig.scalingX, 40 * MyGUIConfig.scalingY);
					listNumberRect = new Rect(listFrameRect.xMin + 245 * MyGUIConfig.scalingX, listFrameRect.yMin + 67 * MyGUIConfig.scalingY, 80 * MyGUIConfig.scalingX, 30 * MyGUIConfig.scalingY);
					listHookRect = new Rect(listFrameRect.xMin + 460 * MyGUIConfig.scalingX, listFrameRect.yMin + 25 * MyGUIConfig.scalingY, listHook.width * MyGUIConfig.scalingX, listHook.height * MyGUIConfig.scalingY);
			
					if(GUI.Button(listFrameRect, listFrame, GUIStyle.none))
					{
						checkListChildIsHook[6] = !checkListChildIsHook[6];

					}
					GUI.DrawTexture(listFrameRect, listFrame);
					GUI.DrawTexture(listSmallFrameRect, smallFrame);
					GUI.DrawTexture(listSmallFrameRect, props5[2]);
					GUI.Label(listNameRect,"无敌",nameStyle);
					GUI.Label(listNumberRect, propsTotalPrice[2].ToString(), coinNumStyle);
					if(checkListChildIsHook[6])
					{
						GUI.DrawTexture(listHookRect, listHook);
					}
					if(checkListChildIsHook[6])
					{
						checkOutTotalCoin += propsTotalPrice[2]; 
					}
					j++;
				}
				
				// 时间
				if(propsTotalNumber[3] > 0)
				{
					listFrameRect = new Rect(listFrameRect0.xMin, listFrameRect0.yMin + j * dValue * MyGUIConfig.scalingY, listFrameRect0.width, listFrameRect0.height);
				
					listSmallFrameRect = new Rect(listFrameRect.xMin + 1 * MyGUIConfig.scalingX, listFrameRect.yMin + 2 * MyGUIConfig.scalingY, smallFrame.width * MyGUIConfig.scalingX, smallFrame.height * MyGUIConfig.scalingY);
					listNameRect = new Rect(listFrameRect.xMin + 150 * MyGUIConfig.scalingX, listFrameRect.yMin + 20 * MyGUIConfig.scalingY, 100 * MyGUIConfig.scalingX, 40 * MyGUIConfig.scalingY);
					listNumberRect = new Rect(listFrameRect.xMin + 245 * MyGUIConfig.scalingX, listFrameRect.yMin + 67 * MyGUIConfig.scalingY, 80 * MyGUIConfig.scalingX, 30 * MyGUIConfig.scalingY);
					listHookRect = new Rect(listFrameRect.xMin + 460 * MyGUIConfig.scalingX, listFrameRect.yMin + 25 * MyGUIConfig.scalingY, listHook.width * MyGUIConfig.scalingX, listHook.height * MyGUIConfig.scalingY);
			
					if(GUI.Button(listFrameRect, listFrame, GUIStyle.none))
					{
						checkListChildIsHook[7] = !checkListChildIsHook[7];

					}
					GUI.DrawTexture(listFrameRect, listFrame);
					GUI.DrawTexture(listSmallFrameRect, smallFrame);
					GUI.DrawTexture(listSmallFrameRect, props5[3]);
					GUI.Label(listNameRect,"时间",nameStyle);
					GUI.Label(listNumberRect, propsTotalPrice[3].ToString(), coinNumStyle);
					if(checkListChildIsHook[7])
					{
						GUI.DrawTexture(listHookRect, listHook);
					}
					if(checkListChildIsHook[7])
					{
						checkOutTotalCoin += propsTotalPrice[3]; 
					}
					j++;
				}
				
				// The total, exchange and cancel controls come after EndScrollView, so they stay
				// in place while the list scrolls.
				GUI.EndScrollView(true);
				
				GUI.DrawTexture(listTotalBGRect, listTotalBG);
				GUI.Label(listTotalNumRect, checkOutTotalCoin.ToString(), coinNumStyle);

				// 兑换
				if(GUI.Button(listExchangeRect, string.Empty, listExchangeStyle))
				{
					// Buys only if the ticked total fits the gold held. Gold is set first, and
					// then each ticked row is applied in the same order as the list.
					int currentCoin = PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString());
					// 足够兑换
					if(checkOutTotalCoin <= currentCoin)
					{
						PlayerGameStatusSys.SetInt(GameDataKey.Gold.ToString(), currentCoin - checkOutTotalCoin);
						
						// 购物车中的东西
						if(!Config.propsUnlock[0,childSelected[0]] && checkListChildIsHook[0])
						{
							// Unlocking a moto also makes it the committed moto in Config.
							Config.propsUnlock[0,childSelected[0]] = true;
							switch(childSelected[0])
							{
							case 0:
								Config.moto = ResourceName.Moto1;
								break;
							case 1:
								Config.moto = ResourceName.Moto2;
								break;
							case 2:
								Config.moto = ResourceName.Moto3;
								break;
							case 3:
								Config.moto = ResourceName.Moto4;
								break;
							}
						}
						else if(!Config.propsUnlock[0,childSelected[0]] && !checkListChildIsHook[0])
						{
							// A locked moto that was left unticked goes back to the saved choice,
							// with 0 if none is saved. This way the picker never holds a locked
							// choice after the exchange.
							childSelected[0] = PlayerGameStatusSys.GetInt(GameDataKey.Props1.ToString(), 0);
						}
						
						if(!Config.propsUnlock[1,childSelected[1]] && checkListChildIsHook[1])
						{
							Config.casque = childSelected[1];
							Config.propsUnlock[1,childSelected[1]] = true;
							if(childSelected[1] == 1)
							{
								// Buying helmet 1 also sets its stored Casque2LifeValue to 2.
								PlayerGameStatusSys.SetInt(GameDataKey.Casque2LifeValue.ToString(), 2);
							}
						}
						else if(!Config.propsUnlock[1,childSelected[1]] && !checkListChildIsHook[1])
						{
							childSelected[1] = PlayerGameStatusSys.GetInt(GameDataKey.Props2.ToString(), 2);
						}
						
						if(!Config.propsUnlock[2,childSelected[2]] && checkListChildIsHook[2])
						{
							Config.driver = childSelected[2];
							Config.propsUnlock[2,childSelected[2]] = true;
							if(childSelected[2] == 2)
							{
								// Buying rider 2 sets the stored life value to 100, so Start's
								// override keeps it unlocked on later visits.
								PlayerGameStatusSys.SetInt(GameDataKey.HelenCurrentLifeValue.ToString(), 100);
							}
						}
						else if(!Config.propsUnlock[2,childSelected[2]] && !checkListChildIsHook[2])
						{
							childSelected[2] = PlayerGameStatusSys.GetInt(GameDataKey.Props3.ToString(), 0);
						}
						
						if(!Config.propsUnlock[3,childSelected[3]] && checkListChildIsHook[3])
						{
							Config.exhaustPipe = childSelected[3];
							Config.propsUnlock[3,childSelected[3]] = true;
						}
						else if(!Config.propsUnlock[3,childSelected[3]] && !checkListChildIsHook[3])
						{
							childSelected[3] = PlayerGameStatusSys.GetInt(GameDataKey.Props4.ToString(), 2);
						}
						
						// Bought items add the cart count to the owned count already stored.
						if(propsTotalNumber[0] > 0 && checkListChildIsHook[4])
						{
							// 增加相应数量
							PlayerGameStatusSys.SetInt(ItemType.Nitrogen.ToString(), PlayerGameStatusSys.GetInt(ItemType.Nitrogen.ToString()) + propsTotalNumber[0]);
						}
						if(propsTotalNumber[1] > 0 && checkListChildIsHook[5])
						{
							PlayerGameStatusSys.SetInt(ItemType.Lodestone.ToString(), PlayerGameStatusSys.GetInt(ItemType.Lodestone.ToString()) + propsTotalNumber[1]);
						}
						if(propsTotalNumber[2] > 0 && checkListChildIsHook[6])
						{
							PlayerGameStatusSys.SetInt(ItemType.Invincible.ToString(), PlayerGameStatusSys.GetInt(ItemType.Invincible.ToString()) + propsTotalNumber[2]);
						}
						if(propsTotalNumber[3] > 0 && checkListChildIsHook[7])
						{
							PlayerGameStatusSys.SetInt(ItemType.Time.ToString(), PlayerGameStatusSys.GetInt(ItemType.Time.ToString()) + propsTotalNumber[3]);
						}
						
						// SaveConfigData writes the Config values set just above, and also
						// persists the new unlock flags.
						SaveConfigData();
						PlayerGameStatusSys.Flush();
						
						// 再判断IsCheckOut状态
						btnX10Current = btnX10;
						btnX20Current = btnX20;
						btnX50Current = btnX50;
						// The cart and the quantity buttons are cleared, ticked or not, once the
						// exchange has been paid.
						propsTotalNumber[0] = 0;
						propsTotalNumber[1] = 0;
						propsTotalNumber[2] = 0;
						propsTotalNumber[3] = 0;
						
						propsTotalPrice[0] = 0;
						propsTotalPrice[1] = 0;
						propsTotalPrice[2] = 0;
						propsTotalPrice[3] = 0;
						
						isShowCheckList = false;
						// Called again now that unlocks have changed, so the start-ride button
						// comes back and Config holds the new choices. currentChild is then
						// re-read in case a choice was reverted.
						JudgeIsCheckOut();
						// 转换为当前种类当前阔选中
						currentChild = childSelected[currentProps - 1];
						// Skipped in the item category, since SetMotoShow would hide the item
						// model and show the moto.
						if(currentProps != 5) SetMotoShow();
						
					}
					else
					{
						// Not enough gold: nothing is charged, the list closes and the buy panel
						// shows the difference. Example: a total of 2500 with 1000 gold shows
						// 1500.
						isShowBuyScreen = true;
						needMoreCoin = checkOutTotalCoin - currentCoin;
						isShowCheckList = false;
					}
					
				}
				// 重置
				if(GUI.Button(listCancelRect, string.Empty, btnCancelStyle))
				{
					// 扫描要兑换的东西
					if(!Config.propsUnlock[0,childSelected[0]] && !checkListChildIsHook[0])
					{
						// Cancel undoes only the unticked rows. Ticked locked choices and ticked
						// cart items stay in place, so the checkout button still shows.
						childSelected[0] = PlayerGameStatusSys.GetInt(GameDataKey.Props1.ToString(), 0);
					}
					
					// The helmet choice is reverted whenever it is not choice 2 and its row is
					// unticked.
					if(childSelected[1] != 2 && !checkListChildIsHook[1])
					{
						childSelected[1] = PlayerGameStatusSys.GetInt(GameDataKey.Props2.ToString(), 2);
					}
					
					if(!Config.propsUnlock[2,childSelected[2]] && !checkListChildIsHook[2])
					{
						childSelected[2] = PlayerGameStatusSys.GetInt(GameDataKey.Props3.ToString(),0);
					}
					
					if(!Config.propsUnlock[3,childSelected[3]] && !checkListChildIsHook[3])
					{
						childSelected[3] = PlayerGameStatusSys.GetInt(GameDataKey.Props4.ToString(), 2);
					}
					
					// An unticked item leaves the cart. Its count and price are both set to 0.
					if(propsTotalNumber[0] > 0 && !checkListChildIsHook[4])
					{
						propsTotalNumber[0] = 0;
						propsTotalPrice[0] = 0;
					}
					
					if(propsTotalNumber[1] > 0 && !checkListChildIsHook[5])
					{
						propsTotalNumber[1] = 0;
						propsTotalPrice[1] = 0;
					}
					
					if(propsTotalNumber[2] > 0 && !checkListChildIsHook[6])
					{
						propsTotalNumber[2] = 0;
						propsTotalPrice[2] = 0;
					}
					
					if(propsTotalNumber[3] > 0 && !checkListChildIsHook[7])
					{
						propsTotalNumber[3] = 0;
						propsTotalPrice[3] = 0;
					}
					
					// Closes the list and works out isCheckOut and the preview again from the
					// choices that remain.
					isShowCheckList = false;
					JudgeIsCheckOut();
					// 转换为当前种类当前阔选中
					currentChild = childSelected[currentProps - 1];
					if(currentProps != 5) SetMotoShow();
				}
			}
			
			// 购买Layout
			if (isShowBuyScreen == true)
			{
				// The buy panel is drawn whenever isShowBuyScreen is set, and it covers whatever
				// is below it.
				GUI.DrawTextureWithTexCoords(mainBGPosition, mainBG, MyGUIConfig.standardBGCoords);
				GUI.DrawTexture(buyBGRect, buyBG);
				GUI.Label(needCoinsRect, needMoreCoin.ToString(), needCoinNumStyle);
				
				if (GUI.Button(buyCancelRect, string.Empty, btnCancelStyle))
				{
					isShowBuyScreen = false;
				}
				if (GUI.Button(buyMoreBtnRect, string.Empty, buyMoreBtnStyle))
				{
					// 跳转界面
					Config.CurrentMode = GameMode.BuyMode;
					// Buy-more switches the game to BuyMode, which hides this whole screen, and
					// clears the flag so the panel is closed on return.
					isShowBuyScreen = false;
				}
			}
		}
	}
	
	// 设置摩托的显示
	private void SetMotoShow()
	{
		// MotoChilder
		for(int i = 0; i < instance1.Length; i++)
		{
			// SetMotoShow shows only the chosen moto and hides the other loaded motos and all item
			// models. It then switches the chosen moto's child parts to match the helmet, rider
			// and exhaust choices.
			if(instance1[i] != null)
			{
				if(i == childSelected[0])
				{
					instance1[i].SetActive(true);
				}
				else
				{
					instance1[i].SetActive(false);
				}
			}
		}
		
		// 先隐藏特技
		for(int i = 0; i < instance5.Length; i++)
		{
			if(instance5[i] != null)
			{
				instance5[i].SetActive(false);
			}
		}
		
		// Expects the chosen moto's slot to hold a model, since its children are walked below.
		GameObject moto = instance1[childSelected[0]];
		
		// Iterating a Transform visits direct children only. Names must match exactly, and
		// children whose names are not listed keep their current state.
		foreach(Transform item in moto.transform)
		{
			switch(item.name)
			{
			// 拉风头盔
			case "toukui01":
				// Helmet choice 2 matches neither case, so both helmet children are hidden.
				item.gameObject.SetActive(childSelected[1] == 0 ? true: false);
				break;
			case "toukui02":
				item.gameObject.SetActive(childSelected[1] == 1 ? true: false);
				break;
				
			// 车手
			case "man":
				item.gameObject.SetActive(childSelected[2] == 0 ? true: false);
				break;
			case "man_face":
				item.gameObject.SetActive(childSelected[2] == 0 ? true: false);
				break;
				
			// 安娜
			case "ans":
				item.gameObject.SetActive(childSelected[2] == 1 ? true: false);
				break;
				
			// 海伦
			case "woman":
				item.gameObject.SetActive(childSelected[2] == 2 ? true: false);
				break;
			case "woman_face":
				item.gameObject.SetActive(childSelected[2] == 2 ? true: false);
				break;
			case "woman_head":
				item.gameObject.SetActive(childSelected[2] == 2 ? true: false);
				break;
				
			// 排气管
			case "paiqiguan01":
				item.gameObject.SetActive(childSelected[3] == 2 ? true: false);
				break;
			case "paiqiguan01 1":
				item.gameObject.SetActive(childSelected[3] == 2 ? true: false);
				break;
				
			// AE拉风管
			case "paiqiguan02":
				item.gameObject.SetActive(childSelected[3] == 0 ? true: false);
				break;
			case "paiqiguan02 1":
				item.gameObject.SetActive(childSelected[3] == 0 ? true: false);
				break;
			case "paiqiguan02 2":
				item.gameObject.SetActive(childSelected[3] == 0 ? true: false);
				break;
			case "paiqiguan02 3":
				item.gameObject.SetActive(childSelected[3] == 0 ? true: false);
				break;
				
			// AGA拉风管
			case "paiqiguan03":
				item.gameObject.SetActive(childSelected[3] == 1 ? true: false);
				break;
			case "paiqiguan03 1":
				item.gameObject.SetActive(childSelected[3] == 1 ? true: false);
				break;
			case "paiqiguan03 2":
				item.gameObject.SetActive(childSelected[3] == 1 ? true: false);
				break;
			case "paiqiguan03 3":
				item.gameObject.SetActive(childSelected[3] == 1 ? true: false);
				break;
				
			// These two children are always hidden in the shop preview.
			case "moto_shadow":
				item.gameObject.SetActive(false);
				break;
			case "yaoxiang":
				item.gameObject.SetActive(false);
				break;
			}
		}
	
	}
	
	// 设置道具的显示
	private void SetPropsShow()
	{
		// 先隐藏摩托
		for(int i = 0; i < instance1.Length; i++)
		{
			// SetPropsShow hides every loaded moto and shows only the item model for
			// childSelected[4]. It then makes the quantity buttons match that item's cart count.
			if(instance1[i] != null)
			{
				 instance1[i].SetActive(false);
			}
		}
		
		for(int i = 0; i < instance5.Length; i++)
		{
			if(instance5[i] != null)
			{
				if(i == childSelected[4])
				{
					instance5[i].SetActive(true);
				}
				else
				{
					instance5[i].SetActive(false);
				}
			}
		}
		
		// All buttons are reset first. Then a count of 5, 10 or 20 selects the first, second or
		// third button. Example: nitrogen with 10 in the cart shows btnX20Select. Any other count
		// leaves all three unselected.
		btnX10Current = btnX10;
		btnX20Current = btnX20;
		btnX50Current = btnX50;
		
		if(childSelected[4] == 0 && propsTotalNumber[0] > 0)
		{
			switch(propsTotalNumber[0])
			{
			case 5:
				btnX10Current = btnX10Select;
				btnX20Current = btnX20;
				btnX50Current = btnX50;
				break;
			case 10:
				btnX10Current = btnX10;
				btnX20Current = btnX20Select;
				btnX50Current = btnX50;
				break;
			case 20:
				btnX10Current = btnX10;
				btnX20Current = btnX20;
				btnX50Current = btnX50Select;
				break;
			}
		}
		
		if(childSelected[4] == 1 && propsTotalNumber[1] > 0)
		{
			switch(propsTotalNumber[1])
			{
			case 5:
				btnX10Current = btnX10Select;
				btnX20Current = btnX20;
				btnX50Current = btnX50;
				break;
			case 10:
				btnX10Current = btnX10;
				btnX20Current = btnX20Select;
				btnX50Current = btnX50;
				break;
			case 20:
				btnX10Current = btnX10;
				btnX20Current = btnX20;
				btnX50Current = btnX50Select;
				break;
			}
		}
		
		if(childSelected[4] == 2 && propsTotalNumber[2] > 0)
		{
			switch(propsTotalNumber[2])
			{
			case 5:
				btnX10Current = btnX10Select;
				btnX20Current = btnX20;
				btnX50Current = btnX50;
				break;
			case 10:
				btnX10Current = btnX10;
				btnX20Current = btnX20Select;
				btnX50Current = btnX50;
				break;
			case 20:
				btnX10Current = btnX10;
				btnX20Current = btnX20;
				btnX50Current = btnX50Select;
				break;
			}
		}
		
		if(childSelected[4] == 3 && propsTotalNumber[3] > 0)
		{
			switch(propsTotalNumber[3])
			{
			case 5:
				btnX10Current = btnX10Select;
				btnX20Current = btnX20;
				btnX50Current = btnX50;
				break;
			case 10:
				btnX10Current = btnX10;
				btnX20Current = btnX20Select;
				btnX50Current = btnX50;
				break;
			case 20:
				btnX10Current = btnX10;
				btnX20Current = btnX20;
				btnX50Current = btnX50Select;
				break;
			}
		}
	}	
	
	// 保存数据
	private void SaveConfigData()
	{
		// SaveConfigData saves the committed choices from Config, not the previewed ones, so a
		// locked choice being previewed is never written.
		for(int i = 0; i < 4; i++)
		{
			playerSelected[i] = childSelected[i];	
		}
	
		// Config.moto replaces the copied moto index. If it matches none of the four names, the
		// childSelected value copied above is kept.
		switch(Config.moto)
		{
		case ResourceName.Moto1:
			playerSelected[0] = 0;
			break;
		case ResourceName.Moto2:
			playerSelected[0] = 1;
			break;
		case ResourceName.Moto3:
			playerSelected[0] = 2;
			break;
		case ResourceName.Moto4:
			playerSelected[0] = 3;
			break;
		}
		
		playerSelected[1] = Config.casque;
		playerSelected[2] = Config.driver;
		playerSelected[3] = Config.exhaustPipe;
		
		PlayerGameStatusSys.SetInt(GameDataKey.Props1.ToString(), playerSelected[0]);
		PlayerGameStatusSys.SetInt(GameDataKey.Props2.ToString(), playerSelected[1]);
		PlayerGameStatusSys.SetInt(GameDataKey.Props3.ToString(), playerSelected[2]);
		PlayerGameStatusSys.SetInt(GameDataKey.Props4.ToString(), playerSelected[3]);
		
		// Builds four rows, each a '|' followed by four ".True" or ".False" parts, for example
		// "|.True.False.False.False". Start splits this same format back apart.
		string propsUnlockData = string.Empty;
		for(int i=0;i<4;i++)
		{
			propsUnlockData += "|";
			for(int j=0;j<4;j++)
			{
				propsUnlockData += ".";
				propsUnlockData += Config.propsUnlock[i,j].ToString();
			}
		}
		PlayerGameStatusSys.SetString(GameDataKey.PropsUnlock.ToString(), propsUnlockData);
		
		PlayerGameStatusSys.Flush();
		
		// Called from every path out of this screen and after an exchange. After it, the models
		// this component made are no longer registered in GlobalCacheSys.
		GlobalCacheSys.ClearAllGameObjectCache();
	}
	
	// 设置动画旋转
	private void SetMotoRotateEnable(GameObject moto)
	{
		// The model must carry a PropsControl component. GetComponent returns null otherwise, and
		// setting enabled would throw.
		PropsControl control = moto.GetComponent<PropsControl>();
		control.enabled = true;
		// MotorAI is optional. When present it is turned off, so the preview model does not behave
		// like a ridden bike.
		MotorAI ai = moto.GetComponent<MotorAI>();
		if (ai != null)
		{
			ai.enabled = false;
		}
		// Every moto model is moved to the same shop position, which is where the fixed camera
		// pose looks.
		moto.transform.position = Config.motoPositionInProps;
	}
	
	// 判断当前出状态
	private void JudgeIsCheckOut()
	{
		// JudgeIsCheckOut starts from false and sets isCheckOut if any chosen part is locked or
		// any item is in the cart. Each chosen part that is unlocked is written to Config as the
		// committed choice.
		isCheckOut = false;
		
		// 摩托
		if(Config.propsUnlock[0,childSelected[0]] == false)
		{
			// A locked moto leaves Config.moto on its last unlocked value, so a ride or a save
			// never uses it.
			isCheckOut = true;
		}
		else
		{
			switch(childSelected[0])
			{
			case 0:
				Config.moto = ResourceName.Moto1;
				break;
			case 1:
				Config.moto = ResourceName.Moto2;
				break;
			case 2:
				Config.moto = ResourceName.Moto3;
				break;
			case 3:
				Config.moto = ResourceName.Moto4;
				break;
			}
		}
		
		// 头盔
		if(Config.propsUnlock[1,childSelected[1]] == true)
		{
			Config.casque = childSelected[1];
		}
		else
		{
			isCheckOut = true;
		}
		
		// 车手
		if(Config.propsUnlock[2,childSelected[2]] == true)
		{
			Config.driver = childSelected[2];
		}
		else
		{
			isCheckOut = true;
		}
		
		// 排气管
		if(Config.propsUnlock[3,childSelected[3]] == false)
		{
			isCheckOut = true;
		}
		else
		{
			Config.exhaustPipe = childSelected[3];
		}
		
		// 道具
		for(int i = 0; i < propsTotalNumber.Length; i++)
		{
			// Any item count above 0 is enough, so the loop stops at the first one found.
			if(propsTotalNumber[i] > 0)
			{
				isCheckOut = true;
				break;
			}
		}
	}

	/// <summary>
	/// Rebuilds the chosen moto model from its prefab. The old instance is destroyed through
	/// GlobalCacheSys, a new one is made and registered, and SetMotoShow applies the current parts
	/// to it.
	/// </summary>
	public void ResetProps ()
	{
		// The slot for the chosen moto must already hold a model, because its instance ID is read
		// before anything else.
		GlobalCacheSys.DestroyGameObject (instance1[childSelected[0]].GetInstanceID());
		switch(childSelected[0])
		{
		case 0:
			// A local declared in one switch section is in scope for the whole switch block, so
			// the other cases reuse go without declaring it again.
			GameObject go = Resource.GetGameObject (Config.ResourcePath.moto1, OrignalObjectName.Moto1);
			instance1[0] = Instantiate (go) as GameObject;
			GlobalCacheSys.AddCacheGameObject (instance1[0], ResourceName.Moto1, GlobalCacheType.Other);
			GlobalCacheSys.SetGameObjectIsUsed (instance1[0].GetInstanceID(), false);
			SetMotoRotateEnable (instance1[0]);
			break;
		case 1:
			go = Resource.GetGameObject (Config.ResourcePath.moto2, OrignalObjectName.Moto2);
			instance1[1] = Instantiate (go) as GameObject;
			GlobalCacheSys.AddCacheGameObject (instance1[1], ResourceName.Moto2, GlobalCacheType.Other);
			GlobalCacheSys.SetGameObjectIsUsed (instance1[1].GetInstanceID(), false);
			SetMotoRotateEnable (instance1[1]);
			break;
		case 2:
			go = Resource.GetGameObject (Config.ResourcePath.moto3, OrignalObjectName.Moto3);
			instance1[2] = Instantiate (go) as GameObject;
			GlobalCacheSys.AddCacheGameObject (instance1[2], ResourceName.Moto3, GlobalCacheType.Other);
			GlobalCacheSys.SetGameObjectIsUsed (instance1[2].GetInstanceID(), false);
			SetMotoRotateEnable (instance1[2]);
			break;
		case 3:
			go = Resource.GetGameObject (Config.ResourcePath.moto4, OrignalObjectName.Moto4);
			instance1[3] = Instantiate (go) as GameObject;
			GlobalCacheSys.AddCacheGameObject (instance1[3], ResourceName.Moto4, GlobalCacheType.Other);
			GlobalCacheSys.SetGameObjectIsUsed (instance1[3].GetInstanceID(), false);
			SetMotoRotateEnable (instance1[3]);
			break;
		}
		
		// Re-applies the helmet, rider and exhaust children to the new instance, which starts with
		// its prefab's defaults.
		SetMotoShow();
	}
}

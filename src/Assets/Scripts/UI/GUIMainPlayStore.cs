/*
 * Draws an in-game store with Unity's immediate-mode GUI and turns the item a player picks into a
 * payment request, switching screens through the shared Config.CurrentMode. Start lays out every
 * rectangle once, from the screen size and the GUIConfig scaling factors. In MainPlayBuyMode,
 * OnGUI shows the gold and emerald balances and fourteen items. Picking an item stores its price
 * and goods id in rmb and goods and switches to MainPlayPayMode, where a dialog passes those two
 * values to CmBillingAndroid or to the Android Activity. OnBillingResult reads a '|'-separated
 * status string, and BuyCoins credits gold and emeralds for a goods id matched against
 * Config.storeGoods.
 */
using UnityEngine;
public class GUIMainPlayStore : MonoBehaviour
{
	public Texture mainBG ;
	public Texture back ;
	public Texture coinTexture ;
	public Texture emeraldTexture ;
	public Texture priceFrameTexture ;					//商品价格框
	public Texture pay_bg ;
	public Texture yidongBtn ;
	public Texture zhifubaoBtn ;
	public Texture closeBtn ;
	public Texture black_bg ;
	
	/// <summary>
	/// All Rect fields below are screen-space pixels computed once in Start, so a resolution change
	/// after Start leaves the layout at the old size.
	/// </summary>
	private Rect mainBGRect ;
	private Rect backRect ;
	
	private Rect coinNumRect ;
	private Rect coinTextureRect ;
	private Rect emeraldTextureRect ;
	private Rect emeraldNumRect ;
	
	/// <summary>
	/// Price frames sit in four rows of 4, 3, 4 and 3 boxes, and frame N shows item N-1 of
	/// Config.storePrice and Config.storeGoods.
	/// </summary>
	private Rect priceFrameRect1 ;						//1 2 3 4
	private Rect priceFrameRect2 ;
	private Rect priceFrameRect3 ;
	private Rect priceFrameRect4 ;
	private Rect priceFrameRect5 ;						//5 6 7
	private Rect priceFrameRect6 ;
	private Rect priceFrameRect7 ;
	private Rect priceFrameRect8 ;						//8 9 10 11
	private Rect priceFrameRect9 ;
	private Rect priceFrameRect10 ;
	private Rect priceFrameRect11 ;
	private Rect priceFrameRect12 ;						//12 13 14
	private Rect priceFrameRect13 ;
	private Rect priceFrameRect14 ;
	
	/// <summary>
	/// Each priceRect is its matching frame shifted right by 20 scaled pixels, so the price text
	/// starts inside the frame's left edge.
	/// </summary>
	private Rect priceRect1 ;
	private Rect priceRect2 ;
	private Rect priceRect3 ;
	private Rect priceRect4 ;
	private Rect priceRect5 ;
	private Rect priceRect6 ;
	private Rect priceRect7 ;
	private Rect priceRect8 ;
	private Rect priceRect9 ;
	private Rect priceRect10 ;
	private Rect priceRect11 ;
	private Rect priceRect12 ;
	private Rect priceRect13 ;
	private Rect priceRect14 ;
	
	/// <summary>
	/// Each picture button is the clickable item image above its frame, and it buys the same item
	/// as the frame.
	/// </summary>
	private Rect pictureBtnRect1 ;						//1 2 3 4
	private Rect pictureBtnRect2 ;
	private Rect pictureBtnRect3 ;
	private Rect pictureBtnRect4 ;
	private Rect pictureBtnRect5 ;						//5 6 7
	private Rect pictureBtnRect6 ;
	private Rect pictureBtnRect7 ;
	private Rect pictureBtnRect8 ;						//8 9 10 11
	private Rect pictureBtnRect9 ;
	private Rect pictureBtnRect10 ;
	private Rect pictureBtnRect11 ;
	private Rect pictureBtnRect12 ;						//12 13 14
	private Rect pictureBtnRect13 ;
	private Rect pictureBtnRect14 ;
	
	/// <summary>
	/// Rectangles for the payment dialog drawn in MainPlayPayMode.
	/// </summary>
	private Rect pay_bgRect ;
	private Rect yidongBtnRect ;
	private Rect zhifubaoBtnRect ;
	private Rect closeBtnRect ;
	private Rect rmbRect ;
	private Rect black_bgRect ;
	
	public GUIStyle backStyle ;
	public GUIStyle priceFrameStyle ;
	public GUIStyle pictureBtnStyle ;
	public GUIStyle closeStyle ;
	public GUIStyle yidongStyle ;
	public GUIStyle zhifubaoStyle ;
	
	/// <summary>
	/// Price of the selected item, copied from Config.storePrice when an item is clicked and read
	/// by the pay dialog and by OnBillingResult.
	/// </summary>
	private float rmb;
	/// <summary>
	/// Time.time of the last accepted pay click; a new click is taken only when more than one
	/// second has passed. It starts at 0, so clicks in the first second of play are ignored.
	/// </summary>
	private float clickTime;
	/// <summary>
	/// Goods id of the selected item, copied from Config.storeGoods together with rmb so that the
	/// two always refer to the same index.
	/// </summary>
	private string goods;

	public Font coinNumFont;										//显示分数的字体.
	/// <summary>
	/// Built in Start and shared by the balance labels and the fourteen price labels.
	/// </summary>
	private GUIStyle coinNumStyle;							//显示道具金币数量的文本格式类.
	/// <summary>
	/// Style for the price shown in the pay dialog.
	/// </summary>
	private GUIStyle rmbStyle;
	
	/// <summary>
	/// Computes every rectangle, in dependency order, from the textures' pixel sizes multiplied by
	/// GUIConfig.scalingX and scalingY. It reads the width and height of back, coinTexture,
	/// emeraldTexture, priceFrameTexture, pay_bg, closeBtn, yidongBtn and zhifubaoBtn, so those
	/// must be assigned before Start runs.
	/// </summary>
	private void Start()
	{
		// Must run first, because every line below reads GUIConfig.scalingX, scalingY or
		// centreVector.
		GUIConfig.GetGUIConfig();
		
		mainBGRect = new Rect(0, 0, Screen.width, Screen.height );
		// Placed at 5% of screen width and 2% of screen height; for example, on a 1280×720 screen
		// the button's top-left corner is at (64, 14.4).
		backRect = new Rect( Screen.width * 0.05f , Screen.height * 0.02f , back.width * GUIConfig.scalingX , back.height * GUIConfig.scalingY ) ;
		// Balances are anchored to GUIConfig.centreVector rather than to the screen edges: the
		// coin icon sits 195 scaled pixels right of it and 620 scaled pixels above it.
		coinTextureRect = new Rect( GUIConfig.centreVector.x + 195f * GUIConfig.scalingX , GUIConfig.centreVector.y - 620f * GUIConfig.scalingY , 
		                            coinTexture.width  * GUIConfig.scalingX , coinTexture.height  * GUIConfig.scalingY ) ;
		// Shares the coin icon's top edge, so the number lines up with the icon.
		coinNumRect = new Rect( GUIConfig.centreVector.x + 250f * GUIConfig.scalingX , coinTextureRect.yMin , 120f * GUIConfig.scalingX , 40f * GUIConfig.scalingY );
		
		// The emerald row sits 2 scaled pixels below the coin icon and 5 to its left, and its
		// number reuses coinNumRect's left edge so both numbers align.
		emeraldTextureRect = new Rect( coinTextureRect.xMin - 5f * GUIConfig.scalingX ,coinTextureRect.yMax + 2f * GUIConfig.scalingY ,
		                               emeraldTexture.width  * GUIConfig.scalingX , emeraldTexture.height  * GUIConfig.scalingY );
		emeraldNumRect = new Rect( coinNumRect.xMin , emeraldTextureRect.yMin , 120f * GUIConfig.scalingX , 40f * GUIConfig.scalingY );
		
		// Row 1 starts at 4% of screen width and 23.8% of screen height; each later row sets its
		// own height fraction (46.3%, 65.6%, 86.2%).
		priceFrameRect1 = new Rect( Screen.width * 0.04f , Screen.height * 0.238f , 
		                              priceFrameTexture.width  * GUIConfig.scalingX , priceFrameTexture.height * GUIConfig.scalingY );
		// Frames in a row are 40 scaled pixels apart; with scalingX = 0.5 and a 200-pixel frame
		// texture, frame 1 spans x 51.2–151.2 on a 1280-wide screen, and frame 2 starts at 151.2 +
		// 20 = 171.2.
		priceFrameRect2 = new Rect(priceFrameRect1.xMax + 40f * GUIConfig.scalingX , priceFrameRect1.yMin , priceFrameRect1.width , priceFrameRect1.height);
		priceFrameRect3 = new Rect(priceFrameRect2.xMax + 40f * GUIConfig.scalingX , priceFrameRect1.yMin , priceFrameRect1.width , priceFrameRect1.height);
		priceFrameRect4 = new Rect(priceFrameRect3.xMax + 40f * GUIConfig.scalingX , priceFrameRect1.yMin , priceFrameRect1.width , priceFrameRect1.height);

		// The three-item rows are shifted right by growing amounts (30, 100 and 160 scaled pixels
		// added to frames 1, 2 and 3), which roughly centres three boxes under a row of four.
		priceFrameRect5 = new Rect(priceFrameRect1.xMin + 30f * GUIConfig.scalingX , Screen.height * 0.463f , 
		                               priceFrameTexture.width  * GUIConfig.scalingX , priceFrameTexture.height * GUIConfig.scalingY );
		// Both three-item rows take their width and height from priceFrameRect1, so all fourteen
		// frames are the same size.
		priceFrameRect6 = new Rect(priceFrameRect2.xMin + 100f * GUIConfig.scalingX , priceFrameRect5.yMin , priceFrameRect1.width , priceFrameRect1.height);
		priceFrameRect7 = new Rect(priceFrameRect3.xMin + 160f * GUIConfig.scalingX , priceFrameRect5.yMin , priceFrameRect1.width , priceFrameRect1.height);
		
		// Row 3 copies row 1's x positions exactly, so frames 8–11 line up under frames 1–4.
		priceFrameRect8 = new Rect(priceFrameRect1.xMin , Screen.height * 0.656f , 
		                               priceFrameTexture.width  * GUIConfig.scalingX , priceFrameTexture.height * GUIConfig.scalingY );
		priceFrameRect9 = new Rect(priceFrameRect2.xMin , priceFrameRect8.yMin , priceFrameRect1.width , priceFrameRect1.height);
		priceFrameRect10 = new Rect(priceFrameRect3.xMin , priceFrameRect8.yMin , priceFrameRect1.width , priceFrameRect1.height);
		priceFrameRect11 = new Rect(priceFrameRect4.xMin , priceFrameRect8.yMin , priceFrameRect1.width , priceFrameRect1.height);
		
		// Row 4 uses the same x offsets as row 2, so frames 12–14 line up under frames 5–7.
		priceFrameRect12 = new Rect(priceFrameRect1.xMin + 30f * GUIConfig.scalingX , Screen.height * 0.862f , 
		                               priceFrameTexture.width  * GUIConfig.scalingX , priceFrameTexture.height * GUIConfig.scalingY );
		priceFrameRect13 = new Rect(priceFrameRect2.xMin + 100f * GUIConfig.scalingX , priceFrameRect12.yMin , priceFrameRect1.width , priceFrameRect1.height);
		priceFrameRect14 = new Rect(priceFrameRect3.xMin + 160f * GUIConfig.scalingX , priceFrameRect12.yMin , priceFrameRect1.width , priceFrameRect1.height);
		
		// The label keeps the full frame width even though it is shifted 20 pixels right, so it
		// runs 20 scaled pixels past the frame's right edge.
		priceRect1 = new Rect(priceFrameRect1.xMin + 20f * GUIConfig.scalingX , priceFrameRect1.yMin , 
		                      priceFrameRect1.width , priceFrameRect1.height);
		priceRect2 = new Rect(priceFrameRect2.xMin + 20f * GUIConfig.scalingX , priceFrameRect2.yMin , 
		                      priceFrameRect1.width , priceFrameRect1.height);
		priceRect3 = new Rect(priceFrameRect3.xMin + 20f * GUIConfig.scalingX , priceFrameRect3.yMin , 
		                      priceFrameRect1.width , priceFrameRect1.height);
		priceRect4 = new Rect(priceFrameRect4.xMin + 20f * GUIConfig.scalingX , priceFrameRect4.yMin , 
		                      priceFrameRect1.width , priceFrameRect1.height);
		
		priceRect5 = new Rect(priceFrameRect5.xMin + 20f * GUIConfig.scalingX , priceFrameRect5.yMin , 
		                      priceFrameRect1.width , priceFrameRect1.height);
		priceRect6 = new Rect(priceFrameRect6.xMin + 20f * GUIConfig.scalingX , priceFrameRect6.yMin , 
		                      priceFrameRect1.width , priceFrameRect1.height);
		priceRect7 = new Rect(priceFrameRect7.xMin + 20f * GUIConfig.scalingX , priceFrameRect7.yMin , 
		                      priceFrameRect1.width , priceFrameRect1.height);
		
		priceRect8 = new Rect(priceFrameRect8.xMin + 20f * GUIConfig.scalingX , priceFrameRect8.yMin , 
		                      priceFrameRect1.width , priceFrameRect1.height);
		priceRect9 = new Rect(priceFrameRect9.xMin + 20f * GUIConfig.scalingX , priceFrameRect9.yMin , 
		                      priceFrameRect1.width , priceFrameRect1.height);
		priceRect10 = new Rect(priceFrameRect10.xMin + 20f * GUIConfig.scalingX , priceFrameRect10.yMin , 
		                      priceFrameRect1.width , priceFrameRect1.height);
		priceRect11 = new Rect(priceFrameRect11.xMin + 20f * GUIConfig.scalingX , priceFrameRect11.yMin , 
		                      priceFrameRect1.width , priceFrameRect1.height);
		
		priceRect12 = new Rect(priceFrameRect12.xMin + 20f * GUIConfig.scalingX , priceFrameRect12.yMin , 
		                      priceFrameRect1.width , priceFrameRect1.height);
		priceRect13 = new Rect(priceFrameRect13.xMin + 20f * GUIConfig.scalingX , priceFrameRect13.yMin , 
		                      priceFrameRect1.width , priceFrameRect1.height);
		priceRect14 = new Rect(priceFrameRect14.xMin + 20f * GUIConfig.scalingX , priceFrameRect14.yMin , 
		                      priceFrameRect1.width , priceFrameRect1.height);
		
		// Images are 230×230 scaled pixels whose top is 220 above the frame's top, so each image
		// overlaps its frame by 10 scaled pixels. The left offset grows to 20 and 30 for the third
		// and fourth columns of the four-item rows.
		pictureBtnRect1= new Rect(priceFrameRect1.xMin - 10f * GUIConfig.scalingX , priceFrameRect1.yMin - 220f * GUIConfig.scalingY , 
		                                230f * GUIConfig.scalingX , 230f * GUIConfig.scalingY ) ;
		pictureBtnRect2= new Rect(priceFrameRect2.xMin - 10f * GUIConfig.scalingX , priceFrameRect2.yMin - 220f * GUIConfig.scalingY , 
		                                230f * GUIConfig.scalingX , 230f * GUIConfig.scalingY );
		pictureBtnRect3= new Rect(priceFrameRect3.xMin - 20f * GUIConfig.scalingX , priceFrameRect3.yMin - 220f * GUIConfig.scalingY , 
		                                230f * GUIConfig.scalingX , 230f * GUIConfig.scalingY );
		pictureBtnRect4= new Rect(priceFrameRect4.xMin - 30f * GUIConfig.scalingX , priceFrameRect4.yMin - 220f * GUIConfig.scalingY , 
		                                230f * GUIConfig.scalingX , 230f * GUIConfig.scalingY );
		
		pictureBtnRect5= new Rect(priceFrameRect5.xMin - 10f * GUIConfig.scalingX , priceFrameRect5.yMin - 220f * GUIConfig.scalingY , 
		                                230f * GUIConfig.scalingX , 230f * GUIConfig.scalingY );
		pictureBtnRect6= new Rect(priceFrameRect6.xMin - 10f * GUIConfig.scalingX , priceFrameRect6.yMin - 220f * GUIConfig.scalingY , 
		                                230f * GUIConfig.scalingX , 230f * GUIConfig.scalingY );
		pictureBtnRect7= new Rect(priceFrameRect7.xMin - 10f * GUIConfig.scalingX , priceFrameRect7.yMin - 220f * GUIConfig.scalingY , 
		                                230f * GUIConfig.scalingX , 230f * GUIConfig.scalingY );
		
		pictureBtnRect8= new Rect(priceFrameRect8.xMin - 10f * GUIConfig.scalingX , priceFrameRect8.yMin - 220f * GUIConfig.scalingY , 
		                                230f * GUIConfig.scalingX , 230f * GUIConfig.scalingY );
		pictureBtnRect9= new Rect(priceFrameRect9.xMin - 10f * GUIConfig.scalingX , priceFrameRect9.yMin - 220f * GUIConfig.scalingY , 
		                                230f * GUIConfig.scalingX , 230f * GUIConfig.scalingY );
		pictureBtnRect10= new Rect(priceFrameRect10.xMin - 20f * GUIConfig.scalingX , priceFrameRect10.yMin - 220f * GUIConfig.scalingY , 
		                                230f * GUIConfig.scalingX , 230f * GUIConfig.scalingY );
		pictureBtnRect11= new Rect(priceFrameRect11.xMin - 30f * GUIConfig.scalingX , priceFrameRect11.yMin - 220f * GUIConfig.scalingY , 
		                                230f * GUIConfig.scalingX , 230f * GUIConfig.scalingY );
		
		pictureBtnRect12= new Rect(priceFrameRect12.xMin - 10f * GUIConfig.scalingX , priceFrameRect12.yMin - 220f * GUIConfig.scalingY , 
		                                230f * GUIConfig.scalingX , 230f * GUIConfig.scalingY );
		pictureBtnRect13= new Rect(priceFrameRect13.xMin - 10f * GUIConfig.scalingX , priceFrameRect13.yMin - 220f * GUIConfig.scalingY , 
		                                230f * GUIConfig.scalingX , 230f * GUIConfig.scalingY );
		pictureBtnRect14= new Rect(priceFrameRect14.xMin - 10f * GUIConfig.scalingX , priceFrameRect14.yMin - 220f * GUIConfig.scalingY , 
		                                230f * GUIConfig.scalingX , 230f * GUIConfig.scalingY );
		
		coinNumStyle = new GUIStyle();
		// Font size follows scalingX only, so text scales with width even when the vertical scale
		// differs.
		coinNumStyle.fontSize = (int)(35 * GUIConfig.scalingX);
		coinNumStyle.font = coinNumFont;
		coinNumStyle.normal.textColor = Color.white;
		coinNumStyle.alignment = TextAnchor.MiddleLeft;
		
		rmbStyle = new GUIStyle();
		rmbStyle.fontSize = (int)(40 * GUIConfig.scalingX);
		rmbStyle.normal.textColor = Color.gray;
		rmbStyle.alignment = TextAnchor.UpperCenter;
		
		// Full-screen backdrop drawn under the pay dialog.
		black_bgRect = new Rect(0, 0 ,Screen.width, Screen.height);
		// Centres the dialog; for example, an 800×400 texture at scale 1 on a 1280×720 screen
		// gives x = 240 and y = 160.
		pay_bgRect = new Rect((Screen.width - pay_bg.width * GUIConfig.scalingX) / 2,(Screen.height - pay_bg.height * GUIConfig.scalingY) / 2 ,pay_bg.width * GUIConfig.scalingX, pay_bg.height * GUIConfig.scalingY);
		// Puts the close button's right edge 10 scaled pixels inside the dialog's right edge and
		// its top 10 scaled pixels below the dialog's top.
		closeBtnRect = new Rect(pay_bgRect.x + pay_bgRect.width - (closeBtn.width + 10) * GUIConfig.scalingX, pay_bgRect.y + 10 * GUIConfig.scalingY, closeBtn.width * GUIConfig.scalingX, closeBtn.height * GUIConfig.scalingY);
		// Screen.width / 2 is integer division. This button's right edge ends 0.2 of its scaled
		// width left of centre, and zhifubaoBtnRect starts 0.15 of its own width right of centre,
		// leaving a gap between them.
		yidongBtnRect = new Rect(Screen.width / 2 - yidongBtn.width * GUIConfig.scalingX * 1.2f,(Screen.height - yidongBtn.height * GUIConfig.scalingY) / 2,yidongBtn.width * GUIConfig.scalingX, yidongBtn.height * GUIConfig.scalingY);
		zhifubaoBtnRect = new Rect(Screen.width / 2 + zhifubaoBtn.width * GUIConfig.scalingX * 0.15f,(Screen.height - zhifubaoBtn.height * GUIConfig.scalingY) / 2,zhifubaoBtn.width * GUIConfig.scalingX, zhifubaoBtn.height * GUIConfig.scalingY);
		// The price text sits 115 scaled pixels below the close button's top, starting 5 scaled
		// pixels left of screen centre.
		rmbRect = new Rect(Screen.width / 2 - 5f* GUIConfig.scalingX, closeBtnRect.y + 115 * GUIConfig.scalingY, 60 * GUIConfig.scalingX, 40 * GUIConfig.scalingY);
	}
	
	/// <summary>
	/// Handles the back key only while the store list is shown; in pay mode this key check does
	/// nothing.
	/// </summary>
	private void Update()
	{
		if(Config.CurrentMode == GameMode.MainPlayBuyMode)
		{
			// By operator precedence, Escape counts only on Android, while F12 counts on any
			// platform.
			if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.F12))
			{
				// Clears this frame's input so that other scripts reading the same key press in
				// this frame do not act on it after the mode switch.
				Input.ResetInputAxes();
				Config.CurrentMode = GameMode.SaveMeMode ;
				DataTrack.CloseTrack();
			}

		}
	}
	
	/// <summary>
	/// Can run several times per frame, once per GUI event. Both mode blocks are checked in the
	/// same call, so a click that switches to MainPlayPayMode draws the pay dialog in that same
	/// pass.
	/// </summary>
	private void OnGUI()
	{
		// Balances are read from PlayerGameStatusSys on every GUI event, so a credit from BuyCoins
		// appears without any refresh call.
		if(Config.CurrentMode == GameMode.MainPlayBuyMode)
		{
			GUI.DrawTexture(mainBGRect , mainBG);
			GUI.DrawTexture(coinTextureRect , coinTexture);
			GUI.Label(coinNumRect , PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString()).ToString() , coinNumStyle);
			GUI.Label(emeraldTextureRect , emeraldTexture);
			GUI.Label(emeraldNumRect , PlayerGameStatusSys.GetInt(GameDataKey.Emerald.ToString()).ToString() , coinNumStyle);
			// Leaves the store for SaveMeMode, doing the same as the Escape/F12 path in Update.
			if( GUI.Button( backRect , string.Empty , backStyle ) )				//返回按钮.
			{
				Config.CurrentMode = GameMode.SaveMeMode ;
				DataTrack.CloseTrack();
			}
			
			//商品价格框
			if( GUI.Button( priceFrameRect1 , string.Empty , priceFrameStyle )  || GUI.Button( pictureBtnRect1 , string.Empty , pictureBtnStyle )) 				//金币、钻石商品.
			{
				// Because of ||, the picture button is only evaluated when the frame button did
				// not report a click in this pass. Either one copies the price and goods id at the
				// same index, here 0, into rmb and goods before opening the pay dialog.
				this.rmb = Config.storePrice[0] ;
				this.goods = Config.storeGoods[0] ;
				Config.CurrentMode = GameMode.MainPlayPayMode ;
			}
			if( GUI.Button( priceFrameRect2 , string.Empty , priceFrameStyle )  || GUI.Button( pictureBtnRect2 , string.Empty , pictureBtnStyle )) 				//金币、钻石商品.
			{
				this.rmb = Config.storePrice[1] ;
				this.goods = Config.storeGoods[1] ;
				Config.CurrentMode = GameMode.MainPlayPayMode ;
			}
			if( GUI.Button( priceFrameRect3 , string.Empty , priceFrameStyle)  || GUI.Button( pictureBtnRect3 , string.Empty , pictureBtnStyle)) 				//金币、钻石商品.
			{
				this.rmb = Config.storePrice[2] ;
				this.goods = Config.storeGoods[2] ;
				Config.CurrentMode = GameMode.MainPlayPayMode ;
			}
			if( GUI.Button( priceFrameRect4 , string.Empty , priceFrameStyle )  || GUI.Button( pictureBtnRect4 , string.Empty , pictureBtnStyle)) 				//金币、钻石商品.
			{
				this.rmb = Config.storePrice[3] ;
				this.goods = Config.storeGoods[3] ;
				Config.CurrentMode = GameMode.MainPlayPayMode ;
			}
			
			if( GUI.Button( priceFrameRect5 , string.Empty , priceFrameStyle )   || GUI.Button( pictureBtnRect5 , string.Empty , pictureBtnStyle)) 				//金币、钻石商品.
			{
				this.rmb = Config.storePrice[4] ;
				this.goods = Config.storeGoods[4] ;
				Config.CurrentMode = GameMode.MainPlayPayMode ;
			}
			if( GUI.Button( priceFrameRect6 , string.Empty , priceFrameStyle )  || GUI.Button( pictureBtnRect6 , string.Empty , pictureBtnStyle)) 				//金币、钻石商品.
			{
				this.rmb = Config.storePrice[5] ;
				this.goods = Config.storeGoods[5] ;
				Config.CurrentMode = GameMode.MainPlayPayMode ;
			} 
			if( GUI.Button( priceFrameRect7 , string.Empty , priceFrameStyle)  || GUI.Button( pictureBtnRect7 , string.Empty , pictureBtnStyle)) 				//金币、钻石商品.
			{
				this.rmb = Config.storePrice[6] ;
				this.goods = Config.storeGoods[6] ;
				Config.CurrentMode = GameMode.MainPlayPayMode ;
			}
			
			if( GUI.Button( priceFrameRect8 , string.Empty , priceFrameStyle)   || GUI.Button( pictureBtnRect8 , string.Empty , pictureBtnStyle)) 				//金币、钻石商品.
			{
				this.rmb = Config.storePrice[7] ;
				this.goods = Config.storeGoods[7] ;
				Config.CurrentMode = GameMode.MainPlayPayMode ;
			}
			if( GUI.Button( priceFrameRect9 , string.Empty , priceFrameStyle)   || GUI.Button( pictureBtnRect9 , string.Empty , pictureBtnStyle))	 				//金币、钻石商品.
			{
				this.rmb = Config.storePrice[8] ;
				this.goods = Config.storeGoods[8] ;
				Config.CurrentMode = GameMode.MainPlayPayMode ;
			}
			if( GUI.Button( priceFrameRect10 , string.Empty , priceFrameStyle)   || GUI.Button( pictureBtnRect10 , string.Empty , pictureBtnStyle)) 				//金币、钻石商品.
			{
				this.rmb = Config.storePrice[9] ;
				this.goods = Config.storeGoods[9] ;
				Config.CurrentMode = GameMode.MainPlayPayMode ;
			}
			if( GUI.Button( priceFrameRect11 , string.Empty , priceFrameStyle)   || GUI.Button( pictureBtnRect11 , string.Empty , pictureBtnStyle)) 				//金币、钻石商品.
			{
				this.rmb = Config.storePrice[10] ;
				this.goods = Config.storeGoods[10] ;
				Config.CurrentMode = GameMode.MainPlayPayMode ;
			}
			
			if( GUI.Button( priceFrameRect12 , string.Empty , priceFrameStyle )  || GUI.Button( pictureBtnRect12 , string.Empty , pictureBtnStyle)) 				//金币、钻石商品.
			{
				this.rmb = Config.storePrice[11] ;
				this.goods = Config.storeGoods[11] ;
				Config.CurrentMode = GameMode.MainPlayPayMode ;
			}
			if( GUI.Button( priceFrameRect13 , string.Empty , priceFrameStyle )   || GUI.Button( pictureBtnRect13 , string.Empty , pictureBtnStyle)) 				//金币、钻石商品.
			{
				this.rmb = Config.storePrice[12] ;
				this.goods = Config.storeGoods[12] ;
				Config.CurrentMode = GameMode.MainPlayPayMode ;
			}
			if( GUI.Button( priceFrameRect14 , string.Empty , priceFrameStyle)   || GUI.Button( pictureBtnRect14 , string.Empty , pictureBtnStyle)) 				//金币、钻石商品.
			{
				this.rmb = Config.storePrice[13];
				this.goods = Config.storeGoods[13] ;
				Config.CurrentMode = GameMode.MainPlayPayMode ;
			}
			// Prices are concatenated as floats, so 6 shows as "￥6" and 0.1 as "￥0.1", and the
			// frames are drawn before these labels so the labels appear on top.
			GUI.Label(priceRect1 , "￥" + Config.storePrice[0], coinNumStyle);													//价格.
			GUI.Label(priceRect2 , "￥" + Config.storePrice[1], coinNumStyle);
			GUI.Label(priceRect3 , "￥" + Config.storePrice[2], coinNumStyle);
			GUI.Label(priceRect4 , "￥" + Config.storePrice[3], coinNumStyle);
			
			GUI.Label(priceRect5 , "￥" + Config.storePrice[4], coinNumStyle);
			GUI.Label(priceRect6 , "￥" + Config.storePrice[5], coinNumStyle);
			GUI.Label(priceRect7 , "￥" + Config.storePrice[6], coinNumStyle);
			
			GUI.Label(priceRect8 , "￥" + Config.storePrice[7], coinNumStyle);
			GUI.Label(priceRect9 , "￥" + Config.storePrice[8], coinNumStyle);
			GUI.Label(priceRect10 , "￥" + Config.storePrice[9], coinNumStyle);
			GUI.Label(priceRect11 , "￥" + Config.storePrice[10], coinNumStyle);
			
			GUI.Label(priceRect12 , "￥" + Config.storePrice[11], coinNumStyle);
			GUI.Label(priceRect13 , "￥" + Config.storePrice[12], coinNumStyle);
			GUI.Label(priceRect14 , "￥" + Config.storePrice[13], coinNumStyle);
		}
		
		// The pay dialog reads only rmb and goods, so it depends on an item click or on BuyCoins
		// having run first.
		if(Config.CurrentMode == GameMode.MainPlayPayMode)
		{
			GUI.DrawTexture(black_bgRect , black_bg);
			GUI.DrawTexture(pay_bgRect , pay_bg);
			// The price decides the layout: below 10, both yidongBtn and zhifubaoBtn are shown; at
			// 10 or more, a single button is shown.
			if(rmb < 10)
			{
				// GUI.Button is evaluated first, so the button is always drawn, and the one-second
				// check only decides whether the click takes effect.
				if (GUI.Button(yidongBtnRect, string.Empty,yidongStyle) && Time.time - clickTime > 1f)
				{
					clickTime = Time.time;
					// Finds the selected item by exact float and string equality with the table
					// entries. Only indices 0, 1, 7 and 8 are mapped to a code here, so for any
					// other item priced below 10 this button only updates clickTime. If two
					// entries held the same price and goods, the first one tested would win.
					if(rmb.Equals(Config.storePrice[0]) && goods.Equals(Config.storeGoods[0]))
					{
						// Passes a fixed code per item together with the strings
						// "ScreenMainPlayStore" and "OnBillingResult"; the latter matches the name
						// of this class's private result handler, which no code in this class
						// calls.
						CmBillingAndroid.Instance.DoBilling(true,true,"000","ScreenMainPlayStore", "OnBillingResult");
					}
					else if(rmb.Equals(Config.storePrice[1]) && goods.Equals(Config.storeGoods[1]))
					{
						CmBillingAndroid.Instance.DoBilling(true,true,"001","ScreenMainPlayStore", "OnBillingResult");
					}
					else if(rmb.Equals(Config.storePrice[7]) && goods.Equals(Config.storeGoods[7]))
					{
						CmBillingAndroid.Instance.DoBilling(true,true,"002","ScreenMainPlayStore", "OnBillingResult");
					}
					else if(rmb.Equals(Config.storePrice[8]) && goods.Equals(Config.storeGoods[8]))
					{
						CmBillingAndroid.Instance.DoBilling(true,true,"003","ScreenMainPlayStore", "OnBillingResult");
					}
				}
				
					
				// The connectivity check comes after the debounce, and clickTime is updated only
				// when online, so repeated offline clicks each show the tip again.
				if (GUI.Button(zhifubaoBtnRect, string.Empty,zhifubaoStyle) && Time.time - clickTime > 1f)
				{
					if(Application.internetReachability != NetworkReachability.NotReachable )
					{
						clickTime = Time.time;
						AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
						AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); 
						// Sends the price as text and the goods id to the Activity method named
						// here, passing "ScreenMainPlayStore" as the third argument.
						obj_Activity.Call("qihooAlipay",rmb.ToString(),goods,"ScreenMainPlayStore");		
					}
					else
					{
						// Offline: asks the Activity to show a fixed tip message and starts no
						// payment.
						AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
						AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); 
						obj_Activity.Call("showTip","网络异常,请检查网络连接!");	
					}
				}
			}
			else
			{
				// For prices of 10 or more, one button is drawn at yidongBtnRect's position but
				// with zhifubaoStyle, and it always takes the same Activity route as the
				// zhifubaoBtn branch above.
				if (GUI.Button(yidongBtnRect, string.Empty,zhifubaoStyle) && Time.time - clickTime > 1f)
				{
					if(Application.internetReachability != NetworkReachability.NotReachable )
					{
						clickTime = Time.time;
						AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
						AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); 
						obj_Activity.Call("qihooAlipay",rmb.ToString(),goods,"ScreenMainPlayStore");		
					}
					else
					{
						AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
						AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); 
						obj_Activity.Call("showTip","网络异常,请检查网络连接!");		
					}
				}
			
			}
			
			// Returns to the store list and leaves rmb and goods as they are; the next item click
			// overwrites them.
			if(GUI.Button(closeBtnRect, "",closeStyle))
			{
				Config.CurrentMode = GameMode.MainPlayBuyMode;
			}
			// Drawn after the buttons, so the price text lies on top of the dialog.
			GUI.Label(rmbRect,rmb.ToString(),rmbStyle);
		}
	}
	
	
	/// <summary>
	/// Takes a status string whose second '|'-separated field is the result code; for example,
	/// "x|1|y" splits to ["x","1","y"] and selects the "1" case. The input needs at least one '|',
	/// otherwise array[1] is out of range.
	/// </summary>
	private void OnBillingResult(string result)
	{
		Debug.Log("BillingResult=" + result);
		string[] array;
		array=result.Split('|');
		
		// Codes other than "0" to "3" match no case and do nothing.
		switch(array[1])
		{                           
		case "3":             
			print("GamePlayStore CANCELLED");
			break;
		// On success, reports the still-selected rmb and goods back to the Activity, so the
		// selection must not change between the billing request and this callback.
		case "1":             
			print("GamePlayStore SUCCESS");
			AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); 
			obj_Activity.Call("gamePlayBillingSuccess",rmb.ToString(),goods);		
			break;
			
		// On failure, notifies the Activity through smsBillingFail; "3" (cancelled) and "0" are
		// only logged.
		case "2":            
			print("GamePlayStore FAILED");
			AndroidJavaClass cls_UnityPlayer2 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject obj_Activity2 = cls_UnityPlayer2.GetStatic<AndroidJavaObject>("currentActivity"); 
			obj_Activity2.Call("smsBillingFail");		
			break;
			
		case "0":             
			print("GamePlayStore NONE");
			break;
		}
	}
	/// <summary>
	/// Credits the bundle whose goods id equals coins, testing Config.storeGoods in index order and
	/// taking the first match. It first switches to MainPlayPayMode, even when coins is null, empty
	/// or unknown.
	/// </summary>
	public void BuyCoins(string coins)
	{
		Config.CurrentMode = GameMode.MainPlayPayMode ;
		
		// A null or empty id credits nothing, and an id that matches no entry also falls through
		// with no change.
		if(coins != null && coins.Length > 0) 
		{ 
			// Any exception raised while crediting is caught and ignored. For two-currency
			// bundles, gold or emerald may already have been added when the second write throws.
			try
			{
				// Each step reads the current balance, adds a fixed amount and writes it back; for
				// example, 1500 gold plus entry 0 gives 3500.
				if(coins.Equals(Config.storeGoods[0]))
				{
					PlayerGameStatusSys.SetInt(GameDataKey.Gold.ToString(),PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString()) + 2000);
				}
				else if(coins.Equals(Config.storeGoods[1]))
				{
					PlayerGameStatusSys.SetInt(GameDataKey.Gold.ToString(),PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString()) + 4500);
				}
				else if(coins.Equals(Config.storeGoods[2]))
				{
					PlayerGameStatusSys.SetInt(GameDataKey.Gold.ToString(),PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString()) + 12000);
				}
				else if(coins.Equals(Config.storeGoods[3]))
				{
					PlayerGameStatusSys.SetInt(GameDataKey.Gold.ToString(),PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString()) + 20000);
				}
				else if(coins.Equals(Config.storeGoods[4]))
				{
					// Entries 4 to 6 add gold first and then emeralds; entry 4 adds 45000 gold and
					// 5 emeralds.
					PlayerGameStatusSys.SetInt(GameDataKey.Gold.ToString(),PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString()) + 45000);
					PlayerGameStatusSys.SetInt(GameDataKey.Emerald.ToString(),PlayerGameStatusSys.GetInt(GameDataKey.Emerald.ToString()) + 5);
				}
				else if(coins.Equals(Config.storeGoods[5]))
				{
					PlayerGameStatusSys.SetInt(GameDataKey.Gold.ToString(),PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString()) + 188888);
					PlayerGameStatusSys.SetInt(GameDataKey.Emerald.ToString(),PlayerGameStatusSys.GetInt(GameDataKey.Emerald.ToString()) + 28);
				}
				else if(coins.Equals(Config.storeGoods[6]))
				{
					PlayerGameStatusSys.SetInt(GameDataKey.Gold.ToString(),PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString()) + 288888);		
					PlayerGameStatusSys.SetInt(GameDataKey.Emerald.ToString(),PlayerGameStatusSys.GetInt(GameDataKey.Emerald.ToString()) + 88);
				}
				else if(coins.Equals(Config.storeGoods[7]))
				{
					// Entries 7 to 10 add emeralds only: 5, 10, 25 and 45.
					PlayerGameStatusSys.SetInt(GameDataKey.Emerald.ToString(),PlayerGameStatusSys.GetInt(GameDataKey.Emerald.ToString()) + 5);
				}
				else if(coins.Equals(Config.storeGoods[8]))
				{
					PlayerGameStatusSys.SetInt(GameDataKey.Emerald.ToString(),PlayerGameStatusSys.GetInt(GameDataKey.Emerald.ToString()) + 10);
				}
				else if(coins.Equals(Config.storeGoods[9]))
				{
					PlayerGameStatusSys.SetInt(GameDataKey.Emerald.ToString(),PlayerGameStatusSys.GetInt(GameDataKey.Emerald.ToString()) + 25);
				}
				else if(coins.Equals(Config.storeGoods[10]))
				{
					PlayerGameStatusSys.SetInt(GameDataKey.Emerald.ToString(),PlayerGameStatusSys.GetInt(GameDataKey.Emerald.ToString()) + 45);
				}
				else if(coins.Equals(Config.storeGoods[11]))
				{
					// Entries 11 to 13 add emeralds first and then gold; entry 11 adds 120
					// emeralds and 288 gold.
					PlayerGameStatusSys.SetInt(GameDataKey.Emerald.ToString(),PlayerGameStatusSys.GetInt(GameDataKey.Emerald.ToString()) + 120);
					PlayerGameStatusSys.SetInt(GameDataKey.Gold.ToString(),PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString()) + 288);
				}
				else if(coins.Equals(Config.storeGoods[12]))
				{
					PlayerGameStatusSys.SetInt(GameDataKey.Emerald.ToString(),PlayerGameStatusSys.GetInt(GameDataKey.Emerald.ToString()) + 588);
					PlayerGameStatusSys.SetInt(GameDataKey.Gold.ToString(),PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString()) + 888);
				}
				else if(coins.Equals(Config.storeGoods[13]))
				{
					PlayerGameStatusSys.SetInt(GameDataKey.Emerald.ToString(),PlayerGameStatusSys.GetInt(GameDataKey.Emerald.ToString()) + 988);
					PlayerGameStatusSys.SetInt(GameDataKey.Gold.ToString(),PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString()) + 6888);
				}
			}
			catch(System.Exception)
			{
			}
		}
	}
}

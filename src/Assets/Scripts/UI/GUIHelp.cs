/*
 * Shows three full-screen help pages side by side that slide horizontally with a touch swipe, plus
 * a home button. Start must run first: it allocates and lays out the page and index rectangles.
 * Update moves only HelpRect[0] toward a snap target picked from the swipe direction. OnGUI, in
 * help mode only, places pages 1 and 2 and their index images to the right of page 0 and draws
 * them.
 */
using UnityEngine;

public class GUIHelp : MonoBehaviour {

	public Texture home;
	public Texture[] helpTextures;
	public Texture[] helpIndexTexture;
	
	//the style
	public GUIStyle homeStyle;
	
	//Our storage variables
	private Rect homeRect;
	/// <summary>
	/// Only element 0 is moved by Update. Elements 1 and 2 are rebuilt from it in every OnGUI call.
	/// </summary>
	public static Rect[] HelpRect;
	private Rect[] helpIndexRect;
	
	private Vector2 touchDelta;
	
	/// <summary>
	/// Snap position for HelpRect[0].xMin: 0, -Screen.width or -2 * Screen.width, which bring page
	/// 0, 1 or 2 onto the screen.
	/// </summary>
	private float targetX;
	private float currentTargetX;
	private float speed = 10;

	void Start () {
	
		HelpRect = new Rect[3];
		helpIndexRect = new Rect[3];
		
		//Calculation of Rect, every size is multiplied by the GUI scaling factors
		homeRect = new Rect( 30 * GUIConfig.scalingX, 30 * GUIConfig.scalingY, home.width  * GUIConfig.scalingX, home.height  * GUIConfig.scalingX );
		
		HelpRect[0] = new Rect( 0, 0, Screen.width, Screen.height);
		HelpRect[1] = new Rect( HelpRect[0].xMin + Screen.width, HelpRect[0].yMin, HelpRect[0].width, HelpRect[0].height );
		HelpRect[2] = new Rect( HelpRect[1].xMin + Screen.width, HelpRect[0].yMin, HelpRect[0].width, HelpRect[0].height );
		
		// Each index image sits 210 scaled units above the bottom edge, at the left edge of its
		// page.
		helpIndexRect[0] = new Rect( HelpRect[0].xMin, Screen.height - 210 * GUIConfig.scalingY, helpIndexTexture[0].width * GUIConfig.scalingX, helpIndexTexture[0].height * GUIConfig.scalingY);
		helpIndexRect[1] = new Rect( HelpRect[1].xMin, helpIndexRect[0].yMin, helpIndexRect[0].width, helpIndexRect[0].height);
		helpIndexRect[2] = new Rect( HelpRect[2].xMin, helpIndexRect[0].yMin, helpIndexRect[0].width, helpIndexRect[0].height);		
	}
	
	void Update(){
		
		if (Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Moved)
			{	
				touchDelta = Input.GetTouch(0).deltaPosition;	
				// A left swipe advances one page. With an 800-pixel screen, xMin 0 targets -800,
				// and xMin -800 targets -1600.
				if(touchDelta.x < 0)
				{
					if(HelpRect[0].xMin <= 0 && HelpRect[0].xMin > -Screen.width )
					{
						targetX = - Screen.width;
					}
					if(HelpRect[0].xMin <= -Screen.width && HelpRect[0].xMin > -Screen.width * 2 )
					{
						targetX = - Screen.width * 2;
					}
				}
				else if (touchDelta.x > 0)
				{
					if(HelpRect[0].xMin >= -Screen.width * 2 &&  HelpRect[0].xMin < -Screen.width )
					{
						targetX = - Screen.width;
					}
					else if (HelpRect[0].xMin >=  -Screen.width && HelpRect[0].xMin < 0 )
					{
						targetX = 0;
					}
				}
				// Gives a slow swipe a minimum speed of 10, so the page still travels to its
				// target.
				if(Mathf.Abs(touchDelta.x) < 10)
				{
					if(touchDelta.x > 0){
						touchDelta.Set(10f, touchDelta.y);
					}
					else{
						touchDelta.Set(-10f, touchDelta.y);
					}
				}
			}
		}
		// Stops motion once the page sits exactly on the target.
		if(HelpRect[0].xMin == targetX){
			touchDelta = Vector2.zero;
		}
		
		// Moves touchDelta.x * 40 pixels per second. At -10 and 60 fps, that is about -6.7 pixels
		// per frame.
		HelpRect[0].Set(HelpRect[0].xMin + touchDelta.x * Time.deltaTime * 40, HelpRect[0].yMin, HelpRect[0].width, HelpRect[0].height);
		if(touchDelta.x< 0 )
		{			
			// Clamps an overshoot to the target so the page lands exactly on it.
			if(HelpRect[0].xMin < targetX){
				touchDelta.Set(0, touchDelta.y);
				HelpRect[0].Set(targetX, HelpRect[0].yMin, HelpRect[0].width, HelpRect[0].height);
			}
		}
		else if (touchDelta.x > 0)
		{
			if(HelpRect[0].xMin > targetX ){
				touchDelta.Set(0, touchDelta.y);
				HelpRect[0].Set(targetX, HelpRect[0].yMin, HelpRect[0].width, HelpRect[0].height);
			}
		}
	}
	
	void OnGUI () {
		
		if(Config.CurrentMode == GameMode.HelpMode){
			
			HelpRect[1] = new Rect( HelpRect[0].xMin + Screen.width, HelpRect[0].yMin, HelpRect[0].width, HelpRect[0].height );
			HelpRect[2] = new Rect( HelpRect[1].xMin + Screen.width, HelpRect[0].yMin, HelpRect[0].width, HelpRect[0].height );
			
			helpIndexRect[0] = new Rect( HelpRect[0].xMin, helpIndexRect[0].yMin, helpIndexRect[0].width, helpIndexRect[0].height);
			helpIndexRect[1] = new Rect( HelpRect[1].xMin, helpIndexRect[0].yMin, helpIndexRect[0].width, helpIndexRect[0].height);
			helpIndexRect[2] = new Rect( HelpRect[2].xMin, helpIndexRect[0].yMin, helpIndexRect[0].width, helpIndexRect[0].height);
			
			GUI.DrawTexture( HelpRect[0], helpTextures[0]);
			GUI.DrawTexture( helpIndexRect[0], helpIndexTexture[0]);
			
			GUI.DrawTexture( HelpRect[1], helpTextures[1]);
			GUI.DrawTexture( helpIndexRect[1], helpIndexTexture[1]);
			
			GUI.DrawTexture( HelpRect[2], helpTextures[2]);
			GUI.DrawTexture( helpIndexRect[2], helpIndexTexture[2]);
			
			// The button has no text; homeStyle supplies its look.
			if (GUI.Button (homeRect, string.Empty, homeStyle))
			{
				Config.CurrentMode = GameMode.HomePageMode;
			}
		}
	}
}

/*
 * Derives static layout values from the current screen. Scale factors are screen size over an
 * 800x1280 reference, so a 400x640 screen gives 0.5 on each axis. GetGUIConfig must run before any
 * of these fields are read.
 */
using UnityEngine;

public class GUIConfig
{
    public static float scalingX;
    public static float scalingY;
    public static float standardBGWidth=720f;
    public static float standardBGHeight=1067f;
    public static float maxBGWidth = 800f;
	public static float maxBGHeight = 1280f;
	
	public static Rect standardBGCoords;
	public static Vector2 centreVector;
	
	/// <summary>
    /// Gets the GUI config.
    /// </summary>
	public static void GetGUIConfig(){
		// The full unit rect is used only when both sides reach the reference. Otherwise the
		// 720x1067 area is centred in 800x1280 as fractions, about (0.05, 0.083, 0.9, 0.834).
		if(Screen.height>=maxBGHeight&&Screen.width>=maxBGWidth)
        {
		//超过1280*800的分辨率
		standardBGCoords=new Rect(0,0,1,1);
		}
		else
		{
		//低于1280*800的分辨率
			standardBGCoords=new Rect((maxBGWidth-standardBGWidth)/2/maxBGWidth,(maxBGHeight-standardBGHeight)/2/maxBGHeight,standardBGWidth/maxBGWidth,standardBGHeight/maxBGHeight);
		}
		scalingX=Screen.width/maxBGWidth;
		scalingY=Screen.height/maxBGHeight;
		//获取中心坐标
		centreVector = new Vector2(Screen.width/2,Screen.height/2);
	}
	
	/// <summary>
	/// Gets the screen scale.
	/// </summary>
	/// <returns>The screen scale.</returns>
	public static float GetScreenScale(){
		return (float)Screen.width/Screen.height;
	}
}

/*
 * Draws the in-game dashboard with immediate-mode GUI: dial, score, unit label, gear and needle,
 * read from the motor AI on each OnGUI call in MainPlayMode. Start computes the scale and every
 * rectangle once, so a screen-size change after Start is not picked up. GearAnim keeps its
 * pop-animation state in the rect fields between calls.
 */
using UnityEngine;

public class Panel : MonoBehaviour
{
    public Font AFPEPSI_;
    public Font DS_DIGIT;

    public Texture2D bg_panel, finger;//背景图片和指针
    public Texture2D[] gears;

    private GUIStyle mphStyle;
    private GUIStyle scoreStyle;

    Rect bg_panelRect, fingerRect, gearRect, scoreRect, mphRect;
    float panelWidth, panelHeight;
    private Vector2 pivotPoint;
    private float rotAngle, offsetRect = 2.0f;
    private float offsetX = 0.85f, offsetY = 1.14f;
    private int speed;//获取速度

    float gearleft, geartop, maxWidth, maxHeight, currentWidth, currentHeight;
    float gearLeft, gearTop, oriWidth, oriHeight;
    int lastGear;
    bool isPlay = true;

    void Start()
    {
        GUIConfig.centreVector = new Vector2(Screen.width / 2, Screen.height / 2);

        // Screens at least the maximum background size keep scale 1. Smaller screens scale each
        // axis by their ratio to the standard size, though the layout below uses scalingX for both
        // axes so the dial keeps its texture's aspect ratio.
        if (Screen.height >= GUIConfig.maxBGHeight && Screen.width >= GUIConfig.maxBGWidth) {
            GUIConfig.scalingX = 1;
            GUIConfig.scalingY = 1;
        } else {
            GUIConfig.scalingX = Screen.width / GUIConfig.standardBGWidth;
            GUIConfig.scalingY = Screen.height / GUIConfig.standardBGHeight;
        }

        panelWidth = bg_panel.width * GUIConfig.scalingX;
        panelHeight = bg_panel.height * GUIConfig.scalingX;

        bg_panelRect = new Rect(0, 0, panelWidth, panelHeight);
        scoreRect = new Rect(panelWidth / 6f, panelHeight / 1.3f, 80 * GUIConfig.scalingX, 16.6f * GUIConfig.scalingX);
        mphRect = new Rect(panelWidth / 2.4f, panelHeight / 3.1f, 33 * GUIConfig.scalingX, 16.6f * GUIConfig.scalingX);
        fingerRect = new Rect((panelWidth / 2) - (finger.width * GUIConfig.scalingX) / 1.42f, (panelHeight / 2) - (finger.height * GUIConfig.scalingX) * 0.75f, finger.width * GUIConfig.scalingX, finger.height * GUIConfig.scalingX);
        gearRect = new Rect(panelWidth * 0.65f, panelHeight / 1.35f, gears[0].width * GUIConfig.scalingX, gears[0].height * GUIConfig.scalingX);

        pivotPoint = new Vector2((panelWidth / 2) - (4.1f * GUIConfig.scalingX), fingerRect.y + (finger.height * GUIConfig.scalingX) * 0.755f);

        this.mphStyle = new GUIStyle();
        mphStyle.normal.textColor = Color.green;
        mphStyle.font = AFPEPSI_;
        mphStyle.fontSize = (int)(16 * GUIConfig.scalingX);
        mphStyle.alignment = TextAnchor.MiddleCenter;

        this.scoreStyle = new GUIStyle();
        scoreStyle.normal.textColor = new Color(1.0f, 0.87f, 0);
        scoreStyle.font = DS_DIGIT;
        scoreStyle.fontSize = (int)(32 * GUIConfig.scalingX);
        scoreStyle.alignment = TextAnchor.MiddleCenter;

        // The gear image may grow 40 scaled pixels past its start size. oriWidth, oriHeight and
        // the starting corner let GearAnim shrink it back.
        maxWidth = gearRect.width + 40 * GUIConfig.scalingX;
        maxHeight = gearRect.height + 40 * GUIConfig.scalingX;
        currentWidth = gearRect.width;
        currentHeight = gearRect.height;
        oriWidth = gearRect.width;
        oriHeight = gearRect.height;
        gearLeft = gearRect.x;
        gearTop = gearRect.y;
    }

    void Update()
    {

    }

    void OnGUI()
    {
        if (Config.CurrentMode == GameMode.MainPlayMode) {

            GUI.DrawTexture(bg_panelRect, bg_panel);
            GUI.Label(scoreRect, ComponentFactory.motorGen.GetMotorAI().GetScore().ToString(), scoreStyle);

            // For example, a motor speed of 10 gives 10 × 3.6 × 0.6213712 ≈ 22.37, shown as 22
            // MPH. The KM branch multiplies 22.37 by 1.6 to get 35.79, shown as 35, because the
            // int cast truncates.
            if (!Config.isKph) {
                speed = (int)(ComponentFactory.motorGen.GetMotorAI().GetCurrentSpeed() * 3.6f * 0.6213712f + 0.001f);
                GUI.Label(mphRect, "MPH", mphStyle);
            } else {
                speed = (int)((ComponentFactory.motorGen.GetMotorAI().GetCurrentSpeed() * 3.6f * 0.6213712f + 0.001f) * 1.6f);
                GUI.Label(mphRect, "KM", mphStyle);
            }

            GearAnim(ComponentFactory.motorGen.GetMotorAI().GetGear());

            // GetGear must return 1 to gears.Length, since gear 1 maps to gears[0].
            GUI.DrawTexture(gearRect, gears[ComponentFactory.motorGen.GetMotorAI().GetGear() - 1]);

            // The needle angle is speed minus 110 degrees: speed 0 gives -110, 110 gives 0, and
            // 200 gives 90.
            rotAngle = ((speed - 20) - 90);
            // RotateAroundPivot changes the GUI matrix for everything drawn after it in this call,
            // so the needle must stay the last thing drawn.
            GUIUtility.RotateAroundPivot(rotAngle, pivotPoint);
            GUI.DrawTexture(fingerRect, finger);
        }
    }

    /// <summary>
    /// Each call grows the rect by 2 in width and height and moves its corner 0.85 left and 1.14 up
    /// until the max is reached, then shrinks it back by the same steps. With scalingX 1, that is
    /// 20 steps out and 20 back. Steps follow OnGUI calls, which can occur several times per frame.
    /// </summary>
    private void GearAnim(int currentGear)
    {
        // lastGear starts at 0, so the first gear seen counts as a change and plays the pop.
        if (lastGear != currentGear) {
            isPlay = true;
            lastGear = currentGear;
        }

        if (gearRect.width < maxWidth && gearRect.height < maxHeight && isPlay) {
            currentWidth += offsetRect;
            currentHeight += offsetRect;
            gearLeft -= offsetX;
            gearTop -= offsetY;
            gearRect.Set(gearLeft, gearTop, currentWidth, currentHeight);
        } else {
            isPlay = false;
            if (gearRect.width > oriWidth && gearRect.height > oriHeight) {
                currentWidth -= offsetRect;
                currentHeight -= offsetRect;
                gearLeft += offsetX;
                gearTop += offsetY;
                gearRect.Set(gearLeft, gearTop, currentWidth, currentHeight);
            }
        }
    }
}

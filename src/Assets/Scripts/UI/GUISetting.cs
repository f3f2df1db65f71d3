/*
 * Draws the settings screen while Config.CurrentMode is SettingMode, and saves each choice as it
 * is made. Start loads the stored control mode, speed unit, sound, vibration and camera flags into
 * Config with defaults. It also places every button at a fixed offset from GUIConfig.centreVector,
 * scaled by the GUIConfig factors. On each OnGUI pass, clicks update Config and
 * PlayerGameStatusSys, then the button styles' backgrounds are swapped so the selected options
 * show their alternate textures. Two buttons leave the screen, one to MissionMode and one to
 * HomePageMode.
 */
using UnityEngine;

public class GUISetting : MonoBehaviour
{
    
    public Texture2D mainBg;
    public Texture2D settingBg;
    /// <summary>
    /// 转到任务模式
    /// </summary>
    public Texture2D btnGo;
    /// <summary>
    /// 回主页
    /// </summary>
    public Texture2D btnHomepage;
    /// <summary>
    /// switch left control
    /// </summary>
    public Texture2D btnLeft;
    /// <summary>
    /// switch left control press mode
    /// </summary>
    public Texture2D btnLeftOn;
    /// <summary>
    /// switch right control
    /// </summary>
    public Texture2D btnRight;
    /// <summary>
    /// switch right control press mode
    /// </summary>
    public Texture2D btnRightOn;
    /// <summary>
    /// open or close music
    /// </summary>
    public Texture2D btnMusic;
    /// <summary>
    /// open or close music press mode
    /// </summary>
    public Texture2D btnMusicOn;
    /// <summary>
    /// open or close Shock
    /// </summary>
    public Texture2D btnShock;
    /// <summary>
    /// open or close Shock press mode
    /// </summary>
    public Texture2D btnShockOn;
    /// <summary>
    /// horizantal or portrait mode
    /// </summary>
    public Texture2D btnVideo;
    /// <summary>
    /// horizantal or portrait mode press on mode
    /// </summary>
    public Texture2D btnVideoOn;

    /// <summary>
    /// Speed-unit textures, where the On variant is drawn for the selected unit.
    /// </summary>
    public Texture2D btnKph;
    public Texture2D btnKphOn;

    public Texture2D btnMph;
    public Texture2D btnMphOn;
    public GUIStyle btnGoStyle;
    public GUIStyle btnHomepageStyle;
    public GUIStyle btnLeftStyle;
    public GUIStyle btnRightStyle;
    public GUIStyle btnMusicStyle;
    public GUIStyle btnShockStyle;
    public GUIStyle btnVideoStyle;
    public GUIStyle btnKphStyle;
    public GUIStyle btnMphStyle;
    private Rect mainBgRect;
    private Rect settingBgRect;
    private Rect btnGoRect;
    private Rect btnHomepageRect;
    private Rect btnLeftRect;
    private Rect btnRightRect;
    private Rect btnMusicRect;
    private Rect btnShockRect;
    private Rect btnVideoRect;
    private Rect btnKphRect;
    private Rect btnMphRect;
    private float postionY;

    void Start()
    {
        GUIConfig.GetGUIConfig();
        // Defaults used when nothing is stored: control 0, kph, sound on, vibration on and camera
        // not horizontal.
        Config.inputControl = PlayerGameStatusSys.GetInt(GameDataKey.ControlMode.ToString(), 0);
        Config.isKph = PlayerGameStatusSys.GetBool(GameDataKey.IsKph.ToString(), true);
        Config.isPlaySound = PlayerGameStatusSys.GetBool(GameDataKey.IsPlaySound.ToString(), true);
        Config.isShake = PlayerGameStatusSys.GetBool(GameDataKey.IsShake.ToString(), true);
        Config.isCameraHorizontal = PlayerGameStatusSys.GetBool(GameDataKey.CameraHorizontal.ToString(), false);
        mainBgRect = new Rect(0, 0, Screen.width, Screen.height);
        // Offsets are written in reference pixels and multiplied by the scaling factors, for
        // example 290 at scalingX 0.5 becomes 145.
        settingBgRect = new Rect(GUIConfig.centreVector.x - 290f* GUIConfig.scalingX, GUIConfig.centreVector.y - 415f *GUIConfig.scalingY, settingBg.width* GUIConfig.scalingX, settingBg.height* GUIConfig.scalingY);
        btnGoRect = new Rect(GUIConfig.centreVector.x - ( btnGo.width / 2 * GUIConfig.scalingX) , GUIConfig.centreVector.y + 360 * GUIConfig.scalingY, btnGo.width* GUIConfig.scalingX, btnGo.height* GUIConfig.scalingY);
        btnHomepageRect = new Rect(GUIConfig.centreVector.x - 300 * GUIConfig.scalingX, GUIConfig.centreVector.y - 430 * GUIConfig.scalingY, btnHomepage.width* GUIConfig.scalingX, btnHomepage.height* GUIConfig.scalingY);
        btnLeftRect = new Rect(GUIConfig.centreVector.x - 160 * GUIConfig.scalingX, GUIConfig.centreVector.y - 10 * GUIConfig.scalingY, btnLeft.width* GUIConfig.scalingX, btnLeft.height* GUIConfig.scalingY);
        btnRightRect = new Rect(GUIConfig.centreVector.x + 100 * GUIConfig.scalingX, GUIConfig.centreVector.y - 10 * GUIConfig.scalingY, btnRight.width* GUIConfig.scalingX, btnRight.height* GUIConfig.scalingY);
        btnMusicRect = new Rect(GUIConfig.centreVector.x - 200 * GUIConfig.scalingX, GUIConfig.centreVector.y + 170 * GUIConfig.scalingY, btnMusic.width* GUIConfig.scalingX, btnMusic.height* GUIConfig.scalingY);
        btnShockRect = new Rect(GUIConfig.centreVector.x - 35 * GUIConfig.scalingX, GUIConfig.centreVector.y + 170 * GUIConfig.scalingY, btnShock.width* GUIConfig.scalingX, btnShock.height* GUIConfig.scalingY);
        btnVideoRect = new Rect(GUIConfig.centreVector.x + 130 * GUIConfig.scalingX, GUIConfig.centreVector.y + 165 * GUIConfig.scalingY, btnVideo.width * GUIConfig.scalingX, btnVideo.height * GUIConfig.scalingY);
        btnMphRect = new Rect(GUIConfig.centreVector.x - 170 * GUIConfig.scalingX, GUIConfig.centreVector.y - 195 * GUIConfig.scalingY, btnMph.width * GUIConfig.scalingX, btnMph.height * GUIConfig.scalingY);
        btnKphRect = new Rect(GUIConfig.centreVector.x + 80 * GUIConfig.scalingX, GUIConfig.centreVector.y - 195 * GUIConfig.scalingY, btnKph.width * GUIConfig.scalingX, btnKph.height * GUIConfig.scalingY);
    }

    void Update()
    {
    }

    void OnGUI()
    {
        if (Config.CurrentMode == GameMode.SettingMode)
        {
            GUI.DrawTexture(mainBgRect, mainBg);
            GUI.DrawTexture(settingBgRect, settingBg);
            // Every button is still checked and drawn in this pass after a mode change; the new
            // mode takes effect on the next OnGUI call.
            if (GUI.Button(btnGoRect, string.Empty, btnGoStyle))
            {
                Config.CurrentMode = GameMode.MissionMode;
            }
            if (GUI.Button(btnHomepageRect, string.Empty, btnHomepageStyle))
            {
                Config.CurrentMode = GameMode.HomePageMode;
            }
            // Left and right act as a pair, setting Config.inputControl to 0 or 1 and saving it.
            if (GUI.Button(btnLeftRect, string.Empty, btnLeftStyle))
            {
                Config.inputControl = 0;
                PlayerGameStatusSys.SetInt(GameDataKey.ControlMode.ToString(), Config.inputControl);
            }
            if (GUI.Button(btnRightRect, string.Empty, btnRightStyle))
            {
                Config.inputControl = 1;
                PlayerGameStatusSys.SetInt(GameDataKey.ControlMode.ToString(), Config.inputControl);
            }
            // Kph and mph act as a pair on Config.isKph, so only one can be selected.
            if (GUI.Button(btnKphRect, string.Empty, btnKphStyle))
            {
                Config.isKph = true;
                PlayerGameStatusSys.SetBool(GameDataKey.IsKph.ToString(), Config.isKph);
            }
            if (GUI.Button(btnMphRect, string.Empty, btnMphStyle))
            {
                Config.isKph = false;
                PlayerGameStatusSys.SetBool(GameDataKey.IsKph.ToString(), Config.isKph);
            }
            // Music, vibration and camera buttons each flip their flag and save the new value at
            // once.
            if (GUI.Button(btnMusicRect, string.Empty, btnMusicStyle))
            {
                Config.isPlaySound = !Config.isPlaySound;
                PlayerGameStatusSys.SetBool(GameDataKey.IsPlaySound.ToString(), Config.isPlaySound);
            }
            if (GUI.Button(btnShockRect, string.Empty, btnShockStyle))
            {
                Config.isShake = !Config.isShake;
                PlayerGameStatusSys.SetBool(GameDataKey.IsShake.ToString(), Config.isShake);
            }
            if (GUI.Button(btnVideoRect, string.Empty, btnVideoStyle))
            {
                Config.isCameraHorizontal = !Config.isCameraHorizontal;
                PlayerGameStatusSys.SetBool(GameDataKey.CameraHorizontal.ToString(), Config.isCameraHorizontal);
            }

            // The styles are changed after the buttons are drawn, so a click shows its new texture
            // on the next OnGUI pass. Values other than 0 or 1 leave both control styles as they
            // were.
            switch (Config.inputControl)
            {
                case 0:
                    btnLeftStyle.normal.background = btnLeftOn;
                    btnRightStyle.normal.background = btnRight;
                    break;
                case 1:
                    btnRightStyle.normal.background = btnRightOn;
                    btnLeftStyle.normal.background = btnLeft;
                    break;
            }

            if (Config.isKph)
            {
                btnKphStyle.normal.background = btnKphOn;
                btnMphStyle.normal.background = btnMph;
            } else
            {
                btnMphStyle.normal.background = btnMphOn;
                btnKphStyle.normal.background = btnKph;
            }
            // For sound and vibration, the On texture is drawn when the flag is false. For the
            // camera, it is drawn when the flag is true.
            if (Config.isPlaySound)
            {
                btnMusicStyle.normal.background = btnMusic;
            }else
            {
                btnMusicStyle.normal.background = btnMusicOn;
            }
            if (Config.isShake)
            {
                btnShockStyle.normal.background = btnShock;
            }else
            {
                btnShockStyle.normal.background = btnShockOn;
            }
            if (Config.isCameraHorizontal)
            {
                btnVideoStyle.normal.background = btnVideoOn;
            }else
            {
                btnVideoStyle.normal.background = btnVideo;
            }
        }
    }
    
}

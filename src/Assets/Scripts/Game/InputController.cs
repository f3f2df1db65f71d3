/*
 * Reads player input each frame during MainPlayMode and turns it into motor commands. Update
 * dispatches on the stored control type, and only the default type does any work. GetInput takes
 * steering from the horizontal axis or device tilt. SpeedControl then treats W or any touch as
 * throttle, starts or stops the ComponentFactory particles, sets isAcceleration, and sends
 * steering plus direction and throttle codes to the motor AI. In TimeLimit tasks, Update raises
 * MessageSys.isSongYao4 after more than 7 seconds without throttle.
 */
using System;
using UnityEngine;

/// <summary>
/// 输入控制类
/// </summary>
public class InputController : MonoBehaviour {
    /// <summary>
    /// 是否踩油门
    /// </summary>
    public static bool isAcceleration = false;

    public float motoMinSpeed;
    public float motoMaxSpeed;

    /// <summary>
    /// SetControlMode stores 0–3, while Update and OnGUI compare against (int)ControlMode values.
    /// The two agree only while DEFAULT, JOYSTICK, AUTO_SPEED and KEY_SPEED equal 0 to 3 in that
    /// order.
    /// </summary>
    private static int controlType = 0;

    public static float stopTouchTime = 0.0f;

    public Texture2D wheel;

    private bool isFirst = true;

    public static bool isN2o = false;
    // Use this for initialization
    void Start() {
        // Start adds to the field rather than assigning it, and the field is static. From its
        // start value of 0, the first run makes it 5, so the 7-second idle check can first pass
        // once Time.time exceeds 12.
        stopTouchTime += 5.0f;
    }

    /// <summary>
    /// 设置输入控制类型
    /// </summary>
    /// <param name="controlMode"></param>
    public static void SetControlMode(ControlMode controlMode) {
        switch (controlMode) {
            case ControlMode.DEFAULT:
                controlType = 0;
                break;
            case ControlMode.JOYSTICK:
                controlType = 1;
                break;
            case ControlMode.AUTO_SPEED:
                controlType = 2;
                break;
            case ControlMode.KEY_SPEED:
                controlType = 3;
                break;
        }
    }

    void OnGUI() {

        if (Config.CurrentMode == GameMode.MainPlayMode) {

            switch (controlType) {
                case (int)ControlMode.DEFAULT:
                    break;
                case (int)ControlMode.JOYSTICK:
                    break;
                case (int)ControlMode.AUTO_SPEED:

                    break;
                case (int)ControlMode.KEY_SPEED:

                    break;
            }
        }
    }

    // Update is called once per frame
    void Update() {
        if (Config.CurrentMode == GameMode.MainPlayMode) {
            switch (controlType) {
                case (int)ControlMode.DEFAULT:
                    GetInput();
                    break;
                case (int)ControlMode.JOYSTICK:

                    break;
                case (int)ControlMode.AUTO_SPEED:
                    break;
                case (int)ControlMode.KEY_SPEED:

                    break;
            }

            // isFirst limits the hint to once per idle spell. A throttle press after the 2-second
            // start delay resets both stopTouchTime and isFirst.
            if (Time.time - stopTouchTime > 7 && isFirst && Config.currentTaskType == TaskType.TimeLimit) {
                MessageSys.isSongYao4 = true;
                isFirst = false;
            }
        }
    }

    // Fixed Update
    void FixedUpdate() {


    }

    //多种控制方式
    void GetInput() {
        if (Config.isCrash)
            return;

        float vertical = Input.GetAxis("Vertical");
        float horizontal = Input.GetAxis("Horizontal");

        // Tilt is used only when the axis reads exactly 0, so keyboard or joystick steering takes
        // priority over the accelerometer.
        float wheelAngle = Input.acceleration.x;

        if (horizontal == 0 && wheelAngle != 0)
            horizontal = wheelAngle;

        SpeedControl(horizontal);
    }

    /// <summary>
    /// 控制速度
    /// </summary>
    private void SpeedControl(float rotation) {

        if (Input.GetKey(KeyCode.W) || Input.touchCount > 0) {

            // For 2 seconds after GameInfo.start_time, the flag, particles and idle timer are left
            // alone, but SetMotoParams below still runs.
            if (Time.time - GameInfo.start_time > 2.0f) {
                isAcceleration = true;

                if (!Config.useItemTypeList.Contains(ItemType.Nitrogen)) {
                    PaticleSystem[] particle = ComponentFactory.GetPaticleSystem();
                    for (int i = 0; i < particle.Length; i++) {
                        particle[i].StartParticle();
                    }
                }
                stopTouchTime = Time.time;
                isFirst = true;
            }

            // The second argument is 2 for rotation above 0 and 1 otherwise; the third is 1 while
            // throttling and 2 while released. For example, rotation 0.3 with a touch sends (0.3,
            // 2, 1), and rotation 0 with no touch sends (0, 1, 2).
            if (rotation > 0) {
                ComponentFactory.motorGen.GetMotorAI().SetMotoParams(rotation, 2, 1);
            } else {
                ComponentFactory.motorGen.GetMotorAI().SetMotoParams(rotation, 1, 1);
            }
        } else {//减速

            if (Time.time - GameInfo.start_time > 2.0f) {
                PaticleSystem[] particle = ComponentFactory.GetPaticleSystem();
                for (int i = 0; i < particle.Length; i++) {
                    particle[i].StopParticle();
                }
                isAcceleration = false;
            }

            if (rotation > 0) {
                ComponentFactory.motorGen.GetMotorAI().SetMotoParams(rotation, 2, 2);
            } else {
                ComponentFactory.motorGen.GetMotorAI().SetMotoParams(rotation, 1, 2);
            }
        }
    }
}

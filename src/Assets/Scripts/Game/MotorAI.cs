/*
 * Drives the player's motorcycle each frame. After a start delay it turns steering input into a
 * smoothed sideways velocity and tilt, moves forward speed between a minimum and a maximum
 * according to the throttle state, derives a gear from that speed, and adds score from speed and
 * gear. Input arrives through SetMotoParams, and SetNitrogenSpeed and SetDefaultSpeed save and
 * restore the speed limits around a boost. Collisions and triggers end the run or use up helmet
 * and pickup items, and they write results into Config and PlayerGameStatusSys. Reset or
 * SetSaveMeReset must run before accelerating or braking changes speed, because they set the
 * acceleration and brake constants, and those start at zero.
 */
using UnityEngine;

public class MotorAI : MonoBehaviour {
    /// <summary>
    /// Static, so every MotorAI shares these limits and keeps them between instances. SpeedUp and
    /// ChangeMaxSpeedByMotorCategory overwrite them at run time.
    /// </summary>
    private static float minSpeed = 11.18f;
    private static float maxSpeed = 22.36f;

    private AudioClip slow, speedup, start, N2o;

    /// <summary>
    /// Takes the static minSpeed at the moment the component is constructed, so a minSpeed already
    /// raised by SpeedUp carries into a new instance.
    /// </summary>
    private float currentSpeed = minSpeed;

    /// <summary>
    /// Hold the speed and maxSpeed in effect before a nitrogen boost, so that SetDefaultSpeed can
    /// restore them.
    /// </summary>
    private float oricurSpeed, orimaxSpeed;
    /// <summary>
    /// Amounts SpeedUp adds to the limits on each call. The max step is twice the min step, so the
    /// speed band widens as the limits rise.
    /// </summary>
    private float minSpeedIncrement = 1.1176f, maxSpeedIncrement = 2.2352f;

    /// <summary>
    /// Upper cap that SpeedUp never pushes a maximum past.
    /// </summary>
    private const float speedLimit = 53.6448f;
    private const int toukuiCount = 2;//一阵牛气的阶段速度数

    private float swing;

    /// <summary>
    /// Holds a SpeedMoveStatus value (Free, Acceleration or Brake) set by SetMotoParams and read by
    /// SpeedControl.
    /// </summary>
    private int speedStatus;

    private int direction;

    private float acceleration, deceleration;

    /// <summary>
    /// Steering state carried between frames by DirectionControl. MotoDriveManage reads
    /// horizonspeed to get the sideways velocity and the tilt.
    /// </summary>
    private float rotationSpeed, laststeer, microoperationfactor, horizonspeed, steerdelta;

    /// <summary>
    /// Ranges from 1 to 5 once SpeedControl has run, and stays 0 before that, which GetGear maps to
    /// 1. It scales both score and the choice of engine sound.
    /// </summary>
    private int gear;

    private float score;//分数

    //记录玩家出发位置
    public static Vector3 originalPosition;

    //记录时间
    public static float originalTime;
    private float playTime;
    private float playDistance;


    /// <summary>
    /// One-shot flags used by AudioControl. The flag for the clip now playing is true and the
    /// others are false, so a clip is swapped in only when the state changes.
    /// </summary>
    private bool playBgSound, playSlow, playSpeedUp, playN2o, isStart;

    /// <summary>
    /// Per-category multipliers on acceleration for the lower, middle and upper thirds of the speed
    /// band. AccelerationByMotorCategory sets them.
    /// </summary>
    private float increaseConst1, increaseConst2, increaseConst3;//速度提升常数

    private float brakeConst;//刹车常数

    /// <summary>
    /// Start delay in seconds, measured from GameInfo.start_time. Update and FixedUpdate refresh
    /// it, and GetPlayTime reads it.
    /// </summary>
    private float time;

    private bool isHasHatItem = false;

    void Start()
    {


        // The default band is 22.36 - 11.18 = 11.18. Acceleration is therefore about 1.242 per
        // second before the category multiplier, and deceleration is about 7.453 per second.
        acceleration = (maxSpeed - minSpeed) / 9.0f;
        deceleration = (maxSpeed - minSpeed) / 1.5f;
        // A save-me restart keeps the stored start position and time, so distance and time keep
        // counting from the first start.
        if (!Config.isSaveMe)
        {
            originalPosition = this.transform.position;
            originalTime = Time.time;
        }
        InputController.isAcceleration = false;
        isStart = false;
        playSlow = false;
        playSpeedUp = false;
        initAudio();
        playBgSound = true;
        // Any equipped Props2 item makes the collider a trigger from the start, so the first car
        // hit goes to OnTriggerEnter, where the helmet absorbs it.
        if (PlayerGameStatusSys.GetInt(GameDataKey.Props2.ToString(), (int)Props2.None) != (int)Props2.None)
        {
            DisableTrigger(true);
        }
    }


    /// <summary>
    /// 游戏运行开始
    /// </summary>
    void Update()
    {

        // Waits 2 seconds, or Config.saveMeTime after a save-me, before steering, scoring and
        // speed control start.
        if (Config.isSaveMe) time = Config.saveMeTime;
        else time = 2f;
        if ((Time.time - GameInfo.start_time) > time)
        {
            if (Config.CurrentMode == GameMode.MainPlayMode)
            {
                // Score and steering run only in MainPlayMode. SpeedControl runs in any mode once
                // the delay has passed.
                CalculateScore();
                DirectionControl(swing);
                if (playBgSound)
                {
                    playBgSound = false;
                }
            }

            SpeedControl(speedStatus);
        }

        AudioControl();
        // Past 2.4 units either side of the road centre, MessageSys is asked to play the off-road
        // warning, unless the run has already crashed.
        if (this.transform.position.x > 2.4f || this.transform.position.x < -2.4f)
        {

            if (!Config.isCrash)
            {
                MessageSys.isPlayBecareful = true;//判断是否播放开出道路之外的声音
            }

        }





    }


    /// <summary>
    /// 摩托车状态实时更新
    /// </summary>
    void FixedUpdate()
    {
        // Movement is applied to the rigidbody in FixedUpdate, with the same start delay as
        // Update, so physics steps stay consistent with the speed that Update computes.
        if (Config.isSaveMe) time = Config.saveMeTime;
        else time = 2f;
        if ((Time.time - GameInfo.start_time) > time)
        {
            if (Config.CurrentMode == GameMode.MainPlayMode) MotoDriveManage();
        }
    }


    /// <summary>
    /// 初始化声音
    /// </summary>
    private void initAudio()
    {
        // The saved Props1 level picks which speed-up clip is loaded. A level matching none of the
        // four SoundType cases leaves speedup null.
        int level = PlayerGameStatusSys.GetInt(GameDataKey.Props1.ToString(), 0);
        // Each clip is loaded only while its field is null, so repeated calls reuse clips already
        // loaded.
        if (start == null)
        {
            start = Resource.LoadResource("Sound/idling") as AudioClip;
        }
        if (slow == null)
        {
            slow = Resource.LoadResource("Sound/gameBg") as AudioClip;
        }
        if (speedup == null)
        {
            switch (level)
            {
                case (int)SoundType.Low:
                    speedup = Resource.LoadResource("Sound/motoSpeedUp") as AudioClip;
                    break;
                case (int)SoundType.Medium:
                    speedup = Resource.LoadResource("Sound/motoSpeedUp2") as AudioClip;
                    break;
                case (int)SoundType.High:
                    speedup = Resource.LoadResource("Sound/motoSpeedUp3") as AudioClip;
                    break;
                case (int)SoundType.Ultrahigh:
                    speedup = Resource.LoadResource("Sound/motoSpeedUp4") as AudioClip;
                    break;
            }
        }
        if (N2o == null)
        {
            N2o = Resource.LoadResource("Sound/N2o") as AudioClip;
        }
    }

    /// <summary>
    /// 摩托车运行控制位移
    /// </summary>
    private void MotoDriveManage()
    {
        if (!Config.isCrash)
        {
            // Sideways velocity is steering times forward speed, capped at 8 either way. For
            // horizonspeed 0.5 at speed 20: rotationSpeed is 0.35 and rot is 7.
            rotationSpeed = horizonspeed * 0.7f;

            float rot = rotationSpeed * currentSpeed;
            if (rot > 8)
            {
                rot = 8;
            }
            if (rot < -8)
            {
                rot = -8;
            }

            // Velocity is set directly each physics step, which replaces anything the physics
            // engine added.
            rigidbody.velocity = new Vector3(rot, 0, currentSpeed);

            // Yaw grows with the cube of steering times speed. For the example above, 0.35² × 7 ×
            // 1200 ≈ 1029, which the 20-degree clamp below cuts to 20. Lean uses the same value
            // and the same limit.
            float yaw = rotationSpeed * rotationSpeed * rot * 1200;
            float lean = yaw;

            float maxYaw = 20, maxLean = 20;


            if (yaw > maxYaw)
            {
                yaw = maxYaw;
            }
            if (yaw < -maxYaw)
            {
                yaw = -maxYaw;
            }

            if (lean > maxLean)
            {
                lean = maxLean;
            }
            if (lean < -maxLean)
            {
                lean = -maxLean;

            }
            // The 180-degree offset matches the base heading that Reset sets with Euler(0, 180,
            // 0).
            yaw += 180;

            // The blend rate grows with speed, so the bike turns into its target pose faster when
            // it goes faster.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.AngleAxis(yaw, Vector3.up) * Quaternion.AngleAxis(lean, Vector3.forward), Time.deltaTime * currentSpeed / 4);
        }
        else
        {
            // After a crash, speed decays by 1/50 each physics step and snaps to 0 below 5. Once
            // it reaches 0, this branch does nothing more.
            if (currentSpeed == 0)
            {
                return;
            }
            Transform target = GameObject.FindGameObjectWithTag("Driver").transform;

            // The BoxCollider check makes sure the rider gets a collider and a rigidbody only
            // once. The rider's rigidbody takes over the bike's forward speed.
            if (target.GetComponent(typeof(BoxCollider)) == null)
            {
                target.gameObject.AddComponent("BoxCollider");
                target.gameObject.AddComponent("Rigidbody");
                target.rigidbody.drag = 1.0f;
                target.rigidbody.velocity = new Vector3(0, 0, currentSpeed);
            }
            transform.rotation = Quaternion.Slerp(transform.rotation, new Quaternion(1.0f, 1.0f, 0.0f, 0.0f), Time.deltaTime);
            currentSpeed -= currentSpeed / 50.0f;
            if (currentSpeed < 5)
            {
                currentSpeed = 0;
            }
            // Gravity is switched on so the wreck falls. Reset and SetSaveMeReset switch it off
            // again.
            this.rigidbody.useGravity = true;
            rigidbody.velocity = new Vector3(0, 0, currentSpeed);

        }
    }

    /// <summary>
    /// 设置摩托车参数
    /// </summary>
    /// <param name="swing"></param>
    /// <param name="direction"></param>
    public void SetMotoParams(float swing, int direction, int speedStatus)
    {
        // These values are stored here, and Update and FixedUpdate apply them on their next call.
        this.speedStatus = speedStatus;
        this.swing = swing;
        this.direction = direction;
    }


    public float GetSwing()
    {
        return swing;
    }

    /// <summary>
    /// 速度控制
    /// </summary>
    /// <param name="speedStatus"></param>
    private void SpeedControl(int speedStatus)
    {
        // Free resets to minSpeed at once. Acceleration adds speed per second at a rate that
        // depends on which third of the band the speed is in. Brake removes speed down to
        // minSpeed, except while nitrogen is active.
        switch (speedStatus)
        {

            case (int)SpeedMoveStatus.Free:
                {
                    currentSpeed = minSpeed;
                    break;
                }
            case (int)SpeedMoveStatus.Acceleration:
                {

                    if (currentSpeed != maxSpeed)
                    {
                        // With the default limits, the first third reaches up to 11.18 + 3.727 ≈
                        // 14.907. With Moto0's multiplier of 1.5, speed there rises by about 1.863
                        // per second.
                        if ((currentSpeed - minSpeed) <= (maxSpeed - minSpeed) / 3)
                        {
                            currentSpeed = currentSpeed + acceleration * Time.deltaTime * increaseConst1;
                        }
                        else if (((currentSpeed - minSpeed) <= (maxSpeed - minSpeed) * 2 / 3))
                        {
                            currentSpeed = currentSpeed + acceleration * Time.deltaTime * increaseConst2;
                        }
                        else
                        {
                            currentSpeed = currentSpeed + acceleration * Time.deltaTime * increaseConst3;
                        }

                        // The clamp keeps speed exactly at maxSpeed, so the inequality test above
                        // stops further additions.
                        if (currentSpeed > maxSpeed)
                        {
                            currentSpeed = maxSpeed;
                        }
                    }

                    break;
                }
            case (int)SpeedMoveStatus.Brake:
                {
                    if (!Config.useItemTypeList.Contains(ItemType.Nitrogen))
                    {
                        if (currentSpeed != minSpeed)
                        {
                            currentSpeed = currentSpeed - deceleration * Time.deltaTime * brakeConst;
                            if (currentSpeed < minSpeed)
                            {
                                currentSpeed = minSpeed;
                            }
                        }
                    }
                    break;
                }
        }
        // With the default limits, gear 2 covers speeds up to 11.18 + 5.59 = 16.77, and gear 5
        // starts only when speed has reached maxSpeed.
        if (currentSpeed <= minSpeed)
        {
            gear = 1;
        }
        else if (currentSpeed > minSpeed && currentSpeed - minSpeed <= (maxSpeed - minSpeed) / 2)
        {
            gear = 2;
        }
        else if (currentSpeed > (maxSpeed - minSpeed) / 2 && currentSpeed - minSpeed <= ((maxSpeed - minSpeed) * 3 / 4))
        {
            gear = 3;
        }
        else if (currentSpeed > ((maxSpeed - minSpeed) * 3 / 4) && currentSpeed - minSpeed < (maxSpeed - minSpeed))
        {
            gear = 4;
        }
        else if (currentSpeed >= maxSpeed)
        {
            gear = 5;
        }
    }

    /// <summary>
    /// 分数计算公式
    /// </summary>
    private void CalculateScore()
    {
        // Each frame adds deltaTime × speed × gear × a factor for each motorcycle. For example,
        // Moto1 in gear 5 at 22.36 with deltaTime 0.02 adds 0.02 × 22.36 × 5 × 1.5 ≈ 3.354. Score
        // stops growing after a crash.
        if (!Config.isCrash)
        {
            switch (Config.moto)
            {
                case ResourceName.Moto1:
                    if (Config.personType == (int)PersonType.Wei && gear == 5)
                    {
                        // PersonType.Wei in gear 5 gets an extra ×(1.1 + 0.05 × skill level). At
                        // skill level 2 that is ×1.2.
                        score = score + Time.deltaTime * currentSpeed * gear * 1.5f * (1.1f + Config.weiSkillLevel * 0.05f);
                    }
                    else
                    {
                        score = score + Time.deltaTime * currentSpeed * gear * 1.5f;
                    }
                    break;
                case ResourceName.Moto2:
                    if (Config.personType == (int)PersonType.Wei && gear == 5)
                    {
                        score = score + Time.deltaTime * currentSpeed * gear * 1.7f * (1.1f + Config.weiSkillLevel * 0.05f);
                    }
                    else
                    {
                        score = score + Time.deltaTime * currentSpeed * gear * 1.7f;
                    }
                    break;
                case ResourceName.Moto3:
                    if (Config.personType == (int)PersonType.Wei && gear == 5)
                    {
                        score = score + Time.deltaTime * currentSpeed * gear * 2f * (1.1f + Config.weiSkillLevel * 0.05f);
                    }
                    else
                    {
                        score = score + Time.deltaTime * currentSpeed * gear * 2f;
                    }
                    break;
                case ResourceName.Moto4:
                    // The Zhang bonus is checked first, so on Moto4 it takes the place of the Wei
                    // bonus. playTotalDistance changes only when GetPlayDistance is called.
                    if (Config.personType == (int)PersonType.Zhang && Config.playTotalDistance > 200)
                    {
                        score = score + Time.deltaTime * currentSpeed * gear * 2.2f * (1 + Config.zhangSkillLevel * 0.05f);
                    }
                    else if (Config.personType == (int)PersonType.Wei && gear == 5)
                    {
                        score = score + Time.deltaTime * currentSpeed * gear * 2.2f * (1.1f + Config.weiSkillLevel * 0.05f);
                    }
                    else
                    {
                        score = score + Time.deltaTime * currentSpeed * gear * 2.2f;
                    }
                    break;
                // Any other motorcycle value adds no score.
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// 声音控制
    /// </summary>
    void AudioControl()
    {
        // With sound turned off, the source stops and no clip is chosen.
        if (!Config.isPlaySound)
        {
            audio.Stop();
            return;
        }
        if (Config.isCrash || Config.CurrentMode == GameMode.GameOverMode)
        {
            audio.Stop();
        }
        if (Config.CurrentMode == GameMode.PauseMode)
        {
            audio.Pause();
        }
        if (Config.CurrentMode == GameMode.MainPlayMode)
        {
            if (!audio.isPlaying)
            {
                audio.Play();
            }
        }

        // Clip choice in priority order: idle background, speed-up (gear above 1 while
        // accelerating), nitrogen, then the non-looping start clip while the ready message shows.
        // Each branch sets its own flag and clears the rest.
        if (!InputController.isAcceleration && !playSlow && !InputController.isN2o && !MessageSys.isPlayReady && !MessageSys.isPlayGo)
        {
            audio.Stop();
            audio.clip = slow;
            audio.loop = true;
            audio.Play();
            playSlow = true;
            playN2o = false;
            isStart = false;
            playSpeedUp = false;
        }
        else if (InputController.isAcceleration && !playSpeedUp && gear > 1 && gear <= 5 && !InputController.isN2o && !MessageSys.isPlayReady && !MessageSys.isPlayGo)
        {
            audio.Stop();
            audio.clip = speedup;
            audio.loop = true;
            audio.Play();
            playSlow = false;
            playN2o = false;
            isStart = false;
            playSpeedUp = true;
        }

        else if (InputController.isN2o && !playN2o && !MessageSys.isPlayReady && !MessageSys.isPlayGo)
        {
            audio.Stop();
            audio.clip = N2o;
            audio.loop = true;
            audio.Play();
            playSlow = false;
            playN2o = true;
            playSpeedUp = false;
            isStart = false;
        }

        else if (MessageSys.isPlayReady && !isStart)
        {
            audio.Stop();
            audio.clip = start;
            audio.loop = false;
            audio.Play();
            playSlow = false;
            playN2o = false;
            isStart = true;
            playSpeedUp = false;
        }



    }

    /// <summary>
    /// 氮气加速
    /// </summary>
    public void SetNitrogenSpeed(float maxNitrogenSpeed)
    {
        // A boost only ever raises speed. If the current speed is already at or above the boost
        // value, nothing is saved or changed.
        if (currentSpeed < maxNitrogenSpeed)
        {
            oricurSpeed = currentSpeed;
            orimaxSpeed = maxSpeed;
            currentSpeed = maxNitrogenSpeed;
            maxSpeed = maxNitrogenSpeed;
        }
    }

    /// <summary>
    /// 氮气结束恢复已有速率
    /// </summary>
    public void SetDefaultSpeed()
    {
        // Restores whatever SetNitrogenSpeed saved. Calling this without an earlier boost sets
        // both values to the saved fields, which start at 0.
        currentSpeed = oricurSpeed;
        maxSpeed = orimaxSpeed;

    }

    /// <summary>
    /// 获取当前速度
    /// </summary>
    /// <returns></returns>
    public float GetCurrentSpeed()
    {
        return currentSpeed;
    }


    /// <summary>
    /// 获取分数
    /// </summary>
    /// <returns></returns>
    public int GetScore()
    {


        // The fractional score is truncated toward zero.
        return (int)score;
    }

    public void DestoryMotor()
    {
        // Destroys whichever object carries the MotorAI tag, found by tag lookup.
        Destroy(GameObject.FindGameObjectWithTag(GameObjectTagName.MotorAI.ToString()));
    }

    /// <summary>
    /// 获取当前转速
    /// </summary>
    /// <returns></returns>
    public int GetGear()
    {
        // Before SpeedControl first runs, gear is 0 and is reported as 1.
        if (gear == 0)
        {
            gear = 1;
        }
        return gear;

    }

    /// <summary>
    /// 获取当前位置
    /// </summary>
    /// <returns></returns>
    public Vector3 GetCurrentPosition()
    {
        return this.transform.position;
    }


    /// <summary>
    /// 获得初始速度
    /// </summary>
    /// <returns></returns>
    public float GetMinSpeed()
    {

        // Returns the shared static minimum, which SpeedUp may have raised.
        return minSpeed;


    }


    /// <summary>
    /// 禁用碰撞
    /// </summary>
    /// <param name="isTrigger"></param>
    public void DisableTrigger(bool isTrigger)
    {
        // When true, the collider passes through objects and raises OnTrigger events instead of
        // OnCollisionEnter, which is how items avoid a crash.
        this.gameObject.collider.isTrigger = isTrigger;
    }

    /// <summary>
    /// 临时加速
    /// </summary>
    public void SpeedUp()
    {
        // During nitrogen, the raise goes into orimaxSpeed, so it takes effect when
        // SetDefaultSpeed restores it. For example, 22.36 + 2.2352 = 24.5952, which is within the
        // cap of 53.6448.
        if (Config.useItemTypeList.Contains(ItemType.Nitrogen))//左下角有氮气图标
        {

            if ((orimaxSpeed + maxSpeedIncrement <= speedLimit))//使用氮气并且交替阶段
            {
                orimaxSpeed = orimaxSpeed + maxSpeedIncrement;
                minSpeed = minSpeed + minSpeedIncrement;
            }

            // Rates are recomputed from the boosted maxSpeed still in effect.
            acceleration = (maxSpeed - minSpeed) / 9.0f;
            deceleration = (maxSpeed - minSpeed) / 1.5f;
        }
        else
        {
            // Outside nitrogen, the maximum also stays below Config.nitrogenMaxSpeed, so a raised
            // limit never passes the boost speed.
            if ((maxSpeed + maxSpeedIncrement <= speedLimit) && (maxSpeed < Config.nitrogenMaxSpeed))
            {
                maxSpeed = maxSpeed + maxSpeedIncrement;
                minSpeed = minSpeed + minSpeedIncrement;
                acceleration = (maxSpeed - minSpeed) / 9.0f;
                deceleration = (maxSpeed - minSpeed) / 1.5f;
            }
        }
    }


    private void DirectionControl(float steer)
    {

        // Each frame's change in steering builds up in microoperationfactor, which adds to the
        // sideways speed and then decays.
        float sd = steer - laststeer;
        steerdelta = Mathf.Abs(sd);
        laststeer = steer;
        microoperationfactor += steerdelta;
        float st = Mathf.Abs(steer);
        float hs = Mathf.Abs(horizonspeed);

        // Small inputs are scaled by 0.8 plus their size. For example, 0.1 becomes 0.09.
        if (st < 0.2)//大摇头情况
        {

            steerdelta = 0.0f;
            steer *= (0.8f + st);
        }
        // Large inputs drop the carried sideways speed and are scaled by 0.3 plus their size. For
        // example, 0.8 becomes 0.88.
        if (st > 0.7)//直行情况
        {
            hs = 0.0f;
            steerdelta = 0.0f;
            steer *= (0.3f + st);
        }
        // Example: steer goes from 0.3 to 0.5 with factor 0 and no earlier sideways speed. The
        // factor becomes 0.2, and horizonspeed becomes 0.5 × 0.2 / 2 = 0.05. At deltaTime 0.02, it
        // then blends to 0.05 + 0.45 × 0.2 = 0.14.
        horizonspeed = hs + st * microoperationfactor / 2;
        // The size is built from absolute values, and this line gives it the sign of the steering
        // input.
        if (steer < 0)
        {
            horizonspeed = -horizonspeed;
        }
        horizonspeed = Mathf.Lerp(horizonspeed, steer, Time.deltaTime * 10.0f);
        // Lerp from 0 returns factor × t, with t clamped to 1. At deltaTime 0.02 the factor keeps
        // 20% of its value each frame.
        microoperationfactor = Mathf.Lerp(0, microoperationfactor, Time.deltaTime * 10.0f);
    }


    void OnCollisionEnter(Collision col)
    {

        // Returning when already crashed makes the crash sequence run only once per run.
        if (Config.isCrash)
        {
            return;
        }
        if (col.gameObject.tag == "car" || col.gameObject.tag == "road")
        {

            // Removing the cars' rigidbodies stops the traffic from moving.
            GameObject[] cars = GameObject.FindGameObjectsWithTag("car");

            foreach (GameObject car in cars)
            {

                Destroy(car.rigidbody);//撞毁

            }

            PaticleSystem[] particleSystem = ComponentFactory.GetPaticleSystem();
            for (int i = 0; i < particleSystem.Length; i++)
            {

                particleSystem[i].StopParticle();//撞毁后粒子停止

            }
            // The camera state before the crash is saved in Config before it switches to the
            // collision view.
            Config.prevCamera = ComponentFactory.cameraControl.GetCameraStatus();
            if (Config.isShake) Handheld.Vibrate();//震动
            ComponentFactory.cameraControl.SetCameraStatus((int)MotoCameraStatusType.Collision);//相机

            // The position along the road and the score are stored so that SetSaveMeReset can
            // resume from them.
            Config.saveMeZ = transform.position.z;
            Config.saveMeScore = GetScore();
            Config.isCrash = true;
            MessageSys.isReset = true;

            // Each crash with the HelenStart item equipped uses one life, never below 0. At 0 the
            // item is cleared and locked.
            if (PlayerGameStatusSys.GetInt(GameDataKey.Props3.ToString()) == (int)Props3.HelenStart)
            {//撞了海伦存储道具
                int helenCurrentLife = PlayerGameStatusSys.GetInt(GameDataKey.HelenCurrentLifeValue.ToString());
                if (helenCurrentLife > 0)
                {
                    helenCurrentLife--;
                }
                PlayerGameStatusSys.SetInt(GameDataKey.HelenCurrentLifeValue.ToString(), helenCurrentLife);

                if (helenCurrentLife == 0)
                {
                    SetPropsToLock((int)ListRowName.Props3, (int)Props3.HelenStart, GameDataKey.Props3.ToString(), (int)Props3.None);
                }
            }

            //撞了到任务存储
            if (Config.currentTaskType == TaskType.Standard1 || Config.currentTaskType == TaskType.Standard2)
            {
                PlayerGameStatusSys.SetInt(GameDataKey.Score.ToString(), GetScore());
                int bestScore = PlayerGameStatusSys.GetInt(GameDataKey.BestScore.ToString());
                // A stored best of 0 counts as none, so the first result is always written.
                if (GetScore() > bestScore || bestScore == 0)
                {
                    PlayerGameStatusSys.SetInt(GameDataKey.BestScore.ToString(), GetScore());
                }
            }
        }
    }


    void OnTriggerEnter(Collider col)
    {
        // Only reached in trigger mode. Outside nitrogen and invincibility, an equipped helmet
        // absorbs the car hit and returns before any crash or pickup handling.
        if (!Config.useItemTypeList.Contains(ItemType.Nitrogen) && !Config.useItemTypeList.Contains(ItemType.Invincible) && col.gameObject.tag == "car")
        {
            switch (PlayerGameStatusSys.GetInt(GameDataKey.Props2.ToString(), (int)Props2.None))
            {
                // HelmetStart is used up by one hit: the casque is hidden and the item is locked.
                case (int)Props2.HelmetStart:
                    isHasHatItem = true;
                    //头盔可用
                    ComponentFactory.staticObstacleGen.GenerateItems(ItemType.Invincible, false, false);//头盔可用
                    ComponentFactory.motorGen.HideCasque(this.gameObject);

                    SetPropsToLock((int)ListRowName.Props2, (int)Props2.HelmetStart, GameDataKey.Props2.ToString(), (int)Props2.None);
                    return;
                case (int)Props2.EnableHelmet:
                    isHasHatItem = true;
                    //单条命可用
                    ComponentFactory.staticObstacleGen.GenerateItems(ItemType.Invincible, false, false);//头盔可用
                    // EnableHelmet uses one stored life per hit and is locked only when the count
                    // reaches 0 or less.
                    PlayerGameStatusSys.SetInt(GameDataKey.Casque2LifeValue.ToString(), PlayerGameStatusSys.GetInt(GameDataKey.Casque2LifeValue.ToString()) - 1);
                    if (PlayerGameStatusSys.GetInt(GameDataKey.Casque2LifeValue.ToString()) <= 0)
                    {
                        ComponentFactory.motorGen.HideCasque(this.gameObject);
                        SetPropsToLock((int)ListRowName.Props2, (int)Props2.EnableHelmet, GameDataKey.Props2.ToString(), (int)Props2.None);
                    }
                    return;
            }
        }
        // A road trigger runs the same crash sequence as OnCollisionEnter, but here the Helen life
        // is handled before isCrash is set.
        if (col.gameObject.tag == "road")
        {


            if (Config.isCrash)
            {
                return;
            }
            GameObject[] cars = GameObject.FindGameObjectsWithTag("car");

            foreach (GameObject car in cars)
            {
                Destroy(car.rigidbody);//撞毁
            }

            PaticleSystem[] particleSystem = ComponentFactory.GetPaticleSystem();
            for (int i = 0; i < particleSystem.Length; i++)
            {

                particleSystem[i].StopParticle();//撞毁后粒子停止

            }
            Config.prevCamera = ComponentFactory.cameraControl.GetCameraStatus();
            if (Config.isShake) Handheld.Vibrate();//震动
            ComponentFactory.cameraControl.SetCameraStatus((int)MotoCameraStatusType.Collision);//相机

            Config.saveMeZ = transform.position.z;
            Config.saveMeScore = GetScore();

            if (PlayerGameStatusSys.GetInt(GameDataKey.Props3.ToString()) == (int)Props3.HelenStart)
            {//撞了海伦存储道具
                int helenCurrentLife = PlayerGameStatusSys.GetInt(GameDataKey.HelenCurrentLifeValue.ToString());
                if (helenCurrentLife > 0)
                {
                    helenCurrentLife--;
                }
                PlayerGameStatusSys.SetInt(GameDataKey.HelenCurrentLifeValue.ToString(), helenCurrentLife);

                if (helenCurrentLife == 0)
                {
                    SetPropsToLock((int)ListRowName.Props3, (int)Props3.HelenStart, GameDataKey.Props3.ToString(), (int)Props3.None);
                }
            }
            Config.isCrash = true;
            MessageSys.isReset = true;

            if (Config.currentTaskType == TaskType.Standard1 || Config.currentTaskType == TaskType.Standard2)
            {
                PlayerGameStatusSys.SetInt(GameDataKey.Score.ToString(), GetScore());
                int bestScore = PlayerGameStatusSys.GetInt(GameDataKey.BestScore.ToString());
                if (GetScore() > bestScore || bestScore == 0)
                {
                    PlayerGameStatusSys.SetInt(GameDataKey.BestScore.ToString(), GetScore());
                }
            }

        }
        // Pickups are matched by substrings of the object name. Each is hidden so it can't be
        // collected twice, and none is collected after a crash.
        if (col.gameObject.name.Contains("baoshi") && !Config.isCrash)
        {
            col.gameObject.SetActive(false);
            BgSoundSys.audio_mode = (int)SoundType.Ultrahigh;
            // Increments the saved Emerald count by one.
            PlayerGameStatusSys.SetInt(GameDataKey.Emerald.ToString(), PlayerGameStatusSys.GetInt(GameDataKey.Emerald.ToString()) + 1);

        }

        else if (col.gameObject.name.Contains("danqi") && !Config.isCrash)
        {

            // A nitrogen pickup while nitrogen is active sets a flag in Config. Then the item is
            // removed from the list, regenerated, trigger mode is switched on and isN2o is set.
            if (Config.useItemTypeList.Contains(ItemType.Nitrogen))
            {
                Config.isUseItemAndPublicByNitrogen = true;//手动结束自己加的时间
            }
            col.gameObject.SetActive(false);
            BgSoundSys.audio_mode = (int)SoundType.Ultrahigh;
            //播放得到手动道具文件
            Config.isPublic = true;
            Config.useItemTypeList.Remove(ItemType.Nitrogen);
            GUIMainPage.isNitrogen = true;
            GUIMainPage.index2 = 0;
            ComponentFactory.staticObstacleGen.CancelGenerateGuang();
            GameObject.FindGameObjectWithTag(GameObjectTagName.Guang.ToString()).renderer.enabled = false;//校正小光点位置
            ComponentFactory.staticObstacleGen.GenerateItems(ItemType.Nitrogen, true, true);

            ComponentFactory.motorGen.GetMotorAI().DisableTrigger(true);
            InputController.isN2o = true;


        }
        else if (col.gameObject.name.Contains("dunpai") && !Config.isCrash)
        {
            // Follows the same steps as nitrogen, except that isN2o is left unchanged.
            if (Config.useItemTypeList.Contains(ItemType.Invincible))
            {
                Config.isUseItemAndPublicByInvincible = true;//手动结束自己加的时间
            }
            col.gameObject.SetActive(false);
            BgSoundSys.audio_mode = (int)SoundType.Ultrahigh;
            //播放得到手动道具文件
            Config.isPublic = true;
            Config.useItemTypeList.Remove(ItemType.Invincible);
            GUIMainPage.isInvincible = true;
            GUIMainPage.index3 = 0;
            ComponentFactory.staticObstacleGen.CancelGenerateGuang();
            GameObject.FindGameObjectWithTag(GameObjectTagName.Guang.ToString()).renderer.enabled = false;//校正小光点位置
            ComponentFactory.staticObstacleGen.GenerateItems(ItemType.Invincible, true, true);

            ComponentFactory.motorGen.GetMotorAI().DisableTrigger(true);

        }

        else if (col.gameObject.name.Contains("lock") && !Config.isCrash)
        {

            if (Config.useItemTypeList.Contains(ItemType.Time))
            {
                Config.isUseItemAndPublicByTime = true;//手动结束自己加的时间
            }

            col.gameObject.SetActive(false);

            BgSoundSys.audio_mode = (int)SoundType.Ultrahigh;
            //播放得到手动道具文件
            Config.isPublic = true;
            GUIMainPage.isTime = true;
            GUIMainPage.index4 = 0;

            // Config.isPauseTime is set, and the current time is stored in ambulanceDuration.
            Config.isPauseTime = true;
            Config.ambulanceDuration = Time.time;

            ComponentFactory.staticObstacleGen.GenerateItems(ItemType.Time, true, true);
        }

        else if (col.gameObject.name.Contains("xitieshi") && !Config.isCrash)
        {

            if (Config.useItemTypeList.Contains(ItemType.Lodestone))
            {
                Config.isUseItemAndPublicByLodestone = true;//手动结束自己加的时间
            }
            col.gameObject.SetActive(false);

            BgSoundSys.audio_mode = (int)SoundType.Ultrahigh;
            //播放得到手动道具文件
            Config.isPublic = true;
            GUIMainPage.isLodestone = true;
            GUIMainPage.index1 = 0;
            ComponentFactory.staticObstacleGen.GenerateItems(ItemType.Lodestone, true, true);
        }

    }


    void OnTriggerExit(Collider col)
    {
        // Leaving a car puts the solid collider back, unless nitrogen or invincibility is still
        // active or isHaveHat reports true.
        if (col.gameObject.tag == "car")
        {
            if (!Config.useItemTypeList.Contains(ItemType.Nitrogen) && !Config.useItemTypeList.Contains(ItemType.Invincible))
            {
                if (!ComponentFactory.staticObstacleGen.isHaveHat())
                {
                    ComponentFactory.motorGen.GetMotorAI().DisableTrigger(false);
                }
                else
                {//如果当前有头盔不用等到头盔用结束才取消trigger，过了小汽车就取消失效
                    if (!ComponentFactory.staticObstacleGen.isHaveHat())
                    {
                        ComponentFactory.motorGen.GetMotorAI().DisableTrigger(false);
                    }
                }
            }
            // After a helmet has absorbed a hit, the mesh of the object tagged Invincible is
            // hidden once the bike is past the car.
            if (isHasHatItem)
            {
                GameObject.FindGameObjectWithTag(ItemType.Invincible.ToString()).GetComponent<MeshRenderer>().enabled = false;
                isHasHatItem = false;
            }
        }
    }

    public float GetPlayDistance()
    {
        // Straight-line distance from the stored start point, also cached in
        // Config.playTotalDistance for the Zhang score bonus.
        Config.playTotalDistance = Vector3.Distance(this.transform.position, originalPosition);
        return Config.playTotalDistance;
    }


    public long GetPlayTime()
    {
        // During the start delay this returns the last stored value without updating it. The
        // result is truncated to whole seconds.
        if ((Time.time - GameInfo.start_time) > time)
        {

            Config.playTotalTime = Time.time - originalTime;
        }
        return (long)Config.playTotalTime;
    }


    public void Reset(int motorCategory)
    {
        // The category speeds go in first, so the current speed and the rates below use the new
        // band.
        ChangeMaxSpeedByMotorCategory(motorCategory);

        AccelerationByMotorCategory(motorCategory);


        transform.position = Config.motoPositionInMain;
        transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        currentSpeed = minSpeed;
        acceleration = (maxSpeed - minSpeed) / 9.0f;
        deceleration = (maxSpeed - minSpeed) / 1.5f;
        // Clears active items and the start time. originalPosition is left as it was.
        Config.useItemTypeList.Clear();
        originalTime = Time.time;
        ComponentFactory.staticObstacleGen.SetDefaultParticle();
        Transform target = GameObject.FindGameObjectWithTag("Driver").transform;
        if (target.GetComponent<Rigidbody>() != null)
        {
            // Undoes the gravity that the crash branch of MotoDriveManage switched on for the
            // rider and the bike.
            target.gameObject.rigidbody.useGravity = false;
        }
        this.rigidbody.useGravity = false;
    }

    public void SetSaveMeReset(int motorCategory)
    {
        // The speed limits and the current speed are left as they were, and only the multipliers
        // are set. The run continues at the stored position and score.
        AccelerationByMotorCategory(motorCategory);
        transform.position = new Vector3(0, 0, Config.saveMeZ);
        score = Config.saveMeScore;
        Config.useItemTypeList.Clear();

        ComponentFactory.staticObstacleGen.SetDefaultParticle();
        Transform target = GameObject.FindGameObjectWithTag("Driver").transform;
        if (target.GetComponent<Rigidbody>() != null)
        {
            target.gameObject.rigidbody.useGravity = false;
        }
        this.rigidbody.useGravity = false;
    }



    /// <summary>
    /// 根据摩托车类型 加速度参加提速常数和刹车常数
    /// </summary>
    /// <param name="motorCategory"></param>
    private void AccelerationByMotorCategory(int motorCategory)
    {
        // Higher categories accelerate and brake harder. An unknown category leaves the earlier
        // constants in place.
        switch (motorCategory)
        {
            case (int)MotoType.Moto0:
                increaseConst1 = 1.5f;
                increaseConst2 = 0.7f;
                increaseConst3 = 0.3f;
                brakeConst = 0.5f;
                break;
            case (int)MotoType.Moto1:
                increaseConst1 = 1.8f;
                increaseConst2 = 0.9f;
                increaseConst3 = 0.4f;
                brakeConst = 1.0f;
                break;
            case (int)MotoType.Moto2:
                increaseConst1 = 2.1f;
                increaseConst2 = 1.1f;
                increaseConst3 = 0.5f;
                brakeConst = 1.5f;
                break;
            case (int)MotoType.Moto3:
                increaseConst1 = 3.0f;
                increaseConst2 = 1.3f;
                increaseConst3 = 0.8f;
                brakeConst = 2.5f;
                break;
            default:
                break;

        }
    }

    /// <summary>
    /// 根据摩托车类型 修改速度
    /// </summary>
    /// <param name="motorCategory"></param>
    private void ChangeMaxSpeedByMotorCategory(int motorCategory)
    {
        // Overwrites the shared static limits, which also discards any raises from SpeedUp. An
        // unknown category keeps the current limits.
        switch (motorCategory)
        {

            case (int)MotoType.Moto0:
                minSpeed = 11.18f;
                maxSpeed = 22.36f;
                break;

            case (int)MotoType.Moto1:
                minSpeed = 12.58f;
                maxSpeed = 23.75f;
                break;

            case (int)MotoType.Moto2:
                minSpeed = 13.97f;
                maxSpeed = 25.15f;
                break;

            case (int)MotoType.Moto3:
                minSpeed = 16.77f;
                maxSpeed = 27.94f;
                break;


            default:
                break;

        }
    }

    /// <summary>
    /// 设置此道具是否可以购买
    /// </summary>
    /// <param name="row"></param>
    /// <param name="col"></param>
    /// <param name="dataKey"></param>
    private void SetPropsToLock(int row, int col, string dataKey, int dataValue)
    {
        // The stored text is rows split on '|' and cells split on '.', each parsed as a boolean
        // into Config.propsUnlock. Text that is not a boolean makes Boolean.Parse throw, and empty
        // text leaves the array unchanged.
        string unlockText = PlayerGameStatusSys.GetString(GameDataKey.PropsUnlock.ToString(), string.Empty);
        string[] rows = unlockText.Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < rows.Length; i++)
        {
            string[] cells = rows[i].Split(new char[] { '.' }, System.StringSplitOptions.RemoveEmptyEntries);
            for (int j = 0; j < cells.Length; j++)
            {
                Config.propsUnlock[i, j] = System.Boolean.Parse(cells[j]);
            }
        }
        // Locks the one item, then writes dataValue under its key.
        Config.propsUnlock[row, col] = false;
        PlayerGameStatusSys.SetInt(dataKey, dataValue);
        unlockText = string.Empty;
        // Writes all 4 × 4 cells back with a leading separator before each, as in
        // "|.True.False.True.True|...". RemoveEmptyEntries drops those leading empties on the next
        // parse, so the text round-trips.
        for (int i = 0; i < 4; i++)
        {
            unlockText += "|";
            for (int j = 0; j < 4; j++)
            {
                unlockText += ".";
                unlockText += Config.propsUnlock[i, j].ToString();
            }
        }
        PlayerGameStatusSys.SetString(GameDataKey.PropsUnlock.ToString(), unlockText);
        // Flush is called after the string is written.
        PlayerGameStatusSys.Flush();
    }
}

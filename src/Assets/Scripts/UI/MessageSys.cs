/*
 * Shows timed on-screen GUI texture messages during play. Start clones each assigned texture,
 * hides the clone and pairs it with a display duration. Update then polls public static flags that
 * other code raises to request a message; it shows and animates the clone, then stops and hides it
 * and lowers the flag once the duration has passed. Ready, go, tap and turn form a chain in which
 * each finished step raises the next. Distance messages are driven from Config.playTotalDistance,
 * and isReset clears everything on the next frame.
 */
using UnityEngine;

public class MessageSys : MonoBehaviour
{
    /// <summary>
    /// Each public texture is a template assigned in the scene, and Start clones it; only the clone
    /// held in the matching MessageInfo is ever shown. The static flag is the request: Update shows
    /// the message while it is true and lowers it when the message ends.
    /// </summary>
    public GUITexture becarefulGUI;
    private MessageInfo becarefulInfo = null;
    public static bool isPlayBecareful = false;

    public GUITexture readyGUI;
    private MessageInfo readyInfo = null;
    public static bool isPlayReady = false;

    public GUITexture goGUI;
    private MessageInfo goInfo = null;
    public static bool isPlayGo = false;

    public GUITexture tapGUI;
    public GUITexture tapWordGUI;
    private MessageInfo tapInfo = null;
    private MessageInfo tapWordInfo = null;
    public static bool isPlayTap = false;

    public GUITexture turnGUI;
    private MessageInfo turnInfo = null;
    public static bool isPlayTurn = false;

    public GUITexture newRecordGUI;
    private MessageInfo newRecordInfo = null;
    public static bool isPlayNewRecord = false;
    /// <summary>
    /// This has no initialiser, so it starts false. The new-record check in Update runs only while
    /// it is true and clears it after firing, so the message shows at most once until the flag is
    /// set true again.
    /// </summary>
    public static bool isFirstPlayNewRecord;

    public GUITexture speedUpGUI;
    private MessageInfo speedUpInfo = null;
    public static bool isPlaySpeedUp = false;

    public GUITexture songyao1GUI;
    private MessageInfo songYaoInfo1 = null;
    public static bool isSongYao1 = false;

    public GUITexture songyao2GUI;
    private MessageInfo songYaoInfo2 = null;
    public static bool isSongYao2 = false;

    public GUITexture songyao4GUI;
    private MessageInfo songYaoInfo4 = null;
    public static bool isSongYao4 = false;

    public GUITexture dis1000GUI;
    /// <summary>
    /// Update drives the distance messages from Config.playTotalDistance and does not read these
    /// flags.
    /// </summary>
    public static bool isDis1000 = false;
    private MessageInfo dis1000 = null;

    public GUITexture dis2500GUI;
    public static bool isDis2500 = false;
    private MessageInfo dis2500 = null;

    public GUITexture dis5000GUI;
    public static bool isDis5000 = false;
    private MessageInfo dis5000 = null;

    public GUITexture dis10000GUI;
    public static bool isDis10000 = false;
    private MessageInfo dis10000 = null;

    public GUITexture dis15000GUI;
    public static bool isDis15000 = false;
    private MessageInfo dis15000 = null;

    /// <summary>
    /// Update checks this first each frame, lowers it and then calls ClearAllMessages.
    /// </summary>
    public static bool isReset = false;

    /// <summary>
    /// Pairs one cloned texture with how many seconds it stays shown and the Time.time at which it
    /// was last started. Update ends a message when Time.time minus startPlayTime exceeds duration.
    /// </summary>
    private class MessageInfo
    {
        public GUITexture gui;
        public float duration;
        public float startPlayTime;

        public MessageInfo(GUITexture gui, float duration, float startPlayTime)
        {
            this.gui = gui;
            this.duration = duration;
            this.startPlayTime = startPlayTime;
        }
    }
    // Use this for initialization
    void Start()
    {
        //becareful msg info
        becarefulInfo = new MessageInfo(GameObject.Instantiate(becarefulGUI, becarefulGUI.transform.position, becarefulGUI.transform.rotation) as GUITexture, 2.0f, 0.0f);
        // Each clone is hidden as soon as it is created, so nothing shows until a request arrives.
        // The durations are 1 s for ready; 2 s for be-careful, go and new record; 2.5 s for
        // speed-up, songyao2 and songyao4; 3 s for tap, tap word and turn; and 3.5 s for songyao1
        // and the distance messages. Every start time begins at 0.
        becarefulInfo.gui.gameObject .SetActive(false);

        //ready msg info
        readyInfo = new MessageInfo(GameObject.Instantiate(readyGUI, readyGUI.transform.position, readyGUI.transform.rotation) as GUITexture, 1.0f, 0.0f);
        readyInfo.gui.gameObject.SetActive(false);

        //go msg info
        goInfo = new MessageInfo(GameObject.Instantiate(goGUI, goGUI.transform.position, goGUI.transform.rotation) as GUITexture, 2.0f, 0.0f);
        goInfo.gui.gameObject.SetActive(false);

        //tap msg info
        tapInfo = new MessageInfo(GameObject.Instantiate(tapGUI, tapGUI.transform.position, tapGUI.transform.rotation) as GUITexture, 3.0f, 0.0f);
        tapInfo.gui.gameObject.SetActive(false);

        //tapWord msg info
        tapWordInfo = new MessageInfo(GameObject.Instantiate(tapWordGUI, tapWordGUI.transform.position, tapWordGUI.transform.rotation) as GUITexture, 3.0f, 0.0f);
        // Update never checks this duration; the word clone is started and hidden together with
        // tapInfo and follows its timing.
        tapWordInfo.gui.gameObject.SetActive(false);

        //turn msg info
        turnInfo = new MessageInfo(GameObject.Instantiate(turnGUI, turnGUI.transform.position, turnGUI.transform.rotation) as GUITexture, 3.0f, 0.0f);
        turnInfo.gui.gameObject.SetActive(false);

        //new record msg
        newRecordInfo = new MessageInfo(GameObject.Instantiate(newRecordGUI, newRecordGUI.transform.position, newRecordGUI.transform.rotation) as GUITexture, 2.0f, 0.0f);
        newRecordInfo.gui.gameObject.SetActive(false);

        //speedup msg
        speedUpInfo = new MessageInfo(GameObject.Instantiate(speedUpGUI, speedUpGUI.transform.position, speedUpGUI.transform.rotation) as GUITexture, 2.5f, 0.0f);
        speedUpInfo.gui.gameObject.SetActive(false);

        //songyao1 msg
        songYaoInfo1 = new MessageInfo(GameObject.Instantiate(songyao1GUI, songyao1GUI.transform.position, songyao1GUI.transform.rotation) as GUITexture, 3.5f, 0.0f);
        songYaoInfo1.gui.gameObject.SetActive(false);

        //songyao2 msg
        songYaoInfo2 = new MessageInfo(GameObject.Instantiate(songyao2GUI, songyao2GUI.transform.position, songyao2GUI.transform.rotation) as GUITexture, 2.5f, 0.0f);
        songYaoInfo2.gui.gameObject.SetActive(false);

        //songyao4 msg
        songYaoInfo4 = new MessageInfo(GameObject.Instantiate(songyao4GUI, songyao4GUI.transform.position, songyao4GUI.transform.rotation) as GUITexture, 2.5f, 0.0f);
        songYaoInfo4.gui.gameObject.SetActive(false);

        //dis1000 msg
        dis1000 = new MessageInfo(GameObject.Instantiate(dis1000GUI, dis1000GUI.transform.position, dis1000GUI.transform.rotation) as GUITexture, 3.5f, 0.0f);
        dis1000.gui.gameObject.SetActive(false);

        //dis2500 msg
        dis2500 = new MessageInfo(GameObject.Instantiate(dis2500GUI, dis2500GUI.transform.position, dis2500GUI.transform.rotation) as GUITexture, 3.5f, 0.0f);
        dis2500.gui.gameObject.SetActive(false);

        //dis5000 msg
        dis5000 = new MessageInfo(GameObject.Instantiate(dis5000GUI, dis5000GUI.transform.position, dis5000GUI.transform.rotation) as GUITexture, 3.5f, 0.0f);
        dis5000.gui.gameObject.SetActive(false);

        //dis10000 msg
        dis10000 = new MessageInfo(GameObject.Instantiate(dis10000GUI, dis10000GUI.transform.position, dis10000GUI.transform.rotation) as GUITexture, 3.5f, 0.0f);
        dis10000.gui.gameObject.SetActive(false);

        //dis15000 msg
        dis15000 = new MessageInfo(GameObject.Instantiate(dis15000GUI, dis15000GUI.transform.position, dis15000GUI.transform.rotation) as GUITexture, 3.5f, 0.0f);
        dis15000.gui.gameObject.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {
        // This is handled before any other message logic, so the rest of the frame works from a
        // cleared state.
        if (isReset)
        {
            isReset = false;
            ClearAllMessages();
        }

        // The record and distance checks run only in the main play mode while Config.isCrash is
        // false. Everything after this block runs in any mode.
        if (Config.CurrentMode == GameMode.MainPlayMode && !Config.isCrash)
        {
            if (Config.currentTaskType == TaskType.Standard1 || Config.currentTaskType == TaskType.Standard2)
            {
                // This runs only in the two Standard tasks and only when the stored best score is
                // nonzero. With a best of 500, the flag is raised on the first frame the score
                // reaches 501. A stored best of 0 skips the check, and clearing
                // isFirstPlayNewRecord stops it from firing again.
                if (PlayerGameStatusSys.GetInt(GameDataKey.BestScore.ToString()) != 0 && isFirstPlayNewRecord)
                {
                    if ((ComponentFactory.motorGen.GetMotorAI().GetScore() - PlayerGameStatusSys.GetInt(GameDataKey.BestScore.ToString())) > 0)
                    {
                        isPlayNewRecord = true;
                        isFirstPlayNewRecord = false;
                    }
                }
            }

            ComponentFactory.motorGen.GetMotorAI().GetPlayDistance();
            // Each milestone has a 50-unit window; for 1000 that is from 1000 up to but not
            // including 1050. The windows do not overlap, so at most one distance message is
            // handled per frame. Both branches run only while the distance stays inside the
            // window.
            if (Config.playTotalDistance >= 1000 && Config.playTotalDistance < 1000 + 50)
            {
                // The message starts when its animation is idle and more than 5 seconds have
                // passed since its last start, so it does not restart at once inside the window.
                // Because startPlayTime begins at 0, the first show also needs Time.time above 5.
                // If it started at 100, it is hidden on the first in-window frame after 103.5.
                if (!dis1000.gui.animation.isPlaying && Mathf.Abs(Time.time - dis1000.startPlayTime) > 5f)
                {
                    dis1000.gui.gameObject.SetActive(true);
                    dis1000.startPlayTime = Time.time;
                    dis1000.gui.animation.Play();
                }
                else if (Time.time - dis1000.startPlayTime > dis1000.duration)
                {
                    dis1000.gui.animation.Stop();
                    dis1000.gui.gameObject.SetActive(false);
                }
            }
            else if (Config.playTotalDistance >= 2500 && Config.playTotalDistance < 2500 + 50)
            {
                // This follows the same show-and-hide pattern as the 1000 milestone, and it also
                // lowers its isDis flag when hiding.
                if (!dis2500.gui.animation.isPlaying && Mathf.Abs(Time.time - dis2500.startPlayTime) > 5f)
                {
                    dis2500.gui.gameObject.SetActive(true);
                    dis2500.startPlayTime = Time.time;
                    dis2500.gui.animation.Play();
                }
                else if (Time.time - dis2500.startPlayTime > dis2500.duration)
                {
                    isDis2500 = false;
                    dis2500.gui.animation.Stop();
                    dis2500.gui.gameObject.SetActive(false);
                }
            }
            else if (Config.playTotalDistance >= 5000 && Config.playTotalDistance < 5000 + 50)
            {
                if (!dis5000.gui.animation.isPlaying && Mathf.Abs(Time.time - dis5000.startPlayTime) > 5f)
                {
                    dis5000.gui.gameObject.SetActive(true);
                    dis5000.startPlayTime = Time.time;
                    dis5000.gui.animation.Play();
                }
                else if (Time.time - dis5000.startPlayTime > dis5000.duration)
                {
                    isDis5000 = false;
                    dis5000.gui.animation.Stop();
                    dis5000.gui.gameObject.SetActive(false);
                }
            }
            else if (Config.playTotalDistance >= 10000 && Config.playTotalDistance < 10000 + 50)
            {
                if (!dis10000.gui.animation.isPlaying && Mathf.Abs(Time.time - dis10000.startPlayTime) > 5f)
                {
                    dis10000.gui.gameObject.SetActive(true);
                    dis10000.startPlayTime = Time.time;
                    dis10000.gui.animation.Play();
                }
                else if (Time.time - dis10000.startPlayTime > dis10000.duration)
                {
                    isDis10000 = false;
                    dis10000.gui.animation.Stop();
                    dis10000.gui.gameObject.SetActive(false);
                }
            }
            else if (Config.playTotalDistance >= 15000 && Config.playTotalDistance < 15000 + 50)
            {
                if (!dis15000.gui.animation.isPlaying && Mathf.Abs(Time.time - dis15000.startPlayTime) > 5f)
                {
                    dis15000.gui.gameObject.SetActive(true);
                    dis15000.startPlayTime = Time.time;
                    dis15000.gui.animation.Play();
                }
                else if (Time.time - dis15000.startPlayTime > dis15000.duration)
                {
                    isDis15000 = false;
                    dis15000.gui.animation.Stop();
                    dis15000.gui.gameObject.SetActive(false);
                }
            }
        }
        //song yao1
        if (isSongYao1)
        {
            // This is the common pattern for flag-driven messages. On a frame where the animation
            // is idle, the clone is shown, its start time is recorded and the animation plays. The
            // stop branch is reached only on later frames while the animation is still playing;
            // once the elapsed time exceeds the duration, the flag is lowered and the clone is
            // stopped and hidden. If the animation goes idle first while the flag is still up, the
            // first branch starts it again and resets the timer.
            if (!songYaoInfo1.gui.animation.isPlaying)
            {
                songYaoInfo1.gui.gameObject.SetActive(true);
                songYaoInfo1.startPlayTime = Time.time;
                songYaoInfo1.gui.animation.Play();
            }
            else if (Time.time - songYaoInfo1.startPlayTime > songYaoInfo1.duration)
            {
                isSongYao1 = false;

                songYaoInfo1.gui.animation.Stop();
                songYaoInfo1.gui.gameObject.SetActive(false);
            }
        }

        //song yao2
        if (isSongYao2)
        {
            if (!songYaoInfo2.gui.animation.isPlaying)
            {
                songYaoInfo2.gui.gameObject.SetActive(true);
                songYaoInfo2.startPlayTime = Time.time;
                songYaoInfo2.gui.animation.Play();
            }
            else if (Time.time - songYaoInfo2.startPlayTime > songYaoInfo2.duration)
            {
                isSongYao2 = false;

                songYaoInfo2.gui.animation.Stop();
                songYaoInfo2.gui.gameObject.SetActive(false);
            }
        }

        //song yao4
        if (isSongYao4)
        {
            if (!songYaoInfo4.gui.animation.isPlaying)
            {
                songYaoInfo4.gui.gameObject.SetActive(true);
                songYaoInfo4.startPlayTime = Time.time;
                songYaoInfo4.gui.animation.Play();
            }
            else if (Time.time - songYaoInfo4.startPlayTime > songYaoInfo4.duration)
            {
                isSongYao4 = false;

                songYaoInfo4.gui.animation.Stop();
                songYaoInfo4.gui.gameObject.SetActive(false);
            }
        }

        if (isPlayBecareful)
        {
            if (!becarefulInfo.gui.animation.isPlaying)
            {
                becarefulInfo.gui.gameObject.SetActive(true);
                becarefulInfo.startPlayTime = Time.time;
                becarefulInfo.gui.animation.Play();
            }
            else if (Time.time - becarefulInfo.startPlayTime > becarefulInfo.duration)
            {
                isPlayBecareful = false;

                becarefulInfo.gui.animation.Stop();
                becarefulInfo.gui.gameObject.SetActive(false);
            }
        }

        if (isPlaySpeedUp)
        {
            // Speed-up gives way to the distance milestones: if any distance animation is playing,
            // the request is dropped and the clone hidden before the display block below can show
            // it.
            if (dis1000.gui.animation.isPlaying || dis2500.gui.animation.isPlaying || dis5000.gui.animation.isPlaying || dis10000.gui.animation.isPlaying || dis15000.gui.animation.isPlaying)
            {
                isPlaySpeedUp = false;
                speedUpInfo.gui.animation.Stop();
                speedUpInfo.gui.gameObject.SetActive(false);
            }
        }

        if (isPlaySpeedUp)
        {
            if (!speedUpInfo.gui.animation.isPlaying)
            {
                speedUpInfo.gui.gameObject.SetActive(true);
                speedUpInfo.startPlayTime = Time.time;
                speedUpInfo.gui.animation.Play();

            }
            else if (Time.time - speedUpInfo.startPlayTime > speedUpInfo.duration)
            {
                isPlaySpeedUp = false;

                speedUpInfo.gui.animation.Stop();
                speedUpInfo.gui.gameObject.SetActive(false);
            }
        }


        if (isPlayNewRecord)
        {
            if (!newRecordInfo.gui.animation.isPlaying)
            {
                newRecordInfo.gui.gameObject.SetActive(true);
                newRecordInfo.startPlayTime = Time.time;
                newRecordInfo.gui.animation.Play();
            }
            else if (Time.time - newRecordInfo.startPlayTime > newRecordInfo.duration)
            {
                isPlayNewRecord = false;

                newRecordInfo.gui.animation.Stop();
                newRecordInfo.gui.gameObject.SetActive(false);
            }
        }

        // Ready is the entry point of the ready, go, tap and turn chain, so raising isPlayReady
        // alone runs the whole sequence.
        if (isPlayReady)
        {
            if (!readyInfo.gui.animation.isPlaying)
            {
                readyInfo.gui.gameObject.SetActive(true);
                readyInfo.startPlayTime = Time.time;
                readyInfo.gui.animation.Play();
            }
            else if (Time.time - readyInfo.startPlayTime > readyInfo.duration)
            {
                isPlayReady = false;
                // Ending ready raises go. Because the go block comes next in this method, go
                // starts on this same frame.
                isPlayGo = true;

                readyInfo.gui.animation.Stop();
                readyInfo.gui.gameObject.SetActive(false);
            }
        }

        if (isPlayGo)
        {
            if (!goInfo.gui.animation.isPlaying)
            {
                goInfo.gui.gameObject.SetActive(true);
                goInfo.startPlayTime = Time.time;
                goInfo.gui.animation.Play();
            }
            else if (Time.time - goInfo.startPlayTime > goInfo.duration)
            {
                isPlayGo = false;
                // Ending go raises tap, which the checks below pick up in this same frame.
                isPlayTap = true;

                goInfo.gui.animation.Stop();
                goInfo.gui.gameObject.SetActive(false);
            }
        }
        // In the TimeLimit task, the tap request is turned into songyao1, so tap and turn are
        // skipped. The songyao1 block has already run this frame, so songyao1 starts on the next
        // one.
        if (isPlayTap && Config.currentTaskType == TaskType.TimeLimit)
        {
            isPlayTap = false;
            isSongYao1 = true;
        }

        if (isPlayTap)
        {
            if (!tapInfo.gui.animation.isPlaying)
            {
                tapInfo.gui.gameObject.SetActive(true);
                tapInfo.startPlayTime = Time.time;
                tapInfo.gui.animation.Play();
                // The word clone is shown and played alongside the tap clone and relies on
                // tapInfo's start time and duration.
                tapWordInfo.gui.gameObject.SetActive(true);
                tapWordInfo.gui.animation.Play();
            }
            else if (Time.time - tapInfo.startPlayTime > tapInfo.duration)
            {
                isPlayTap = false;
                // Only a tap that runs its full 3 seconds raises turn; the early dismissal below
                // ends tap without raising it.
                isPlayTurn = true;

                tapInfo.gui.animation.Stop();
                tapInfo.gui.gameObject.SetActive(false);
                tapWordInfo.gui.animation.Stop();
                tapWordInfo.gui.gameObject.SetActive(false);
            }
        }

        if (isPlayTurn)
        {
            if (!turnInfo.gui.animation.isPlaying)
            {
                turnInfo.gui.gameObject.SetActive(true);
                turnInfo.startPlayTime = Time.time;
                turnInfo.gui.animation.Play();
            }
            else if (Time.time - turnInfo.startPlayTime > turnInfo.duration)
            {
                isPlayTurn = false;

                turnInfo.gui.animation.Stop();
                turnInfo.gui.gameObject.SetActive(false);
            }
        }

        // Any touch on screen, or a left mouse press on this frame, dismisses tap early. This
        // check runs after the tap display block, so a touch already held when tap first shows
        // cancels it on that same frame.
        if (isPlayTap)
        {
            if ((Input.touchCount > 0) || Input.GetMouseButtonDown (0))
            {
                isPlayTap = false;

                tapInfo.gui.animation.Stop();
                tapInfo.gui.gameObject.SetActive(false);
                tapWordInfo.gui.animation.Stop();
                tapWordInfo.gui.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Lowers every request flag, then stops and hides every clone. Start times,
    /// isFirstPlayNewRecord and the isDis flags are left unchanged, so a distance milestone still
    /// waits out its 5-second gap from its last show.
    /// </summary>
    private void ClearAllMessages()
    {
        isSongYao1 = isSongYao2 = isSongYao4 = false;
        isPlayBecareful = isPlayGo = isPlayReady = isPlayTap = isPlayTurn = false;
        isPlaySpeedUp = false;
        isPlayNewRecord = false;

        becarefulInfo.gui.animation.Stop();
        becarefulInfo.gui.gameObject.SetActive(false);

        readyInfo.gui.animation.Stop();
        readyInfo.gui.gameObject.SetActive(false);

        goInfo.gui.animation.Stop();
        goInfo.gui.gameObject.SetActive(false);

        tapInfo.gui.animation.Stop();
        tapInfo.gui.gameObject.SetActive(false);
        tapWordInfo.gui.animation.Stop();
        tapWordInfo.gui.gameObject.SetActive(false);

        turnInfo.gui.animation.Stop();
        turnInfo.gui.gameObject.SetActive(false);

        newRecordInfo.gui.animation.Stop();
        newRecordInfo.gui.gameObject.SetActive(false);

        speedUpInfo.gui.animation.Stop();
        speedUpInfo.gui.gameObject.SetActive(false);

        songYaoInfo1.gui.animation.Stop();
        songYaoInfo1.gui.gameObject.SetActive(false);
        songYaoInfo2.gui.animation.Stop();
        songYaoInfo2.gui.gameObject.SetActive(false);
        songYaoInfo4.gui.animation.Stop();
        songYaoInfo4.gui.gameObject.SetActive(false);

        dis1000.gui.animation.Stop();
        dis1000.gui.gameObject.SetActive(false);

        dis2500.gui.animation.Stop();
        dis2500.gui.gameObject.SetActive(false);

        dis5000.gui.animation.Stop();
        dis5000.gui.gameObject.SetActive(false);

        dis10000.gui.animation.Stop();
        dis10000.gui.gameObject.SetActive(false);

        dis15000.gui.animation.Stop();
        dis15000.gui.gameObject.SetActive(false);
    }
}

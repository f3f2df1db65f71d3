/*
 * Handles the back key in Update by switching on Config.CurrentMode. Depending on the mode, it
 * toggles the home quit prompt, returns from settings, help or missions to the home mode, pauses
 * or resumes play through Time.timeScale, or moves save-me to game over. From the game-over,
 * props, daily-mission and achievement screens, it saves state where needed, points WaitingSys at
 * HomePage, loads ChangeScene and closes DataTrack.
 */
using UnityEngine;

/// <summary>
/// 按键监听类 按下该（回退）键进行场景跳转
/// </summary>
public class OnKeyDown : MonoBehaviour
{
    void Start ()
    {
    }

    void Update ()
    {
        // Because && binds tighter than ||, Escape counts only on Android, while F12 triggers on
        // any platform.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.F12)) {
            switch (Config.CurrentMode) {
                case GameMode.HomePageMode:
                    if (GUIHomePage.isQuit)
                        GUIHomePage.isQuit = false;
                    else
                        GUIHomePage.isQuit = true;

                    break;
                case GameMode.SelectMotorMode:
                    break;
                case GameMode.MissionMode:
                    Config.CurrentMode = GameMode.HomePageMode;
                    break;
                case GameMode.SelectCharacterMode:
                    break;
                case GameMode.GameOverMode:
                    GlobalCacheSys.ClearAllCache (GlobalCacheType.ObstacleCar);
                    GlobalCacheSys.ClearAllCache (GlobalCacheType.OrignalObject);
                    GlobalCacheSys.ClearAllCache (GlobalCacheType.Other);

                    // The current scene needs an object named ChangeScene carrying a WaitingSys.
                    // Its target scene and mode are set before LoadLevel replaces the scene.
                    WaitingSys scriptBack = GameObject.Find ("ChangeScene").GetComponent<WaitingSys> ();
                    scriptBack.SceneName = "HomePage";
                    scriptBack.currentMode = GameMode.HomePageMode;
                    Application.LoadLevel ("ChangeScene");

                    // Clearing this makes BgSoundSys stop its own AudioSource on every play-mode
                    // frame until something sets the flag again.
                    BgSoundSys.bgMusicStatus = false;

                    DataTrack.CloseTrack ();
                    break;
                case GameMode.PauseMode:
                    Config.CurrentMode = GameMode.MainPlayMode;
                    Time.timeScale = 1;
                    break;
                case GameMode.SettingMode:
                    Config.CurrentMode = GameMode.HomePageMode;
                    break;
                case GameMode.HelpMode:
                    Config.CurrentMode = GameMode.HomePageMode;
                    break;
                case GameMode.MainPlayMode:
                    // Pausing is refused after a crash. Update keeps running at timeScale 0, so
                    // the next back press reaches the PauseMode case, which restores 1.
                    if (!Config.isCrash) {
                        Config.CurrentMode = GameMode.PauseMode;
                        PlayerGameStatusSys.Flush ();
                        Time.timeScale = 0;
                    }
                    break;
                case GameMode.PropsMode:
                    WaitingSys scriptBackTo = GameObject.Find ("ChangeScene").GetComponent<WaitingSys> ();
                    scriptBackTo.SceneName = "HomePage";
                    scriptBackTo.currentMode = GameMode.HomePageMode;
                    Application.LoadLevel ("ChangeScene");

                    DataTrack.CloseTrack ();
                    break;
                case GameMode.DailyMissionsMode:
                    // Starting from null works because += treats null as empty, so five entries 1,
                    // 0, 0, 1, 0 give "1#0#0#1#0#". dailyMissionList must hold at least five
                    // values, or the index throws.
                    string dailyMissionStatus = null;
                    for (int i = 0; i < 5; i++) {
                        dailyMissionStatus += Config.dailyMissionList [i] + "#";
                    }
                    PlayerGameStatusSys.SetString (GameDataKey.DailyMissionStatus.ToString (), dailyMissionStatus);
                    PlayerGameStatusSys.Flush ();


                    WaitingSys scriptBackDaily = GameObject.Find ("ChangeScene").GetComponent<WaitingSys> ();
                    scriptBackDaily.SceneName = "HomePage";
                    scriptBackDaily.currentMode = GameMode.HomePageMode;
                    Application.LoadLevel ("ChangeScene");

                    DataTrack.CloseTrack ();
                    break;
                case GameMode.Achievement:
                    // The screen is left only while neither the share nor the show overlay is up.
                    // It then saves the first 25 achievement values in the same '#'-terminated
                    // form, so achievementList needs at least 25 entries.
                    if (!GUIAchievement.isShare && !GUIAchievement.isShow) {
                        string achievementStatus = null;
                        for (int i = 0; i < 25; i++) {
                            achievementStatus += Config.achievementList [i] + "#";
                        }
                        PlayerGameStatusSys.SetString (GameDataKey.AchievementStatus.ToString (), achievementStatus);
                        PlayerGameStatusSys.Flush ();


                        WaitingSys scriptBackAchievement = GameObject.Find ("ChangeScene").GetComponent<WaitingSys> ();
                        scriptBackAchievement.SceneName = "HomePage";
                        scriptBackAchievement.currentMode = GameMode.HomePageMode;
                        Application.LoadLevel ("ChangeScene");

                        DataTrack.CloseTrack ();
                    }
                    break;
                case GameMode.SaveMeMode:
                    // No scene is loaded here: only the mode and Config.isGameOver change, and the
                    // current scene keeps running.
                    Config.CurrentMode = GameMode.GameOverMode;
                    Config.isGameOver = true;
                    break;
            }
        }
    }
}

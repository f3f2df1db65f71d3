/*
 * Plays short effects and the game-over sound. Other scripts request an effect by setting the
 * static audio_mode (1 gold, 2 letter, 3 item, 4 over car). Update plays it on one of four
 * AudioSources found by name in Start, loading each clip through Resource.LoadResource on first
 * use and caching it. While Config.isCrash is set, it plays the game-over clip once instead.
 */
using UnityEngine;

/// <summary>
/// 背景音乐类
/// </summary>
public class BgSoundSys : MonoBehaviour {
    /// <summary>
    /// A request stays set until handled. In the frame its source is idle, the clip starts; in the
    /// next frame, finding the source busy, Update resets the mode to 0. A request made while that
    /// source is still busy with an earlier clip is cleared at once without playing.
    /// </summary>
    public static int audio_mode = 0; //选择播放音效种类

    private AudioClip mainBg, gold, letter, overCar, gameOver, item;
    private AudioSource goldSource, letterSource, overCarSource, gameOverSource;
    public static int motoStatus;
    public static bool bgMusicStatus;
    public static bool motoMusicStatus;
    private bool isGameOver = false;

    void Start() {
        // The scene needs objects named goldSource, letterSource, overCarSource and GameOver when
        // Start runs. GameObject.Find returns null for a missing one, and the GetComponent call on
        // it then throws.
        goldSource = GameObject.Find("goldSource").GetComponent(typeof(AudioSource)) as AudioSource;
        letterSource = GameObject.Find("letterSource").GetComponent(typeof(AudioSource)) as AudioSource;
        overCarSource = GameObject.Find("overCarSource").GetComponent(typeof(AudioSource)) as AudioSource;
        gameOverSource = GameObject.Find("GameOver").GetComponent(typeof(AudioSource)) as AudioSource;
    }

    void Update() {

        // Disabling and re-enabling all four sources happens every frame, so this flag takes
        // effect immediately in both directions.
        if (!Config.isPlaySound) {
            overCarSource.enabled = false;
            goldSource.enabled = false;
            letterSource.enabled = false;
            gameOverSource.enabled = false;
            return;
        }
        overCarSource.enabled = true;
        goldSource.enabled = true;
        letterSource.enabled = true;
        gameOverSource.enabled = true;

        if (!Config.isCrash) {
            isGameOver = false;
            switch (Config.CurrentMode) {
                case GameMode.MainPlayMode:
                    // While bgMusicStatus is false, this object's own AudioSource is stopped every
                    // play-mode frame. OnKeyDown clears the flag when leaving game over for the
                    // home page.
                    if (!bgMusicStatus)
                        base.audio.Stop();

                    switch (audio_mode) {
                        case 1: //Gold
                            if (!goldSource.audio.isPlaying) {
                                if (gold == null) {
                                    gold = Resource.LoadResource("Sound/gold") as AudioClip;
                                }
                                goldSource.audio.clip = gold;
                                goldSource.Play();
                            } else {
                                audio_mode = 0;
                            }
                            break;
                        case 2: //letter
                            if (!letterSource.audio.isPlaying) {
                                if (letter == null) {
                                    letter = Resource.LoadResource("Sound/letter") as AudioClip;
                                }
                                letterSource.audio.clip = letter;
                                letterSource.Play();
                            } else {
                                audio_mode = 0;
                            }
                            break;
                        case 3: //item
                            // Items and letters share letterSource, so an item sound can't start
                            // while a letter sound is playing, and vice versa.
                            if (!letterSource.audio.isPlaying) {
                                if (item == null) {
                                    item = Resource.LoadResource("Sound/item") as AudioClip;
                                }
                                letterSource.audio.clip = item;
                                letterSource.Play();
                            } else {
                                audio_mode = 0;
                            }
                            break;
                        case 4: //Over Car
                            if (!overCarSource.audio.isPlaying) {
                                if (overCar == null) {
                                    overCar = Resource.LoadResource("Sound/addScore") as AudioClip;
                                }
                                overCarSource.audio.clip = overCar;
                                overCarSource.Play();
                            } else {
                                audio_mode = 0;
                            }
                            break;
                    }
                    break;
            }
        } else {
            // isGameOver latches after one play per crash and is reset in any frame without a
            // crash. A finished time-limit or distance task skips the sound entirely.
            if (!gameOverSource.audio.isPlaying && !isGameOver && !Config.isTimeLimitSuccess && !Config.isDistanceSuccess) {
                if (gameOver == null) {
                    gameOver = Resource.LoadResource("Sound/gameover") as AudioClip;
                }
                gameOverSource.clip = gameOver;
                gameOverSource.loop = false;
                gameOverSource.Play();

                isGameOver = true;
            }
        }
    }
}

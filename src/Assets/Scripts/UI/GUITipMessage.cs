/*
 * While Config.isTip is set and Config.isCrash is not, this spawns a copy of the letter tip
 * texture at most once every 5 seconds. The copy shows the letter at position letterCount of
 * Config.word. When letterCount is 5, it also spawns the mission-complete texture.
 */
using UnityEngine;

public class GUITipMessage : MonoBehaviour {

    public GUITexture letterTexture;
    public GUITexture dailyMissionCompleteTexture;

    private GUITexture letter;
    private GUITexture dailyMissionComplete;

    private float time;

    // Use this for initialization
    void Start() {
        time = Time.time;
    }

    // Update is called once per frame
    void Update() {

        if (Config.isTip && !Config.isCrash && !letterTexture.animation.isPlaying && Time.time - time > 5.0f) {

            time = Time.time;

            letter = Instantiate(letterTexture) as GUITexture;
            // This requires letterCount from 1 to the length of word. With word "racer" and
            // letterCount 2, it loads "letter_on/a_on".
            letter.texture = Resource.LoadResource(Config.ResourcePath.letterOnPath + Config.word.ToCharArray()[Config.letterCount - 1] + "_on") as Texture;

            if (Config.letterCount == 5 && !dailyMissionCompleteTexture.animation.isPlaying) {

                dailyMissionComplete = Instantiate(dailyMissionCompleteTexture) as GUITexture;
                dailyMissionComplete.texture = Resource.LoadResource("HintMessage/missioncompleted") as Texture;
            }
        }
    }
}

/*
 * A spinning pickup that destroys itself eight seconds after Start, or on contact with a collider
 * tagged MotorAI while Config.isCrash is false. On pickup it sets the tip state in Config and
 * raises Config.letterCount, capped at 5, then saves it. The fifth letter also counts a completed
 * daily mission and sets one flag in the saved status string.
 */
using UnityEngine;

public class LetterTrigger : MonoBehaviour {

	private Vector3 oriPosition;
	private float destoryTime;


	// Use this for initialization
	void Start () {
		oriPosition = transform.position;
		// Update measures the eight-second lifetime from this start time, so it does not depend on
		// frame rate.
		destoryTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		// Spins at 100 degrees per second around the X axis.
		transform.Rotate (new Vector3 (100 * Time.deltaTime, 0, 0));
		if (Time.time - destoryTime > 8) {
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter (Collider col) {
		if (col.gameObject.tag == GameObjectTagName.MotorAI.ToString() && !Config.isCrash) {
			CharToString();
			Config.isTip = true;
			BgSoundSys.audio_mode = 2;
			Config.tipTime = Time.time;
			if (Config.letterCount < 5) {
				Config.letterCount ++;
				PlayerGameStatusSys.SetInt(GameDataKey.Letter.ToString(), Config.letterCount);

				if (Config.letterCount == 5) {
					Config.CompleteDailyMissions = PlayerGameStatusSys.GetInt(GameDataKey.CompleteDailyMissions.ToString(), Config.CompleteDailyMissions);
					Config.CompleteDailyMissions ++;

					string status = PlayerGameStatusSys.GetString(GameDataKey.DailyMissionStatus.ToString(),string.Empty);
					if(status.Length <= 0) {
						// The default string has five '0' flags at even indices 0, 2, 4, 6 and 8,
						// with '#' between them.
						status = "0#0#0#0#0#";
					}
					// The day count modulo 5 picks the flag index. For example, seriesDays 7 gives
					// 2, which maps to index 4 and yields "0#0#1#0#0#".
					switch (Config.seriesDays % 5) {
						case 0:
							PlayerGameStatusSys.SetString(GameDataKey.DailyMissionStatus.ToString(),replaceDailyMissionStatus(status,0));
							break;
						case 1:
							PlayerGameStatusSys.SetString(GameDataKey.DailyMissionStatus.ToString(),replaceDailyMissionStatus(status,2));
							break;
						case 2:
							PlayerGameStatusSys.SetString(GameDataKey.DailyMissionStatus.ToString(),replaceDailyMissionStatus(status,4));
							break;
						case 3:
							PlayerGameStatusSys.SetString(GameDataKey.DailyMissionStatus.ToString(),replaceDailyMissionStatus(status,6));
							break;
						case 4:
							PlayerGameStatusSys.SetString(GameDataKey.DailyMissionStatus.ToString(),replaceDailyMissionStatus(status,8));
							break;
					}
					PlayerGameStatusSys.SetInt(GameDataKey.CompleteDailyMissions.ToString(), Config.CompleteDailyMissions);
					PlayerGameStatusSys.SetInt(GameDataKey.completeTime.ToString(), System.DateTime.Now.DayOfYear );
				}

				PlayerGameStatusSys.Flush();
			}
			Destroy(gameObject);
		}
	}

	private void CharToString() {
		Config.currentDailyMissionLetter = string.Empty;
		char[] letter = Config.word.ToCharArray();
		// Each letter is followed by a space, so "ABC" becomes "A B C ".
		for (int i = 0, n = letter.Length; i < n; i++) {
						Config.currentDailyMissionLetter += letter[i] + " ";
				}
	}

	private string replaceDailyMissionStatus(string current, int index) {
		char[] missionStatus = current.ToCharArray();
		for (int i = 0, n = missionStatus.Length; i < n; i++) {
			// Only the character at index becomes '1'. An index past the end of the string leaves
			// it unchanged.
			if(i == index)
				missionStatus[i] = '1';
		}
		return new string(missionStatus);
	}
}

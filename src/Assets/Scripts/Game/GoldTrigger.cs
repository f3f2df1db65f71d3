/*
 * Runs one coin: it shrinks to 80% on spawn, spins, and destroys itself after
 * Config.goldDestoryDuration of uninterrupted play. Touching the motor adds one to the saved gold
 * count.
 */
using UnityEngine;

public class GoldTrigger : MonoBehaviour
{
		//统计金币的数量
		public static int goldCount = 0;
		//保存金币的初始位置，方便旋转
		private Vector3 oriPosition;
		//记录放大或缩小的时间
		private float destoryTime;

		// Use this for initialization
		void Start ()
		{
				oriPosition = this.transform.position;
				destoryTime = Time.time;
		
				this.transform.localScale = Vector3.Scale (this.transform.localScale, new Vector3 (0.8f, 0.8f, 0.8f));
		
				if (!Config.isCameraHorizontal) {
						this.transform.rotation = Quaternion.Euler (new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y, 130));
				}

		}

		// Update is called once per frame
		void Update ()
		{
				this.transform.Rotate (new Vector3 (100 * Time.deltaTime, 0f, 0f));
		
				// While crashed or saving, the timer restarts, so coins do not expire during the
				// pause.
				if (Config.isCrash || Config.isSaveMe) {
						destoryTime = Time.time;
				} else if (Time.time - destoryTime > Config.goldDestoryDuration) {
						gameObject.renderer.enabled = false;
						Object.Destroy (gameObject);
				}

		}

		void OnTriggerEnter (Collider col)
		{
				if (col.gameObject.tag == GameObjectTagName.MotorAI.ToString ()) {
						BgSoundSys.audio_mode = 1;
				
						// Reads and writes the saved count through a local variable, not the
						// static field.
						int goldCount = PlayerGameStatusSys.GetInt (GameDataKey.Gold.ToString ());
						goldCount++;
						PlayerGameStatusSys.SetInt (GameDataKey.Gold.ToString (), goldCount);
				
						gameObject.renderer.enabled = false;
						Object.Destroy (gameObject);
				} else {
						BgSoundSys.audio_mode = 0;
				}
		
		}
}

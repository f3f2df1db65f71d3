/*
 * Drives a rescue vehicle in one of three lanes that the player's motor must reach in time-limit
 * play. Update raises its speed in steps until it is more than 30 units from the motor, then
 * places it a fixed distance ahead and holds it at the motor's minimum speed. When the motor
 * touches it, OnTriggerEnter stores the run's elapsed time as the best if it beats the saved one,
 * and ends the game as a success.
 */
using UnityEngine;

public class Ambulance : MonoBehaviour
{
	private float speed;
	/// <summary>
	/// Lane number 1 to 3, set through setRoadWay before Start runs; it indexes carStandardPostionX
	/// at roadway-1.
	/// </summary>
	private int roadway;
	//控制有效加速支援救护车的车速
	private float gameTime;
	private float[] carStandardPostionX=new float[3]{-2.0f,0f,2.0f};
	private bool isOverScreen=false;
	// Use this for initialization
	void Start ()
	{
		speed = ComponentFactory.motorGen.GetMotorAI ().GetCurrentSpeed ();
		this.transform.position = new Vector3 (carStandardPostionX [roadway - 1], 0, 10);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!Config.isSaveMe&&!Config.isCrash)
		{
		if (!isOverScreen) {
			// Speed steps up by 3 every 0.1 s and is capped at Config.timeLimitMaxSpeed, so 20
			// becomes 35 after five steps. gameTime starts at 0, so the first frame steps at once.
			if (Time.time - gameTime > 0.1f) {
				speed += 3.0f;

				if (speed > Config.timeLimitMaxSpeed) {
					speed = Config.timeLimitMaxSpeed;
				}

				rigidbody.velocity=new Vector3(0,0,speed);
				gameTime = Time.time;
		
				// No jump happens in the first 2 s after GameInfo.start_time, whatever the gap.
				if (Vector3.Distance (this.transform.position, ComponentFactory.motorGen.GetMotorAI ().GetCurrentPosition ()) > 30 && Time.time - GameInfo.start_time > 2) {
					isOverScreen = true;
					this.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, ComponentFactory.motorGen.GetMotorAI().GetCurrentPosition ().z + Config.timeLimitDistance);
				}
			}

		} else {
				rigidbody.velocity=new Vector3(0,0,ComponentFactory.motorGen.GetMotorAI().GetMinSpeed());
		}

		}
		else{
			rigidbody.velocity=Vector3.zero;
		}
	}

	public void setRoadWay (int roadway)
	{
		this.roadway = roadway;
	}

	//得到支援车的位置，主要是为了分辨是否重叠
	public Vector3 GetAmbulancePosition ()
	{
		// Before the jump ahead it reports the motor's position instead of its own.
		if (isOverScreen) {
			return this.transform.position;
		}
	
		return ComponentFactory.motorGen.GetMotorAI().GetCurrentPosition ();
	}

	public void Reset ()
	{
		speed = ComponentFactory.motorGen.GetMotorAI ().GetCurrentSpeed ();
		this.transform.position = new Vector3(carStandardPostionX[roadway-1], 0, 10);
		isOverScreen = false;
	}

	void OnTriggerEnter (Collider col)
	{
		if (col.gameObject.tag == GameObjectTagName.MotorAI.ToString() && !Config.isCrash) {
		
				if (PlayerGameStatusSys.GetInt (GameDataKey.BestTimeLimit.ToString()) == 0) {
						Config.isBestTimeLimit = true;
						// Elapsed time is timeLimitMaxTime minus timeLimitCurrentTime, and a saved
						// 0 means there is no best yet. For example, 60 - 15 = 45 replaces a saved
						// 50.
						PlayerGameStatusSys.SetInt (GameDataKey.BestTimeLimit.ToString(), Config.timeLimitMaxTime - Config.timeLimitCurrentTime);
				} else if (Config.timeLimitMaxTime - Config.timeLimitCurrentTime < PlayerGameStatusSys.GetInt (GameDataKey.BestTimeLimit.ToString())) {
						Config.isBestTimeLimit = true;
						PlayerGameStatusSys.SetInt (GameDataKey.BestTimeLimit.ToString(), Config.timeLimitMaxTime - Config.timeLimitCurrentTime);
				} else {
						Config.isBestTimeLimit = false;
				}
			
				Config.isTimeLimitSuccess = true;
				ComponentFactory.taskSystem.GetPlayParams (true);
				Config.CurrentMode = GameMode.GameOverMode;
				ComponentFactory.motorGen.GetMotorAI ().DestoryMotor ();
				PlayerGameStatusSys.SetBool (GameDataKey.AmbulanceTaskIsCompleted.ToString(), true);
				PlayerGameStatusSys.SetInt (GameDataKey.HelenCurrentLifeValue.ToString(), 100);
		}
	}
}

/*
 * Runs one play session of the motor game: setTaskMode starts a fresh run and setSaveMeTaskMode
 * resumes a crashed run. Both reset shared static state in Config, MessageSys, GUIMainPage and
 * ComponentFactory for the chosen TaskType. While Config.CurrentMode is MainPlayMode, Update calls
 * per-type routines each frame. CurveDiffculty refills generationCount, BasicTask spends it
 * placing moving cars ahead of the motor, and timer-driven routines place gold, props, emeralds
 * and letters. Distance tasks end in DistanceTask and the time-limit task ends in CalculateTime.
 * RateStarModule turns the run statistics into a stored 1 to 5 star rating, and addUserData keeps
 * per-task top-ten score lists persisted as strings.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// class:Task system
/// Mission type setting
/// </summary>
public class TaskSystem : MonoBehaviour
{
	/// <summary>
	/// Gate for GoldRoadCreateGold, which clears it after placing one gold-road layout; nothing in
	/// this class sets it back to true.
	/// </summary>
	public static bool isCreate = true;

	//Car x - axis position array
	private float[] carStandardPostionX = new float[] { -2f, 0, 2f };

	//Car length array
	private float[] carLength = new float[] { 2f, 3f, 7f, 5f, 5f, 5f };
	/// <summary>
	/// Gap placed in front of each car type, read together with carLength at index (int)carType - 1
	/// in GetCarPosition, so every car ResourceName cast to int must be 1 to 6 to stay inside these
	/// six-entry arrays.
	/// </summary>
	private float[] distance = new float[] { 8f, 12f, 18f, 12f, 12f, 12f };

	//Nearest car distance from motor
	private int carDistanceForMoto = 60;
	
	//Generate distance
	private int generationDistance =40;

	private int generationTotal;
	/// <summary>
	/// Cars still to spawn in the current wave: CurveDiffculty sets it to 1 to 7 and BasicTask
	/// lowers it by one per car produced.
	/// </summary>
	private int generationCount;
	/// <summary>
	/// Most recently spawned car, used by BasicTask and GetCarPosition for spacing; null before the
	/// first spawn and after Reset, which switches GetCarPosition to its first-car offset.
	/// </summary>
	private GameObject lastPosition;
	private bool isFirst = true;

	/// <summary>
	/// Set the task type
	/// </summary>
	/// <param name="taskMode">Task type</param>
	public void setTaskMode (TaskType taskMode)
	{	
		// The camera is set up before the task type is stored, and the motor is generated before
		// the roads are built.
		ComponentFactory.cameraControl.InitCameraModel(Config.isCameraHorizontal);
		Config.currentTaskType = taskMode;
		// Both success flags start false, so RateStarModule caps a Distance or TimeLimit run at
		// four stars unless DistanceTask or other code sets them.
		Config.isDistanceSuccess = Config.isTimeLimitSuccess = false;

		//Not a revived run
		Config.isSaveMe = false;

		//Generate fuel tank and motor
		ComponentFactory.motorGen.GenerateMoto (Config.moto);

		//Initialize the road
		switch (taskMode) {
		// InitRoads gets 1 for Standard1; 2 for Standard2, Distance1 and Distance2; and 3 for
		// Distance3 and TimeLimit.
		case TaskType.Standard1:
			ComponentFactory.roadHandler.InitRoads(1);
			break;
		case TaskType.Standard2:
			ComponentFactory.roadHandler.InitRoads(2);
			break;
		case TaskType.Distance1:
			// Only z is used: CalculateDistance subtracts the motor's z from it to get the
			// remaining distance.
			distanceVector = new Vector3(0, 0, Config.distance1);
			Config.isDistanceSuccess=false;
			ComponentFactory.roadHandler.InitRoads(2);
			break;
		case TaskType.Distance2:
			distanceVector = new Vector3(0, 0, Config.distance2);
			Config.isDistanceSuccess=false;
			ComponentFactory.roadHandler.InitRoads(2);
			break;
		case TaskType.Distance3:
			distanceVector = new Vector3(0, 0, Config.distance3);
			Config.isDistanceSuccess=false;
			ComponentFactory.roadHandler.InitRoads(3);
			break;
		case TaskType.TimeLimit:
			// The countdown restarts from its maximum, and TimeLimitTask then creates or reuses
			// the ambulance for this run.
			Config.timeLimitCurrentTime=Config.timeLimitMaxTime;
			Config.isTimeLimitSuccess=false;
			ComponentFactory.roadHandler.InitRoads(3);
			TimeLimitTask();
			break;
		}


		//Controlling road sign divergence
		GUIMainPage.isItemDic=true;
		// Item entries shown on the main page are cleared so no item from the previous run remains
		// visible.
		GUIMainPage.itemDic.Clear();

		//Set the default background music off
		BgSoundSys.bgMusicStatus = false;

		//Change game mode
		Config.CurrentMode = GameMode.MainPlayMode;

		//Get game start time
		GameInfo.start_time = Time.time;
		// All message flags are lowered except the ready message, so only that prompt is armed
		// when the run begins.
		MessageSys.isPlayTurn = false;
		MessageSys.isPlayTap = false;
		MessageSys.isPlaySpeedUp = false;
		MessageSys.isPlayNewRecord = false;
		MessageSys.isPlayGo = false;
		MessageSys.isPlayBecareful = false;
		MessageSys.isPlayReady = true;
		MessageSys.isFirstPlayNewRecord = true;
		MessageSys.isReset = false;

		ComponentFactory.paticleSystem = null;

		// Timers are stamped with the current time, so the first gold, prop and letter each wait a
		// full interval instead of spawning at once.
		goldTime = Time.time;
		propsTime = Time.time;
		letterTime = Time.time;
		rateStar = 0;

		Config.quicklyCount = 0;
		// Gold left over from a previous run is destroyed; the revive path keeps it and only
		// disables its magnet behaviour.
		GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("gold");
		for (int i = 0; i < gameObjects.Length; i++) {
			Destroy(gameObjects[i]);
		}
	}
	/// <summary>
	/// Set the lock mission type
	/// </summary>
	/// <param name="taskMode">Task type</param>
	public void setSaveMeTaskMode (TaskType taskMode)
	{
		// Resumes a crashed run without rebuilding roads or resetting the countdown. It cancels
		// nitrogen, the particle effect, invincibility and any active items. It sets
		// Config.isSaveMe, which changes how CalculateDistance, CalculateTime and TimeLimitTask
		// behave.
		InputController.isN2o = false;
		ComponentFactory.staticObstacleGen.SetDefaultParticle ();
		ComponentFactory.staticObstacleGen.StopInvincible ();
		ComponentFactory.paticleSystem = null;
		Config.useItemTypeList.Clear ();
		Config.currentTaskType = taskMode;
		GUIMainPage.isItemDic=true;
		GUIMainPage.itemDic.Clear ();
		BgSoundSys.bgMusicStatus = false;
		// Clearing isCrash lets DistanceTask check the finish condition again for the resumed run.
		Config.isCrash = false;
		Config.isSaveMe = true;
		ComponentFactory.motorGen.GenerateMotorBySaveMe (Config.moto);
		ComponentFactory.cameraControl.InitCameraModelBySaveMe (Config.isCameraHorizontal);
		Config.CurrentMode = GameMode.MainPlayMode;
		GameInfo.start_time = Time.time;

		// Only the gold timer restarts; the prop, letter and emerald timers keep their values from
		// before the crash.
		goldTime = Time.time;

		// Existing gold stays in place, but any Lodestone component on it is turned off so it no
		// longer follows magnet behaviour from before the crash.
		GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("gold");
		for (int i = 0; i < gameObjects.Length; i++) {
			if (gameObjects [i] != null && gameObjects [i].GetComponent<Lodestone> () != null) {
				gameObjects [i].GetComponent<Lodestone> ().enabled = false;
			}
		}
	}

	void Start ()
	{
		// The first frame starts from the same cleared state that later restarts get through the
		// public Reset.
		Reset ();
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update ()
	{
		// Nothing is spawned outside MainPlayMode, so setting GameOverMode in DistanceTask or
		// CalculateTime stops all generation from the next frame.
		if (Config.CurrentMode == GameMode.MainPlayMode) {
			//The basic level of difficulty
			CurveDiffculty ();
			// Standard tasks switch to gold-road gold while Config.isEnterGoldRoad is set.
			// Distance tasks add the finish check. TimeLimit has no end check here because
			// CalculateTime ends it.
			switch (Config.currentTaskType) {
			case TaskType.Standard1:
				BasicTask ();
				if (Config.isEnterGoldRoad) {
					GoldRoadCreateGold (Config.startPosForGoldRoad, Config.endPosForGoldRoad);
				} else {
					TimeCreateGold ();
				}
				DailyMissionTask ();
				GenerateProps ();
				break;
			case TaskType.Standard2:
				BasicTask ();
				if (Config.isEnterGoldRoad) {
					GoldRoadCreateGold (Config.startPosForGoldRoad, Config.endPosForGoldRoad);
				} else {
					TimeCreateGold ();
				}
				DailyMissionTask ();
				GenerateProps ();
				break;
			case TaskType.Distance1:
				BasicTask ();
				DistanceTask ();
				TimeCreateGold ();
				DailyMissionTask ();
				GenerateProps ();
				break;
			case TaskType.Distance2:
				BasicTask ();
				DistanceTask ();
				TimeCreateGold ();
				DailyMissionTask ();
				GenerateProps ();
				break;
			case TaskType.Distance3:
				BasicTask ();
				DistanceTask ();
				TimeCreateGold ();
				DailyMissionTask ();
				GenerateProps ();
				break;
			case TaskType.TimeLimit:
				BasicTask ();
				TimeCreateGold ();
				DailyMissionTask ();
				GenerateProps ();
				break;
			}
		}
	}
	//Reset
	public void Reset ()
	{
		// Clears wave spacing and per-run counters. Config.tapCount starts at -1, and DistanceTask
		// compares it with each task's target count.
		lastPosition = null;
		generationCount = 0;
		Config.isCrash = false;

		Config.currentEmerald = 1;
		Config.currentEmeraldPow=0;
		Config.isUseSaveme = false;
		Config.isUseItem = false;
		MessageSys.isSongYao4 = false;
		Config.isEnterGoldRoad = false;
		// Sets InputController.stopTouchTime five seconds past the current time.
		InputController.stopTouchTime = Time.time + 5;
		GUIMainPage.SetDefault ();
		IntoHole.gameLevel = 0;
		Config.perfectTime = 0;
		Config.speedupTime = 0;
		Config.playTotalTime = 0;
		Config.playTotalDistance = 0;
		Config.tapCount = -1;
		ComponentFactory.instance = null;
		ComponentFactory.paticleSystem = null;

		GameInfo.isFirst = true;
		InputController.isN2o = false;

		goldTime = Time.time;
		// Hides the MissionComplete object's renderer when one exists in the scene.
		if (GameObject.FindGameObjectWithTag(GameObjectTagName.MissionComplete.ToString ()) != null) {
			GameObject.FindGameObjectWithTag(GameObjectTagName.MissionComplete.ToString ()).renderer.enabled = false;
		}
		// The last emerald stamp is read back from saved data (default 0), so the emerald interval
		// in GenerateProps carries over between sessions.
		emeraldTime = PlayerGameStatusSys.GetFloat (GameDataKey.GiveEmeraldTime.ToString (), 0);
		// Unity reports destroyed objects as null. Their keys are collected here and removed after
		// the loop, because a Dictionary cannot be changed while foreach enumerates it.
		List<int> keys = new List<int>();
		foreach (KeyValuePair<int,GameObjectConfig> pair in GlobalCacheSys.gameObjectCache)
		{
			if (pair.Value.obj == null) {
				keys.Add (pair.Key);
				continue;
			}
			// Cached objects of type Other are shown again; TimeLimitTask caches the ambulance
			// with this type.
			if (pair.Value.cacheType.Equals (GlobalCacheType.Other)) {
				pair.Value.obj.SetActive (true);
			}
		}
		foreach (int key in keys) {
			GlobalCacheSys.gameObjectCache.Remove (key);
		}
	}

	/// <summary>
	/// Basic barrier
	/// </summary>
	private void BasicTask ()
	{
		// A car is spawned only while the wave has cars left, at most one per frame.
		if (generationCount > 0) {
			if (lastPosition != null) {
				// Waits while the last car is more than 80 units (generationDistance * 2) ahead of
				// the motor, so cars are not stacked far beyond view.
				if (lastPosition.transform.position.z - ComponentFactory.motorGen.GetMotorAI ().GetCurrentPosition ().z > generationDistance * 2) {
					return;
				}
			}
			
			// No traffic is produced while the motor is on a gold road.
			if (Config.isEnterGoldRoad) {
				return;
			}

			ResourceName carType = GetCarCategory ();
			int roadway = GetRoadway ();
			Vector3 position = GetCarPosition (carType, roadway);

			if (Config.isEnterGoldRoad) {
				if (position.z >= Config.startPosForGoldRoad - 20 && position.z <= Config.endPosForGoldRoad + 20) {
				} else {
					Quaternion rotation = GetCarRotation (carType);
					int distance = GetTurnDistance ();
					float speed = GetObstacleSpeed ();
					bool isTurn = GetCarBehavior ();
					int turnType = GetTurnLeftOrRight (isTurn, roadway);
					lastPosition = ComponentFactory.moveObstacleGen.ProduceObstacles (carType, speed, isTurn, turnType, roadway, position, rotation, distance);
					generationCount--;
					if (generationCount == 0) {
						isFirst = false;
					}
				}
			} else {
				// Each car gets its own turn distance, speed, turn decision and turn direction.
				// ProduceObstacles returns the object stored as lastPosition, which the next spawn
				// uses for spacing.
				Quaternion rotation = GetCarRotation (carType);
				int distance = GetTurnDistance ();
				float speed = GetObstacleSpeed ();
				bool isTurn = GetCarBehavior ();
				int turnType = GetTurnLeftOrRight (isTurn, roadway);
				lastPosition = ComponentFactory.moveObstacleGen.ProduceObstacles (carType, speed, isTurn, turnType, roadway, position, rotation, distance);
				// When the wave reaches zero, BasicTask stops spawning until CurveDiffculty rolls
				// a new count.
				generationCount--;
				if (generationCount == 0) {
					isFirst = false;
				}
			}
		}
	}

	/// <summary>
	/// Generate a random distance
	/// </summary>
	/// <returns>Random distance</returns>
	int GenerationDistance ()
	{
		// Integer Random.Range excludes its upper bound, so this yields 50 to 69.
		return Random.Range (50, 70);
	}

	/// <summary>
	/// Acquisition of car type
	/// </summary>
	/// <returns>Car type</returns>
	ResourceName GetCarCategory ()
	{
		// Integer Random.Range(1, totalCount) yields 1 to 10 in Standard tasks: 6 in 10 closed
		// cars, 3 in 10 pickups and 1 in 10 freight cars. Other tasks draw 1 to 13, which adds
		// fire trucks on 11, Pika on 12 and school buses on 13.
		int totalCount=0;
		if(Config.currentTaskType.Equals(TaskType.Standard1) || Config.currentTaskType.Equals(TaskType.Standard2)){
			totalCount=11;
		}else{
			totalCount=14;
		}
		int carCategory = Random.Range (1, totalCount);
		if (carCategory <= 6) {
			return ResourceName.ClosedCar;
		} else if (carCategory >= 7 && carCategory <= 9) {
			return ResourceName.PickupCar;
		} else if (carCategory >= 10 && carCategory < 11) {
			return ResourceName.FreightCar;
		} else if (carCategory >= 11 && carCategory < 12) {
			return ResourceName.FireTruckCar;
		} else if (carCategory >= 12 && carCategory < 13) {
			return ResourceName.PikaCar;
		} else if(carCategory >= 13){
			return ResourceName.SchoolBus;
		}else {
			return ResourceName.ClosedCar;
		}
	}

	/// <summary>
	/// Car location acquisition
	/// </summary>
	/// <param name="carType">Car type</param>
	/// <param name="roadway">Roadway</param>
	/// <returns>Car position vector</returns>
	Vector3 GetCarPosition (ResourceName carType, int roadway)
	{
		// Spacing for this car is the gap plus the length of its type; for the third entries that
		// is 18 + 7 = 25.
		float zPosition = distance[(int)carType - 1] + carLength [(int)carType - 1];
		// With no previous car, the car is placed 60 units (carDistanceForMoto) plus the spacing
		// ahead of the motor.
		if (lastPosition == null) {
			return new Vector3 (carStandardPostionX [roadway - 1], 0f, ComponentFactory.motorGen.GetMotorAI ().GetCurrentPosition ().z + carDistanceForMoto + zPosition);
		}
		// If the last car is less than 35 units ahead of the motor, the new car is placed relative
		// to the motor. For example, with the motor at z 100, the last car at 120 and spacing 25,
		// it goes to 100 + 25 + 40 = 165.
		if (lastPosition.transform.position.z - ComponentFactory.motorGen.GetMotorAI ().GetCurrentPosition ().z < generationDistance - 5) {
			return new Vector3 (carStandardPostionX [roadway - 1], 0f, ComponentFactory.motorGen.GetMotorAI ().GetCurrentPosition ().z + zPosition + generationDistance);
		}

		// Otherwise the car is queued directly behind the last car, at its z plus the spacing. The
		// lane index roadway - 1 selects x -2, 0 or 2.
		return new Vector3 (carStandardPostionX [roadway - 1], 0f, lastPosition.transform.position.z + zPosition);
	}

	/// <summary>
	/// Access to the car angle
	/// </summary>
	/// <param name="carType">Car type</param>
	/// <returns>Car angle</returns>
	Quaternion GetCarRotation (ResourceName carType)
	{
		// Every car gets the same 180 degree yaw, whatever its type.
		return Quaternion.Euler (new Vector3 (0, 180, 0));
	}

	/// <summary>
	/// Access to turn the distance (NOT into effect)
	/// </summary>
	/// <returns>Turn the distance (random)</returns>
	int GetTurnDistance ()
	{
		// Integer range excludes the upper bound, giving 10 to 24.
		return Random.Range (10, 25);
	}

	/// <summary>
	/// Access to roadway
	/// </summary>
	/// <returns>Roadway</returns>
	int GetRoadway ()
	{
		// Returns a 1-based lane from 1 to 3; callers subtract one to index carStandardPostionX.
		return Random.Range (1, 4);
	}

	/// <summary>
	/// Access to car speed
	/// </summary>
	/// <returns>Car speed</returns>
	float GetObstacleSpeed ()
	{
		// Cars move at 65% of the motor's minimum speed.
		return ComponentFactory.motorGen.GetMotorAI ().GetMinSpeed () * 0.65f; 
	}

	/// <summary>
	/// Get turns
	/// </summary>
	/// <returns><c>true</c>, if turns, <c>false</c> otherwise.</returns>
	bool GetCarBehavior ()
	{
		bool isTurn = false;
		int carBehavior=0;
		int level=IntoHole.gameLevel;
		
		int turnThreshold=5;
		// For levels 1 to 6, the draw is 1 to 4 + level and a car turns on 5 or more. Level 1
		// turns 1 in 5, and level 6 turns 6 in 10.
		int randomMax=turnThreshold+level;
		if(level==1){
			carBehavior = Random.Range (1, randomMax);
		}else if(level==2){
			carBehavior = Random.Range (1, randomMax);
		}else if(level==3){
			carBehavior = Random.Range (1, randomMax);
		}else if(level==4){
			carBehavior = Random.Range (1, randomMax);
		}else if(level==5){
			carBehavior = Random.Range (1, randomMax);
		}else if(level==6){
			carBehavior = Random.Range (1, randomMax);
		}else{
			// Other levels, including 0, draw 1 to 7 when even (3 in 7 turn) and 1 to 10 when odd
			// (6 in 10 turn).
			if(level % 2==0){
				carBehavior = Random.Range (1, turnThreshold+3);
			}else{
				carBehavior = Random.Range (1, 11);
			}
		}
		if (carBehavior >= turnThreshold) {
			isTurn = true;
		}
		return isTurn;
	}

	/// <summary>
	/// Get the car will turn the way
	/// </summary>
	/// <returns>The turn left or right.</returns>
	/// <param name="isTurn">car will turn</param>
	/// <param name="roadway">roadway</param>
	int GetTurnLeftOrRight (bool isTurn, int roadway)
	{
		// A turning car in lane 1 always gets 1 and one in lane 3 always gets 0. In the middle
		// lane it gets 0 or 1 at random. A car that does not turn gets 0.
		if (isTurn) {
			if (roadway == 1) {
				return 1;
			} else if (roadway == 3) {
				return 0;
			}
			return Random.Range (0, 2);
		}

		return 0;
	}

	/// <summary>
	/// Distance problem 1
	/// </summary>
	void DistanceTask ()
	{
		// The isCrash guard makes the finish fire once. When tapCount equals the task's target
		// count, the run is marked successful, switched to GameOverMode, its time is recorded and
		// the motor is removed.
		if (Config.isCrash == false) {
			int count=Config.tapCount;
			switch (Config.currentTaskType) {
			case TaskType.Distance1:
					if (count==Config.distance1Count) {
						Config.isCrash = true;
						Config.isDistanceSuccess=true;
						Config.CurrentMode = GameMode.GameOverMode;
						DistanceTime1 ();
						GetPlayParams (true);
					}
				break;
			case TaskType.Distance2:
					if (count==Config.distance2Count) {
						Config.isCrash = true;
						Config.isDistanceSuccess=true;
						Config.CurrentMode = GameMode.GameOverMode;
						DistanceTime2 ();
						GetPlayParams (true);
					}
				break;
			case TaskType.Distance3:
					if (count==Config.distance3Count) {
						Config.isCrash = true;
						Config.isDistanceSuccess=true;
						Config.CurrentMode = GameMode.GameOverMode;
						DistanceTime3 ();
						GetPlayParams (true);
					}
				break;
			}
		}
	}
	//Distance to complete the final time
	public void DistanceTime1(){
		// Elapsed time is counted from MotorAI.originalTime. A stored best of 0 is treated as no
		// record, and the latest time is always written. DistanceTime2 and DistanceTime3 differ
		// only in their keys.
		float time= Time.time - MotorAI.originalTime;
		float bestTime=PlayerGameStatusSys.GetFloat (GameDataKey.BestDistance1.ToString ());
		if (time< bestTime||bestTime==0) {
			PlayerGameStatusSys.SetFloat(GameDataKey.BestDistance1.ToString(),time);
		}
		PlayerGameStatusSys.SetFloat (GameDataKey.Distance1.ToString (), time);
	}

	//Distance to complete the final time
	public void DistanceTime2(){
		float time= Time.time - MotorAI.originalTime;
		float bestTime=PlayerGameStatusSys.GetFloat (GameDataKey.BestDistance2.ToString ());
		if (time< bestTime||bestTime==0) {
			PlayerGameStatusSys.SetFloat(GameDataKey.BestDistance2.ToString(),time);
		}
		PlayerGameStatusSys.SetFloat (GameDataKey.Distance2.ToString (), time);
	}

	//Distance to complete the final time
	public void DistanceTime3(){
		float time= Time.time - MotorAI.originalTime;
		float bestTime=PlayerGameStatusSys.GetFloat (GameDataKey.BestDistance3.ToString ());
		if (time< bestTime||bestTime==0) {
			PlayerGameStatusSys.SetFloat(GameDataKey.BestDistance3.ToString(),time);
		}
		PlayerGameStatusSys.SetFloat (GameDataKey.Distance3.ToString (), time);
	}

	/// <summary>
	/// Distance calculation of the distance between
	/// </summary>
	/// <returns>Distance</returns>
	private Vector3 distanceVector;
	/// <summary>
	/// Last value returned by CalculateDistance.
	/// </summary>
	private int curDistance;
	public int CalculateDistance ()
	{
		// During the first 2 seconds of a fresh run, the full target is shown. After a revive, the
		// value is measured from the motor until Config.saveMeTime has passed.
		if (Config.isSaveMe == false) {
			curDistance = (int)(distanceVector.z);
		} else {
			curDistance = (int)(distanceVector.z - ComponentFactory.motorGen.GetMotorAI ().GetCurrentPosition ().z);
		}
		float time;
		if (Config.isSaveMe == false) {
			time = 2f;
		} else {
			time = Config.saveMeTime;
		}
		// After that delay, the value is the target z minus the motor's z, clamped at 0. For
		// example, a target of 3000 with the motor at z 1000 shows 2000.
		if (Time.time - GameInfo.start_time>time) {
			curDistance = (int)(distanceVector.z - ComponentFactory.motorGen.GetMotorAI ().GetCurrentPosition ().z);
			if(curDistance<0){
				curDistance=0;
			}
		}

		return curDistance;
	}

	/// <summary>
	/// Limited time tasks
	/// </summary>
	private Ambulance ambulance;

	//Limitation Task 
	public void TimeLimitTask ()
	{
		// The ambulance is taken from the global cache when it exists. Otherwise it is
		// instantiated, cached as Other so Reset reactivates it, and given a new Ambulance
		// component in a random lane.
		GameObject obj = GlobalCacheSys.GetGameObject (ResourceName.Ambulance);
		if (obj == null) {
			obj = Instantiate (Resource.GetGameObject (Config.ResourcePath.AmbulanceCarPath, OrignalObjectName.AmbulancePre)) as GameObject;
			GlobalCacheSys.AddCacheGameObject (obj, ResourceName.Ambulance, GlobalCacheType.Other);
			GlobalCacheSys.SetGameObjectIsUsed (obj.GetInstanceID (), false);
			ambulance = obj.AddComponent<Ambulance> ();
			ambulance.setRoadWay (GetRoadway ());
		} else {
			// A fresh run moves the cached ambulance to a new lane and resets it. A revived run
			// leaves it untouched so the chase continues.
			if (Config.isSaveMe==false) {
				ambulance = obj.GetComponent<Ambulance> ();
				ambulance.setRoadWay (GetRoadway ());
				ambulance.Reset ();
				GlobalCacheSys.SetGameObjectIsUsed (obj.GetInstanceID (), false);
			}
		}
	}

	//The distance between the ambulance and the motor to achieve
	public int TimeLimitDistance ()
	{
		// Straight-line distance truncated to an int. It needs TimeLimitTask to have run first so
		// that ambulance is assigned.
		return (int)(Vector3.Distance (ambulance.GetAmbulancePosition (), ComponentFactory.motorGen.GetMotorAI ().GetCurrentPosition ()));
	}

	//Limited time mission countdown

	private float LimitTime;
	/// <summary>
	/// Cached countdown text returned between once-per-second updates.
	/// </summary>
	private string timeContent = string.Empty;

	public string CalculateTime ()
	{
		// Ticks at most once per second. At 0 the run ends through GameOverMode and GetPlayParams
		// and an empty string is returned. Otherwise the counter drops by one, except in a revived
		// run, where it holds.
		if (Time.time - LimitTime > 1) {
			if (Config.timeLimitCurrentTime == 0) {
				Config.CurrentMode = GameMode.GameOverMode;
				GetPlayParams (true);
				return string.Empty;
			} else {
				if(Config.isSaveMe==false){
					Config.timeLimitCurrentTime--;
				}

			}
			int min = Config.timeLimitCurrentTime / 60;
			int seconds = Config.timeLimitCurrentTime % 60;
			LimitTime = Time.time;
			// The minutes get a fixed "0" prefix, so 125 seconds shows "00:02:05"; ten or more
			// minutes gains an extra digit.
			if (seconds < 10) {
				timeContent = "00:0" + min + ":0" + seconds;
			} else {
				timeContent = "00:0" + min + ":" + seconds;
			}
		}
		return timeContent;
	}

	/// <summary>
	/// Takes whole seconds, multiplied by 10^7 because a TimeSpan tick is 100 ns. Hours excludes
	/// whole days, so 3725 shows "01:02:05" but 90000 (25 hours) shows "01:00:00".
	/// </summary>
	public string CalculateTotal(long time){
		string total=string.Empty;
		System.TimeSpan timespan=new System.TimeSpan(time*10000000);
		int hour=timespan.Hours;
		int minute=timespan.Minutes;
		int second=timespan.Seconds;
		if (hour < 10) {
			total += "0" + hour;
		} else {
			total+=hour;
		}
		if (minute < 10) {
			total += ":0" + minute;
		} else {
			total+=":"+minute;
		}
		if (second < 10) {
			total += ":0" + second;
		} else {
			total+=":"+second;
		}
		return total;
	}

	//The format of the mission to complete time
	public string TimeConvertToString(int time){
		// Minutes are padded to two digits, so 75 seconds gives "00:01:15".
		string str = string.Empty;
		int min = time / 60;
		int seconds = time % 60;
		if (seconds < 10) {
			str = "00:" + min.ToString("00") + ":0" + seconds;
		} else {
			str = "00:" + min.ToString("00") + ":" + seconds;
		}
		return str;
	}

	//Daily mission to determine
	private void DailyMissionTask ()
	{
		// Daily missions currently place only letters.
		TimeCreateLetter ();
	}

	private float goldTime;
	/// <summary>
	/// Stamp of the last emerald, in the same clock as GenerateProps (Config.GamePlayTotalTime plus
	/// seconds of this run), persisted under GiveEmeraldTime.
	/// </summary>
	private float emeraldTime;

	/// <summary>
	/// Time triggered gold.
	/// </summary>
	//Automatically generated gold
	private float propsTime;
	private float letterTime;

	private void TimeCreateGold ()
	{
		// The interval is re-rolled every frame from the motor's speed. Below 15, gold comes every
		// 15 to 17 seconds and lasts 15. Below 26, it comes every 8 to 9 seconds and lasts 9.
		// Faster, it comes every 5 to 7 seconds and lasts 6.
		float motorSpeed = ComponentFactory.motorGen.GetMotorAI ().GetCurrentSpeed ();
		if (motorSpeed < 15) {
			Config.goldAddTime = Random.Range (15, 18);
			Config.goldDestoryDuration = 15;
		} else if (motorSpeed < 26) {
			Config.goldAddTime = Random.Range (8, 10);
			Config.goldDestoryDuration = 9;
		} else {
			Config.goldAddTime = Random.Range (5, 8);
			Config.goldDestoryDuration = 6;
		}
		if (Time.time - goldTime > Config.goldAddTime) {
			int roadway = GetRoadway ();
			// Gold goes 100 units ahead of the motor in a random lane, at the motor's height.
			Vector3 postion = new Vector3 (carStandardPostionX [roadway - 1], ComponentFactory.motorGen.GetMotorAI ().GetCurrentPosition ().y, ComponentFactory.motorGen.GetMotorAI ().GetCurrentPosition ().z + 100);
			ComponentFactory.staticObstacleGen.SetPosition (postion, roadway);
			goldTime = Time.time;
		}
	}


	/// <summary>
	/// Timestamp that throttles GoldRoadCreateGold to one check every 0.2 seconds.
	/// </summary>
	private float goldTime2;

	private void GoldRoadCreateGold (float start, float end)
	{
		if (Time.time - goldTime2 > 0.2f) {
			Vector3 curPosition = ComponentFactory.motorGen.GetMotorAI ().GetCurrentPosition ();
			// A layout is placed when the last gold-road piece is under 80 units ahead or none
			// exists yet (Vector3.zero). isCreate must also be set, and the motor must be within
			// 100 units of the road start.
			if (ComponentFactory.staticObstacleGen.GetLastPosForGoldRoad ().z - curPosition.z < 80 || ComponentFactory.staticObstacleGen.GetLastPosForGoldRoad () == Vector3.zero) {
				if (isCreate) {
					if (curPosition.z + 100 > start) {
						isCreate = false;

						int roadway = GetRoadway ();
						// Two different lanes are chosen, and gold is laid along both between
						// start and end.
						int roadway2 = GetRoadWayByIndex (roadway, GetRoadway ());

						ComponentFactory.staticObstacleGen.SetPositionForGoldRoad (carStandardPostionX [roadway - 1], carStandardPostionX [roadway2 - 1], start, end);
					}
				}

			}
			goldTime2 = Time.time;
		}

	}

	/// <summary>
	/// Gets the index of the road by.
	/// </summary>
	/// <returns>The road way by index.</returns>
	/// <param name="roadway">Roadway.</param>
	/// <param name="roadway2">Roadway2.</param>
	int GetRoadWayByIndex (int roadway, int roadway2)
	{
		// Re-draws the second lane until it differs from the first; with three lanes each draw
		// matches only 1 time in 3.
		while (true) {
			if (roadway == roadway2) {
				roadway2 = GetRoadway ();
			} else {
				break;
			}
		}
		return roadway2;
	}

	/// <summary>
	/// One reusable instance per prop: 0 nitrogen, 1 magnet, 2 invincible, 3 time and 4 emerald.
	/// Each is instantiated on first use and only moved afterwards.
	/// </summary>
	private GameObject[] propsInstance = new GameObject[5];

	/// <summary>
	/// Automatically generated props
	/// </summary>
	private void GenerateProps ()
	{
		int roadway=0;
		int roadway2=0;
		if (Time.time - propsTime >= Config.intervalProps) {
			propsTime = Time.time;
			int propsType=0;
			// TimeLimit draws 1 to 3 (magnet, invincible, time), while other tasks draw 0 to 2
			// (nitrogen, magnet, invincible).
			if(Config.currentTaskType.Equals(TaskType.TimeLimit)){
				propsType=Random.Range(1,4);
			}else{
				propsType=Random.Range(0,3);
			}


			// This lane is already a 0-based index into carStandardPostionX, unlike GetRoadway's
			// 1-based lanes.
			roadway = Random.Range (0, 3);
			switch (propsType) {
			case 0:
				if (propsInstance [propsType] == null) {
					GameObject originalObj=Resource.GetGameObject(Config.ResourcePath.nitrogenGift, OrignalObjectName.NitrogenGift);
					propsInstance [propsType] = Instantiate (originalObj) as GameObject;
				}
				break;
			case 1:
				if (propsInstance [propsType] == null) {
					GameObject originalObj=Resource.GetGameObject(Config.ResourcePath.magnetGift, OrignalObjectName.MagnetGift);
					propsInstance [propsType] = Instantiate (originalObj) as GameObject;
				}
				break;
			case 2:
				if (propsInstance [propsType] == null) {
					GameObject originalObj=Resource.GetGameObject(Config.ResourcePath.invincibleGift, OrignalObjectName.InvincibleGift);
					propsInstance [propsType] = Instantiate (originalObj) as GameObject;
				}
				break;
			case 3:
				if (propsInstance [propsType] == null) {
					GameObject originalObj=Resource.GetGameObject(Config.ResourcePath.timeGift, OrignalObjectName.TimeGift);
					propsInstance [propsType] = Instantiate (originalObj) as GameObject;
				}
				break;
			}

			propsInstance [propsType].SetActive (true);
			// The prop is placed 60 units ahead of the motor, 1 unit up.
			propsInstance [propsType].transform.position = new Vector3 (carStandardPostionX [roadway], 1f, ComponentFactory.motorGen.GetMotorAI ().GetCurrentPosition ().z + 60);
		}
		// The emerald is due when the accumulated play clock exceeds the last stamp by
		// Config.intervalEmerald. It is placed 80 units ahead, and the new stamp is saved so the
		// interval survives restarts.
		if (Config.GamePlayTotalTime + (Time.time - GameInfo.start_time) - emeraldTime >= Config.intervalEmerald) {
			roadway2 = Random.Range (0, 3);
			emeraldTime=Config.GamePlayTotalTime + (Time.time - GameInfo.start_time);
			PlayerGameStatusSys.SetFloat (GameDataKey.GiveEmeraldTime.ToString (), emeraldTime);
			if (propsInstance [4] == null) {
				GameObject originalObj=Resource.GetGameObject(Config.ResourcePath.emeraldGift, OrignalObjectName.Emerald);
				propsInstance [4] = Instantiate (originalObj) as GameObject;
			}
			propsInstance [4].SetActive (true);
			propsInstance [4].transform.position = new Vector3 (carStandardPostionX [roadway2], 1f, ComponentFactory.motorGen.GetMotorAI ().GetCurrentPosition ().z + 80);
		}
	}

	/// <summary>
	/// Time triggers the letter.
	/// </summary>
	private int letterIntervalTime = 60;

	private void TimeCreateLetter ()
	{
		// Letters stop once five have been counted; before that, one appears every 60 seconds, 80
		// units ahead of the motor.
		if (Config.letterCount < 5) {
			if (Time.time - letterTime > letterIntervalTime) {
				int roadway = GetRoadway ();
				Vector3 position = new Vector3 (carStandardPostionX [roadway - 1], ComponentFactory.motorGen.GetMotorAI ().GetCurrentPosition ().y, ComponentFactory.motorGen.GetMotorAI().GetCurrentPosition ().z + 80);
				ComponentFactory.staticObstacleGen.SetLetterPostion (position);
				letterTime = Time.time;
			}
		}
	}

	/// <summary>
	/// Star level evaluation
	/// </summary>
	private float speedUpTime;
	private float playTotalTime;
	private float playTotalDistance;
	public static int rateStar = 0;

	public void RateStarModule ()
	{
		// The fields are zeroed and then always loaded from Config, which holds the values for the
		// run being rated.
		speedUpTime = 0;
		playTotalTime = 0;
		playTotalDistance = 0;
		int perfectTime = Config.perfectTime;
		if (speedUpTime == 0) {
			speedUpTime = Config.speedupTime;
		}
		if (playTotalTime == 0) {
			playTotalTime = Config.playTotalTime;
		}

		if (playTotalDistance == 0) {
			playTotalDistance = Config.playTotalDistance;
		}

		float carRate = 0;
		float n2oRate = 0;
		float itemRate = 0;
		float distanceRate=0;
		float scoreRate=0;
		float speedRate=0;
		// One point when perfect passes exceed 30% of overtaken cars and also exceed 20.
		if (perfectTime >MissionSys.GetOverCarCount()*0.3f && perfectTime > 20) {
			carRate = 1;
		}
		int score=ComponentFactory.motorGen.GetMotorAI ().GetScore ();
		// Scores under 10000 cost a point. From 10000 upward, each full 10000 is a point, up to 5
		// at 50000.
		if(score<10000){
			scoreRate=-1;
		}else if(10000<=score && score<20000){
			scoreRate=1;
		}else if(20000<=score && score<30000){
			scoreRate=2;
		}else if(30000<=score && score<40000){
			scoreRate=3;
		}else if(40000<=score && score<50000){
			scoreRate=4;
		}else if(score>=50000){
			scoreRate=5;
		}
		float speedUpShare=speedUpTime / playTotalTime;
		// One point when more than 90% of play time was sped up and the score exceeds 30000.
		if(speedUpShare>0.9 && score>30000){
			speedRate=1;
		}
		switch (Config.currentTaskType) {
		case TaskType.Standard1:
			break;
		case TaskType.Standard2:
			if(carRate>1){
				carRate=1;
			}
			break;
		case TaskType.Distance1:
			// Distance tasks scale distance against 3200, 9600 or 16000 to 0 to 5 points, and
			// TimeLimit scales time against 300. RoundToInt rounds halves to even, so 1600 of 3200
			// gives 2.5, which becomes 2.
			distanceRate=Mathf.RoundToInt(playTotalDistance/3200f*5);
			break;
		case TaskType.Distance2:
			distanceRate=Mathf.RoundToInt(playTotalDistance/9600f*5);
			break;
		case TaskType.Distance3:
			distanceRate=Mathf.RoundToInt(playTotalDistance/16000f*5);
			break;
		case TaskType.TimeLimit:
			distanceRate=Mathf.RoundToInt(playTotalTime/300f*5);
			break;
		}

		// Reviving costs one point and using an item costs another.
		if (Config.isUseSaveme) {
			n2oRate = -1;
		}
		
		if (Config.isUseItem) {
			itemRate = -1;
		}
		// The sum is truncated and clamped to 1 to 5. For example, score 25000 (2) + distance 3 +
		// car 1 - revive 1 gives 5.
		int rate = (int)(carRate + n2oRate + itemRate+distanceRate+scoreRate+speedRate);
		if(rate>5){
			rate=5;
		}
		if (rate < 1) {
			rate = 1;
		}
		// A Distance or TimeLimit run that did not succeed is capped at four stars.
		if (Config.currentTaskType == TaskType.Distance1 || Config.currentTaskType == TaskType.Distance2 || Config.currentTaskType == TaskType.Distance3) {
			if(!Config.isDistanceSuccess){
				if(rate>4){
					rate=4;
				}
			}
		}
		if(Config.currentTaskType==TaskType.TimeLimit){
			if(!Config.isTimeLimitSuccess){
				if(rate>4){
					rate=4;
				}
			}
		}
		// GetRate makes each task's stored rating keep its best value.
		switch (Config.currentTaskType) {
		case TaskType.Distance1:
			PlayerGameStatusSys.SetInt (GameDataKey.AchievementDistance1.ToString (), GetRate (GameDataKey.AchievementDistance1, rate));
			break;
		case TaskType.Distance2:
			PlayerGameStatusSys.SetInt (GameDataKey.AchievementDistance2.ToString (), GetRate (GameDataKey.AchievementDistance2, rate));
			break;
		case TaskType.Distance3:
			PlayerGameStatusSys.SetInt (GameDataKey.AchievementDistance3.ToString (), GetRate (GameDataKey.AchievementDistance3, rate));
			break;
		case TaskType.Standard1:
			PlayerGameStatusSys.SetInt (GameDataKey.AchievementStandard1.ToString (), GetRate (GameDataKey.AchievementStandard1, rate));
			break;
		case TaskType.Standard2:
			PlayerGameStatusSys.SetInt (GameDataKey.AchievementStandard2.ToString (), GetRate (GameDataKey.AchievementStandard2, rate));
			break;
		case TaskType.TimeLimit:
			PlayerGameStatusSys.SetInt (GameDataKey.AchievementTimeLimit.ToString (), GetRate (GameDataKey.AchievementTimeLimit, rate));
			break;
		}
		// At game over, distance (divided by 1000) and time (divided by 3600) are added once to
		// persisted totals; clearing isGameOver stops a second call from adding them again.
		if (Config.isGameOver) {
			Config.GameTotalDistance=PlayerGameStatusSys.GetFloat(GameDataKey.GameTotalDistance.ToString(),Config.GameTotalDistance);
			Config.GameTotalDistance+=playTotalDistance/1000;
			PlayerGameStatusSys.SetFloat(GameDataKey.GameTotalDistance.ToString(),Config.GameTotalDistance);

			Config.GamePlayTotalTime=PlayerGameStatusSys.GetFloat(GameDataKey.GamePlayTotalTime.ToString(),Config.GamePlayTotalTime);
			Config.GamePlayTotalTime+=playTotalTime/3600;
			PlayerGameStatusSys.SetFloat(GameDataKey.GamePlayTotalTime.ToString(),Config.GamePlayTotalTime);
			Config.isGameOver=false;
		}
		rateStar = rate;
	}

	//Curve of difficulty control
	private float curveTime;

	private float RandomCurveTime ()
	{
		return Random.Range (4, 8);
	}

	private void CurveDiffculty ()
	{
		// The 4 to 7 second wait is re-drawn every frame. Each new wave is 1 to 3 cars plus the
		// hole level, capped at 7, and replaces any cars left from the last wave.
		if (Time.time - curveTime > RandomCurveTime ()) {
			int generationCount1 = Random.Range (1, 4);
			generationCount=generationCount1+IntoHole.gameLevel;
			if(generationCount>7){
				generationCount=7;
			}
			curveTime = Time.time;
		}
	}

	/// <summary>
	/// Trigger the game props effects
	/// </summary>
	public void UseItems (ItemType itemEvent)
	{
		// Each item starts only if its type is not already in Config.useItemTypeList. Nitrogen and
		// invincible cancel the Guang effect first, even when already active, and call
		// DisableTrigger(true) on the motor.
		switch (itemEvent) {
		case ItemType.Lodestone:
			if (!Config.useItemTypeList.Contains (ItemType.Lodestone)) {
				ComponentFactory.staticObstacleGen.GenerateItems (ItemType.Lodestone, true, false);
			}
			break;
		case ItemType.Nitrogen:
			ComponentFactory.staticObstacleGen.CancelGenerateGuang ();
			if (!Config.useItemTypeList.Contains (ItemType.Nitrogen)) {
				ComponentFactory.staticObstacleGen.GenerateItems (ItemType.Nitrogen, true, false);
				ComponentFactory.motorGen.GetMotorAI ().DisableTrigger (true);
			}
			break;
		case ItemType.Invincible:
			ComponentFactory.staticObstacleGen.CancelGenerateGuang ();
			if (!Config.useItemTypeList.Contains (ItemType.Invincible)) {
				ComponentFactory.staticObstacleGen.GenerateItems (ItemType.Invincible, true, false);
				ComponentFactory.motorGen.GetMotorAI ().DisableTrigger (true);
			}
			break;
		case ItemType.Time:
			if(!Config.useItemTypeList.Contains(ItemType.Time)){
				// The time item pauses the clock and stamps Config.ambulanceDuration with the
				// current time.
				Config.isPauseTime=true;
				Config.ambulanceDuration=Time.time;
				ComponentFactory.staticObstacleGen.GenerateItems(ItemType.Time,true,false);
			}
			break;
		}
	}
	
	/// <summary>
	/// Returns the higher of the stored and new rating, so a saved rating never goes down.
	/// </summary>
	private int GetRate (GameDataKey key, int rate)
	{
		int value = PlayerGameStatusSys.GetInt (key.ToString (), 0);
		if (value < rate) {
			value = rate;
		}
		return value;
	}

	/// <summary>
	/// Gets the play params.
	/// </summary>
	/// <param name="isRemoveMotor">If set to <c>true</c> is remove motor.</param>
	public void GetPlayParams (bool isRemoveMotor)
	{
		// ComponentFactory.GetPaticleSystem must return at least one element. DistanceTask and
		// CalculateTime pass true so the motor is destroyed when a run ends.
		float speedUpTime = ComponentFactory.GetPaticleSystem () [0].GetSpeedUpTime ();
		float playTotalTime = ComponentFactory.motorGen.GetMotorAI ().GetPlayTime ();
		float playTotalDistance = ComponentFactory.motorGen.GetMotorAI ().GetPlayDistance ();
		if (isRemoveMotor) {
			ComponentFactory.motorGen.GetMotorAI ().DestoryMotor ();
		}
	}

	/// <summary>
	/// Adds the user data.
	/// </summary>
	/// <param name="userData">User data.</param>
	public void addUserData (UserData userData,bool isRepeat,TaskType currentType)
	{
		// For each task's list: an entry with the same name and score is ignored. Otherwise it is
		// added, sorted and trimmed by asc. The list is then saved as "score,name" entries joined
		// by '#', so (500,A),(300,B) becomes "500,A#300,B".
		switch (currentType) {
		case TaskType.Standard1:
			foreach(UserData data in Config.Standard1List){
				if(data.name.Equals(userData.name) && data.score==userData.score){
					return;
				}
			}
			Config.Standard1List.Add (userData);
			asc (currentType);
			string key = string.Empty;
			foreach (UserData data in Config.Standard1List) {
				key = key + data.score + "," + data.name + "#";
			}
			if(key.Length>1){
				key=key.Substring(0,key.Length-1);
			}
			PlayerGameStatusSys.SetString (GameDataKey.HighScore_Standard1.ToString (), key);
			break;
		case TaskType.Standard2:
			foreach(UserData data in Config.Standard2List){
				if(data.name.Equals(userData.name) && data.score==userData.score){
					return;
				}
			}
			Config.Standard2List.Add (userData);
			asc (currentType);
			string key2 = string.Empty;
			foreach (UserData data in Config.Standard2List) {
				key2 = key2 + data.score + "," + data.name + "#";
			}
			if(key2.Length>1){
				key2=key2.Substring(0,key2.Length-1);
			}
			PlayerGameStatusSys.SetString (GameDataKey.HighScore_Standard2.ToString (), key2);
			break;
		case TaskType.Distance1:
			foreach(UserData data in Config.Distance1List){
				if(data.name.Equals(userData.name) && data.score==userData.score){
					return;
				}
			}
			Config.Distance1List.Add (userData);
			asc (currentType);
			string key3 = string.Empty;
			foreach (UserData data in Config.Distance1List) {
				key3 = key3 + data.score + "," + data.name + "#";
			}
			if(key3.Length>1){
				key3=key3.Substring(0,key3.Length-1);
			}
			PlayerGameStatusSys.SetString (GameDataKey.HighScore_Distance1.ToString (), key3);
			break;
		case TaskType.Distance2:
			foreach(UserData data in Config.Distance2List){
				if(data.name.Equals(userData.name) && data.score==userData.score){
					return;
				}
			}
			Config.Distance2List.Add (userData);
			asc (currentType);
			string key4 = string.Empty;
			foreach (UserData data in Config.Distance2List) {
				key4 = key4 + data.score + "," + data.name + "#";
			}
			if(key4.Length>1){
				key4=key4.Substring(0,key4.Length-1);
			}
			PlayerGameStatusSys.SetString (GameDataKey.HighScore_Distance2.ToString (), key4);
			break;
		case TaskType.Distance3:
			foreach(UserData data in Config.Distance3List){
				if(data.name.Equals(userData.name) && data.score==userData.score){
					return;
				}
			}
			Config.Distance3List.Add (userData);
			asc (currentType);
			string key5 = string.Empty;
			foreach (UserData data in Config.Distance3List) {
				key5 = key5 + data.score + "," + data.name + "#";
			}
			if(key5.Length>1){
				key5=key5.Substring(0,key5.Length-1);
			}
			PlayerGameStatusSys.SetString (GameDataKey.HighScore_Distance3.ToString (), key5);
			break;
		case TaskType.TimeLimit:
			foreach(UserData data in Config.TimeLimitList){
				if(data.name.Equals(userData.name) && data.score==userData.score){
					return;
				}
			}
			Config.TimeLimitList.Add (userData);
			asc (currentType);
			string key6 = string.Empty;
			foreach (UserData data in Config.TimeLimitList) {
				key6 = key6 + data.score + "," + data.name + "#";
			}
			if(key6.Length>1){
				key6=key6.Substring(0,key6.Length-1);
			}
			PlayerGameStatusSys.SetString (GameDataKey.HighScore_TimeLimit.ToString (), key6);
			break;
		}

	}

	/// <summary>
	/// Orders by score, highest first.
	/// </summary>
	class DescComparer : IComparer<UserData>{
		public int Compare (UserData x, UserData y)
		{
			return y.score.CompareTo (x.score);
		}
	}

	/// <summary>
	/// Orders by score, lowest first.
	/// </summary>
	class AscComparer : IComparer<UserData>{
		public int Compare (UserData x, UserData y)
		{
			return x.score.CompareTo (y.score);
		}
	}

	/// <summary>
	/// Ascending order according to the score
	/// </summary>
	/// <param name="currentType">Current type.</param>
	private void asc(TaskType currentType){
		// Standard lists keep their ten highest scores, while Distance and TimeLimit lists keep
		// their ten lowest. List.Sort is not stable, so the order of equal scores is not fixed.
		DescComparer desc = new DescComparer ();
		AscComparer asc = new AscComparer ();
		switch (currentType) {
		case TaskType.Standard1:
			Config.Standard1List.Sort(desc);
			if(Config.Standard1List.Count>10){
				Config.Standard1List.RemoveRange(10,Config.Standard1List.Count-10);
			}
			break;
		case TaskType.Standard2:
			Config.Standard2List.Sort(desc);
			if(Config.Standard2List.Count>10){
				Config.Standard2List.RemoveRange(10,Config.Standard2List.Count-10);
			}
			break;
		case TaskType.Distance1:
			Config.Distance1List.Sort(asc);
			if(Config.Distance1List.Count>10){
				Config.Distance1List.RemoveRange(10,Config.Distance1List.Count-10);
			}
			break;
		case TaskType.Distance2:
			Config.Distance2List.Sort(asc);
			if(Config.Distance2List.Count>10){
				Config.Distance2List.RemoveRange(10,Config.Distance2List.Count-10);
			}
			break;
		case TaskType.Distance3:
			Config.Distance3List.Sort(asc);
			if(Config.Distance3List.Count>10){
				Config.Distance3List.RemoveRange(10,Config.Distance3List.Count-10);
			}
			break;
		case TaskType.TimeLimit:
			Config.TimeLimitList.Sort(asc);
			if(Config.TimeLimitList.Count>10){
				Config.TimeLimitList.RemoveRange(10,Config.TimeLimitList.Count-10);
			}
			break;
		}
	}
}

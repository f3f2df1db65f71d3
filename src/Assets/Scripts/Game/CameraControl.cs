/*
 * Keeps the camera following the player's motor and animates it according to a status number. Each
 * LateUpdate in MainPlayMode reads the motor's transform and acts on cameraStatus: 0 follows, 1
 * lowers and flattens the view over about a second, 2 raises it back, and the collision status
 * shakes it before handing over to SaveMeMode. SetCameraStatus stamps the start time and position
 * that these animations measure from. viewModel switches between a high tilted view (1) and a low
 * chase view (2).
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
		private Transform target;
		private float cameraHeight;
		private float cameraMotoDistance;
		private int cameraStatus;
		private float changeStartTime;
		private Vector3 crashPosition;
		
		/// <summary>
		/// These are defaults; InitCameraModel overwrites the heights and distances for the chosen
		/// view.
		/// </summary>
		private float cameraHeightIntoHole=1.6f;
		/// <summary>
		/// These two tilts are lerped between when entering (status 1) and leaving (status 2) the
		/// low position.
		/// </summary>
		private Quaternion outHoleRotation=Quaternion.Euler (new Vector3 (46.0f, 0, 0));
		private Quaternion inHoleRotation=Quaternion.Euler (new Vector3 (10.0f, 0f, 0f));
		private int viewModel = 1;
		//1 - 第一人称; 2 - 第三人称
		private float cameraMotoDistance1 = 4.0f;
		private float cameraMotoDistance2 = 4.5f;

		// Use this for initialization
		void Start ()
		{
				InitCameraModel(Config.isCameraHorizontal);
		}
	
		// Update is called once per frame
		void Update ()
		{

		}

		/// <summary>
		/// LateUpdate runs after every Update of the frame, so the camera uses the motor's position
		/// for this frame.
		/// </summary>
		void LateUpdate ()
		{
				if (Config.CurrentMode == GameMode.MainPlayMode) {
						target = ComponentFactory.motorGen.GetMotorAI ().transform;

						SwitchCameraStatus (cameraStatus);
				}
		}

		public void InitCameraModel (bool isCameraHorizontal)
		{
				if (isCameraHorizontal) {
						viewModel = 2;
				} else {
						viewModel = 1;
				}
			
				switch (viewModel) {
				//第一人称
				case 1:
					cameraMotoDistance1 = 4f;
					this.camera.fieldOfView = 77;
					this.camera.far = 200;
					cameraHeight = 7;
					cameraHeightIntoHole = 1.6f;
					this.transform.rotation = Quaternion.Euler (new Vector3 (46.0f, 0, 0));
					// Keeps the current z; the first follow step sets it from the motor.
					this.transform.position = new Vector3 (0, cameraHeight, this.camera.transform.position.z);
					break;

				//第三人称
				case 2:
					cameraHeight = 1.6f;
					cameraMotoDistance2 = 3.5f;
					this.camera.fieldOfView = 77.0f; 
			
					this.camera.far = 500;
					this.transform.rotation = Quaternion.Euler (new Vector3 (10.0f, 0, 0));
					this.transform.position = new Vector3 (0, cameraHeight, this.camera.transform.position.z);
					break;
				}
			
				cameraStatus = 0;
		}

		//保命时不要从车里再钻出去放镜头
		public void InitCameraModelBySaveMe (bool isCameraHorizontal)
		{
			// Restores the status saved in Config.prevCamera; SetCameraStatus ignores it while
			// Config.isCrash is set.
			SetCameraStatus(Config.prevCamera);
			
				if (isCameraHorizontal) {
						viewModel = 2;
						this.transform.rotation = Quaternion.Euler (new Vector3 (10, 0, 0));
				} else {
						// Places the camera at the height and tilt that the saved status left it
						// in; z is set again by the next follow step.
						if (Config.prevCamera == 2) {
								this.transform.position = new Vector3 (0, cameraHeight, 0);
								this.transform.rotation = Quaternion.Euler (new Vector3 (46.0f, 0, 0));
						} else if (Config.prevCamera == 1) {
								this.transform.position = new Vector3 (0, cameraHeightIntoHole, 0);
								this.transform.rotation = Quaternion.Euler (new Vector3 (10.0f, 0, 0));
						} else {
								this.transform.position = new Vector3 (0, this.transform.position.y, 0);
						}
			
						viewModel = 1;
				}
		}

		public void SetCameraStatus (int cameraStatus)
		{
				// While crashed, calls are ignored, so the shake keeps its start time and origin.
				if (!Config.isCrash) {
						this.cameraStatus = cameraStatus;
						changeStartTime = Time.time;
						crashPosition = this.transform.position;
				}
		}

		public int GetCameraStatus ()
		{
				return cameraStatus;
		}

		private void SwitchCameraStatus (int cameraStatus)
		{
				// Progress reaches 1 after 0.8 s, so 0.4 s in gives 0.5. Mathf.Lerp and
				// Quaternion.Lerp clamp it at 1.
				float progress = (Time.time - changeStartTime) / 0.8f;
		
				switch (cameraStatus) {
				//马克狗进洞
				case 1:
						if (viewModel == 1) {
								// When save-me restores status 1, only z follows. Otherwise the
								// height moves with t = progress*0.8 and reaches hole height at 1
								// s; for example, 7 falls to 4.84 at 0.4 s.
								if (Config.prevCamera == 1 && Config.isSaveMe) {
										this.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, target.position.z - cameraMotoDistance1);
								} else {
										//汽车死掉时，如果保命失败，摄像头慢慢向下移动，产生下陷的效果，如果保命成功则摄像头向上移动
										this.transform.position = new Vector3 (this.transform.position.x, Mathf.Lerp (this.cameraHeight, cameraHeightIntoHole, progress * 0.8f), this.transform.position.z);
										this.transform.rotation = Quaternion.Lerp (outHoleRotation, inHoleRotation, progress);
										this.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, target.position.z - cameraMotoDistance1);
								}
					

						} else {
								this.transform.position = new Vector3 (target.position.x, cameraHeight, target.position.z - cameraMotoDistance2);
						}
			
						break;

				//跳到车上
				case 2:

						if (viewModel == 1) {
								// Rises only while below cameraHeight; once there, it just follows
								// at distance 1.
								if (this.transform.position.y < cameraHeight) {
										if (Config.prevCamera == 2 && Config.isSaveMe) {
												this.transform.position = new Vector3 (target.position.x, cameraHeight, target.position.z - cameraMotoDistance2);
										} else {
												this.transform.position = new Vector3 (this.transform.position.x, Mathf.Lerp (cameraHeightIntoHole, cameraHeight, progress), this.transform.position.z);
												this.transform.rotation = Quaternion.Lerp (inHoleRotation, outHoleRotation, progress);
												this.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, target.position.z - cameraMotoDistance1);
										}
								} else {
										this.transform.position = new Vector3 (this.transform.position.x, cameraHeight, target.position.z - cameraMotoDistance1);
								}
						} else {
								this.transform.position = new Vector3 (target.position.x, cameraHeight, target.position.z - cameraMotoDistance2);
						}
						break;
				

				//跳离车
				case (int)MotoCameraStatusType.Collision:
						// One second after the crash status was set, the game over time is stored,
						// the mode turns to SaveMeMode and saved data is flushed.
						if (Time.time - changeStartTime > 1.0f) {
								Config.gameoverTime = Time.time;
								ComponentFactory.taskSystem.GetPlayParams (false);
								Config.CurrentMode = GameMode.SaveMeMode;
								PlayerGameStatusSys.Flush ();
								return;
						}
				
						// Each axis gets a random 0 to 0.8 minus the elapsed time, which is -0.5
						// to 0.3 at 0.5 s, so the offset drifts negative. Resetting to
						// crashPosition first stops the offsets from adding up.
						Vector3 shakePosition = new Vector3 (Random.Range (0.0f, 1.0f) * 0.8f - (Time.time - changeStartTime), Random.Range (0.0f, 1.0f) * 0.8f - (Time.time - changeStartTime), Random.Range (0.0f, 1.0f) * 0.8f - (Time.time - changeStartTime));
						this.transform.position = crashPosition;
						this.transform.position += shakePosition;

						break;

				default:
						// The chase view centres on the motor's x; the high view keeps its own x.
						if (Config.isCameraHorizontal) {
								this.transform.position = new Vector3 (target.position.x, cameraHeight, target.position.z - cameraMotoDistance2);
						} else {
								this.transform.position = new Vector3 (this.transform.position.x, cameraHeight, target.position.z - cameraMotoDistance1);
						}
						break;
				}
		}

		/// <summary>
		/// Only sets the mode; height and rotation stay as they are until InitCameraModel runs.
		/// </summary>
		public void setViewModel (int viewModel)
		{
				this.viewModel = viewModel;
		}

		public void Reset ()
		{
				InitCameraModel(Config.isCameraHorizontal);
		}

}

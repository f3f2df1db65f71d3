/*
 * Controls one pooled traffic car that moves forward, may change lane in front of the player's
 * motor, and returns itself to the pool once left behind. Start fills the colour-to-texture tables
 * and shows the plain texture, and FixedUpdate advances z by speed while isUsed is set. Update
 * frees the car when it is more than 30 units behind the motor. Otherwise, once it is within
 * startToTurnDistance ahead, Update yaws and slides it toward the next lane, eases the rotation
 * back, snaps it to the lane centre and blinks the turn texture. SolveCarTurnConflict cancels the
 * turns of cars that overlap along the road.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarAI : MonoBehaviour
{
		//车的行驶速度
		public float speed;
	
		//是否转弯
		public bool isTurn;
	
		//转弯方向
		public int turnDirection;
	
		//车的颜色
		//1-黑色 2-蓝色 3-红色 4-白色 5-黄色
		public int color;
		//汽车大小
		public int size;

		//哪条车道
		//1 - 最外侧车道
		public int roadway;
		//出发转弯的距离
		public float startToTurnDistance;

		//是否完成转弯
		public bool turnCompleted = false;
		//是否完成转弯指示灯的闪烁
		public bool changeMaterialsFinished = false;
	
		//转弯的延时
		private float turnDelay;

		//其他车型的贴图
		//大小为1
		public Texture[] car1Black;
		/// <summary>
		/// Each texture array is read at index 1 for the plain look, at index 0 as the blink frame
		/// for turnDirection 0, and at index 2 for turnDirection 1.
		/// </summary>
		public Texture[] car1Blue;
		public Texture[] car1Red;
		public Texture[] car1White;
		public Texture[] car1Yellow;
		//大小为2
		public Texture[] car2Black;
		public Texture[] car2Blue;
		public Texture[] car2Red;
		public Texture[] car2White;
		public Texture[] car2Yellow;
		//大小为3
		public Texture[] car3Black;
		public Texture[] car3Blue;
		public Texture[] car3Red;
		public Texture[] car3White;
		public Texture[] car3Yellow;
		//大小为4
		public Texture[] car4FireTruckCar;
		//大小5
		public Texture[] car5PikaCar;
		//大小6
		public Texture[] car6SchoolBus;
	
	
		/// <summary>
		/// Seconds between blink toggles.
		/// </summary>
		private float turnLightShiftDelay = 0.2f;
	
		/// <summary>
		/// Time gathered since the last toggle; it is reset at each toggle.
		/// </summary>
		private float turnLightShift;
		/// <summary>
		/// Yaw rate in degrees per second before the 1.7 factor, giving 6.8 degrees per second
		/// while turning.
		/// </summary>
		private float rotateOffset = 4.0f;

		/// <summary>
		/// Keyed by colour 1 to 5; a colour outside that range throws KeyNotFoundException when
		/// looked up.
		/// </summary>
		private Dictionary<int, Texture[]> car1Textures = new Dictionary<int, Texture[]> ();
		private Dictionary<int, Texture[]> car2Textures = new Dictionary<int, Texture[]> ();
		private Dictionary<int, Texture[]> car3Textures = new Dictionary<int, Texture[]> ();

		/// <summary>
		/// Lane centre x for roadway 1, 2 and 3.
		/// </summary>
		private float[] carStandardPostionX=new float[3]{-2.0f,0f,2.0f};
		/// <summary>
		/// Lengths for sizes 1 to 3, read at index size-1.
		/// </summary>
		public static float[] carLength=new float[3]{4.0f,5.0f,9.0f};
		/// <summary>
		/// Set halfway through a lane change; from then on the yaw stops and the rotation eases
		/// back to straight.
		/// </summary>
		public bool startToRestore=false;

		/// <summary>
		/// Pool flag; while it is false the car neither moves nor turns in MainPlayMode.
		/// </summary>
		public bool isUsed;



		void Start ()
		{
				
		
				// Dictionary.Add throws on a duplicate key, so each table is filled only while it
				// is empty.
				if (car1Textures.Count == 0) {
						car1Textures.Add (1, car1Black);
						car1Textures.Add (2, car1Blue);
						car1Textures.Add (3, car1Red);
						car1Textures.Add (4, car1White);
						car1Textures.Add (5, car1Yellow);
				}
				if (car2Textures.Count == 0) {
						car2Textures.Add (1, car2Black);
						car2Textures.Add (2, car2Blue);
						car2Textures.Add (3, car2Red);
						car2Textures.Add (4, car2White);
						car2Textures.Add (5, car2Yellow);
				}
				if (car3Textures.Count == 0) {
						car3Textures.Add (1, car3Black);
						car3Textures.Add (2, car3Blue);
						car3Textures.Add (3, car3Red);
						car3Textures.Add (4, car3White);
						car3Textures.Add (5, car3Yellow);
				}
		
				// Sizes 4 to 6 keep the material's texture here.
				switch (size) {
				case 1:
						transform.renderer.materials [0].mainTexture = car1Textures [color] [1];
						break;
				case 2:
						transform.renderer.materials [0].mainTexture = car2Textures [color] [1];
						break;
				case 3:
						transform.renderer.materials [0].mainTexture = car3Textures [color] [1];
						break;
				}
		}
	
		void Update ()
		{
				if (Config.CurrentMode == GameMode.MainPlayMode) {
						if (!isUsed) {
								return;
						}
					
						// With the motor at z 100 and the car at z 69 the gap is 31, so the car is
						// freed: its colliders are turned off, its cache entry is marked unused,
						// and the plain texture is restored so a reused car starts without a blink
						// frame.
						if (ComponentFactory.motorGen.GetMotorAI ().GetCurrentPosition ().z - transform.position.z > 30) {
								this.isUsed=false;

								BoxCollider[] bcs = transform.GetComponentsInChildren<BoxCollider>();
								foreach (BoxCollider bc in bcs)									
								   bc.enabled = false;
			
								GlobalCacheSys.SetGameObjectIsUsed(transform.gameObject.GetInstanceID(),false);
								switch (size) {
								//汽车1、2、3贴图
								case 1:
										transform.renderer.materials [0].mainTexture = car1Textures [color] [1];
										break;
								case 2:
										transform.renderer.materials [0].mainTexture = car2Textures [color] [1];
										break;
								case 3:
										transform.renderer.materials [0].mainTexture = car3Textures [color] [1];
										break;
								case 4:
										transform.renderer.materials [0].mainTexture = car4FireTruckCar [1];
										break;
								case 5:
										transform.renderer.materials [0].mainTexture = car5PikaCar [1];
										break;
								case 6:
										transform.renderer.materials [0].mainTexture = car6SchoolBus [1];
										break;
							
								}
						
								return;
						}
						if (Config.CurrentMode == GameMode.PauseMode) {
								return;
						}
						// turnCompleted keeps this block running after isTurn clears, so the
						// rotation can finish easing and the plain texture is restored.
						if (isTurn || turnCompleted) {
								// The turn starts once the car's lead over the motor is at most
								// startToTurnDistance.
								if (transform.position.z - ComponentFactory.motorGen.GetMotorAI ().GetCurrentPosition ().z <= startToTurnDistance) {
										
										//开始闪烁转弯指示灯
										turnLightShift += Time.deltaTime;
										//向右转弯
										if (turnDirection == 0) {
												// For direction 0, the car yaws and slides until the
												// lane check below marks the turn complete; the
												// checks expect x to fall.
												if (!turnCompleted) {
														if (!startToRestore) {
																transform.Rotate (0f, -rotateOffset * Time.deltaTime*1.7f, 0f);
														}
														transform.Translate (Vector3.right * Time.deltaTime * 0.8f);
												}
											
												if (startToRestore) {
														// With t = deltaTime, the rotation closes a share of
														// the gap to (0,1,0,0), a half turn about y, each
														// frame rather than reaching it at once.
														transform.rotation = Quaternion.Slerp (transform.rotation, new Quaternion (0, 1, 0, 0), Time.deltaTime );
												}
									
												// From lane 2, easing starts at x <= -1 and the car
												// snaps to -2 in lane 1. From lane 3, easing starts
												// at x <= 1 and the car snaps to 0 in lane 2.
												if (roadway == 2) {
														if (transform.position.x <= carStandardPostionX [0] / 2) {
																startToRestore = true;
														}
														if (transform.position.x <= carStandardPostionX [0]) {
																turnCompleted = true;
																transform.position = new Vector3 (carStandardPostionX [0], transform.position.y, transform.position.z);
											
																roadway = 1;
																isTurn = false;
														}
												} else if (roadway == 3) {
														if (transform.position.x <= carStandardPostionX [2] / 2) {
																startToRestore = true;
														}
														if (transform.position.x <= carStandardPostionX [1]) {
																turnCompleted = true;
																transform.position = new Vector3 (carStandardPostionX [1], transform.position.y, transform.position.z);
											
																roadway = 2;
																isTurn = false;
														}
												}
										} else if (turnDirection == 1) {
												if (!turnCompleted) {
														if (!startToRestore) {
																transform.Rotate (0f, rotateOffset * Time.deltaTime*1.7f, 0f);
														}
														transform.Translate (Vector3.left * Time.deltaTime * 0.8f);
												}
												
												if (startToRestore) {
														transform.rotation = Quaternion.Slerp (transform.rotation, new Quaternion (0, 1, 0, 0), Time.deltaTime );
												}
									
												// From lane 1, easing starts at x >= -1 and the car
												// snaps to 0 in lane 2. From lane 2, easing starts
												// at x >= 1 and the car snaps to 2 in lane 3.
												if (roadway == 1) {
														if (transform.position.x >= carStandardPostionX [0] / 2) {
																startToRestore = true;
														}
											
														if (transform.position.x >= carStandardPostionX [1]) {
																turnCompleted = true;
																transform.position = new Vector3 (carStandardPostionX [1], transform.position.y, transform.position.z);
											
																roadway = 2;
																isTurn = false;
														}
												} else if (roadway == 2) {
														if (transform.position.x >= carStandardPostionX [2] / 2) {
																startToRestore = true;
														}
														if (transform.position.x >= carStandardPostionX [2]) {
																turnCompleted = true;
																transform.position = new Vector3 (carStandardPostionX [2], transform.position.y, transform.position.z);
											
																roadway = 3;
																isTurn = false;
														}
												}
										}
										// Blinks until the turn completes, then sets the plain
										// texture once and stops changing the material.
										if (!changeMaterialsFinished) {
												int index = 0;
												// Blink frame index is 0 for direction 0 and 2 for
												// direction 1.
												if (turnDirection == 0) {
														index = 0;
												} else if (turnDirection == 1) {
														index = 2;
												}
												
												switch (size) {
												//汽车1、2、3贴图
												case 1:
													if (turnCompleted) {
															transform.renderer.materials [0].mainTexture = car1Textures [color] [1];
															changeMaterialsFinished = true;
													} else if (turnLightShift > turnLightShiftDelay) {
															turnLightShift = 0;
															if (transform.renderer.materials [0].mainTexture == car1Textures [color] [index]) {
																	transform.renderer.materials [0].mainTexture = car1Textures [color] [1];
															} else {
																	transform.renderer.materials [0].mainTexture = car1Textures [color] [index];
															}
													}
														break;
												case 2:
														if (turnCompleted) {
																transform.renderer.materials [0].mainTexture = car2Textures [color] [1];
																changeMaterialsFinished = true;
														} else if (turnLightShift > turnLightShiftDelay) {
																turnLightShift = 0;
																if (transform.renderer.materials [0].mainTexture == car2Textures [color] [index]) {
																		transform.renderer.materials [0].mainTexture = car2Textures [color] [1];
																} else {
																		transform.renderer.materials [0].mainTexture = car2Textures [color] [index];
																}
														}
														break;
												case 3:
														if (turnCompleted) {
																transform.renderer.materials [0].mainTexture = car3Textures [color] [1];
																changeMaterialsFinished = true;
														} else if (turnLightShift > turnLightShiftDelay) {
																turnLightShift = 0;
																if (transform.renderer.materials [0].mainTexture == car3Textures [color] [index]) {
																		transform.renderer.materials [0].mainTexture = car3Textures [color] [1];
																} else {
																		transform.renderer.materials [0].mainTexture = car3Textures [color] [index];
																}
														}
														break;
												// Sizes 4 to 6 use one array each, with no colour
												// variants.
												case 4:
														if (turnCompleted) {
																transform.renderer.materials [0].mainTexture = car4FireTruckCar [1];
																changeMaterialsFinished = true;
														} else if (turnLightShift > turnLightShiftDelay) {
																turnLightShift = 0;
																if (transform.renderer.materials [0].mainTexture == car4FireTruckCar [index]) {
																		transform.renderer.materials [0].mainTexture = car4FireTruckCar [1];
																} else {
																		transform.renderer.materials [0].mainTexture = car4FireTruckCar [index];
																}
														}
														break;
												case 5:
														if (turnCompleted) {
																transform.renderer.materials [0].mainTexture = car5PikaCar [1];
																changeMaterialsFinished = true;
														} else if (turnLightShift > turnLightShiftDelay) {
																turnLightShift = 0;
																if (transform.renderer.materials [0].mainTexture == car5PikaCar [index]) {
																		transform.renderer.materials [0].mainTexture = car5PikaCar [1];
																} else {
																		transform.renderer.materials [0].mainTexture = car5PikaCar [index];
																}
														}
														break;
												case 6:
														if (turnCompleted) {
																transform.renderer.materials [0].mainTexture = car6SchoolBus [1];
																changeMaterialsFinished = true;
														} else if (turnLightShift > turnLightShiftDelay) {
																turnLightShift = 0;
																if (transform.renderer.materials [0].mainTexture == car6SchoolBus [index]) {
																		transform.renderer.materials [0].mainTexture = car6SchoolBus [1];
																} else {
																		transform.renderer.materials [0].mainTexture = car6SchoolBus [index];
																}
														}
														break;
												}
												

										}
								}

						}
				}
		}
		
		void FixedUpdate ()
		{
				if (Config.CurrentMode == GameMode.MainPlayMode) {
						if (!isUsed) {
								return;
						}
						// Inside FixedUpdate, Time.deltaTime is the fixed step, so speed 10 with a
						// 0.02 s step adds 0.2 to z per step.
						transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z + Time.deltaTime * speed);
				}
	
		}
	
		void OnCollisionEnter (Collision col)
		{
		}
	
		//处理一些例外情况，像在教学时和敌人一起开车时，AI不能相撞，保证一些必要的直线开法必须能够开过去
		//转向时，它两的重点如果小于一定距离，它和它前边的车不能转向。
		private void SolveCarTurnConflict ()
		{
				// Every object tagged car is checked, this one included; its own lane matches none
				// of the branches below.
				GameObject[] cars = GameObject.FindGameObjectsWithTag ("car");
				foreach (GameObject car in cars) {

						CarAI toCarAI = car.GetComponent ("CarAI") as CarAI;
						// Two cars conflict when their z gap is under half their summed lengths
						// plus 1, and only while this car is turning. For sizes 1 and 3, the limit
						// is (4 + 9) / 2 + 1 = 7.5.
						if (Mathf.Abs (transform.position.z - car.transform.position.z) < (carLength [size - 1] + carLength [toCarAI.size - 1]) / 2 + 1 && isTurn) {
				
								// A lane-1 car drops its own turn beside a straight lane-2 car or
								// a turning lane-3 car. Both cars drop their turns when the lane-2
								// car turns with direction 0.
								if (roadway == 1) {
										if (toCarAI.roadway == 2 && !toCarAI.isTurn) {
												isTurn = false;
										} else if (toCarAI.roadway == 2 && toCarAI.isTurn && toCarAI.turnDirection == 0) {
												isTurn = false;
												toCarAI.isTurn = false;
										} else if (toCarAI.roadway == 3 && toCarAI.isTurn) {
												isTurn = false;
										}
					
								} else if (roadway == 2) {
										// A lane-2 car drops both turns when the neighbour sits in
										// the lane it turns toward: lane 1 for direction 0, lane 3
										// for direction 1.
										if (toCarAI.roadway == 1 && turnDirection == 0) {
												isTurn = false;
												toCarAI.isTurn = false;
										} else if (toCarAI.roadway == 3 && turnDirection == 1) {
												isTurn = false;
												toCarAI.isTurn = false;
										}
								} else if (roadway == 3) {
										// Mirrors the lane-1 rules, with direction 1 for the
										// lane-2 neighbour.
										if (toCarAI.roadway == 2 && !toCarAI.isTurn) {
												isTurn = false;
										} else if (toCarAI.roadway == 2 && toCarAI.isTurn && toCarAI.turnDirection == 1) {
												isTurn = false;
												toCarAI.isTurn = false;
										} else if (toCarAI.roadway == 1 && toCarAI.isTurn) {
												isTurn = false;
										}
												
								}
						}
				}
		}

}

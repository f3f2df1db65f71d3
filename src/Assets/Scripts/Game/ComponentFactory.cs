/*
 * Holds static references to the scene's main components so other scripts can reach them through
 * fields such as motorGen. The first GetInstance call looks each one up by tag and caches it, so
 * it must run before those fields are read. Later calls return the cached set without searching
 * again. GetPaticleSystem separately picks one of three fire effects by the saved Props4 value and
 * caches its particle components.
 */
using UnityEngine;

//这个类主要管理场景中的组件，主要是
//相机组件
//摩托车组件
//运动障碍物生成组件
//道路生成器组件
//静止状态下障碍物生成组件
public class ComponentFactory
{
	public static ComponentFactory instance;
	//摄像头组件
	public static CameraControl cameraControl;
	//摩托车组件
	public static MotorGen motorGen;
	//运动障碍物生成组件
	public static MoveObstacleGen moveObstacleGen;
	//粒子系统
	public static PaticleSystem[] paticleSystem;
	//静止状态属性生成组件
	public static PropertiesGen propertiesGen;
	//道路生成器组件
	public static RoadHandler roadHandler;
	//静止状态下障碍物生成组件
	public static StaticObstacleGen staticObstacleGen;
	//任务系统
	public static TaskSystem taskSystem;
	public static GUIProps guiProps;
	
	public static ComponentFactory GetInstance ()
	{
		if (instance == null) {
			instance = new ComponentFactory ();

			// FindGameObjectWithTag returns null for a missing tag, so each of these tags must
			// exist in the scene or GetComponent throws.
			cameraControl = GameObject.FindGameObjectWithTag (GameObjectTagName.CameraControl.ToString()).GetComponent<CameraControl> ();
			motorGen = GameObject.FindGameObjectWithTag (GameObjectTagName.MotorGen.ToString()).GetComponent<MotorGen> ();
			moveObstacleGen = GameObject.FindGameObjectWithTag (GameObjectTagName.MoveObstacleGen.ToString()).GetComponent<MoveObstacleGen> ();
			roadHandler = GameObject.FindGameObjectWithTag (GameObjectTagName.RoadGen.ToString()).GetComponent<RoadHandler> ();
			staticObstacleGen = GameObject.FindGameObjectWithTag (GameObjectTagName.StaticObstacleGen.ToString()).GetComponent<StaticObstacleGen> ();
			taskSystem = GameObject.FindGameObjectWithTag (GameObjectTagName.TaskSystem.ToString()).GetComponent<TaskSystem> ();
		}
		
		return instance;
	}
	
	//外部决定怎么将火的特效添加到场景中
	public static PaticleSystem[] GetPaticleSystem ()
	{
		if (paticleSystem == null) {
			// A missing Props4 key counts as 2. Values 0, 1 and 2 pick Fire3, Fire4 and Fire1; any
			// other value leaves the field null, so the lookup repeats on the next call.
			int props4 = PlayerGameStatusSys.GetInt (GameDataKey.Props4.ToString(), 2);
			switch (props4) {
			case 0:
				paticleSystem = GameObject.FindGameObjectWithTag (GameObjectTagName.Fire3.ToString()).GetComponentsInChildren<PaticleSystem> ();
				break;
			case 1:
				paticleSystem = GameObject.FindGameObjectWithTag (GameObjectTagName.Fire4.ToString()).GetComponentsInChildren<PaticleSystem> ();
				break;
			case 2:
				paticleSystem = GameObject.FindGameObjectWithTag (GameObjectTagName.Fire1.ToString()).GetComponentsInChildren<PaticleSystem> ();
				break;
			
			}
		}
		
		return paticleSystem;
	}
}

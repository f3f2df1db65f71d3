/*
 * When the motorcycle enters, the camera can be turned around, the motorcycle speeds up, and the
 * speed-up message is flagged.
 */
using UnityEngine;

public class IntoHole : MonoBehaviour {

	public static int gameLevel;//游戏难度的级别，值越大障碍物越多
	public  int  index;
	public bool needSetCameraStatus=true;//是否转身

	void OnTriggerEnter(Collider col){
		if(col.gameObject.collider.tag==GameObjectTagName.MotorAI.ToString()){
            if (needSetCameraStatus) {
            	ComponentFactory.cameraControl.SetCameraStatus(1);//摄像机转向后面
			}
            ComponentFactory.motorGen.GetMotorAI().SpeedUp();//摩托车开始加速
			// gameLevel is static and shared, and MoveObstacleGen reads it to scale traffic
			// density and turning.
			gameLevel++;
			MessageSys.isPlaySpeedUp=true;
		}
	}
}

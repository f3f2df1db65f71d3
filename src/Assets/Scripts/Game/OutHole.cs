using UnityEngine;

public class OutHole : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider col){
		if(col.gameObject.collider.tag==GameObjectTagName.MotorAI.ToString()){
			// Status 2 restores the normal view after IntoHole's status 1 turned it backwards.
			ComponentFactory.cameraControl.SetCameraStatus(2);//普通状态
		}
	}
}

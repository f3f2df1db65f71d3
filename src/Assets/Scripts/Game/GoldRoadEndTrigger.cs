using UnityEngine;

public class GoldRoadEndTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag==GameObjectTagName.MotorAI.ToString()){
			// Leaving the gold road lets the task system create tasks again.
			Config.isEnterGoldRoad=false;
			TaskSystem.isCreate=true;
		}
	}
}

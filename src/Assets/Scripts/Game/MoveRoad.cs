/*
 * Tells the road handler the index of the road segment the motorcycle has just entered.
 */
using UnityEngine;

public class MoveRoad : MonoBehaviour {
	public int index;

	void OnTriggerEnter(Collider col){
		if(col.gameObject.collider.tag==GameObjectTagName.MotorAI.ToString()){
			ComponentFactory.roadHandler.RoadRenderHandler(index);
		}
	}
}

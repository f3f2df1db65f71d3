/*
 * A door with isShowCar false collects every "car"-tagged object into the static array and hides
 * them. A door with isShowCar true reactivates that same array, so it relies on an earlier false
 * door.
 */
using UnityEngine;

public class GoldDoorCollider : MonoBehaviour {
	public bool isShowCar;
	public static GameObject[] cars;

	void OnTriggerEnter(Collider col){
		if(col.gameObject.collider.tag==GameObjectTagName.MotorAI.ToString()){
			if(!isShowCar){
				cars=GameObject.FindGameObjectsWithTag("car");
			}
			foreach(GameObject car in cars){
				car.SetActive(isShowCar);
			}
		}
	}
}

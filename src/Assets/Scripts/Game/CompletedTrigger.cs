/*
 * Counts crossings of this finish trigger by the player's motorcycle during the three distance
 * tasks, ignoring crossings while Config.isCrash is set. When the count for the current task is
 * reached, this object's renderer is shown four seconds later.
 */
using UnityEngine;
/// <summary>
/// 挂点：终点CJ
/// 功能：触发后上升完成显示
/// </summary>
public class CompletedTrigger : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col){
		if(Config.currentTaskType==TaskType. Distance1
		   ||Config.currentTaskType==TaskType. Distance2
		   ||Config.currentTaskType==TaskType. Distance3){//,跑圈任务
			if(col.gameObject.tag==GameObjectTagName.MotorAI.ToString()&&(!Config.isCrash)){
				Config.tapCount++;
				switch(Config.currentTaskType){
				case TaskType.Distance1:
					if(Config.tapCount==0){
						// Invoke finds CompletedShow by its name string, so renaming that method
						// would silently stop the delayed show.
						Invoke("CompletedShow",4);
					}
					break;
				case TaskType.Distance2:
					if(Config.tapCount==2){
						Invoke("CompletedShow",4);
					}
					break;
				case TaskType.Distance3:
					if(Config.tapCount==4){
						Invoke("CompletedShow",4);
					}
					break;
				}
			}
		}
	}

	void CompletedShow(){
		transform.renderer.enabled=true;
	}
}

/*
 * Pulls its object toward the motor on every physics step, unless a crash is flagged, once the
 * motor is within 12 units.
 */
using UnityEngine;

public class Lodestone : MonoBehaviour {

	private float moveZ = 0.5f;
	private float attractionDistance = 12f;
	
	void FixedUpdate(){
		if(!Config.isCrash)
		{
			Attraction();
		}
		
	}
	
	private void Attraction(){
		
		Vector3 motorPos = ComponentFactory.motorGen.GetMotorAI().GetCurrentPosition();
		
		if(Vector3.Distance(motorPos,this.transform.position) < attractionDistance){
			
			
			
			float offsetX = motorPos.x - this.transform.position.x;
			float offsetZ = motorPos.z - this.transform.position.z;
			
			if(motorPos.z >this.transform.position.z){
				moveZ =-0.5f;
			}else{
				moveZ =0.5f;
			}
			
						
			float moveX = 0;
			if(offsetX == 0){
				moveX = 0;
				this.transform.position = new Vector3(motorPos.x,this.transform.position.y,this.transform.position.z-moveZ);  
			}else{  //斜线
				
				// This follows the line to the motor at 0.5 z per step. With an offset of (2, 4)
				// and the motor ahead, moveZ is -0.5 and moveX is -0.25, so x rises 0.25 and z
				// rises 0.5. When the x offset is wider than the z offset, including a zero z
				// offset, the object snaps onto the motor.
				moveX = (moveZ)*(offsetX/offsetZ);
				if(Mathf.Abs(offsetX) > Mathf.Abs(offsetZ) ){
					this.transform.position = motorPos;  
				}else{
					this.transform.position = new Vector3(this.transform.position.x-moveX,this.transform.position.y,this.transform.position.z-moveZ);  
				}
			}
			
		}
		
	}

	
	
}

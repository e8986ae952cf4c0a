/*
 * Moves this object across the XZ plane each frame while the time scale is at least 0.9. Its
 * heading either follows the perpendicular to the line between the two targets (ControlScheme 1)
 * or turns toward the right stick (ControlScheme 0). The speed ramps from startspeed toward speed
 * over acctime seconds. Stop zeroes the motion and disables the component.
 */
using UnityEngine;

[System.Serializable]
public class CamTarget : MonoBehaviour
{
	public Transform targetTransform1;
	public Transform targetTransform2;
	public float speed;
	public float startspeed = 5;
	public float acctime = 5;
	private float telapsed;
	
	public Vector3 speednorm;
	public float rotatespeed = 20;
	public float ang;
	
	public Vector2 velocity;
	public int ControlScheme = 0;
	
	private Transform thisTransform;
	
	public virtual void  Start (){
		velocity.x = 0;
		velocity.y = startspeed;
		
		speednorm = new Vector3(0, 0, 1);
		ang = 0;
		thisTransform = transform;
		
		Time.timeScale = 1;
	}
	
	public virtual Vector2 GetVelocity (){
		return velocity;
	}
	
	public virtual void EnableHC (){
		ControlScheme = 1;
	}
	
	public virtual void DisableHC (){
		ControlScheme = 0;
	}
	
	public virtual void  Stop (){
		velocity = Vector2.zero;
		speed = 0;
		enabled = false;
	}
	
	public virtual void  Update (){
		if(Time.timeScale >= 0.9f){
			
			// Crossing the target-to-target vector with up gives a horizontal heading at right
			// angles to that line.
			if(ControlScheme == 1) speednorm = Vector3.Cross(targetTransform2.position - targetTransform1.position, new Vector3(0,1,0));
			
			if(ControlScheme == 0)
			if(Mathf.Abs(Input.GetAxis("Horizontal_R")) > 0.1f || Mathf.Abs(Input.GetAxis("Vertical_R")) > 0.1f){
				Vector3 tv = Vector3.Cross(targetTransform2.position - targetTransform1.position, new Vector3(0,1,0));
				// Moves a fraction rotatespeed*deltaTime of the way from the perpendicular's angle
				// to the stick's angle, e.g. 20*0.01 gives 0.2 of the gap.
				ang = Mathf.Atan2(tv.x, tv.z) + (Mathf.Atan2(Input.GetAxis("Horizontal_R"), Input.GetAxis("Vertical_R")) - Mathf.Atan2(tv.x, tv.z)) * rotatespeed*Time.deltaTime;
				// The angle is in radians and AngleAxis needs degrees.
				speednorm = Quaternion.AngleAxis(ang*180/Mathf.PI, Vector3.up) * new Vector3(0, 0, 1);
			}
			
			speednorm.Normalize();
			// Linear ramp, e.g. startspeed 5, speed 15, acctime 5, telapsed 2.5 gives 5+10*0.5 =
			// 10.
			if(telapsed < acctime && speed > 0) {
				telapsed += Time.deltaTime;
				velocity.x = (startspeed + (speed - startspeed) * (telapsed/acctime)) * speednorm.x;
				// velocity.y holds the world Z component.
				velocity.y = (startspeed + (speed - startspeed) * (telapsed/acctime)) * speednorm.z;
			}
				
			else{
				velocity.x = speed * speednorm.x;
				velocity.y = speed * speednorm.z;
			}
			
			Vector3 pos = thisTransform.position;
			pos.z = pos.z + velocity.y * Time.smoothDeltaTime;
			thisTransform.position = pos;
			pos = thisTransform.position;
			pos.x = pos.x + velocity.x * Time.smoothDeltaTime;
			thisTransform.position = pos;
		}
	}
}

/*
 * Bounces a laser around a flat rectangle whose corners are startpos and endpos, with each
 * Vector2's y used as world z. Start places it at startpos and picks a random speed and heading.
 * Update reflects the velocity at the rectangle's edges. A trigger hit kills either jet unless the
 * score object reports loading.
 */
using UnityEngine;

[System.Serializable]
public class MovingLaserScript : MonoBehaviour
{
	
	public Vector2 startpos;
	public Vector2 endpos;
	
	public float minspeed;
	public float maxspeed;
	public float speed;
	public Vector2 velocity;
	
	
	public virtual void  Start (){
		Vector3 pos = transform.position;
		pos.x = startpos.x;
		transform.position = pos;
		pos = transform.position;
		pos.z = startpos.y;
		transform.position = pos;
		
		// The direction is drawn, normalized, then scaled by a speed in [minspeed, maxspeed]; the
		// loop rerolls because Normalize gives zero for a zero or tiny vector, which would leave
		// the laser still.
		speed = Random.Range(minspeed, maxspeed);
		velocity.x = Random.Range(-1f,1f);
		velocity.y = Random.Range(-1f,1f);
		velocity.Normalize();
		while (velocity == Vector2.zero)
		{
			velocity.x = Random.Range(-1f,1f);
			velocity.y = Random.Range(-1f,1f);
			velocity.Normalize();
		}
		velocity *= speed;
	}
	
	public virtual void  Update (){
		
		// Each axis flips if this frame's step would leave the box; with startpos (0,0) and endpos
		// (10,5), x bounces at 0 and 10 and z at 0 and 5.
		if (transform.position.x + Time.deltaTime*velocity.x < Mathf.Min(startpos.x,endpos.x))
			velocity.x = velocity.x * (-1);
		if (transform.position.x + Time.deltaTime*velocity.x > Mathf.Max(startpos.x,endpos.x))
			velocity.x = velocity.x * (-1);
		if (transform.position.z + Time.deltaTime*velocity.y < Mathf.Min(startpos.y,endpos.y))
			velocity.y = velocity.y * (-1);
		if (transform.position.z + Time.deltaTime*velocity.y > Mathf.Max(startpos.y,endpos.y))
			velocity.y = velocity.y * (-1);
		
		
		Vector3 pos = transform.position;
		pos.x += Time.deltaTime*velocity.x;
		transform.position = pos;
		pos = transform.position;
		pos.z += Time.deltaTime*velocity.y;
		transform.position = pos;
		pos = transform.position;
		pos.y = 0;
		transform.position = pos;
	}
	
	public virtual void  OnTriggerEnter ( Collider  Col  ){
		
		Score pr = GameObject.Find("ScoreGUI").GetComponent<Score>();
		// Collisions are ignored while Score.Loading is 1.
		if (pr.Loading ==1){
			return;
		}
		if(Col.gameObject.name == "jetL" || Col.gameObject.name == "jetR")
		Col.gameObject.SendMessage("Die");
	}

}

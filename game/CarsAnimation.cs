/*
 * Moves the object along +x at a random whole speed from 20 to 99 units per second, and once it
 * passes endpos puts it back at startpos with a new random speed.
 */
using System;
using UnityEngine;

public class CarsAnimation : MonoBehaviour {
	
	public float speed;
	public float startpos;
	public float endpos;
	
	public virtual void Start () {
		//cars are moving at differne speeds
		speed = UnityEngine.Random.Range(20,100);
	}
	
	public virtual void Update () {
		var pos = transform.position;
		pos.x = transform.position.x + Time.deltaTime*speed;
		transform.position = pos;
		if (transform.position.x > endpos)
		{
			pos = transform.position;
			pos.x = startpos;
			transform.position = pos;
			speed = UnityEngine.Random.Range(20,100);
		}
	}
	
	public virtual void Main () {
		
	}
}

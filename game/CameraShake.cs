/*
 * Shakes the object's transform briefly: Shake saves the current position and rotation as the
 * origin and sets a starting intensity, then Update offsets both from that origin by random
 * amounts each frame while the intensity stays above zero.
 */
using System;
using UnityEngine;

public class CameraShake : MonoBehaviour {
	
	public Vector3 originPosition;
	public Quaternion originRotation;
	public float shake_decay;
	public float shake_intensity;
	
	public virtual void Update ()
	{
		if (shake_intensity > 0){
			transform.position = originPosition + UnityEngine.Random.insideUnitSphere * shake_intensity;
			transform.rotation = new Quaternion(originRotation.x + UnityEngine.Random.Range(-shake_intensity,shake_intensity)*.2f,
				originRotation.y + UnityEngine.Random.Range(-shake_intensity,shake_intensity)*.2f,
				originRotation.z + UnityEngine.Random.Range(-shake_intensity,shake_intensity)*.2f,
				originRotation.w + UnityEngine.Random.Range(-shake_intensity,shake_intensity)*.2f);
			// With the values Shake sets, 0.2 drops by 0.007 per frame, so the shake runs for 29
			// frames.
			shake_intensity -= shake_decay;
		}
	}
	

	
	public virtual void Shake () {
	    originPosition = transform.position;
        originRotation = transform.rotation;
	    shake_intensity = .2f;
	    shake_decay = 0.007f;
	}
	
	// Use this for initialization
	public virtual void Start () {
	}
	
	public virtual void Main () {
		
	}
}

using UnityEngine;
using System;

public class BonusRandom : MonoBehaviour {
	
	public int NumCrates;
	public GameObject Crate1;
	public GameObject Crate2;
	public GameObject Crate3;
	public GameObject Crate4;
	
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	public virtual void OnCollisionEnter (Collision Col) 
	{		
		if (Col.gameObject.name == "BeamCollision" || Col.gameObject.layer == 14)
		{
			var rn = 0;
			GameObject rcrate = null;
			
			// NumCrates of zero or less spawns nothing.
			for (var i = 0; i < NumCrates; i++) {
				// Integer Range excludes the upper bound, giving 0 to 99, so each 25-wide band is
				// an equal quarter.
				rn = UnityEngine.Random.Range(0, 100);
				//in order to make probabilities equal need to give static number for first and last here since it's " < "
				if (rn < 25) //25%
					rcrate = Instantiate(Crate1) as GameObject;
				if (rn >= 25 && rn < 50) //25%
					rcrate = Instantiate(Crate2) as GameObject;
				if (rn >= 50 && rn < 75) //25%
					rcrate = Instantiate(Crate3) as GameObject;
				if (rn >= 75)//25%
					rcrate = Instantiate(Crate4) as GameObject;
				
				// The prefabs get their physics at spawn time, so they should not already carry a
				// Rigidbody or BoxCollider.
				var rb = rcrate.AddComponent(typeof(Rigidbody)) as Rigidbody;
    			
    			rb.rigidbody.useGravity = true;
    			rb.rigidbody.isKinematic = false;
    			rb.rigidbody.mass = 1;
    			
    			//it has to have a meshcollider, testing box some whare etc. nothign was hitting the crates
				var box = rcrate.AddComponent(typeof(BoxCollider)) as Component;
				var xbox = box.collider as BoxCollider;
				var center = xbox.center;
				center.x = 0;
				center.y = 0;
				// Centre offset by 1 on z with a 2x2x2 box, so the box spans z 0 to 2 in local
				// space.
				center.z = 1;
				xbox.center = center;
				var size = xbox.size;
				size.x = 2;
				size.y = 2;
				size.z = 2;
				xbox.size = size;
				
				var pos = rcrate.transform.position;
				pos.x = transform.position.x;
				pos.z = transform.position.z;
				// Dropped from height 4 at the bonus's x and z position.
				pos.y = 4;
				rcrate.transform.position = pos;
				rcrate.transform.RotateAroundLocal(new Vector3(0,1,0), UnityEngine.Random.Range(0,3.1415f));
				// Layer 15 makes the beam score these crates as normal hits.
				rcrate.layer = 15;
				// Forward z force ranges from -1000 to 5000, so most crates fly ahead of the
				// bonus.
				rb.rigidbody.AddForce(new Vector3(UnityEngine.Random.Range(-2000f,2000f),20,UnityEngine.Random.Range(-1000f,5000f)));

			}
		}

	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		
	}
}

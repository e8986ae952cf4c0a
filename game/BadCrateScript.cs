using UnityEngine;

public class BadCrateScript : MonoBehaviour {


	// Use this for initialization
	public virtual void Start () {
	
	}



	public virtual void OnCollisionEnter (Collision Col) 
	{
		// Only the beam and the two jets set off the shared BadExplosion; any other collider
		// touching the crate does nothing here.
		if (Col.gameObject.name == "BeamCollision" ||  Col.gameObject.name == "jetL" || Col.gameObject.name == "jetR")
		{
			// One shared particle system is moved and replayed, so two hits in quick succession
			// restart the same effect at the newer spot.
			var BadExplosion = GameObject.Find("BadExplosion").GetComponent(typeof(ParticleSystem)) as ParticleSystem;
    		//make sure it exists first
    		if (BadExplosion != null)
    		{
        		//change position of BadExplosion to that of current transform and play - we're not instantiating because we only have to play the same one
        		BadExplosion.transform.position = transform.position;
        		BadExplosion.Play();
    		}
		}
		

	}


	
	// Update is called once per frame
	public virtual void Update () {
		
	}
}

using UnityEngine;

public class BeamCollision : MonoBehaviour {
	
	public GameObject char1;
	public GameObject char2;
	private GameObject ScoreCounter;
	
	private ParticleSystem[] explosions;

	public virtual void OnCollisionEnter (Collision Col) {
        Score sc;
        // Looked up on every collision, so the scene must hold an object named ScoreGUI carrying a
        // Score component.
        sc = GameObject.Find("ScoreGUI").GetComponent(typeof(Score)) as Score;
        
        //if already gone, don't count
        if (Col.gameObject.layer == 18)
        {
        	return;
        }
       
		// Layers 10 and 15 are the scoring hits; BonusRandom spawns its crates on layer 15 so they
		// count here too.
		if (Col.gameObject.layer == 10 || Col.gameObject.layer == 15)			// Dont destory if it is bad thing #12
        {
        	MakePoof(Col.gameObject);
        
			//score
			sc.score = sc.score + 1;
			// Charge only builds while turbo is off, so points gained during turbo do not refill
			// it.
			if (sc.IsTurbo==0)
				sc.charge = sc.charge + 1;
		}
		else if (Col.gameObject.layer == 8 || Col.gameObject.layer == 13 || Col.gameObject.layer == 16)			//look at 12 for characters and 13 for the squetch cubes, and 16 for tank)
		{
			//if turbo, poof and reset turbo, everything else destroyed
			if (sc.IsTurbo==1)
			{
				var BadExplosion = GameObject.Find("BadExplosion").GetComponent(typeof(ParticleSystem)) as ParticleSystem;
	    		//make sure it exists first
	    		if (BadExplosion != null)
	    		{
			        //change position of BadExplosion to that of current transform and play - we're not instantiating because we only have to play the same one
			        BadExplosion.transform.position = Col.gameObject.transform.position;
			        var y = BadExplosion.transform.position.y+2; //let make it appear above the crate not in it
			        var tmpPos = BadExplosion.transform.position;
			        tmpPos.y = y;
			        BadExplosion.transform.position = tmpPos;
			        BadExplosion.Play();
			        BadExplosion.audio.Play();
			        
			        Destroy(Col.gameObject);
			        // The object is destroyed and turbo reset only when BadExplosion exists;
			        // otherwise the return below still skips death but leaves the object and turbo
			        // in place.
			        sc.gameObject.SendMessage("ResetTurbo");
				}
				return;
			}
			
			
			 //YOU LOOSE!
			var char11 = char1.GetComponent(typeof(CharacterCollision)) as CharacterCollision;
        	char11.Die();
	    	char11 = char2.GetComponent(typeof(CharacterCollision)) as CharacterCollision;
        	char11.Die();
        
			// Only layer 13 is destroyed on death; layer 8 and 16 objects stay in the scene.
			if (Col.gameObject.layer == 13)
			{		//If crate I want to explode
				var BadExplosion = GameObject.Find("BadExplosion").GetComponent(typeof(ParticleSystem)) as ParticleSystem;
	    		//make sure it exists first
	    		if (BadExplosion != null)
	    		{
			        //change position of BadExplosion to that of current transform - we're not instantiating because we only have to use the same one
			        BadExplosion.transform.position = Col.gameObject.transform.position;
			        var y = BadExplosion.transform.position.y+2; //let make it appear above the crate not in it
			        var tmpPos = BadExplosion.transform.position;
			        tmpPos.y = y;
			        BadExplosion.transform.position = tmpPos;

			        Destroy(Col.gameObject);
				}
			}
		}
		else if (Col.gameObject.layer == 11)		//end of the level bar
		{	
			// Freezing the bar stops the beam from pushing it around after the level is done.
			var rbx = Col.gameObject.GetComponent(typeof(Rigidbody)) as Rigidbody;
			if (rbx != null)
        		rbx.isKinematic = true;
        	//Now we load next level
        	ScoreCounter.SendMessage("LevelComplete");
		}
	}


	/// <summary>
	/// Reuses a free explosion from the cached list rather than instantiating one, then always
	/// destroys the crate.
	/// </summary>
	public virtual void MakePoof (GameObject Crate) {
    	var alreadyFound = 0;
    	ParticleSystem ex = null;
       	
       	//refresh the list if an explosion was destroyed
       	foreach (ParticleSystem found in explosions)
       	{
       		ex = found;
       		if (ex == null)
       		{
       			explosions = FindObjectsOfType(typeof(ParticleSystem)) as ParticleSystem[];
	       		break;
    		}
    	}
       	
     	
     	//find one that is not doing anything right now	
     	foreach (ParticleSystem found in explosions)
     	{			
     		ex = found;
			//also find the one that is not playing but has layer 12	
	    	if(ex.isPlaying == false && ex.gameObject.layer == 12)
			{
				alreadyFound = 1;
				break;
			}
	 	}

    	if (alreadyFound!=0)
    	{
			//change position of the explosion to that of the crate and play - we're not instantiating because we only have to play the same one
	    	ex.transform.position = Crate.transform.position;
	    	// Raised 2 units so the poof shows above the crate, e.g. a crate at y=0.5 gives an
	    	// effect at y=2.5.
	    	var y = ex.transform.position.y+2; //let make it appear above the crate not in it
			var tmpPos = ex.transform.position;
			tmpPos.y = y;
			ex.transform.position = tmpPos;
			
		    ex.gameObject.transform.position = ex.transform.position;
		    ex.gameObject.audio.Play();
		    ex.Play();
    	}
    	
    	//DESTROY CRATE
        Destroy(Crate); 

        
	}
	
	// Use this for initialization
	public virtual void Start () {
		ScoreCounter = GameObject.Find("ScoreGUI");
		// Cached once here; MakePoof refreshes it only when an entry has been destroyed.
		explosions = FindObjectsOfType(typeof(ParticleSystem)) as ParticleSystem[];
	}
	
	public virtual void Main () {
		
	}
}

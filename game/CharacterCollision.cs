using UnityEngine;

public class CharacterCollision : MonoBehaviour {
	
	public GameObject ScoreCounter;
	public GameObject camtarget;
	public GameObject beam;
	public GameObject beam2;
	public GameObject beamcol;
	public GameObject otherchar;
	private int dead;
	
	public virtual void Die () {
		// Two shared explosions let both characters blow up at once; the second is used whenever
		// the first is busy.
		var BadExplosion = GameObject.Find("CarExplosion2").GetComponent(typeof(ParticleSystem)) as ParticleSystem;
		if (BadExplosion.isPlaying == false)
		{
	        //change position of BadExplosion to that of current transform and play - we're not instantiating because we only have to play the same one
	        BadExplosion.transform.position = transform.position;
		    BadExplosion.Play();
		}
		else
		{
			BadExplosion = GameObject.Find("CarExplosion3").GetComponent(typeof(ParticleSystem)) as ParticleSystem;
	        //change position of BadExplosion to that of current transform and play - we're not instantiating because we only have to play the same one
	        BadExplosion.transform.position = transform.position;
		    BadExplosion.Play();
		}
   		((CamTarget)camtarget.GetComponent(typeof(CamTarget))).Stop();
        beam = GameObject.Find("Beam");
        beam2 = GameObject.Find("Beam2");
        if (beam != null)
        	beam.SetActive(false);
        if (beam2 != null)
        	beam2.SetActive(false);
        beamcol.SetActive(false);
        
        ((BoxCollider)gameObject.GetComponent(typeof(BoxCollider))).active = true;
        ((BoxCollider)otherchar.GetComponent(typeof(BoxCollider))).active = true;
		var rb = otherchar.GetComponent(typeof(Rigidbody)) as Rigidbody;
       	rb.isKinematic = false;
       	rb.useGravity = true;
       	rb.AddForce(otherchar.transform.forward.x*50, 100, otherchar.transform.forward.z*50);
    
       	// Keeps a second crate hit on this character from calling Die again.
       	dead = 1;
        
        //score and level changes
       	var sc = ScoreCounter.GetComponent(typeof(Score)) as Score;
       	// Score.dead guards HandleDeath, since both characters call Die on the same death.
       	if (sc.dead == 0)
       		sc.HandleDeath();
	}
	
	public virtual void OnCollisionEnter (Collision Col) {
		//layer = 10 papers
		if (Col.gameObject.layer == 10)
		{
			//don't do anythign else since we don't wanna remove that
		}
		//8 is crates
		else if (Col.gameObject.layer == 8 || Col.gameObject.layer == 13)
		{
			//hit a block destroy car
			var rb = Col.gameObject.GetComponent(typeof(Rigidbody)) as Rigidbody;
   			// Freezing the crate stops it from being knocked around by the wreck.
   			if (rb != null)
    			rb.isKinematic = true;
			
			//die
        	if (dead==0)
				Die();
				
			//bad crates explode
			if (Col.gameObject.layer == 13){
				var BadExplosion = GameObject.Find("BadExplosion").GetComponent(typeof(ParticleSystem)) as ParticleSystem;
	    		//make sure it exists first
	    		if (BadExplosion != null)
	    		{
			        //change position of BadExplosion to that of current transform and play - we're not instantiating because we only have to play the same one
			        BadExplosion.transform.position = Col.gameObject.transform.position;
			        BadExplosion.Play();

			        Destroy(Col.gameObject);
				}
			}
		}
		//bad block for skettchy
		else if (Col.gameObject.layer == 18)
		{
			var BadExplosion = GameObject.Find("BadExplosion").GetComponent(typeof(ParticleSystem)) as ParticleSystem;
    		//make sure it exists first
    		if (BadExplosion != null)
    		{
        		//change position of BadExplosion to that of current transform and play - we're not instantiating because we only have to play the same one
        		BadExplosion.transform.position = Col.gameObject.transform.position;
        		BadExplosion.Play();
    		}
		}
		// 11 is kids school gate
		else if (Col.gameObject.layer == 11)
		{
        	//stop colliding at all
        	((BoxCollider)gameObject.GetComponent(typeof(BoxCollider))).active = false;
        
        	//Now we load next level
        	ScoreCounter.SendMessage("LevelComplete");
        	
        	beamcol.SetActive(false);
        	
        	((BoxCollider)otherchar.GetComponent(typeof(BoxCollider))).active = false;
		}

	}
	
	public virtual void Start () {	
		ScoreCounter = GameObject.Find("ScoreGUI");
	}
	public virtual void Main () {
		
	}
}

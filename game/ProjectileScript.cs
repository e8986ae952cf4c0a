/*
 * Moves a spinning projectile along dir at speed. Touching a jet plays the BadExplosion effect at
 * the projectile, kills the jet and removes the projectile. Touching any layer-8 object also
 * removes it.
 */
using UnityEngine;

[System.Serializable]
public class ProjectileScript : MonoBehaviour
{
	
	public float speed;
	public Vector3 dir;
	
	public virtual void  Start (){
	}
	
	public virtual void  Update (){
		// dir isn't normalized, so its length scales the movement.
		gameObject.transform.position = gameObject.transform.position + Time.deltaTime*dir * speed;
		gameObject.transform.RotateAround(Vector3.up, Time.deltaTime * 10.0f); //Little rotating projectiles animation
	}
	
	public virtual void  OnTriggerEnter ( Collider  Col  ){
		
		Score pr = GameObject.Find("ScoreGUI").GetComponent<Score>();
		if (pr.Loading ==1){
			return;
		}
		if(Col.gameObject.name == "jetL" || Col.gameObject.name == "jetR")
		{	
			ParticleSystem fx = GameObject.Find("BadExplosion").GetComponent<ParticleSystem>();
			if (fx != null) {
				fx.transform.position = transform.position;
				fx.Play ();
			}
			Col.gameObject.SendMessage("Die");
			Destroy(gameObject);
		}
		
		if (Col.gameObject.layer == 8)
			Destroy(gameObject);
		
	}
	
}

using UnityEngine;

public class BonusPoints : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	public virtual void OnCollisionEnter (Collision Col) 
	{
		// Fires on the beam or any layer 14 object; the bonus is not removed here, so repeated
		// contacts repeat it.
		if (Col.gameObject.name == "BeamCollision" || Col.gameObject.layer == 14)
		{
			GameObject.Find("ScoreGUI").SendMessage("BonusPoints");
		}
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		
	}
}

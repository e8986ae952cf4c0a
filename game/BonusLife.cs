using UnityEngine;

public class BonusLife : MonoBehaviour {
	

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	public virtual void OnCollisionEnter (Collision Col) 
	{
		//check the layer as well becaue sometimes the beam alone won't be destections
		if (Col.gameObject.name == "BeamCollision" || Col.gameObject.layer == 14)
		{
			GameObject.Find("ScoreGUI").SendMessage("AddOneLife");
		}
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		
	}
}

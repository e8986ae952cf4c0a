/*
 * Hides its object at start until Activate shows it, and draws a centred Restart button that
 * reloads the current level and sets the time scale to 1.
 */
using UnityEngine;

public class DeathGUI : MonoBehaviour {
	public GUIStyle customGuiStyle;
	
	public virtual void Start () {
		transform.active = false;
	}
	
	public virtual void Activate () {
		transform.active = true;
	}
	
	public virtual void OnGUI () {
   			if (GUI.Button(new Rect(Screen.width*.5f-80, Screen.height*.5f+20, 160, 40), "Restart"))
   			{
   				Application.LoadLevel(Application.loadedLevelName);
   				Time.timeScale = 1;
   			}

	}
	        
	
	public virtual void Update () {
		
	}
	
	public virtual void Main () {
		
	}
}

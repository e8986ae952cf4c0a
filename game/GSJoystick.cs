/*
 * Moves a screen-space cursor by two named input axes, scaled by speed each frame, and clamps it
 * to the screen. OnGUI draws guitex centred on the cursor.
 */
using UnityEngine;

[System.Serializable]
public class GSJoystick : MonoBehaviour 
{
	public Vector2 position;
	public Vector2 defaultpos;
	public string axis_h;
	public string axis_v;
	public float speed;
	public Texture2D guitex;
	
	public virtual void  Start ()
	{
		// defaultpos is a fraction of the screen size, e.g. 0.5 gives the centre.
		position.x = Screen.width * defaultpos.x;
		position.y = Screen.height * defaultpos.y;
	}
	
	public virtual void  Disable(){
		this.gameObject.active = false;
	}

	public virtual void Update ()
	{
		position.x += Input.GetAxis(axis_h) * speed;
		position.y += Input.GetAxis(axis_v) * speed;
		
		if(position.x < 0) 
			position.x = 0;
		if(position.x > Screen.width)
			position.x = Screen.width;
		if(position.y < 0)
			position.y = 0;
		if(position.y > Screen.height)
			position.y = Screen.height;
	}
	
	public virtual void OnGUI ()
	{
		// GUI coordinates have y running down, so y is flipped from the bottom-up input space.
		if (guitex != null)
			GUI.DrawTexture(new Rect(position.x - guitex.width * 0.5f, Screen.height - position.y - guitex.height * 0.5f, guitex.width, guitex.height), guitex);
	}
}

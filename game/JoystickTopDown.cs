/*
 * Runs an on-screen virtual joystick that follows a finger and shares the touches on screen with
 * every other such stick. Each Update call gives this stick at most one finger. With one touch,
 * the nearest stick takes it. With more touches, a free stick takes a finger no other stick holds,
 * and two fingers are split left and right by object name. A touch in the top-right corner sends
 * OnApplicationPaused to ScoreGUI instead of moving a stick. OnGUI draws the texture at the
 * position the latched finger last set.
 */
using UnityEngine;
using System;
#pragma warning disable 414
#pragma warning disable 219

[Serializable]
public class JoystickTopDown : MonoBehaviour {
	/// <summary>
	/// Every JoystickTopDown found in the scene. It is used to find the nearest stick to a touch
	/// and to see which fingers other sticks hold.
	/// </summary>
	private JoystickTopDown[] joysticks;
	private bool enumeratedJoysticks = false;
	private float tapTimeDelta = 0.3f;
	
	public Rect touchZone;
	public bool normalize;
	public Vector2 position;
	public Vector2 defaultpos;
	/// <summary>
	/// A value of -1 means no finger is latched, which is the test IsFingerDown uses.
	/// </summary>
	public int lastFingerId = -1;
	/// <summary>
	/// One-based index into Input touches for the latched finger, with 0 meaning none this frame; a
	/// value of 2 reads Input.GetTouch(1).
	/// </summary>
	public int validtouch;
	private float tapTimeWindow;
	private Vector2 fingerDownPos;
	/// <summary>
	/// Finger count from the last frame that had touches, so the pause message goes out only when
	/// the count changes, not on every frame a corner touch is held.
	/// </summary>
	private int TappedFingers;
	private bool needreset;
	private int lastvalidtouch;
	private float fingerDownTime;
	public bool JoystickLatched;
	
	private float firstDeltaTime = 0.5f;
	private Vector2 LastFingerPosition = new Vector2(0,0);
	public Texture2D guitex;
	private Rect defaultRect;
	private Boundary guiBoundary = new Boundary();
	Vector2 guiTouchOffset;
	Vector2 guiCenter;
	
	 void Start()
	{
		// defaultpos is a fraction of the screen; (0.2, 0.3) on a 1000x500 screen gives (200,
		// 150).
		LastFingerPosition = new Vector2 (Screen.width*defaultpos.x, Screen.height*defaultpos.y);
		position = LastFingerPosition;
		ResetJoystick();
	}	
	
	 public void Disable() {
		// FindObjectsOfType returns only active objects, so the lists that every stick rebuilds
		// after this leave this stick out.
		gameObject.active = false;
		enumeratedJoysticks = false;
		foreach (JoystickTopDown joystick in GameObject.FindObjectsOfType(typeof(JoystickTopDown))) joystick.enumeratedJoysticks = false;
	}
	
	 public int GetFingerId()
	{
		return lastFingerId;
	}
	
	 public bool IsFingerDown()
	{
		return (lastFingerId!=-1);
	}
	
	 /// <summary>
	 /// The stick snaps to the last finger position rather than defaultpos, so it stays where the
	 /// finger lifted.
	 /// </summary>
	 public void ResetJoystick()
	{
		lastFingerId = -1;
		validtouch = 0;
		JoystickLatched=false;
		position = LastFingerPosition;
	}
	
	 public void LatchedFinger( int fingerId ) {
	}
	
	
	 void Update()
	{
		if (!enumeratedJoysticks) {
			// The stick list is built once on the first Update. Disable clears the flag on every
			// stick so each rebuilds it.
			joysticks = GameObject.FindObjectsOfType(typeof(JoystickTopDown)) as JoystickTopDown[];
			enumeratedJoysticks = true;
		}
		
		float distance;
		int matchfinger;
		float closestDistance;
		JoystickTopDown joy;
		JoystickTopDown movejoy;
		float tapCount = 2f;
		Vector2 oldjoypos;
		
		distance = 10000;
		closestDistance = 10000;
		joy=null;
		movejoy=null;
		matchfinger=0;
		int fingerCount = Input.touchCount;
		
		
		if (fingerCount == 0)
		{
			ResetJoystick();
			TappedFingers=0;
		}
		else
		{
			Rect touchRect = new Rect(Screen.width*touchZone.x,Screen.height*touchZone.y,Screen.width*touchZone.width,Screen.height*touchZone.height);
			validtouch = 0;
			
			//Single touch
			if (fingerCount == 1)
			{
				
				// The corner is the right 10% of the width and the top 15% of the height, since
				// touch y counts up from the bottom.
				if (Input.GetTouch(0).position.x > Screen.width*0.9f && Input.GetTouch(0).position.y > Screen.height*0.85f && TappedFingers != fingerCount) {
					GameObject sl = GameObject.Find("ScoreGUI");
					sl.SendMessage("OnApplicationPaused");
				}
				TappedFingers=1;
				// A corner touch returns before the position update, so the stick does not move.
				if (Input.GetTouch(0).position.x > Screen.width*0.9f && Input.GetTouch(0).position.y > Screen.height*0.85f)
				{
					validtouch=0;
					return;
				}
				// The finger held before has lifted and a new one has come down, so the stick lets
				// go before looking again.
				if(JoystickLatched == true)
					if(lastFingerId != Input.GetTouch(0).fingerId)
						ResetJoystick();
				
				
				oldjoypos = Input.GetTouch(0).position - guiTouchOffset;
							
				if(JoystickLatched==false)		
				{
					//find closest joystick
					foreach(JoystickTopDown t in joysticks)
					{
						if((t.position - Input.GetTouch(0).position).magnitude < closestDistance)
						{
							closestDistance=(t.position - Input.GetTouch(0).position).magnitude;
							joy=t;
						}
					}

					if(joy==this && JoystickLatched==false)
					{
						validtouch=1;
						JoystickLatched=true;
						lastFingerId = Input.GetTouch(0).fingerId;
					}
				}
				
				else
				{
					validtouch=1;
					lastFingerId = Input.GetTouch(0).fingerId;
				}
			}
			
			else
			//more than one finger
			{
				if(fingerCount == 2 && needreset == true)
				ResetJoystick();	
					
				// The loop counts from 1 so that i matches the one-based validtouch.
				for (int i=1;i<fingerCount+1;i++)
				{
					matchfinger=0;
					distance = 10000;
					
					
					if (Input.GetTouch(i-1).position.x > Screen.width*0.9f && Input.GetTouch(i-1).position.y > Screen.height*0.85f)
					{
						if(TappedFingers != fingerCount) {
							GameObject sl = GameObject.Find("ScoreGUI");
							sl.SendMessage("OnApplicationPaused");
						}	
						matchfinger=1;	
					}
					
					if(JoystickLatched == true)
						if(Input.GetTouch(i-1).fingerId == lastFingerId)
						{
							matchfinger=1;
							validtouch=i;
						}	
							
					// Once latched, every finger counts as matched, so the loop only refreshes
					// validtouch to the held finger's current index and never takes a second
					// finger.
					if(JoystickLatched == true)									
						matchfinger=1;
					
					
					Touch touch = Input.GetTouch(i-1);
					
					
	
					// A free stick takes the first unmatched finger that another latched stick
					// does not hold. A finger held by any other stick is then marked as matched.
					foreach(JoystickTopDown t in joysticks)
					{
						if(JoystickLatched==false && t!=this && t.JoystickLatched==true)
						if(t.GetFingerId()!=Input.GetTouch(i-1).fingerId)
						if(matchfinger==0)
						{
							lastFingerId = Input.GetTouch(i-1).fingerId;
							validtouch	 = i;	
							matchfinger=1;
							JoystickLatched=true;
						}
						
						
						if(t!=this)
						if(t.GetFingerId()==Input.GetTouch(i-1).fingerId)
							matchfinger=1;
					}
					
					// Two free fingers are split by x. With touches at x=100 and x=800,
					// LeftJoystick takes touch 0 and RightJoystick takes touch 1.
					if(fingerCount==2 && matchfinger==0)
					{
						if(gameObject.name=="LeftJoystick")
							if(Input.GetTouch(0).position.x < Input.GetTouch(1).position.x)
							{	lastFingerId 	 = Input.GetTouch(0).fingerId;
								validtouch 		 = 1;
								matchfinger=1;
								JoystickLatched=true;
							}
							
							
							else
							{	lastFingerId 	 = Input.GetTouch(1).fingerId;
								validtouch 		 = 2;	
								matchfinger=1;
								JoystickLatched=true;
							}
						
						if(gameObject.name=="RightJoystick")
							if(Input.GetTouch(0).position.x < Input.GetTouch(1).position.x)
							{	lastFingerId 	 = Input.GetTouch(1).fingerId;
								validtouch 		 = 2;
								matchfinger=1;
								JoystickLatched=true;
							}
							
							
							else
							{
								lastFingerId 	 = Input.GetTouch(0).fingerId;
								validtouch 		 = 1;	
								matchfinger=1;
								JoystickLatched=true;
							}
					}
					
					
					
					foreach(JoystickTopDown t in joysticks)
					if((t.position - Input.GetTouch(i-1).position).magnitude < distance)
					{
						distance=(t.position - Input.GetTouch(i-1).position).magnitude;
						movejoy=t;
					}
					
				
					
					// As a fallback, the stick nearest to an unmatched finger takes that finger.
					if(movejoy==this && matchfinger==0)
					{	
						oldjoypos = touch.position - guiTouchOffset;
						lastFingerId = Input.GetTouch(i-1).fingerId;
						validtouch	 = i;
						JoystickLatched = true;
					}

					
					
					// After the last finger, the stick checks that its finger is still at index
					// validtouch. If fingerCount is 2 and validtouch is 3, the stick is reset.
					if(JoystickLatched==true && i==fingerCount )
					{	
						matchfinger=1;
	
						if (validtouch >= 1 && validtouch <= fingerCount) {
							if(JoystickLatched==true )
								if( lastFingerId != Input.GetTouch(validtouch-1).fingerId )
									ResetJoystick();
						}
					
						else 
							ResetJoystick();	
					
					}
						
					
					
				}
				
				
				
				
				if(fingerCount==2)
				needreset=false;
				
				TappedFingers=fingerCount;
			}
			
			
			
			//Update latched fingers
			
			if(validtouch == 0)
				ResetJoystick();
			else
			{
			foreach(JoystickTopDown t in joysticks)			
			if(t!=this && validtouch != 0)
				t.LatchedFinger( Input.GetTouch(validtouch-1).fingerId );
				
			
			if(lastFingerId == Input.GetTouch(validtouch-1).fingerId)
			 {
			 	
			 	// The y value is kept at or above 10% of the screen height. On a 1080-tall screen,
			 	// a touch at y=50 gives y=108.
			 	if(Input.GetTouch(validtouch-1).position.y>= Screen.height*0.1f)
			 	position.y= Input.GetTouch(validtouch-1).position.y;
			 	else
			 	position.y=Screen.height*0.1f;
			 	position.x=Input.GetTouch(validtouch-1).position.x;

			 	LastFingerPosition = position;
			 }
				
			}
		}
	}
	
	
	 void OnGUI()
	{
		
		// GUI y counts from the top, so the drawn y is Screen.height minus position.y, and the
		// texture is centred on the position.
		if(guitex!=null)
		GUI.DrawTexture( new Rect(position.x-guitex.width*0.5f,Screen.height-position.y-guitex.height*0.5f,guitex.width,guitex.height), guitex);
	}
}

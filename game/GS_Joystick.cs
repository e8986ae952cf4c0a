/*
 * Moves an on-screen cursor from two named input axes, storing its position as screen fractions
 * and drawing guitex centred on that point.
 */
using System;
using UnityEngine;

[Serializable]
public class GS_Joystick : MonoBehaviour
{
	public Vector2 position;

	public Vector2 defaultpos;

	public string axis_h;

	public string axis_v;

	public float speed;

	public Texture2D guitex;

	public virtual void Start()
	{
		position = defaultpos;
	}

	public virtual void Disable()
	{
		// Deactivating the whole object stops both Update and OnGUI.
		gameObject.active = false;
	}

	public virtual void Update()
	{
		// Axis value times speed is added per frame, not scaled by time, so the cursor speed
		// depends on frame rate.
		position.x = position.x + Input.GetAxis(axis_h) * speed;
		position.y = position.y + Input.GetAxis(axis_v) * speed;
		// Position is kept in the 0..1 range; OnGUI scales it by the screen size.
		if (position.x < 0f)
		{
			position.x = 0f;
		}
		if (position.x > 1f)
		{
			position.x = 1f;
		}
		if (position.y < 0f)
		{
			position.y = 0f;
		}
		if (position.y > 1f)
		{
			position.y = 1f;
		}
	}

	public virtual void OnGUI()
	{
		if (guitex != null)
		{
			// y is flipped because position.y 0 is the bottom of the screen while GUI rects count
			// from the top; e.g. y 0.25 on an 800 pixel screen centres the texture at 600.
			GUI.DrawTexture(new Rect(position.x * Screen.width - guitex.width * 0.5f, Screen.height - position.y * Screen.height - guitex.height * 0.5f, guitex.width, guitex.height), guitex);
		}
	}
}

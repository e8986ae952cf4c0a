/*
 * Draws a Continue button 160 by 40, centred horizontally and starting 20 units below mid-screen;
 * pressing it reloads the current level and restores timeScale to 1.
 */
using System;
using UnityEngine;

[Serializable]
public class WinGUI : MonoBehaviour
{
	public GUIStyle customGuiStyle;

	public WinGUI()
	{
	}

	public virtual void Start()
	{
		this.active = false;
	}

	public virtual void Activate()
	{
		this.active = true;
	}

	public virtual void OnGUI()
	{
		if (GUI.Button(new Rect(Screen.width * 0.5f - 80f, Screen.height * 0.5f + 20f, 160f, 40f), "Continue"))
		{
			Application.LoadLevel(Application.loadedLevelName);
			Time.timeScale = 1f;
		}
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}

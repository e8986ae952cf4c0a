/*
 * Fades a full-screen texture from opaque to transparent over timeFade seconds, drawing it in
 * OnGUI until timeFaded reaches timeFade.
 */
using System;
using UnityEngine;

[Serializable]
public class FadeIn : MonoBehaviour
{
	public float timeFade;

	public Texture2D bgtex;

	private float timeFaded;

	public virtual void Start()
	{
		timeFaded = 0f;
	}

	public virtual void OnGUI()
	{
		if (!(timeFaded >= timeFade))
		{
			// e.g. timeFade 2 and timeFaded 0.5 give alpha 0.75.
			float alpha = 1f - timeFaded / timeFade;
			Color color = GUI.color;
			color.a = alpha;
			GUI.color = color;
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), bgtex);
			timeFaded += Time.deltaTime;
		}
	}

	public virtual void Update()
	{
	}
}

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
		// Alpha falls linearly from 1 to 0 over timeFade seconds; e.g. timeFade 2 at 0.5 s gives
		// alpha 0.75.
		if (!(timeFaded >= timeFade))
		{
			float num = 1f - timeFaded / timeFade;
			Color color = global::UnityEngine.GUI.color;
			float num2;
			color.a = num2 = num;
			Color color2;
			global::UnityEngine.GUI.color = color2 = color;
			global::UnityEngine.GUI.DrawTexture(new global::UnityEngine.Rect(0f, 0f, (float)global::UnityEngine.Screen.width, (float)global::UnityEngine.Screen.height), bgtex);
			timeFaded += global::UnityEngine.Time.deltaTime;
		}
	}

	public virtual void Update()
	{
	}
}

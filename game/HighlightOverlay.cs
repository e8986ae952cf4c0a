using System;
using UnityEngine;

[Serializable]
public class HighlightOverlay : MonoBehaviour
{
	public Texture2D OverlayTexture;

	private float ymax;

	private float cury;

	public virtual void Start()
	{
		DungeonController dungeonController = null;
		if (global::UnityEngine.GameObject.Find("DungeonController") == null)
		{
			return;
		}
		dungeonController = global::UnityEngine.GameObject.Find("DungeonController").GetComponent(typeof(DungeonController)) as DungeonController;
		if (dungeonController != null)
		{
			ymax = (float)dungeonController.Height * dungeonController.CellHeight;
		}
	}

	public virtual void OnGUI()
	{
		cury = global::UnityEngine.GameObject.Find("CamTarget").transform.position.z;
		// ymax stays 0 when no DungeonController was found, which also avoids dividing by zero
		// below.
		if (ymax == 0f)
		{
			return;
		}
		float num = cury / ymax;
		num = global::UnityEngine.Mathf.Clamp(num, 0f, 1f);
		// Overlay opacity rises with the camera target's progress along z, up to 0.7 at the far
		// end.
		float num2 = num * 0.7f;
		Color color = global::UnityEngine.GUI.color;
		float num3;
		color.a = num3 = num2;
		Color color2;
		global::UnityEngine.GUI.color = color2 = color;
		global::UnityEngine.GUI.depth = 99;
		// The rect is 1.5 screens wide and slides from offset -0.5 screen at progress 0 to 0 at
		// progress 1, e.g. at 0.5 on a 1000 px width it starts at -250.
		global::UnityEngine.GUI.DrawTexture(new global::UnityEngine.Rect((num - 1f) * (float)global::UnityEngine.Screen.width * 0.5f, (num - 1f) * (float)global::UnityEngine.Screen.height * 0.5f, (float)global::UnityEngine.Screen.width * 1.5f, (float)global::UnityEngine.Screen.height * 1.5f), OverlayTexture);
	}

	public virtual void Update()
	{
	}
}

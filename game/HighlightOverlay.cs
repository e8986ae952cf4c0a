/*
 * Draws an overlay texture whose opacity and placement follow how far CamTarget has moved along z
 * through the dungeon. The dungeon length is DungeonController's Height times CellHeight; ymax
 * stays 0 without a DungeonController, which turns drawing off.
 */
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
		if (GameObject.Find("DungeonController") == null)
		{
			return;
		}
		DungeonController dungeonController = GameObject.Find("DungeonController").GetComponent(typeof(DungeonController)) as DungeonController;
		if (dungeonController != null)
		{
			ymax = dungeonController.Height * dungeonController.CellHeight;
		}
	}

	public virtual void OnGUI()
	{
		// CamTarget is looked up on every OnGUI call, before the ymax check.
		cury = GameObject.Find("CamTarget").transform.position.z;
		if (ymax == 0f)
		{
			return;
		}
		// e.g. ymax 200 and z 100 give progress 0.5 and alpha 0.35; the texture, at 1.5 times
		// screen size, is centred at a quarter of the screen at progress 0, at the middle at 0.5,
		// and at three quarters at 1.
		float progress = cury / ymax;
		progress = Mathf.Clamp(progress, 0f, 1f);
		Color color = GUI.color;
		color.a = progress * 0.7f;
		GUI.color = color;
		GUI.depth = 99;
		GUI.DrawTexture(new Rect((progress - 1f) * Screen.width * 0.5f, (progress - 1f) * Screen.height * 0.5f, Screen.width * 1.5f, Screen.height * 1.5f), OverlayTexture);
	}

	public virtual void Update()
	{
	}
}

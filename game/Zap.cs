/*
 * Draws a short-lived three-point line from coord1 to coord2, its middle point lifted two units
 * above the midpoint, fading the tint alpha over duration and destroying itself when that time
 * passes or Score reports dead.
 */
using System;
using UnityEngine;

[Serializable]
public class Zap : MonoBehaviour
{
	public float duration;

	public Transform coord1;

	public Vector3 coord2;

	public Score score;

	private float elapsed;

	public Zap()
	{
	}

	public virtual void Start()
	{
		this.elapsed = 0f;
		this.score = (Score)GameObject.Find("ScoreGUI").GetComponent(typeof(Score));
	}

	public virtual void Update()
	{
		Color color;
		if (this.score.dead == 1)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			UnityEngine.Object.Destroy(this);
			return;
		}
		LineRenderer line = (LineRenderer)GetComponent(typeof(LineRenderer));
		line.SetPosition(0, this.coord1.position);
		line.SetPosition(1, 0.5f * (this.coord1.position + this.coord2) + new Vector3(0f, 2f, 0f));
		line.SetPosition(2, this.coord2);
		if (this.elapsed > this.duration)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		this.elapsed = this.elapsed + Time.deltaTime;
		color = this.renderer.materials[0].GetColor("_TintColor");
		// Alpha falls linearly with elapsed time: with duration 0.5, after 0.25 seconds alpha is
		// 0.5.
		color.a = 1f - this.elapsed / this.duration;
		this.renderer.materials[0].SetColor("_TintColor", color);
	}

	public virtual void Main()
	{
	}
}

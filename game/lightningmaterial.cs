/*
 * Animates a line between p1 and p2 as flickering lightning. Each material fades its tint alpha
 * over its own random cycle, then resetmat restores opaque white and picks a new cycle length.
 * While Score reports turbo, the line widens to 8 and the materials take purple-to-blue tints
 * instead of white.
 */
using System;
using UnityEngine;

[Serializable]
public class lightningmaterial : MonoBehaviour
{
	public float[] cycle;

	public float[] elapsed;

	public GameObject p1;

	public GameObject p2;

	public lightningmaterial()
	{
	}

	public virtual void Start()
	{
		// Arrays hold ten slots, one per material index, so the renderer may carry at most ten
		// materials.
		this.cycle = new float[10];
		this.elapsed = new float[10];
		for (int i = 0; i < this.renderer.materials.Length; i++)
		{
			this.cycle[i] = UnityEngine.Random.Range(0.01f, 1f);
			this.elapsed[i] = 0f;
		}
	}

	public virtual void Update()
	{
		Color color;
		Color[] colorArray = new Color[this.renderer.materials.Length];
		colorArray[0] = new Color(0.5f, 0f, 1f, 1f);
		colorArray[1] = new Color(0.6f, 0f, 0.9f, 1f);
		colorArray[2] = new Color(0.3f, 0f, 1f, 1f);
		colorArray[3] = new Color(0f, 0f, 1f, 1f);
		LineRenderer lineRenderer = (LineRenderer)GetComponent(typeof(LineRenderer));
		if (this.p1 != null && this.p2 != null)
		{
			lineRenderer.SetPosition(0, this.p1.transform.position);
			lineRenderer.SetPosition(1, this.p2.transform.position);
		}
		// Without ScoreGUI the endpoints still follow p1 and p2, but width and tints stay
		// unchanged.
		if (GameObject.Find("ScoreGUI") == null)
		{
			return;
		}
		Score score = (Score)GameObject.Find("ScoreGUI").GetComponent(typeof(Score));
		if (score.IsTurbo == 1)
		{
			lineRenderer.SetWidth(8f, 8f);
		}
		else
		{
			lineRenderer.SetWidth(1.5f, 1.5f);
		}
		for (int i = 0; i < this.renderer.materials.Length; i++)
		{
			color = this.renderer.materials[i].GetColor("_TintColor");
			if (score.IsTurbo != 1)
			{
				color = new Color(1f, 1f, 1f, color.a);
			}
			else
			{
				color = new Color(colorArray[i].r, colorArray[i].g, colorArray[i].b, color.a);
			}
			this.elapsed[i] = this.elapsed[i] + Time.deltaTime;
			if (this.elapsed[i] >= this.cycle[i])
			{
				// At cycle end the tint resets to opaque white, and the turbo colour is applied on
				// the following frame.
				this.resetmat(i);
			}
			else
			{
				if (color.a > 0f)
				{
					// Alpha drops by three times deltaTime over cycle, so a cycle of 0.6 fades out
					// in about 0.2 seconds and then stays clear until reset.
					color = color - new Color(0f, 0f, 0f, Time.deltaTime / this.cycle[i] * 3f);
				}
				this.renderer.materials[i].SetColor("_TintColor", color);
			}
		}
	}

	public virtual void resetmat(int index)
	{
		this.cycle[index] = UnityEngine.Random.Range(0.01f, 1f);
		this.renderer.materials[index].SetColor("_TintColor", new Color(1f, 1f, 1f, 1f));
		this.elapsed[index] = 0f;
	}

	public virtual void Main()
	{
	}
}

/*
 * At start, tints every material of the renderer a grey whose brightness is the object's z
 * position divided by 750, clamped to 0.1..1.
 */
using System;
using UnityEngine;

[Serializable]
public class GradientShading : MonoBehaviour
{
	private float ymin;

	private float ymax;

	public Color col;

	public virtual void Start()
	{
		ymin = 0f;
		ymax = 750f;
		// e.g. z 375 gives 0.5 grey; z below 75, including negative z, gives 0.1, and z of 750 or
		// more gives white.
		col = new Color(transform.position.z / (ymax - ymin), transform.position.z / (ymax - ymin), transform.position.z / (ymax - ymin), 1f);
		col.r = Mathf.Clamp(col.r, 0.1f, 1f);
		col.g = Mathf.Clamp(col.g, 0.1f, 1f);
		col.b = Mathf.Clamp(col.b, 0.1f, 1f);
		renderer.materials[0].SetColor("_Color", col);
		if (renderer.materials.Length > 1)
		{
			for (int i = 0; i < renderer.materials.Length; i++)
			{
				renderer.materials[i].SetColor("_Color", col);
			}
		}
	}

	public virtual void Update()
	{
	}
}

/*
 * Trigger that sends Die to any colliding object named jetL or jetR, except while Score on
 * ScoreGUI reports Loading as 1.
 */
using System;
using UnityEngine;

[Serializable]
public class laserbeamscript : MonoBehaviour
{
	public laserbeamscript()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerEnter(Collider Col)
	{
		Score score = (Score)GameObject.Find("ScoreGUI").GetComponent(typeof(Score));
		if (score.Loading == 1)
		{
			return;
		}
		if (Col.gameObject.name == "jetL" || Col.gameObject.name == "jetR")
		{
			Col.gameObject.SendMessage("Die");
		}
	}

	public virtual void Main()
	{
	}
}

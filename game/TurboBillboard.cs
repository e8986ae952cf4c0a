/*
 * Each frame, puts this object two units above the followed transform tr and copies the camera's
 * forward direction, so it stays parallel to the view like a billboard.
 */
using System;
using UnityEngine;

[Serializable]
public class TurboBillboard : MonoBehaviour
{
	public Camera cam;

	public Transform tr;

	private GameObject beam;

	private Score scorecnt;

	public TurboBillboard()
	{
	}

	public virtual void Start()
	{
		this.scorecnt = (Score)GameObject.Find("ScoreGUI").GetComponent(typeof(Score));
	}

	public virtual void Update()
	{
		base.transform.position = this.tr.position;
		Vector3 position = base.transform.position;
		position.y = position.y + 2f;
		base.transform.position = position;
		base.transform.forward = this.cam.transform.forward;
	}

	public virtual void Main()
	{
	}
}

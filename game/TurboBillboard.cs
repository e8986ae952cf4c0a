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
		this.scorecnt = (Score)UnityEngine.GameObject.Find("ScoreGUI").GetComponent(typeof(Score));
	}

	public virtual void Update()
	{
		// Follows tr, then sits 2 units above it. For example, tr at y=1 puts the billboard at
		// y=3.
		base.transform.position = this.tr.position;
		float num = base.transform.position.y + 2f;
		Vector3 vector3 = base.transform.position;
		num = num;
		vector3.y = num;
		Vector3 vector31 = vector3;
		vector3 = vector31;
		base.transform.position = vector31;
		// Copies the camera's forward so the quad always faces the view.
		base.transform.forward = ((Component)this.cam).transform.forward;
	}

	public virtual void Main()
	{
	}
}

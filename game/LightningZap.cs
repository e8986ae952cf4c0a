using System;
using UnityEngine;

[Serializable]
public class LightningZap : MonoBehaviour
{
	private ParticleSystem[] explosions;

	public virtual void Start()
	{
		// The explosion pool is cached once and refreshed in MakePoof when a destroyed entry is
		// found.
		explosions = global::UnityEngine.Object.FindObjectsOfType(typeof(ParticleSystem)) as ParticleSystem[];
	}

	public virtual void Enable()
	{
		ParticleSystem particleSystem = null;
		SphereCollider sphereCollider = null;
		particleSystem = ((GameObject)this.gameObject).GetComponent(typeof(ParticleSystem)) as ParticleSystem;
		particleSystem.Play();
		sphereCollider = ((Component)((GameObject)this.gameObject).collider).GetComponent(typeof(SphereCollider)) as SphereCollider;
		((Collider)sphereCollider).enabled = true;
	}

	public virtual void Disable()
	{
		ParticleSystem particleSystem = null;
		SphereCollider sphereCollider = null;
		particleSystem = ((GameObject)this.gameObject).GetComponent(typeof(ParticleSystem)) as ParticleSystem;
		particleSystem.Stop();
		sphereCollider = ((Component)((GameObject)this.gameObject).collider).GetComponent(typeof(SphereCollider)) as SphereCollider;
		if (sphereCollider != null)
		{
			((Collider)sphereCollider).enabled = false;
		}
	}

	public virtual void Update()
	{
	}

	public virtual void OnCollisionEnter(Collision Col)
	{
		Score score = null;
		// Layer 14 is set first so the same crate cannot score again before it is destroyed.
		if (((GameObject)((Collider)Col.collider).gameObject).layer == 10 || ((GameObject)((Collider)Col.collider).gameObject).layer == 15)
		{
			((GameObject)((Collider)Col.collider).gameObject).layer = 14;
			MakePoof((GameObject)((Collider)Col.collider).gameObject);
			score = global::UnityEngine.GameObject.Find("ScoreGUI").GetComponent(typeof(Score)) as Score;
			score.score = score.score + 1;
			score.charge = score.charge + 1;
		}
	}

	public virtual void MakePoof(GameObject Crate)
	{
		int num = default(int);
		ParticleSystem particleSystem = null;
		GameObject gameObject = null;
		Zap zap = null;
		gameObject = (GameObject)global::UnityEngine.Object.Instantiate(global::UnityEngine.GameObject.Find("LightningZap"));
		if (gameObject != null)
		{
			zap = gameObject.GetComponent(typeof(Zap)) as Zap;
			((Behaviour)zap).enabled = true;
			zap.coord1 = ((GameObject)this.gameObject).transform;
			zap.coord2 = Crate.transform.position;
		}
		num = 0;
		float num2;
		Vector3 val;
		System.Collections.IEnumerator enumerator = ((Array)explosions).GetEnumerator();
		// A null entry means a pooled system was destroyed; the whole list is fetched again.
		while (enumerator.MoveNext())
		{
			particleSystem = (ParticleSystem)enumerator.Current;
			if (particleSystem == null)
			{
				explosions = global::UnityEngine.Object.FindObjectsOfType(typeof(ParticleSystem)) as ParticleSystem[];
				break;
			}
		}
		System.Collections.IEnumerator enumerator2 = ((Array)explosions).GetEnumerator();
		// The first idle system on layer 12 is reused; if all are busy no explosion plays, but the
		// crate is still destroyed.
		while (enumerator2.MoveNext())
		{
			particleSystem = (ParticleSystem)enumerator2.Current;
			if (particleSystem.isPlaying)
			{
				continue;
			}
			if (((GameObject)((Component)particleSystem).gameObject).layer == 12)
			{
				num = 1;
				break;
			}
		}
		if (num != 0)
		{
			((Component)particleSystem).transform.position = Crate.transform.position;
			num2 = ((Component)particleSystem).transform.position.y + 2f;
			val = ((Component)particleSystem).transform.position;
			float num3;
			val.y = num3 = num2;
			Vector3 val2;
			((Component)particleSystem).transform.position = val2 = val;
			((GameObject)((Component)particleSystem).gameObject).transform.position = ((Component)particleSystem).transform.position;
			((GameObject)((Component)particleSystem).gameObject).audio.Play(0uL);
			particleSystem.Play();
		}
		global::UnityEngine.Object.Destroy(Crate);
	}
}

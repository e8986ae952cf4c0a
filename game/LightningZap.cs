/*
 * Drives a zap effect. Enable and Disable start or stop this object's particles and switch its
 * sphere collider. A collision with a layer 10 or 15 object adds one to Score's score and charge
 * and calls MakePoof. MakePoof clones the LightningZap object as an arc from this transform to the
 * crate. It then plays an idle layer 12 particle system and its sound two units above the crate,
 * and destroys the crate.
 */
using System;
using UnityEngine;

[Serializable]
public class LightningZap : MonoBehaviour
{
	private ParticleSystem[] explosions;

	public virtual void Start()
	{
		// Every particle system in the scene is cached here and rescanned in MakePoof.
		explosions = FindObjectsOfType(typeof(ParticleSystem)) as ParticleSystem[];
	}

	public virtual void Enable()
	{
		ParticleSystem particleSystem = GetComponent(typeof(ParticleSystem)) as ParticleSystem;
		particleSystem.Play();
		SphereCollider sphereCollider = collider.GetComponent(typeof(SphereCollider)) as SphereCollider;
		sphereCollider.enabled = true;
	}

	public virtual void Disable()
	{
		ParticleSystem particleSystem = GetComponent(typeof(ParticleSystem)) as ParticleSystem;
		particleSystem.Stop();
		SphereCollider sphereCollider = collider.GetComponent(typeof(SphereCollider)) as SphereCollider;
		if (sphereCollider != null)
		{
			sphereCollider.enabled = false;
		}
	}

	public virtual void Update()
	{
	}

	public virtual void OnCollisionEnter(Collision Col)
	{
		if (Col.collider.gameObject.layer == 10 || Col.collider.gameObject.layer == 15)
		{
			// Moving the object to layer 14 first stops a further contact with it from scoring
			// again before the Destroy at the end of MakePoof takes effect.
			Col.collider.gameObject.layer = 14;
			MakePoof(Col.collider.gameObject);
			Score score = GameObject.Find("ScoreGUI").GetComponent(typeof(Score)) as Score;
			score.score = score.score + 1;
			score.charge = score.charge + 1;
		}
	}

	public virtual void MakePoof(GameObject Crate)
	{
		int alreadyFound = 0;
		ParticleSystem particleSystem = null;
		GameObject zapObject = (GameObject)Instantiate(GameObject.Find("LightningZap"));
		if (zapObject != null)
		{
			Zap zap = zapObject.GetComponent(typeof(Zap)) as Zap;
			zap.enabled = true;
			zap.coord1 = transform;
			zap.coord2 = Crate.transform.position;
		}
		// A destroyed entry compares equal to null under Unity's object equality, so seeing one
		// rebuilds the whole cache.
		foreach (ParticleSystem found in explosions)
		{
			particleSystem = found;
			if (particleSystem == null)
			{
				explosions = FindObjectsOfType(typeof(ParticleSystem)) as ParticleSystem[];
				break;
			}
		}
		// Takes the first cached system on layer 12 that is not playing; if none is idle, no
		// explosion plays, but the crate is still destroyed.
		foreach (ParticleSystem found in explosions)
		{
			particleSystem = found;
			if (particleSystem.isPlaying)
			{
				continue;
			}
			if (particleSystem.gameObject.layer == 12)
			{
				alreadyFound = 1;
				break;
			}
		}
		if (alreadyFound != 0)
		{
			particleSystem.transform.position = Crate.transform.position;
			Vector3 position = particleSystem.transform.position;
			position.y += 2f;
			particleSystem.transform.position = position;
			particleSystem.gameObject.transform.position = particleSystem.transform.position;
			particleSystem.gameObject.audio.Play();
			particleSystem.Play();
		}
		Destroy(Crate);
	}
}

/*
 * Moves an object around a rectangle on the XZ plane spanned by startpos and endpos, where each
 * Vector2's y stands for world z, bouncing off its edges at a random speed and direction chosen in
 * Start. On trigger contact with a layer 9 object, it makes that object's rigidbody non-kinematic
 * when IsTurbo is 0. When IsTurbo is 1, it plays the BadExplosion particles here, destroys itself
 * and sends ResetTurbo to ScoreGUI. Contacts are ignored while Score.Loading is 1.
 */
using System;
using UnityEngine;

[Serializable]
public class GrinderScript : MonoBehaviour
{
	public Vector2 startpos;

	public Vector2 endpos;

	public float minspeed;

	public float maxspeed;

	public float speed;

	public Vector2 velocity;

	public virtual void Start()
	{
		Vector3 position = transform.position;
		position.x = startpos.x;
		transform.position = position;
		position = transform.position;
		position.z = startpos.y;
		transform.position = position;
		speed = UnityEngine.Random.Range(minspeed, maxspeed);
		velocity.x = UnityEngine.Random.Range(-1f, 1f);
		velocity.y = UnityEngine.Random.Range(-1f, 1f);
		velocity.Normalize();
		// Normalize leaves a zero vector at zero, so the draw repeats until it has a direction;
		// scaling by speed then makes its length exactly speed.
		while (velocity == Vector2.zero)
		{
			velocity.x = UnityEngine.Random.Range(-1f, 1f);
			velocity.y = UnityEngine.Random.Range(-1f, 1f);
			velocity.Normalize();
		}
		velocity *= speed;
	}

	public virtual void Update()
	{
		// Each axis is tested against where the next step would land, and the component is flipped
		// before moving; e.g. x 9.9, vx 10, dt 0.02 and a max x of 10 would land at 10.1, so vx
		// becomes -10 and x moves to 9.7.
		if (transform.position.x + Time.deltaTime * velocity.x < Mathf.Min(startpos.x, endpos.x))
		{
			velocity.x = velocity.x * -1f;
		}
		if (transform.position.x + Time.deltaTime * velocity.x > Mathf.Max(startpos.x, endpos.x))
		{
			velocity.x = velocity.x * -1f;
		}
		if (transform.position.z + Time.deltaTime * velocity.y < Mathf.Min(startpos.y, endpos.y))
		{
			velocity.y = velocity.y * -1f;
		}
		if (transform.position.z + Time.deltaTime * velocity.y > Mathf.Max(startpos.y, endpos.y))
		{
			velocity.y = velocity.y * -1f;
		}
		Vector3 position = transform.position;
		position.x += Time.deltaTime * velocity.x;
		transform.position = position;
		position = transform.position;
		position.z += Time.deltaTime * velocity.y;
		transform.position = position;
		position = transform.position;
		// The height is pinned to 0 on every frame.
		position.y = 0;
		transform.position = position;
	}

	public virtual void OnTriggerEnter(Collider Col)
	{
		Score score = GameObject.Find("ScoreGUI").GetComponent(typeof(Score)) as Score;
		if (score.Loading == 1)
		{
			return;
		}
		// Without turbo, a touched layer 9 object is handed to physics by turning off isKinematic.
		if (Col.gameObject.layer == 9)
		{
			if (score.IsTurbo == 0)
			{
				Col.gameObject.rigidbody.isKinematic = false;
			}
		}
		if (score.IsTurbo == 1)
		{
			if (Col.gameObject.layer == 9)
			{
				ParticleSystem particleSystem = GameObject.Find("BadExplosion").GetComponent(typeof(ParticleSystem)) as ParticleSystem;
				if (particleSystem != null)
				{
					particleSystem.transform.position = transform.position;
					Vector3 position = particleSystem.transform.position;
					position.y += 2f;
					particleSystem.transform.position = position;
					particleSystem.Play();
					particleSystem.audio.Play();
					Destroy(this.gameObject);
					score.gameObject.SendMessage("ResetTurbo");
				}
			}
		}
	}
}

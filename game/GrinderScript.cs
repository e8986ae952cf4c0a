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
		// The grinder starts at startpos, with startpos.y used as the world z coordinate.
		float num = startpos.x;
		Vector3 position = ((GameObject)this.gameObject).transform.position;
		float num2;
		position.x = num2 = num;
		Vector3 val;
		((GameObject)this.gameObject).transform.position = val = position;
		num = startpos.y;
		position = ((GameObject)this.gameObject).transform.position;
		float num3;
		position.z = num3 = num;
		Vector3 val2;
		((GameObject)this.gameObject).transform.position = val2 = position;
		speed = global::UnityEngine.Random.Range(minspeed, maxspeed);
		velocity.x = global::UnityEngine.Random.Range(-1f, 1f);
		velocity.y = global::UnityEngine.Random.Range(-1f, 1f);
		// Normalize on a zero vector leaves it zero, so the loop redraws until a direction exists.
		velocity.Normalize();
		while (velocity == Vector2.zero)
		{
			velocity.x = global::UnityEngine.Random.Range(-1f, 1f);
			velocity.y = global::UnityEngine.Random.Range(-1f, 1f);
			velocity.Normalize();
		}
		// Velocity becomes a unit direction times a speed drawn from minspeed..maxspeed.
		velocity *= speed;
	}

	public virtual void Update()
	{
		// Each axis is checked against the box spanned by startpos and endpos before moving, so
		// the grinder bounces off the edge instead of crossing it; the order of startpos and
		// endpos does not matter.
		if (((GameObject)this.gameObject).transform.position.x + global::UnityEngine.Time.deltaTime * velocity.x < global::UnityEngine.Mathf.Min(startpos.x, endpos.x))
		{
			velocity.x = velocity.x * -1f;
		}
		if (((GameObject)this.gameObject).transform.position.x + global::UnityEngine.Time.deltaTime * velocity.x > global::UnityEngine.Mathf.Max(startpos.x, endpos.x))
		{
			velocity.x = velocity.x * -1f;
		}
		if (((GameObject)this.gameObject).transform.position.z + global::UnityEngine.Time.deltaTime * velocity.y < global::UnityEngine.Mathf.Min(startpos.y, endpos.y))
		{
			velocity.y = velocity.y * -1f;
		}
		if (((GameObject)this.gameObject).transform.position.z + global::UnityEngine.Time.deltaTime * velocity.y > global::UnityEngine.Mathf.Max(startpos.y, endpos.y))
		{
			velocity.y = velocity.y * -1f;
		}
		float num = ((GameObject)this.gameObject).transform.position.x + global::UnityEngine.Time.deltaTime * velocity.x;
		Vector3 position = ((GameObject)this.gameObject).transform.position;
		float num2;
		position.x = num2 = num;
		Vector3 val;
		((GameObject)this.gameObject).transform.position = val = position;
		num = ((GameObject)this.gameObject).transform.position.z + global::UnityEngine.Time.deltaTime * velocity.y;
		position = ((GameObject)this.gameObject).transform.position;
		float num3;
		position.z = num3 = num;
		Vector3 val2;
		((GameObject)this.gameObject).transform.position = val2 = position;
		// Height is pinned to y 0 every frame.
		int num4 = 0;
		position = ((GameObject)this.gameObject).transform.position;
		float num5;
		position.y = num5 = num4;
		Vector3 val3;
		((GameObject)this.gameObject).transform.position = val3 = position;
	}

	public virtual void OnTriggerEnter(Collider Col)
	{
		Score score = global::UnityEngine.GameObject.Find("ScoreGUI").GetComponent(typeof(Score)) as Score;
		// Collisions are ignored while the score object reports loading.
		if (score.Loading == 1)
		{
			return;
		}
		// Without turbo, a layer 9 body becomes non-kinematic so physics takes over.
		if (((GameObject)((Collider)Col).gameObject).layer == 9)
		{
			if (score.IsTurbo == 0)
			{
				((GameObject)((Component)Col).gameObject).rigidbody.isKinematic = false;
			}
		}
		if (score.IsTurbo == 1)
		{
			if (((GameObject)((Collider)Col).gameObject).layer == 9)
			{
				ParticleSystem particleSystem = global::UnityEngine.GameObject.Find("BadExplosion").GetComponent(typeof(ParticleSystem)) as ParticleSystem;
				// The grinder is destroyed and turbo reset only if BadExplosion has a particle
				// system; otherwise the hit does nothing more.
				if (particleSystem != null)
				{
					((Component)particleSystem).transform.position = ((GameObject)this.gameObject).transform.position;
					float num = ((Component)particleSystem).transform.position.y + 2f;
					Vector3 position = ((Component)particleSystem).transform.position;
					float num2;
					position.y = num2 = num;
					Vector3 val;
					((Component)particleSystem).transform.position = val = position;
					particleSystem.Play();
					((Component)particleSystem).audio.Play();
					global::UnityEngine.Object.Destroy(this.gameObject);
					((Component)score).gameObject.SendMessage("ResetTurbo");
				}
			}
		}
	}
}

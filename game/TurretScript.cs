/*
 * Turret that turns each frame relative to the object named CamTarget and fires one projectile at
 * it every shootdelay seconds while it is closer than radius. Shoot reads the Score on ScoreGUI to
 * skip firing while dead or loading, and plays the turret sound at half the menu sound level. On
 * trigger contact it kills objects named jetL or jetR, and handles layer 9 objects differently
 * depending on whether Score reports turbo.
 */
using System;
using UnityEngine;

[Serializable]
public class TurretScript : MonoBehaviour
{
	public float radius;

	public float shootdelay;

	public GameObject projectile;

	private float lastshot;

	public float projspeed;

	public TurretScript()
	{
		this.projspeed = 12f;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		GameObject camTarget = GameObject.Find("CamTarget");
		if (camTarget == null)
		{
			return;
		}
		// The direction points from the target to the turret; zeroing y and reassigning keeps the
		// turret level, turning only about the vertical axis.
		base.transform.forward = base.transform.position - camTarget.transform.position;
		Vector3 forward = base.transform.forward;
		forward.y = 0f;
		base.transform.forward = forward;
		if ((camTarget.transform.position - base.transform.position).magnitude >= this.radius)
		{
			return;
		}
		// The timer only advances in range and keeps its value when the target leaves, so with
		// shootdelay 1 and 0.8 stored, a returning target is fired on after 0.2 more seconds.
		this.lastshot = this.lastshot + Time.deltaTime;
		if (this.lastshot > this.shootdelay)
		{
			this.lastshot = 0f;
			this.Shoot(camTarget);
		}
	}

	public virtual void Shoot(GameObject P)
	{
		Score score = (Score)GameObject.Find("ScoreGUI").GetComponent(typeof(Score));
		if (score.dead == 1 || score.Loading == 1)
		{
			return;
		}
		if (this.projectile == null)
		{
			return;
		}
		GameObject shot = (GameObject)Instantiate(this.projectile);
		ProjectileScript projectileScript = (ProjectileScript)shot.GetComponent(typeof(ProjectileScript));
		if (projectileScript == null)
		{
			return;
		}
		Transform shootaim = base.transform.Find("shootaim");
		shot.transform.position = shootaim.position;
		// Aim is taken from the turret's own position, not from shootaim.
		projectileScript.dir = Vector3.Normalize(P.transform.position - base.transform.position);
		projectileScript.speed = this.projspeed;
		GameObject guiControl = GameObject.Find("GUIControl");
		MainMenuGUI mainMenuGUI = null;
		if (guiControl != null)
		{
			mainMenuGUI = (MainMenuGUI)guiControl.GetComponent(typeof(MainMenuGUI));
			if (mainMenuGUI != null)
			{
				// Without GUIControl or its MainMenuGUI the previous volume is kept.
				this.audio.volume = mainMenuGUI.GetSoundLevel() * 0.5f;
			}
		}
		this.audio.Play();
	}

	public virtual void OnTriggerEnter(Collider Col)
	{
		Score score = (Score)GameObject.Find("ScoreGUI").GetComponent(typeof(Score));
		ParticleSystem particleSystem = (ParticleSystem)GameObject.Find("BadExplosion").GetComponent(typeof(ParticleSystem));
		if (score.Loading == 1)
		{
			return;
		}
		if (Col.gameObject.name == "jetL" || Col.gameObject.name == "jetR")
		{
			if (particleSystem != null)
			{
				particleSystem.transform.position = base.transform.position;
				particleSystem.Play();
			}
			Col.gameObject.SendMessage("Die");
		}
		if (score.Loading == 1)
		{
			return;
		}
		// Outside turbo, a layer 9 contact stops being kinematic, handing its motion to physics.
		if (Col.gameObject.layer == 9 && score.IsTurbo == 0)
		{
			Col.rigidbody.isKinematic = false;
		}
		// In turbo, a layer 9 contact destroys this turret instead, showing the explosion two
		// units above it and sending ResetTurbo to the Score object.
		if (score.IsTurbo == 1 && Col.gameObject.layer == 9 && particleSystem != null)
		{
			particleSystem.transform.position = base.gameObject.transform.position;
			Vector3 position = particleSystem.transform.position;
			position.y += 2f;
			particleSystem.transform.position = position;
			particleSystem.Play();
			particleSystem.audio.Play();
			Destroy(base.gameObject);
			score.gameObject.SendMessage("ResetTurbo");
		}
	}

	public virtual void Main()
	{
	}
}

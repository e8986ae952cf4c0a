/*
 * Turret that turns each frame relative to the object named CamTarget and, while it is within
 * radius, fires a fan of three projectiles every shootdelay seconds. Firing is skipped while Score
 * on ScoreGUI reports dead or loading. Each volley plays the turret sound at half the menu sound
 * level. Trigger contacts kill objects named jetL or jetR; layer 9 contacts are released to
 * physics, or during turbo destroy the turret and reset turbo.
 */
using System;
using UnityEngine;

[Serializable]
public class TurretTripleScript : MonoBehaviour
{
	public float radius;

	public float shootdelay;

	public GameObject projectile;

	private float lastshot;

	public float projspeed;

	public TurretTripleScript()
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
		// Forward points from the target to the turret; clearing y and reassigning keeps the
		// turret upright, rotating only around the vertical axis.
		base.transform.forward = base.transform.position - camTarget.transform.position;
		Vector3 forward = base.transform.forward;
		forward.y = 0f;
		base.transform.forward = forward;
		if ((camTarget.transform.position - base.transform.position).magnitude >= this.radius)
		{
			return;
		}
		// The timer only accumulates while the target is in range and is not cleared when it
		// leaves, so time already stored counts toward the next volley.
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
		GameObject shot1 = (GameObject)Instantiate(this.projectile);
		GameObject shot2 = (GameObject)Instantiate(this.projectile);
		ProjectileScript projectileScript = (ProjectileScript)shot.GetComponent(typeof(ProjectileScript));
		ProjectileScript projectileScript1 = (ProjectileScript)shot1.GetComponent(typeof(ProjectileScript));
		ProjectileScript projectileScript2 = (ProjectileScript)shot2.GetComponent(typeof(ProjectileScript));
		// All three copies already exist at this point; if any lacks ProjectileScript, none gets a
		// direction or speed and no sound plays.
		if (projectileScript == null || projectileScript1 == null || projectileScript2 == null)
		{
			return;
		}
		Transform shootaim = base.transform.Find("shootaim");
		// Without a shootaim child, the shots keep the position Instantiate gave them.
		if (shootaim != null)
		{
			shot.transform.position = shootaim.position;
			shot1.transform.position = shootaim.position;
			shot2.transform.position = shootaim.position;
		}
		// Aim is measured from the turret's own position, not from shootaim.
		projectileScript.dir = Vector3.Normalize(P.transform.position - base.transform.position);
		projectileScript1.dir = Vector3.Normalize(P.transform.position - base.transform.position);
		// Side shots rotate the centre direction 30 and -30 degrees about world y: a target along
		// +Z gives (0.5, 0, 0.866) and (-0.5, 0, 0.866) beside (0, 0, 1).
		projectileScript1.dir = Quaternion.Euler(0f, 30f, 0f) * projectileScript1.dir;
		projectileScript2.dir = Vector3.Normalize(P.transform.position - base.transform.position);
		projectileScript2.dir = Quaternion.Euler(0f, -30f, 0f) * projectileScript2.dir;
		projectileScript.speed = this.projspeed;
		projectileScript1.speed = this.projspeed;
		projectileScript2.speed = this.projspeed;
		GameObject guiControl = GameObject.Find("GUIControl");
		MainMenuGUI mainMenuGUI = null;
		if (guiControl != null)
		{
			mainMenuGUI = (MainMenuGUI)guiControl.GetComponent(typeof(MainMenuGUI));
			if (mainMenuGUI != null)
			{
				// Half the menu sound level; without GUIControl or MainMenuGUI the existing volume
				// stays.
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
		// The explosion plays at the turret's own height here, while the turbo case below raises
		// it by two units.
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
		if (Col.gameObject.layer == 9 && score.IsTurbo == 0)
		{
			Col.rigidbody.isKinematic = false;
		}
		// Turbo contact with layer 9 destroys this turret and sends ResetTurbo to the Score
		// object.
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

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
		GameObject gameObject = GameObject.Find("CamTarget");
		if (gameObject == null)
		{
			return;
		}
		// Faces away from CamTarget along the ground plane. Only yaw changes.
		base.transform.forward = base.transform.position - gameObject.transform.position;
		int num = 0;
		Vector3 vector3 = base.transform.forward;
		float single = (float)num;
		vector3.y = single;
		Vector3 vector31 = vector3;
		vector3 = vector31;
		base.transform.forward = vector31;
		// Beyond radius no shot is timed. The accumulated time is kept for later.
		if ((gameObject.transform.position - base.transform.position).magnitude >= this.radius)
		{
			return;
		}
		this.lastshot = this.lastshot + Time.deltaTime;
		// Fires once the summed frame time passes shootdelay, then restarts from zero.
		if (this.lastshot > this.shootdelay)
		{
			this.lastshot = 0f;
			this.Shoot(gameObject);
		}
	}

	public virtual void Shoot(GameObject P)
	{
		Score component = (Score)GameObject.Find("ScoreGUI").GetComponent(typeof(Score));
		if (component.dead == 1 || component.Loading == 1)
		{
			return;
		}
		if (this.projectile == null)
		{
			return;
		}
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(this.projectile);
		GameObject gameObject1 = (GameObject)UnityEngine.Object.Instantiate(this.projectile);
		GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(this.projectile);
		ProjectileScript projectileScript = (ProjectileScript)gameObject.GetComponent(typeof(ProjectileScript));
		ProjectileScript projectileScript1 = (ProjectileScript)gameObject1.GetComponent(typeof(ProjectileScript));
		ProjectileScript projectileScript2 = (ProjectileScript)gameObject2.GetComponent(typeof(ProjectileScript));
		if (projectileScript == null || projectileScript1 == null || projectileScript2 == null)
		{
			return;
		}
		Transform transforms = base.transform.Find("shootaim");
		// Without shootaim, all three shots keep their spawn position.
		if (transforms != null)
		{
			gameObject.transform.position = transforms.position;
			gameObject1.transform.position = transforms.position;
			gameObject2.transform.position = transforms.position;
		}
		projectileScript.dir = Vector3.Normalize(P.transform.position - base.transform.position);
		projectileScript1.dir = Vector3.Normalize(P.transform.position - base.transform.position);
		// The side shots turn 30 degrees each way about world up, making a 60 degree fan around
		// the centre shot.
		projectileScript1.dir = Quaternion.Euler(0f, 30f, 0f) * projectileScript1.dir;
		projectileScript2.dir = Vector3.Normalize(P.transform.position - base.transform.position);
		projectileScript2.dir = Quaternion.Euler(0f, -30f, 0f) * projectileScript2.dir;
		projectileScript.speed = this.projspeed;
		projectileScript1.speed = this.projspeed;
		projectileScript2.speed = this.projspeed;
		GameObject gameObject3 = GameObject.Find("GUIControl");
		MainMenuGUI mainMenuGUI = null;
		if (gameObject3 != null)
		{
			mainMenuGUI = (MainMenuGUI)gameObject3.GetComponent(typeof(MainMenuGUI));
			if (mainMenuGUI != null)
			{
				this.audio.volume = mainMenuGUI.GetSoundLevel() * 0.5f;
			}
		}
		this.audio.Play();
	}

	public virtual void OnTriggerEnter(Collider Col)
	{
		Score component = (Score)GameObject.Find("ScoreGUI").GetComponent(typeof(Score));
		ParticleSystem particleSystem = (ParticleSystem)GameObject.Find("BadExplosion").GetComponent(typeof(ParticleSystem));
		if (component.Loading == 1)
		{
			return;
		}
		// Any jet contact kills the player, even in turbo.
		if (Col.gameObject.name == "jetL" || Col.gameObject.name == "jetR")
		{
			if (particleSystem != null)
			{
				particleSystem.transform.position = base.transform.position;
				particleSystem.Play();
			}
			Col.gameObject.SendMessage("Die");
		}
		if (component.Loading == 1)
		{
			return;
		}
		// Outside turbo, a layer 9 body is made non-kinematic so it reacts to physics.
		if (Col.gameObject.layer == 9 && component.IsTurbo == 0)
		{
			Col.rigidbody.isKinematic = false;
		}
		// Ramming in turbo: the explosion is raised 2 units and plays with sound, the turret is
		// destroyed, and turbo is reset.
		if (component.IsTurbo == 1 && Col.gameObject.layer == 9 && particleSystem != null)
		{
			particleSystem.transform.position = base.gameObject.transform.position;
			float single = particleSystem.transform.position.y + 2f;
			Vector3 vector3 = particleSystem.transform.position;
			single = single;
			vector3.y = single;
			Vector3 vector31 = vector3;
			vector3 = vector31;
			particleSystem.transform.position = vector31;
			particleSystem.Play();
			particleSystem.audio.Play();
			UnityEngine.Object.Destroy(base.gameObject);
			((Component)component).gameObject.SendMessage("ResetTurbo");
		}
	}

	public virtual void Main()
	{
	}
}

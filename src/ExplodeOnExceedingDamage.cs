/*
 * Keeps a damage budget for the object it is on. Each ApplyDamage message lowers damageQuota and
 * then checks whether the object is finished. When the quota reaches zero or below, the explosion
 * spawns once. The player aircraft then get an ExplodeAircraft message; any other object is
 * destroyed, and the wreck and fire prefabs that are set appear in its place.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class ExplodeOnExceedingDamage : MonoBehaviour
{
	public GameObject explosion;
	public GameObject smoke;
	public int damageQuota;
	public GameObject destroyedObject;
	public GameObject destroyedFireObject;
	private GameObject smokeGen;
	private bool objectHit;
	private bool exploded;

	public virtual void Start()
	{
		objectHit = false;
	}

	public virtual void Update()
	{
	}

	public virtual void OnCollisionEnter(Collision collide)
	{
	}

	public virtual void ApplyDamage(int damage)
	{
		Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Applying ", damage), " Damage to "), gameObject.name));
		// With a quota of 100 and hits of 40, the quota goes 60, 20, then -20, so the third hit is
		// fatal.
		damageQuota -= damage;
		checkForTerminalDamage();
	}

	public virtual void checkForTerminalDamage()
	{
		// Zero counts as destroyed. Only the first hit that reaches it explodes; the player
		// aircraft is destroyed by its own ExplodeAircraft, the others at the end of the frame.
		if (damageQuota <= 0 && !exploded)
		{
			exploded = true;
			if ((explosion != null))
			{
				UnityEngine.Object.Instantiate(explosion, transform.position, transform.rotation);
			}
			if (gameObject.name == "a1skyraider" || gameObject.name == "a10e")
			{
				gameObject.SendMessage("ExplodeAircraft");
			}
			else
			{
				UnityEngine.Object.Destroy(gameObject);
				// The wreck prefabs take the transform of the object that was just destroyed,
				// which can still be read until the deferred destroy runs.
				if ((destroyedObject != null))
				{
					UnityEngine.Object.Instantiate(destroyedObject, transform.position, transform.rotation);
				}
				if ((destroyedFireObject != null))
				{
					UnityEngine.Object.Instantiate(destroyedFireObject, transform.position, transform.rotation);
				}
			}
		}
		else if (gameObject.name == "a1skyraider")
		{
			// The skyraider gets SmokeOn on every hit it survives, and also on any hit that
			// arrives after it has exploded.
			gameObject.SendMessage("SmokeOn");
		}
	}

	public virtual void Main()
	{
	}
}

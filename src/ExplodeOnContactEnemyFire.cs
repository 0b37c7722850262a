/*
 * Makes the owning projectile explode when it hits something, and passes its damage on when the
 * target is a player aircraft.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class ExplodeOnContactEnemyFire : MonoBehaviour
{
	public GameObject explosion;
	public int damage;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnCollisionEnter(Collision collide)
	{
		// Bombs and missiles do nothing when they touch the two player aircraft, so they don't
		// explode against them.
		if (gameObject.name == "maverick" || gameObject.name == "mk82Bomb")
		{
			if (collide.transform.name == "a10e" || collide.transform.name == "a1skyraider")
			{
				return;
			}
		}
		// Touching water does nothing, so the projectile keeps going.
		if ((collide.gameObject.name != "water"))
		{
			if ((explosion != null))
			{
				UnityEngine.Object.Instantiate(explosion, transform.position, transform.rotation);
			}
			UnityEngine.Object.Destroy(gameObject);
			// Destroy only takes effect at the end of the frame, so the damage message still goes
			// out from here.
			if (collide.transform.name == "a10e" || collide.transform.name == "a1skyraider")
			{
				collide.transform.SendMessage("ApplyDamage", damage);
			}
		}
	}

	public virtual void Main()
	{
	}
}

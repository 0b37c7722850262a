/*
 * Gives an object hit points. ApplyDamage, which other scripts reach by SendMessage, lowers
 * damageQuota and checks it. The first time the quota is at or below zero, the object is destroyed
 * and explosion, wreck and fire objects are spawned at its position and rotation.
 */
using System;
using UnityEngine;

[Serializable]
public class AircraftDamage : MonoBehaviour
{
	public GameObject explosion;
	public GameObject smoke;
	public int damageQuota;
	public GameObject destroyedObject;
	public GameObject destroyedFireObject;
	public GameObject flame;
	private bool objectHit;
	private bool exploded;

	public virtual void Start()
	{
		this.objectHit = false;
	}

	public virtual void Update()
	{
	}

	public virtual void OnCollisionEnter(Collision collide)
	{
	}

	public virtual void ApplyDamage(int damage)
	{
		// The quota has no lower bound: 10000 damage on a quota of 50 leaves -9950, which still
		// counts as destroyed.
		this.damageQuota -= damage;
		this.checkForTerminalDamage();
	}

	public virtual void checkForTerminalDamage()
	{
		// Only the first hit that reaches zero explodes, though the destroy waits for the frame end.
		if (this.damageQuota <= 0 && !this.exploded)
		{
			this.exploded = true;
			UnityEngine.Object.Instantiate(this.explosion, this.transform.position, this.transform.rotation);
			UnityEngine.Object.Destroy(this.gameObject);
			UnityEngine.Object.Instantiate(this.destroyedObject, this.transform.position, this.transform.rotation);
			UnityEngine.Object.Instantiate(this.destroyedFireObject, this.transform.position, this.transform.rotation);
		}
		else
		{
			this.objectHit = true;
		}
	}
}

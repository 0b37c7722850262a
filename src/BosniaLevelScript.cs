/*
 * Gives an object hit points. ApplyDamage lowers damageQuota, and the first time it reaches zero
 * or below, the object is destroyed and an explosion, a wreck and a fire object are spawned at its
 * position and rotation. The spawned fire object is kept in smokeGen.
 */
using System;
using UnityEngine;

[Serializable]
public class BosniaLevelScript : MonoBehaviour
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
		// Overkill is not clamped, so the quota can go far below zero.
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
			this.smokeGen = (GameObject)UnityEngine.Object.Instantiate(this.destroyedFireObject, this.transform.position, this.transform.rotation);
		}
		else
		{
			this.objectHit = true;
		}
	}
}

/*
 * Each ApplyDamage call lowers damageQuota. On every hit that leaves it at or below zero,
 * ExplodeAircraft is sent to this object's components; otherwise the smoke and fire emitters are
 * enabled once their thresholds are passed.
 */
using System;
using UnityEngine;

[Serializable]
public class AircraftDamageSkyRaiderAA : MonoBehaviour
{
	public GameObject explosion;
	private GameObject smokeGen;
	public int damageQuota;
	public GameObject destroyedObject;
	public GameObject destroyedFireObject;
	public GameObject flame;
	public int smokeLevel;
	public int fireLevel;
	private bool objectHit;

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
		this.damageQuota -= damage;
		this.checkForTerminalDamage();
	}

	public virtual void checkForTerminalDamage()
	{
		if (this.damageQuota <= 0)
		{
			this.transform.SendMessage("ExplodeAircraft");
		}
		else
		{
			// Both checks are strict: a quota exactly equal to smokeLevel does not smoke yet.
			if (this.damageQuota < this.smokeLevel)
			{
				this.flame.transform.FindChild("Smoke").particleEmitter.enabled = true;
			}
			if (this.damageQuota < this.fireLevel)
			{
				this.flame.transform.FindChild("OuterCore").particleEmitter.enabled = true;
			}
		}
	}
}

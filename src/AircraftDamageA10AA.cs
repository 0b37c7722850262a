/*
 * Tracks an aircraft's hit points and shows its damage. The Smoke and OuterCore emitters under
 * flame switch on as damageQuota falls below smokeLevel and fireLevel. At zero or below,
 * ExplodeAircraft is sent to the components on this object.
 */
using System;
using UnityEngine;

[Serializable]
public class AircraftDamageA10AA : MonoBehaviour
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
			// Example: with smokeLevel 60, fireLevel 30 and a quota of 40, only the smoke turns
			// on.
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

using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class ExplodeOnExceedingDamageDirectHits : MonoBehaviour
{
	public GameObject explosion;
	public GameObject smoke;
	public int directHitDamageQuota;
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

	/// <summary>
	/// This quota is separate and is fed only by ApplyDirectHitDamage messages. This class has no
	/// ApplyDamage.
	/// </summary>
	public virtual void ApplyDirectHitDamage(int damage)
	{
		Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Applying DIRECT HIT ", damage), " Damage to "), gameObject.name));
		directHitDamageQuota -= damage;
		checkForTerminalDamage();
	}

	public virtual void checkForTerminalDamage()
	{
		// Unlike ExplodeOnExceedingDamage, the owner is always destroyed here, whatever its name.
		// Only the first hit that reaches zero explodes; later hits in the same frame find the
		// object still there until its deferred destroy.
		if (directHitDamageQuota <= 0 && !exploded)
		{
			exploded = true;
			if ((explosion != null))
			{
				UnityEngine.Object.Instantiate(explosion, transform.position, transform.rotation);
			}
			// Destroy is deferred, so position and rotation stay readable for the wreck and fire
			// spawns.
			UnityEngine.Object.Destroy(gameObject);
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

	public virtual void Main()
	{
	}
}

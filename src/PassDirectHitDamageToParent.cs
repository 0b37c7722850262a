/*
 * Relays ApplyDirectHitDamage calls to its parent, so hits on this child reach the parent's
 * handlers.
 */
using System;
using UnityEngine;

[Serializable]
public class PassDirectHitDamageToParent : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void ApplyDirectHitDamage(int damage)
	{
		transform.parent.transform.SendMessage("ApplyDirectHitDamage", damage);
	}
}

/*
 * Forwards any damage it receives to its direct parent's components through SendMessage.
 */
using System;
using UnityEngine;

[Serializable]
public class ApplyDamageToParent : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void ApplyDamage(int damage)
	{
		this.gameObject.transform.parent.SendMessage("ApplyDamage", damage);
	}
}

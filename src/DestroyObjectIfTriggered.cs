/*
 * When a collider tagged Tank enters this trigger, sends 10000 damage to destroyObject; with
 * finishGame set, it also calls endGameFailedEvent on the Main Camera object.
 */
using System;
using UnityEngine;

[Serializable]
public class DestroyObjectIfTriggered : MonoBehaviour
{
	public GameObject destroyObject;
	public bool finishGame;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Tank" && this.destroyObject != null)
		{
			this.destroyObject.SendMessage("ApplyDamage", 10000);
			if (this.finishGame)
			{
				GameObject.Find("Main Camera").SendMessage("endGameFailedEvent");
			}
		}
	}
}

/*
 * Drops a carried object. detachFromParent frees it from its parent and gives it physics and a
 * launch speed; Update then enables its collider armTime seconds after the drop.
 */
using System;
using UnityEngine;

[Serializable]
public class DetachOnCommand : MonoBehaviour
{
	/// <summary>
	/// Time of the drop. 0 means the object has not been dropped yet.
	/// </summary>
	private float launchTime;
	public int armTime;
	public GameObject droppingObject;
	public int movSpeed;

	public DetachOnCommand()
	{
		this.armTime = 1000;
		this.movSpeed = 30;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// armTime defaults to 1000 seconds, so unless it is changed the collider effectively stays
		// off.
		if (this.launchTime != 0 && Time.time - this.launchTime > this.armTime)
		{
			this.gameObject.collider.enabled = true;
		}
	}

	public virtual void detachFromParent()
	{
		this.movSpeed = (int)((aircraftControlOpenSeaWithThrottle)GameObject.Find("a10e").GetComponent(typeof(aircraftControlOpenSeaWithThrottle))).speed;
		this.gameObject.transform.rotation = this.gameObject.transform.parent.rotation;
		this.gameObject.transform.parent = null;
		// The current velocity's sideways and vertical parts are kept in local space, and the
		// forward part is replaced with -movSpeed, which is the a10e aircraft's speed truncated to
		// whole units.
		Vector3 velocity = this.gameObject.transform.InverseTransformDirection(this.rigidbody.velocity);
		velocity.z = -this.movSpeed;
		this.gameObject.transform.rigidbody.isKinematic = false;
		this.gameObject.transform.rigidbody.velocity = this.gameObject.transform.TransformDirection(velocity);
		this.gameObject.transform.rigidbody.useGravity = true;
		this.launchTime = Time.time;
	}
}

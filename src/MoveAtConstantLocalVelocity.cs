/*
 * Moves its object each frame by the three velocities along its own axes, scaled by frame time.
 */
using System;
using UnityEngine;

[Serializable]
public class MoveAtConstantLocalVelocity : MonoBehaviour
{
	public float xVel;
	public float yVel;
	public float zVel;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		transform.Translate(new Vector3(xVel,yVel,zVel) * Time.deltaTime , Space.Self);
	}
}

/*
 * Spins its object every frame at the given degrees per second around x, y and z, 10 each by
 * default.
 */
using System;
using UnityEngine;

[Serializable]
public class chamferbox : MonoBehaviour
{
	public float xRotateSpeed = 10;
	public float yRotateSpeed = 10;
	public float zRotateSpeed = 10;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		transform.Rotate(xRotateSpeed * Time.deltaTime,yRotateSpeed * Time.deltaTime,zRotateSpeed * Time.deltaTime);
	}
}

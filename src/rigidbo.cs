/*
 * Its Start and Update are empty, so it does nothing at run time.
 */
using System;
using UnityEngine;

[Serializable]
public class rigidbo : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}
}

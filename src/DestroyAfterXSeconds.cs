/*
 * Destroys its game object delay whole seconds after Start runs.
 */
using System;
using UnityEngine;

[Serializable]
public class DestroyAfterXSeconds : MonoBehaviour
{
	public int delay;

	public virtual void Start()
	{
		UnityEngine.Object.Destroy(this.gameObject, this.delay);
	}

	public virtual void Update()
	{
	}
}

/*
 * Destroys its game object on the first frame its world height is below yVal.
 */
using System;
using UnityEngine;

[Serializable]
public class DestroyIfGoesBelowY : MonoBehaviour
{
	public float yVal;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (this.transform.position.y < this.yVal)
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}
}

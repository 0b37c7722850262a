using System;
using UnityEngine;

[Serializable]
public class GoToMainMenuAfterXSeconds : MonoBehaviour
{
	public float delay;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// Time.time counts from application start, so the delay is not per scene.
		if (!(Time.time <= delay))
		{
			Application.LoadLevel("menuScene");
		}
	}

	public virtual void Main()
	{
	}
}

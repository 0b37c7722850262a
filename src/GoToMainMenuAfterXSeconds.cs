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
		// The delay counts from the load of this scene.
		if (Time.timeSinceLevelLoad > delay)
		{
			Application.LoadLevel("menuScene");
		}
	}

	public virtual void Main()
	{
	}
}

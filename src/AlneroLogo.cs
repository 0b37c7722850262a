/*
 * Shows a splash scene until timeToDisplay seconds after it loads, then loads menuScene.
 */
using System;
using UnityEngine;

[Serializable]
public class AlneroLogo : MonoBehaviour
{
	public Texture2D background;
	private bool previouslyShown;
	public int timeToDisplay;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// timeToDisplay is an int, so the hold time is in whole seconds.
		if (Time.timeSinceLevelLoad > timeToDisplay)
		{
			Application.LoadLevel("menuScene");
		}
	}

	public virtual void OnGUI()
	{
	}

	public virtual void Main()
	{
	}
}

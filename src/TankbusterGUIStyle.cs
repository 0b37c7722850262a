/*
 * Holds a GUIStyle set in the Inspector; Start and Update do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class TankbusterGUIStyle : MonoBehaviour
{
	public GUIStyle style;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}
}

/*
 * Links the two terrains at Start, so terrain2 is terrain1's right neighbour and terrain1 is
 * terrain2's left neighbour.
 */
using System;
using UnityEngine;

[Serializable]
public class JoinTwoTerrains : MonoBehaviour
{
	public Terrain terrain1;
	public Terrain terrain2;

	public virtual void Start()
	{
		terrain1.SetNeighbors(null, null, null, terrain2);
		terrain2.SetNeighbors(null, terrain1, null, null);
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}

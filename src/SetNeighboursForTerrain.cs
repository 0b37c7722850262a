using UnityEngine;

[System.Serializable]
public class SetNeighboursForTerrain : MonoBehaviour {

	public Terrain thisTerrain;
	public Terrain top;
	public Terrain left;
	public Terrain right;
	public Terrain bottom;
	
	
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Reapplied every frame; any of the four neighbours may be null where there is no adjacent
		// terrain.
		thisTerrain.SetNeighbors(left,top,right,bottom);
	}
}

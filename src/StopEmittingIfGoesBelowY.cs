using UnityEngine;

public class StopEmittingIfGoesBelowY : MonoBehaviour {

    public float yVal;
	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Switches off only the direct children's emitters. Nothing turns them back on if the
        // object rises again.
        if (transform.position.y < yVal)
        {
            for (int i = 0; i < gameObject.transform.childCount; i++)
            {
                transform.GetChild(i).transform.particleEmitter.enabled = false;
            }
        }
	}
}

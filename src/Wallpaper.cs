using UnityEngine;

public class Wallpaper : MonoBehaviour {

    public Texture2D background;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        // Stretches the texture over the whole screen on every GUI pass, ignoring its aspect
        // ratio.
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), background);
    }
}

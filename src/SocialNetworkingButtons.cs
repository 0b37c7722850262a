/*
 * Each GUI pass covers the screen with a background texture and draws two square image buttons
 * under a transparent skin. Clicking a button opens the Facebook or Twitter share URL from
 * SetGlobalValues, and Escape loads menuScene.
 */
using UnityEngine;

public class SocialNetworkingButtons : MonoBehaviour {

    public Texture2D twitterButton;
    public Texture2D facebookButton;
    public Texture2D background;
    public GUISkin transparentSkin;

	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

    }

    void OnGUI()
    {
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), background);
        Debug.Log("test1");
        GUI.skin = transparentSkin;
        Debug.Log("test2");
        // Width and height both use Screen.width, so the buttons stay square. On a 1024x768 screen
        // each button is about 154 pixels wide, placed at x 717, y 192.
        if (GUI.Button(new Rect(Screen.width * 0.7f, Screen.height * 0.25f, Screen.width * 0.15f, Screen.width * .15f), facebookButton))
        {
            Application.OpenURL(SetGlobalValues.facebookShareUrl);
        }
        Debug.Log("test3");
        if (GUI.Button(new Rect(Screen.width * 0.7f, Screen.height * 0.6f, Screen.width * 0.15f, Screen.width * .15f), twitterButton))
        {
            Application.OpenURL(SetGlobalValues.twitterShareUrl);
        }
        Debug.Log("test4");
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("menuScene");
        }
    }
}

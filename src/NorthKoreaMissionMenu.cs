/*
 * Draws a mission briefing background with two bottom-right buttons: button2 returns to
 * missionsMenu and button1 loads the northKorea2013 scene. Escape also returns to missionsMenu.
 */
using UnityEngine;

[System.Serializable]

public class NorthKoreaMissionMenu : MonoBehaviour {
	
	private int buttonWidth;
	private int buttonHeight;
	
	public Texture2D backgroundTex;
	public Texture2D button1;
	public Texture2D button2;
	
	// Use this for initialization
	public void Start () {
		
		buttonWidth = Screen.width/6;
		buttonHeight = Screen.height/9;
		
	}
	
	// Update is called once per frame
	public void Update () {
		
	}
	
	public void OnGUI(){
		
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),backgroundTex);
		
		// Both buttons share y = 0.79 of the height. At 1280 wide their x values are 656 and
		// 1004.8, and each is 213 wide, so they do not overlap.
		if(GUI.Button (new Rect((Screen.width*0.5125f),Screen.height*0.79f,buttonWidth,buttonHeight),button2)){
			Application.LoadLevel("missionsMenu");
		}
		
		if(GUI.Button (new Rect((Screen.width*0.785f),Screen.height*0.79f,buttonWidth,buttonHeight),button1)){
			Application.LoadLevel("northKorea2013");
		}
		
		if(Input.GetKeyDown (KeyCode.Escape)){
			Application.LoadLevel("missionsMenu");
		}
	}
}

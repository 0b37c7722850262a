/*
 * Draws the main menu as a centred column of four image buttons that load the missions, settings
 * and help scenes or quit. Start sizes the buttons once, and OnGUI lays them out on each GUI
 * event.
 */
using UnityEngine;

[System.Serializable]
public class MainMenu : MonoBehaviour {
	int buttonWidth;
	int buttonHeight;
	
	public Texture2D backgroundTex;
	
	public Texture2D option1;
	public Texture2D option2;
	public Texture2D option3;
	public Texture2D option4;
	
	public Texture2D rateButtonTexture;

	// Use this for initialization
	public void Start () {
	
		// One third of the width and one seventh of the height, for example 426x102 at 1280x720.
		buttonWidth = Screen.width/3;
		buttonHeight = Screen.height/7;

	}
	
	// Update is called once per frame
	public void Update () {
	
	}

	public void OnGUI(){
	
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),backgroundTex);

		// At 1280 wide the x is 640 - 213 = 427. Rows are at 0.25, 0.42, 0.59 and 0.76 of the
		// height, so each 1/7-high button leaves a gap of about 0.027 of the height.
		if(GUI.Button (new Rect(Screen.width/2-buttonWidth/2,Screen.height*0.25f,buttonWidth,buttonHeight),option1)){
			Application.LoadLevel("missionsMenu");
		}
		
		if(GUI.Button(new Rect(Screen.width/2-buttonWidth/2,Screen.height*0.42f,buttonWidth,buttonHeight),option2)){
			Application.LoadLevel("settingsMenu");
		}

		if(GUI.Button (new Rect(Screen.width/2-buttonWidth/2,Screen.height*0.59f,buttonWidth,buttonHeight),option3)){
			Application.LoadLevel("menuHelp1");
		}

		if(GUI.Button (new Rect(Screen.width/2-buttonWidth/2,Screen.height*0.76f,buttonWidth,buttonHeight),option4)){ 
			Application.Quit();
		}

		// On this screen Escape quits instead of navigating back.
		if(Input.GetKeyDown (KeyCode.Escape)){
			Application.Quit();
		}
	}
}

/*
 * Draws the main menu as a centred column of four image buttons (missions, settings, help and
 * quit) plus two tall side buttons. One side button opens SetGlobalValues.rateAppLink and the
 * other loads the about scene. Start computes the button size and the row gap once, and OnGUI uses
 * them so each side button spans two rows of the column. Escape quits the application.
 */
using UnityEngine;

[System.Serializable]
public class MainMenuWithLinks : MonoBehaviour {
	int buttonWidth;
	int buttonHeight;
	private int gapBetweenButtons;
	
	public Texture2D backgroundTex;
	
	public Texture2D option1;
	public Texture2D option2;
	public Texture2D option3;
	public Texture2D option4;
	
	public Texture2D rateButtonTexture;
	public Texture2D aboutButtonTexture;
	
	// Use this for initialization
	public void Start () {
		
		buttonWidth = Screen.width/3;
		buttonHeight = Screen.height/7;
		
		// The rows below are 0.17 of the height apart, so this is the empty space between two
		// stacked buttons. At 720 high: 122.4 - 102 = 20.4, truncated to 20.
		gapBetweenButtons = (int)(Screen.height*0.17f-buttonHeight);
		
	}
	
	// Update is called once per frame
	public void Update () {
		
	}
	
	public void OnGUI(){
		
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),backgroundTex);
		
		// Centred x is width/2 - buttonWidth/2, which at 1280 is 640 - 213 = 427.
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
		
		float buttonHolderWidth = Screen.width * 0.25f;
		// Two button heights plus one gap, so a side button matches two adjacent rows. At 720
		// high: 2 * 102 + 20 = 224.
		float buttonHolderHeight = 2 * buttonHeight + gapBetweenButtons;
		
		// At y 0.25 it lines up with the first two rows. It starts at 0.7 of the width and is 0.25
		// wide, ending at 0.95 of the width.
		if(GUI.Button (new Rect(Screen.width*0.7f, Screen.height*0.25f,buttonHolderWidth,buttonHolderHeight),rateButtonTexture)){
			Application.OpenURL(SetGlobalValues.rateAppLink);
		}
		
		// At y 0.59 it lines up with the help and quit rows.
		if(GUI.Button (new Rect(Screen.width*0.7f, Screen.height*0.59f,buttonHolderWidth,buttonHolderHeight),aboutButtonTexture)){
			Application.LoadLevel("about");
		}
		
		if(Input.GetKeyDown (KeyCode.Escape)){
			Application.Quit();
		}
	}
}

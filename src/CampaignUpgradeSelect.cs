/*
 * Uses the same two-column layout as the level picker. Only the first three buttons load scenes
 * and show a medal when their PlayerPrefsX completion flag is true. The other seven buttons each
 * open the address held in SetGlobalValues.upgradeUrl. Start fixes the button width from the
 * screen width, and OnGUI reuses it. Escape or the empty-label top button loads the menu scene.
 */
using UnityEngine;

[System.Serializable]
public class CampaignUpgradeSelect : MonoBehaviour {

	private int buttonWidth;
	
	public Texture2D backgroundTex;
	
	public Texture2D option1;
	public Texture2D option1medal;
	public Texture2D option2;
	public Texture2D option2medal;
	public Texture2D option3;
	public Texture2D option3medal;
	public Texture2D option4;
	public Texture2D option4medal;
	public Texture2D option5;
	public Texture2D option5medal;
	public Texture2D option6;
	public Texture2D option6medal;
	
	public Texture2D option7;
	public Texture2D option7medal;
	public Texture2D option8;
	public Texture2D option8medal;
	public Texture2D option9;
	public Texture2D option9medal;
	public Texture2D option10;
	public Texture2D option10medal;
	
	public Texture2D option11;
	public Texture2D option11medal;
	public Texture2D option12;
	public Texture2D option12medal;
	
	public GUISkin transparentSkin;

	// Use this for initialization
	public void Start () {
		
		// Two fifths of the screen width, truncated. At 1280 wide this gives 512, which drives
		// every x offset below.
		buttonWidth = (int)(Screen.width/2.5f);
		
	}
	
	// Update is called once per frame
	public void Update () {
		
	}
	
	public void OnGUI(){
		
		GUI.DrawTexture (new Rect(0,0,Screen.width,Screen.height),backgroundTex);
		
		// At 1280x720 this button sits at x = 160 - 56 = 104, y = 165.6, and is 512 wide by 90
		// tall. The rows below step by 0.15 of the height.
		if(GUI.Button (new Rect(Screen.width/8 - buttonWidth/9, Screen.height*0.23f, buttonWidth, Screen.height/8), option1)){
			Application.LoadLevel("arizonaScript");
		}
		if(PlayerPrefsX.GetBool("Level1Complete",false)){
			GUI.DrawTexture (new Rect(Screen.width/2.4f - buttonWidth/9, Screen.height*0.26f, buttonWidth/4, Screen.height/16), option1medal);
		}
		
		if(GUI.Button (new Rect(Screen.width/8 - buttonWidth/9, Screen.height*0.38f, buttonWidth, Screen.height/8), option2)){
			Application.LoadLevel("northKorea2013Script");
		}
		if(PlayerPrefsX.GetBool("Level2Complete",false)){
			GUI.DrawTexture (new Rect(Screen.width/2.4f - buttonWidth/9, Screen.height*0.41f, buttonWidth/4, Screen.height/16), option2medal);
		}
		
		if(GUI.Button (new Rect(Screen.width/8 - buttonWidth/9, Screen.height*0.53f, buttonWidth, Screen.height/8), option3)){
			Application.LoadLevel("iraqScript");
		}
		if(PlayerPrefsX.GetBool("Level3Complete",false)){
			GUI.DrawTexture (new Rect(Screen.width/2.4f - buttonWidth/9, Screen.height*0.56f, buttonWidth/4, Screen.height/16), option3medal);
		}
		
		// From this row on, a click leaves the scene as it is and only calls OpenURL, and no medal
		// is checked for these buttons.
		if(GUI.Button (new Rect(Screen.width/8 - buttonWidth/9, Screen.height*0.68f, buttonWidth, Screen.height/8), option4)){
			Application.OpenURL(SetGlobalValues.upgradeUrl);
		}
		
		if(GUI.Button (new Rect(Screen.width/8 - buttonWidth/9, Screen.height*0.83f, buttonWidth, Screen.height/8), option5)){
			Application.OpenURL(SetGlobalValues.upgradeUrl);
		}
		

		// Right column x = 1280 - 512 - 80 = 688 at 1280 wide, mirroring the left column across
		// the screen.
		if(GUI.Button (new Rect(Screen.width - buttonWidth - Screen.width/16, Screen.height*0.23f, buttonWidth, Screen.height/8), option6)){
			Application.OpenURL(SetGlobalValues.upgradeUrl);
		}
		
		if(GUI.Button (new Rect(Screen.width - buttonWidth - Screen.width/16, Screen.height*0.38f, buttonWidth, Screen.height/8), option7)){
			Application.OpenURL(SetGlobalValues.upgradeUrl);
		}
		
		if(GUI.Button (new Rect(Screen.width - buttonWidth - Screen.width/16, Screen.height*0.53f, buttonWidth, Screen.height/8), option8)){
			Application.OpenURL(SetGlobalValues.upgradeUrl);
		}
		
		if(GUI.Button (new Rect(Screen.width - buttonWidth - Screen.width/16, Screen.height*0.68f, buttonWidth, Screen.height/8), option9)){
			Application.OpenURL(SetGlobalValues.upgradeUrl);
		}
		
		if(GUI.Button (new Rect(Screen.width - buttonWidth - Screen.width/16, Screen.height*0.83f, buttonWidth, Screen.height/8), option10)){
			Application.OpenURL(SetGlobalValues.upgradeUrl);
		}

		if(Input.GetKeyDown (KeyCode.Escape)){
			Application.LoadLevel("menuScene");
		}

		// Set after the option buttons, so only the back button uses the transparent skin.
		GUI.skin = transparentSkin;
		// back button
		if(GUI.Button (new Rect(Screen.width/16 - buttonWidth/9, Screen.height*0.025f, buttonWidth*2.42f , Screen.height/5.3f), string.Empty)){
			Application.LoadLevel ("menuScene");
		}
	}
	
}

/*
 * Draws a full-screen level picker with two columns of five image buttons, each of which loads a
 * named scene. Beside each of the ten levels, a medal texture is drawn when that level's
 * completion flag, read through PlayerPrefsX, is true. Start computes the button width once, and
 * OnGUI reuses it on every GUI event to lay out the buttons and medals. Escape, or the empty-label
 * button across the top of the screen, returns to the menu scene.
 */
using UnityEngine;

[System.Serializable]
public class CampaignLevelSelect : MonoBehaviour {

	/// <summary>
	/// Set only in Start, so OnGUI keeps the width from scene start even if the resolution changes
	/// later.
	/// </summary>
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
		
		// Two fifths of the screen width, truncated. For example, 1280 / 2.5 = 512.
		buttonWidth = (int)(Screen.width/2.5f);
		
	}
	
	// Update is called once per frame
	public void Update () {
	
	}

	/// <summary>
	/// The background is drawn first so the buttons and medals paint over it. Each GUI.Button is
	/// true only on the GUI event in which it is clicked.
	/// </summary>
	public void OnGUI(){

		GUI.DrawTexture (new Rect(0,0,Screen.width,Screen.height),backgroundTex);

		// Left column x is width/8 - buttonWidth/9, using integer division. At 1280 wide this is
		// 160 - 56 = 104. Rows start at 0.23, 0.38, 0.53, 0.68 and 0.83 of the height, 0.15 apart,
		// and each button is height/8 (0.125) tall, leaving a 0.025 gap between rows.
		if(GUI.Button (new Rect(Screen.width/8 - buttonWidth/9, Screen.height*0.23f, buttonWidth, Screen.height/8), option1)){
			Application.LoadLevel("arizonaScript");
		}
		// GetBool falls back to false when the key is absent, so an unplayed level shows no medal.
		if(PlayerPrefsX.GetBool("Level1Complete",false)){
			// Medal x is width/2.4 - buttonWidth/9, which at 1280 is 533.3 - 56 = 477.3. That lies
			// inside the button's span of 104 to 616, so the medal sits over its right part. It
			// starts 0.03 of the height below the button top and is height/16 tall.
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
		
		if(GUI.Button (new Rect(Screen.width/8 - buttonWidth/9, Screen.height*0.68f, buttonWidth, Screen.height/8), option4)){
			Application.LoadLevel("vietnamBaseAttackScript");
		}
		if(PlayerPrefsX.GetBool("Level4Complete",false)){
			GUI.DrawTexture (new Rect(Screen.width/2.4f - buttonWidth/9, Screen.height*0.71f, buttonWidth/4, Screen.height/16), option4medal);
		}
		
		if(GUI.Button (new Rect(Screen.width/8 - buttonWidth/9, Screen.height*0.83f, buttonWidth, Screen.height/8), option5)){
			Application.LoadLevel("antarcticaScript");
		}
		if(PlayerPrefsX.GetBool("Level5Complete",false)){
			GUI.DrawTexture (new Rect(Screen.width/2.4f - buttonWidth/9, Screen.height*0.86f, buttonWidth/4, Screen.height/16), option5medal);
		}
		

		// Right column x is width - buttonWidth - width/16. At 1280 this is 1280 - 512 - 80 = 688,
		// and the column keeps the same row heights as the left one.
		if(GUI.Button (new Rect(Screen.width - buttonWidth - Screen.width/16, Screen.height*0.23f, buttonWidth, Screen.height/8), option6)){
			Application.LoadLevel ("AfghanistanScript");
		}
		if(PlayerPrefsX.GetBool("Level6Complete",false)){
			// Right medal x is width/1.2 - buttonWidth/64. At 1280 this is 1066.7 - 8 = 1058.7,
			// inside the button's span of 688 to 1200.
			GUI.DrawTexture (new Rect(Screen.width/1.2f - buttonWidth/64, Screen.height*0.26f, buttonWidth/4, Screen.height/16), option6medal);
		}
		
		if(GUI.Button (new Rect(Screen.width - buttonWidth - Screen.width/16, Screen.height*0.38f, buttonWidth, Screen.height/8), option7)){
			Application.LoadLevel("korea1951Script");
		}
		if(PlayerPrefsX.GetBool("Level7Complete",false)){
			GUI.DrawTexture (new Rect(Screen.width/1.2f - buttonWidth/64, Screen.height*0.41f, buttonWidth/4, Screen.height/16), option7medal);
		}
		
		if(GUI.Button (new Rect(Screen.width - buttonWidth - Screen.width/16, Screen.height*0.53f, buttonWidth, Screen.height/8), option8)){
			Application.LoadLevel("kuwaitScript");
		}
		if(PlayerPrefsX.GetBool("Level8Complete",false)){
			GUI.DrawTexture (new Rect(Screen.width/1.2f - buttonWidth/64, Screen.height*0.56f, buttonWidth/4, Screen.height/16), option8medal);
		}
		
		if(GUI.Button (new Rect(Screen.width - buttonWidth - Screen.width/16, Screen.height*0.68f, buttonWidth, Screen.height/8), option9)){
			Application.LoadLevel("serbiaScript");
		}
		if(PlayerPrefsX.GetBool("Level9Complete",false)){
			GUI.DrawTexture (new Rect(Screen.width/1.2f - buttonWidth/64, Screen.height*0.71f, buttonWidth/4, Screen.height/16), option9medal);
		}
		
		if(GUI.Button (new Rect(Screen.width - buttonWidth - Screen.width/16, Screen.height*0.83f, buttonWidth, Screen.height/8), option10)){
			Application.LoadLevel("kosovoScript");
		}
		if(PlayerPrefsX.GetBool("Level10Complete",false)){
			GUI.DrawTexture (new Rect(Screen.width/1.2f - buttonWidth/64, Screen.height*0.86f, buttonWidth/4, Screen.height/16), option10medal);
		}

		if(Input.GetKeyDown (KeyCode.Escape)){
			Application.LoadLevel("menuScene");
		}

        // The skin is set after the level buttons, so only the back button below is drawn with
        // transparentSkin.
        GUI.skin = transparentSkin;

		// back button
		if(GUI.Button (new Rect(Screen.width/16 - buttonWidth/9, Screen.height*0.025f, buttonWidth*2.42f , Screen.height/5.3f), string.Empty)){
			 Application.LoadLevel ("menuScene");
		}
	}

}

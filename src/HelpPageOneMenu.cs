/*
 * Draws a full-screen background and three image buttons in a row at the bottom. option1 loads
 * "menuHelp1", option3 loads "menuHelp2", and option2 or Escape loads "menuScene". Start sets the
 * button size from the screen a single time.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class HelpPageOneMenu : MonoBehaviour
{
	private int buttonWidth;
	private int buttonHeight;
	public Texture2D backgroundTex;
	public Texture2D option1;
	public Texture2D option2;
	public Texture2D option3;
	
	public virtual void Start()
	{
		// Both sizes truncate: 1366x768 gives 341x109 buttons, so the slots fall at x 85.25, 511.5
		// and 937.75.
		buttonWidth = (Screen.width/4);
		buttonHeight = (Screen.height/7);
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnGUI()
	{
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backgroundTex);
		if(GUI.Button(new Rect(buttonWidth*0.25f, Screen.height*0.8f, buttonWidth, buttonHeight), option1))
		{
			Application.LoadLevel("menuHelp1");
		}
		if(GUI.Button(new Rect(buttonWidth*1.5f, Screen.height*0.8f, buttonWidth, buttonHeight), option2))
		{
			Application.LoadLevel("menuScene");
		}
		if(GUI.Button(new Rect(buttonWidth*2.75f, Screen.height*0.8f, buttonWidth, buttonHeight), option3))
		{
			Application.LoadLevel("menuHelp2");
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("menuScene");
		}
	}
}

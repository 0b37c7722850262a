/*
 * Draws a full-screen background and three image buttons in the bottom row. option1 loads
 * "menuHelp1b", option3 loads "menuHelp3", and option2 or Escape loads "menuScene". Button size
 * comes from the screen once, in Start.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class HelpPageThreeMenu : MonoBehaviour
{
	private int buttonWidth;
	private int buttonHeight;
	public Texture2D backgroundTex;
	public Texture2D option1;
	public Texture2D option2;
	public Texture2D option3;
	
	public virtual void Start()
	{
		buttonWidth = (Screen.width/4);
		buttonHeight = (Screen.height/7);
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnGUI()
	{
		// The row begins at 0.8 of the height and is a seventh tall, so at 1080 it spans y 864 to
		// 1018, leaving 62 pixels below.
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backgroundTex);
		if(GUI.Button(new Rect(buttonWidth*0.25f, Screen.height*0.8f, buttonWidth, buttonHeight), option1))
		{
			Application.LoadLevel("menuHelp1b");
		}
		if(GUI.Button(new Rect(buttonWidth*1.5f, Screen.height*0.8f, buttonWidth, buttonHeight), option2))
		{
			Application.LoadLevel("menuScene");
		}
		if(GUI.Button(new Rect(buttonWidth*2.75f, Screen.height*0.8f, buttonWidth, buttonHeight), option3))
		{
			Application.LoadLevel("menuHelp3");
		}
		// Escape goes to the same scene as the middle button, not to a neighbouring help page.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("menuScene");
		}
	}
}

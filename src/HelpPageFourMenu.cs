/*
 * Draws a full-screen background and a row of three image buttons along the bottom. option1 loads
 * "menuHelp2", option3 loads "menuHelp4", and option2 or Escape loads "menuScene". All slots are
 * placed in multiples of buttonWidth, which Start computes once.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class HelpPageFourMenu : MonoBehaviour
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
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backgroundTex);
		if(GUI.Button(new Rect(buttonWidth*0.25f, Screen.height*0.8f, buttonWidth, buttonHeight), option1))
		{
			Application.LoadLevel("menuHelp2");
		}
		if(GUI.Button(new Rect(buttonWidth*1.5f, Screen.height*0.8f, buttonWidth, buttonHeight), option2))
		{
			Application.LoadLevel("menuScene");
		}
		// This slot starts at 2.75 widths, so it ends at 3.75 quarters of the screen, for example
		// 1800 of 1920, matching the left slot's 120-pixel margin.
		if(GUI.Button(new Rect(buttonWidth*2.75f, Screen.height*0.8f, buttonWidth, buttonHeight), option3))
		{
			Application.LoadLevel("menuHelp4");
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("menuScene");
		}
	}
}

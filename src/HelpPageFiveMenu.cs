/*
 * Draws a full-screen background with two image buttons across the bottom. option1 loads
 * "menuHelp3", while option2 and Escape load "menuScene". Button size is a quarter of the width
 * and a seventh of the height, set once in Start.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class HelpPageFiveMenu : MonoBehaviour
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
		// The left slot sits 0.25 widths in, so it covers 120 to 600 on a 1920-wide screen,
		// leaving a quarter-width gap before the middle slot at 720.
		if(GUI.Button(new Rect(buttonWidth*0.25f, Screen.height*0.8f, buttonWidth, buttonHeight), option1))
		{
			Application.LoadLevel("menuHelp3");
		}
		if(GUI.Button(new Rect(buttonWidth*1.5f, Screen.height*0.8f, buttonWidth, buttonHeight), option2))
		{
			Application.LoadLevel("menuScene");
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("menuScene");
		}
	}
}

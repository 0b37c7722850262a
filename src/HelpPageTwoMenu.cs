/*
 * Draws a full-screen background with two image buttons along the bottom. option2 and Escape load
 * "menuScene", and option3 loads "menuHelp2". The buttons are a quarter of the width and a seventh
 * of the height, set in Start.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class HelpPageTwoMenu : MonoBehaviour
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
		// This is the middle of three slot positions, 1.5 widths in, which gives 720 to 1200 on a
		// 1920-wide screen.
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

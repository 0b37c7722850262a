/*
 * Draws a full-screen background and two image buttons along the bottom. option2 and Escape load
 * "menuScene", and option3 loads "menuHelp1b". Buttons are a quarter of the screen wide and a
 * seventh high, fixed in Start.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class HelpOverviewMenu : MonoBehaviour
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
		// Slot x is a multiple of buttonWidth: at 1920x1080 buttons are 480x154, since 1080/7
		// truncates, so this spans x 720 to 1200 at y 864.
		if(GUI.Button(new Rect(buttonWidth*1.5f, Screen.height*0.8f, buttonWidth, buttonHeight), option2))
		{
			Application.LoadLevel("menuScene");
		}
		if(GUI.Button(new Rect(buttonWidth*2.75f, Screen.height*0.8f, buttonWidth, buttonHeight), option3))
		{
			Application.LoadLevel("menuHelp1b");
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("menuScene");
		}
	}
}

/*
 * Draws a full-screen background with two image buttons near the bottom. button2 and Escape both
 * load "missionsMenu", and button1 loads "iraq". Start fixes the button size from the screen once.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class IraqMissionMenu : MonoBehaviour
{
	private int buttonWidth;
	private int buttonHeight;
	public Texture2D backgroundTex;
	public Texture2D button1;
	public Texture2D button2;
	
	public virtual void Start()
	{
		buttonWidth = (Screen.width/6);
		buttonHeight = (Screen.height/9);
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnGUI()
	{
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backgroundTex);
		// The left button starts just past mid-screen (0.5125 of the width), which is 984 on a
		// 1920-wide screen.
		if(GUI.Button(new Rect(Screen.width*0.5125f, Screen.height*0.79f, buttonWidth, buttonHeight), button2))
		{
			Application.LoadLevel("missionsMenu");
		}
		if(GUI.Button(new Rect(Screen.width*0.785f, Screen.height*0.79f, buttonWidth, buttonHeight), button1))
		{
			Application.LoadLevel("iraq");
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("missionsMenu");
		}
	}
}

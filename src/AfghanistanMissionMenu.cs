/*
 * Draws a full-screen background and two image buttons near the bottom. button2 and the Escape key
 * both load "missionsMenu", and button1 loads "afghanistan". Button size is read from the screen
 * once, in Start, so OnGUI's later frames reuse it.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class AfghanistanMissionMenu : MonoBehaviour
{
	private int buttonWidth;
	private int buttonHeight;
	public Texture2D backgroundTex;
	public Texture2D button1;
	public Texture2D button2;
	
	public virtual void Start()
	{
		// Integer division truncates, so a 1920x1080 screen gives 320x120 buttons.
		buttonWidth = (Screen.width/6);
		buttonHeight = (Screen.height/9);
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnGUI()
	{
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backgroundTex);
		if(GUI.Button(new Rect(Screen.width*0.5125f, Screen.height*0.79f, buttonWidth, buttonHeight), button2))
		{
			Application.LoadLevel("missionsMenu");
		}
		if(GUI.Button(new Rect(Screen.width*0.785f, Screen.height*0.79f, buttonWidth, buttonHeight), button1))
		{
			Application.LoadLevel("afghanistan");
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("missionsMenu");
		}
	}
}

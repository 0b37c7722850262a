/*
 * Paints a full-screen background and two image buttons near the bottom. button2 or Escape returns
 * to "missionsMenu", and button1 loads "korea1951ship". The button size is taken from the screen
 * in Start.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class KoreaMissionMenu : MonoBehaviour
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
		if(GUI.Button(new Rect(Screen.width*0.5125f, Screen.height*0.79f, buttonWidth, buttonHeight), button2))
		{
			Application.LoadLevel("missionsMenu");
		}
		// The gap between the buttons is 0.2725 of the width minus one sixth, which is 203.2
		// pixels at 1920 wide.
		if(GUI.Button(new Rect(Screen.width*0.785f, Screen.height*0.79f, buttonWidth, buttonHeight), button1))
		{
			Application.LoadLevel("korea1951ship");
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("missionsMenu");
		}
	}
}

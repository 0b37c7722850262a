/*
 * Shows a full-screen background with two image buttons low on the screen. button2 or Escape
 * returns to "missionsMenu", and button1 loads "arizona-training". Start fixes the button size
 * from the screen once.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class ArizonaTrainingMenu : MonoBehaviour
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
		// At 1920 wide this button starts at x 1507.2 and, being 320 wide, ends 92.8 pixels short
		// of the right edge.
		if(GUI.Button(new Rect(Screen.width*0.785f, Screen.height*0.79f, buttonWidth, buttonHeight), button1))
		{
			Application.LoadLevel("arizona-training");
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("missionsMenu");
		}
	}
}

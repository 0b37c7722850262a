/*
 * Paints a full-screen background with two image buttons along the bottom. Both button2 and Escape
 * lead to "missionsMenu", and button1 loads "antarctica". Buttons keep the size set in Start.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class AntarcticaMissionMenu : MonoBehaviour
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
		// Positions scale with the screen: on 1920x1080 this button spans x 984 to 1304 and y
		// 853.2 to 973.2.
		if(GUI.Button(new Rect(Screen.width*0.5125f, Screen.height*0.79f, buttonWidth, buttonHeight), button2))
		{
			Application.LoadLevel("missionsMenu");
		}
		if(GUI.Button(new Rect(Screen.width*0.785f, Screen.height*0.79f, buttonWidth, buttonHeight), button1))
		{
			Application.LoadLevel("antarctica");
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("missionsMenu");
		}
	}
}

/*
 * Draws a full-screen texture over the scene. Once fadeDelay has passed, the texture's alpha moves
 * from opaque toward clear. fadeOut reverses the direction so the cover returns.
 */
using System;
using UnityEngine;

[Serializable]
public class FadeOutAfterXSeconds : MonoBehaviour
{
	public Texture2D fadeOutTexture;
	public float fadeSpeed;
	public float fadeDelay;
	public int drawDepth;
	private float alpha;
	private int fadeDir;

	public FadeOutAfterXSeconds()
	{
		fadeSpeed = 0.3f;
		fadeDelay = 2.2f;
		drawDepth = -1000;
		alpha = 1f;
		fadeDir = -1;
	}

	public virtual void OnGUI()
	{
		// The delay counts from scene load.
		if (Time.timeSinceLevelLoad > fadeDelay)
		{
			// With the defaults, alpha falls by 0.3 a second from 1, so the screen is clear about
			// 3.3 seconds after the 2.2 second delay.
			alpha += fadeDir * fadeSpeed * Time.deltaTime;
			alpha = Mathf.Clamp01(alpha);
		}
		Color color = GUI.color;
		color.a = alpha;
		GUI.color = color;
		// A low depth draws this texture over GUI elements that have higher depth values.
		GUI.depth = drawDepth;
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), fadeOutTexture);
	}

	public virtual void fadeIn()
	{
		fadeDir = -1;
	}

	public virtual void fadeOut()
	{
		fadeDir = 1;
	}

	public virtual void Start()
	{
		alpha = 1f;
		fadeIn();
	}

	public virtual void Main()
	{
	}
}

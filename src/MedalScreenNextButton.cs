/*
 * Draws a textured button, centered horizontally near the screen bottom, that loads the menu scene
 * when pressed.
 */
using System;
using UnityEngine;

[Serializable]
public class MedalScreenNextButton : MonoBehaviour
{
    public Texture2D nextButtonTexture;
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        // Position and size are fractions of the screen.
        if (GUI.Button(new Rect(Screen.width * 0.375f, Screen.height * 0.8f, Screen.width * 0.25f, Screen.height * 0.15f), nextButtonTexture))
        {
            Application.LoadLevel("menuScene");
        }

    }

    public virtual void Main()
    {
    }
}

/// <summary>
/// Draws a full-screen background with two image buttons. One button loads "missionsMenu" and the
/// other loads "vietnamSkyraiderBaseAttack". Escape also returns to "missionsMenu". Button sizes
/// are fixed in Start at a sixth of the screen width and a ninth of its height, while their
/// positions are recomputed on every GUI pass.
/// </summary>
[System.Serializable]
public class LevelSelectMenu : UnityEngine.MonoBehaviour
{
    private int buttonWidth;
    private int buttonHeight;
    public UnityEngine.Texture2D backgroundTex;
    public UnityEngine.Texture2D button1;
    public UnityEngine.Texture2D button2;
    public virtual void Start()
    {
        buttonWidth = UnityEngine.Screen.width / 6;
        buttonHeight = UnityEngine.Screen.height / 9;
    }
    public virtual void Update()
    {
    }
    public virtual void OnGUI()
    {
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), backgroundTex);
        // Both buttons share the row at 79% of the height, with left edges at 51.25% and 78.5% of
        // the width.
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 0.5125f, UnityEngine.Screen.height * 0.79f, buttonWidth, buttonHeight), button2))
        {
            UnityEngine.Application.LoadLevel("missionsMenu");
        }
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 0.785f, UnityEngine.Screen.height * 0.79f, buttonWidth, buttonHeight), button1))
        {
            UnityEngine.Application.LoadLevel("vietnamSkyraiderBaseAttack");
        }
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
        {
            UnityEngine.Application.LoadLevel("missionsMenu");
        }
    }
}

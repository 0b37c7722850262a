/// <summary>
/// Shows a controls settings screen. Start loads an advanced-controls flag, a relative-tilt flag
/// and a sensitivity value from PlayerPrefs. OnGUI lets the user change them through immediate-mode
/// toggles and a slider. SaveChanges writes them back before "menuScene" is loaded. The three
/// fields are the only state shared between the GUI pass and the save, so Start must run before the
/// first OnGUI for the controls to show stored values. The user leaves either through the back
/// button or Escape.
/// </summary>
[System.Serializable]
public class ControlSettingsScreen : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Set in Start to two thirds of the screen width. Every control's size and horizontal centring
    /// derive from it. A 1200 px screen gives 800, so each toggle is 800 by 200 and starts at x =
    /// 200.
    /// </summary>
    private int buttonWidth;
    public UnityEngine.Texture2D backgroundTex;
    public UnityEngine.Texture2D sliderBack;
    public UnityEngine.Texture2D settings1;
    public UnityEngine.Texture2D settings2;
    public UnityEngine.Texture2D settings3;
    public UnityEngine.Texture2D backTexture;
    public UnityEngine.GUISkin skin;
    public float hSliderValue;
    private bool advancedControlsIndicator;
    private bool relativeControls;
    public virtual void Start()
    {
        buttonWidth = (int)((UnityEngine.Screen.width / 1.5f));
        // Each default applies only when its key is absent: advanced controls start on, relative
        // tilt starts off, and sensitivity starts at 1.
        advancedControlsIndicator = PlayerPrefsX.GetBool("advancedControls", true);
        relativeControls = PlayerPrefsX.GetBool("relativeControls", false);
        hSliderValue = UnityEngine.PlayerPrefs.GetFloat("controlSensitivity", 1f);
    }
    public virtual void Update()
    {
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
        {
            SaveChanges();
            UnityEngine.Application.LoadLevel("menuScene");
        }
    }
    public virtual void SaveChanges()
    {
        // Keys and formats must match the reads in Start. The bools go through PlayerPrefsX as the
        // ints 1 or 0.
        PlayerPrefsX.SetBool("advancedControls", advancedControlsIndicator);
        PlayerPrefsX.SetBool("relativeControls", relativeControls);
        UnityEngine.PlayerPrefs.SetFloat("controlSensitivity", hSliderValue);
    }
    public virtual void OnGUI()
    {
    UnityEngine.GUI.skin = skin;
    UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), backgroundTex);
    // Draws the slider's backdrop at 60% of the height, just above the slider itself at 65%.
    UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((UnityEngine.Screen.width / 2) - (buttonWidth / 2), UnityEngine.Screen.height * 0.6f, buttonWidth * 0.5f, ((buttonWidth / 4) * 0.3f)), sliderBack);
    // The slider's range of 0.1 to 2 bounds the sensitivity. Whatever value it returns is the one
    // written on save.
    hSliderValue = UnityEngine.GUI.HorizontalSlider(new UnityEngine.Rect((UnityEngine.Screen.width / 2) - (buttonWidth / 2), UnityEngine.Screen.height * 0.65f, buttonWidth * 0.5f, ((buttonWidth / 4) * 0.5f)), this.hSliderValue, 0.1f, 2f);
    relativeControls = UnityEngine.GUI.Toggle(new UnityEngine.Rect((UnityEngine.Screen.width / 2) - (buttonWidth / 2), UnityEngine.Screen.height * 0.4f, buttonWidth, (buttonWidth / 4)), this.relativeControls, "Relative Tilt");
    advancedControlsIndicator = UnityEngine.GUI.Toggle(new UnityEngine.Rect((UnityEngine.Screen.width / 2) - (buttonWidth / 2), UnityEngine.Screen.height * 0.22f, buttonWidth, (buttonWidth / 4)), this.advancedControlsIndicator, "Advanced Controls");
    if (UnityEngine.GUI.Button(new UnityEngine.Rect((UnityEngine.Screen.width / 2) - (buttonWidth / 2), UnityEngine.Screen.height * 0.75f, buttonWidth * 0.3f, ((buttonWidth / 4) * 0.5f)), backTexture))
        {
            SaveChanges();
            UnityEngine.Application.LoadLevel("menuScene");
        }
    // The label sits just right of screen centre, on the same row as the slider backdrop.
    UnityEngine.GUI.Label(new UnityEngine.Rect((UnityEngine.Screen.width / 2) + (buttonWidth * 0.05f), UnityEngine.Screen.height * 0.6f, buttonWidth * 0.5f, ((buttonWidth / 4) * 0.5f)), "Sensitivity");
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
        {
            UnityEngine.Application.LoadLevel("menuScene");
        }
    }
}

/// <summary>
/// Draws background over the whole screen and loads "menuScene" once the level has run longer than
/// timeToDisplay seconds. Each GUI pass also stores controlsPreviouslyShown as true through
/// PlayerPrefsX.
/// </summary>
[System.Serializable]
public class OneOffControlsSummary : UnityEngine.MonoBehaviour
{
    public UnityEngine.Texture2D background;
    private bool previouslyShown;
    public int timeToDisplay;
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
        if (UnityEngine.Time.timeSinceLevelLoad > timeToDisplay){
            UnityEngine.Application.LoadLevel("menuScene");
            }
    }
    public virtual void OnGUI()
    {
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), background);
        previouslyShown = true;
        PlayerPrefsX.SetBool("controlsPreviouslyShown", previouslyShown);
    }
}

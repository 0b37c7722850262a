/// <summary>
/// Stores bools in PlayerPrefs as the ints 1 and 0. Only a stored 1 reads back as true.
/// </summary>
[System.Serializable]
public class PlayerPrefsX : UnityEngine.MonoBehaviour
{
    public static void SetBool(string name, bool value)
    {
        UnityEngine.PlayerPrefs.SetInt(name, value ? 1 : 0);
    }
    public static bool GetBool(string name)
    {
        return UnityEngine.PlayerPrefs.GetInt(name)==1?true:false;
    }
    /// <summary>
    /// The default applies only when the key is absent, so a stored 0 returns false even when the
    /// default is true.
    /// </summary>
    public static bool GetBool(string name, bool defaultValue)
    {
        return UnityEngine.PlayerPrefs.HasKey(name)?GetBool(name):defaultValue;
    }
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
    }
}

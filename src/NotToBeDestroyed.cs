/// <summary>
/// Defines empty Start, Update and OnDisable callbacks and holds no state.
/// </summary>
[System.Serializable]
public class NotToBeDestroyed : UnityEngine.MonoBehaviour
{
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
    }
    public virtual void OnDisable()
    {
    }
}

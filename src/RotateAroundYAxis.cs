/// <summary>
/// Spins the object about its local y axis at rateOfRotation degrees per second, scaled by
/// deltaTime.
/// </summary>
[System.Serializable]
public class RotateAroundYAxis : UnityEngine.MonoBehaviour
{
    public int rateOfRotation;
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
        gameObject.transform.Rotate(0, UnityEngine.Time.deltaTime * rateOfRotation, 0);
    }
}

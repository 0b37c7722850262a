/// <summary>
/// Translates the object each frame by the velocity vector times deltaTime along its local axes, so
/// the speeds are in units per second.
/// </summary>
[System.Serializable]
public class MoveAtConstantVelocity : UnityEngine.MonoBehaviour
{
    public float xVel;
    public float yVel;
    public float zVel;
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
        transform.Translate(new UnityEngine.Vector3(this.xVel, this.yVel, this.zVel) * UnityEngine.Time.deltaTime);
    }
}

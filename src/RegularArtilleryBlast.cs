/// <summary>
/// Spawns one blastObject at Start, offset from this object and rotated by the given Euler angles,
/// and parents it here so it follows this object. Each frame it then sets the blast's particle
/// emission: 0.7 for the first 5 seconds after level load, and 0.1 to 0.15 after that. Update reads
/// the instance created by FireBlast, so Start must have run first.
/// </summary>
[System.Serializable]
public class RegularArtilleryBlast : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject blastObject;
    public UnityEngine.Vector3 offsetPositionOfBlast;
    public UnityEngine.Vector3 rotationOfBlast;
    public float regularity;
    private UnityEngine.GameObject blastInstance;
    private float timeOfNextFiring;
    public virtual void Start()
    {
        FireBlast();
    }
    public virtual void Update()
    {
        if (UnityEngine.Time.timeSinceLevelLoad >= 5)
        {
            blastInstance.particleEmitter.minEmission = 0.1f;
            blastInstance.particleEmitter.maxEmission = 0.15f;
        }
        else
        {
            blastInstance.particleEmitter.minEmission = 0.7f;
            blastInstance.particleEmitter.maxEmission = 0.7f;
        }
    }
    public virtual void FireBlast()
    {
        blastInstance = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(blastObject, transform.position + offsetPositionOfBlast, UnityEngine.Quaternion.Euler(rotationOfBlast.x, rotationOfBlast.y, rotationOfBlast.z));
        blastInstance.transform.parent = gameObject.transform;
    }
}

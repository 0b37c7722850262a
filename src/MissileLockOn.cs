/// <summary>
/// Places this object's GUITexture over a target in a camera's viewport each frame, shifted by a
/// world-space offset that defaults to one unit up. assignLockOn shows the texture and sets the
/// target. clearLockOn clears the target and hides the texture. Update follows whichever target is
/// currently set. The camera is chosen once in Start, either Camera.main or cameraToUse.
/// </summary>
[System.Serializable]
[UnityEngine.RequireComponent(typeof(UnityEngine.GUITexture))]
public class MissileLockOn : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform target;
    public UnityEngine.Vector3 offset;
    public bool clampToScreen;
    public float clampBorderSize;
    public bool useMainCamera;
    public UnityEngine.Camera cameraToUse;
    private UnityEngine.Camera cam;
    private UnityEngine.Transform thisTransform;
    private UnityEngine.Transform camTransform;
    public MissileLockOn()
    {
        offset = UnityEngine.Vector3.up;
        clampBorderSize = 0.05f;
        useMainCamera = true;
    }
    public virtual void Start()
    {
        // Caches the transform. Update writes viewport coordinates into its position, which a
        // GUITexture reads as screen-relative placement.
        thisTransform = transform;
        if (useMainCamera)
        {
            cam = UnityEngine.Camera.main;
        }
        else
        {
            cam = cameraToUse;
        }
        // The chosen camera must exist when Start runs, since its transform is read here.
        camTransform = cam.transform;
    }
    public virtual void Update()
    {
        if (clampToScreen && target != null && camTransform != null)
        {
            UnityEngine.Vector3 relativePosition = camTransform.InverseTransformPoint(target.position);
            // Raising z to at least 1 keeps a target that is behind the camera projected in front
            // of it, so the marker stays on screen. For example, z = -5 becomes 1 with x and y
            // unchanged.
            relativePosition.z = UnityEngine.Mathf.Max(relativePosition.z, 1f);
            thisTransform.position = cam.WorldToViewportPoint(camTransform.TransformPoint(relativePosition + offset));
            // With the default border of 0.05, x and y are held between 0.05 and 0.95 of the
            // viewport, while z is kept.
            thisTransform.position = new UnityEngine.Vector3(UnityEngine.Mathf.Clamp(thisTransform.position.x, clampBorderSize, 1 - clampBorderSize), UnityEngine.Mathf.Clamp(thisTransform.position.y, clampBorderSize, 1 - clampBorderSize), thisTransform.position.z);
        }
        else
        {
            if (target != null && camTransform != null)
            {
                // Without clamping, a target that is off screen can give viewport coordinates
                // outside 0 to 1.
                thisTransform.position = cam.WorldToViewportPoint(target.position + offset);
            }
        }
    }
    public virtual void assignLockOn(UnityEngine.Transform t)
    {
        gameObject.guiTexture.enabled = true;
        target = t;
        UnityEngine.Debug.Log("lockOn:" + target.name);
    }
    public virtual void clearLockOn()
    {
        target = null;
        gameObject.guiTexture.enabled = false;
    }
}

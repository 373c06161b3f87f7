using UnityEngine;

/// <summary>
/// Garage camera pivot: turns to the paint view (0) or the upgrade view (1), and back
/// to where it was.
/// </summary>
public class CameraRotate : MonoBehaviour
{
    public Vector3[] views = { new Vector3(10, 60, 0), new Vector3(10, -60, 0) };
    public float duration = 0.5f;

    private Quaternion from;
    private Quaternion to;
    private Quaternion back;
    private bool hasTarget;
    private float t = 1;

    public void SetTarget(int index)
    {
        if (!hasTarget)
        {
            back = transform.localRotation;
            hasTarget = true;
        }
        MoveTo(Quaternion.Euler(views[index]));
    }

    public void ClearTarget()
    {
        if (!hasTarget) return;
        hasTarget = false;
        MoveTo(back);
    }

    void MoveTo(Quaternion rotation)
    {
        from = transform.localRotation;
        to = rotation;
        t = 0;
    }

    void Update()
    {
        if (t >= 1) return;
        t += Time.deltaTime / duration;
        transform.localRotation = Quaternion.Lerp(from, to, t);
    }
}

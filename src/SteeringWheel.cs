using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen steering wheel: turned by dragging round its centre, back to the
/// centre when let go. Turning right is a positive angle.
/// </summary>
public class SteeringWheel : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public float maximumSteeringAngle = 200;
    public float wheelReleasedSpeed = 350;

    private float wheelAngle;
    private float lastAngle;
    private bool pressed;

    public float GetAngle()
    {
        return wheelAngle;
    }

    public float GetClampedValue()
    {
        return wheelAngle / maximumSteeringAngle;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        pressed = true;
        lastAngle = AngleOf(eventData.position);
    }

    public void OnDrag(PointerEventData eventData)
    {
        float a = AngleOf(eventData.position);
        float d = a - lastAngle;
        if (d > 180) d -= 360;
        if (d < -180) d += 360;
        lastAngle = a;
        // Screen angles grow anticlockwise, the wheel turns right clockwise.
        wheelAngle = Mathf.Clamp(wheelAngle - d, -maximumSteeringAngle, maximumSteeringAngle);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        pressed = false;
    }

    void Update()
    {
        if (!pressed)
        {
            float step = wheelReleasedSpeed * Time.unscaledDeltaTime;
            if (wheelAngle > step) wheelAngle -= step;
            else if (wheelAngle < -step) wheelAngle += step;
            else wheelAngle = 0;
        }
        transform.localEulerAngles = new Vector3(0, 0, -wheelAngle);
    }

    float AngleOf(Vector2 pos)
    {
        return Mathf.Atan2(pos.y - transform.position.y, pos.x - transform.position.x) * Mathf.Rad2Deg;
    }
}

using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Joystick knob: its parent is the base. Dragging moves the knob up to radius from
/// the base and sets TouchedAxis (-1..1 each way); letting go puts it back to zero.
/// </summary>
public class Joystick : MonoBehaviour, IDragHandler, IPointerUpHandler
{
    public float radius = 60;
    [HideInInspector]
    public Vector2 TouchedAxis;

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 offset = eventData.position - (Vector2)transform.parent.position;
        float m = offset.magnitude;
        if (m > radius) offset = offset * (radius / m);
        transform.localPosition = offset;
        TouchedAxis = offset / radius;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        TouchedAxis = Vector2.zero;
        transform.localPosition = Vector3.zero;
    }
}

using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Full-screen drag area of the garage: while CanWander is set, dragging orbits the
/// camera pivot round the car and hides the menu; letting go brings the menu back.
/// </summary>
public class DragCamera : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public Transform pivot;
    public float speed = 0.3f;
    [HideInInspector]
    public bool CanWander;

    private bool wandering;

    // Unity sends pointer up only to a handler of pointer down.
    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!CanWander) return;
        if (!wandering)
        {
            wandering = true;
            CarsViewPresenter.Instance.EnterCameraWander();
        }
        Vector3 e = pivot.localEulerAngles;
        e.y += eventData.delta.x * speed;
        pivot.localEulerAngles = e;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!wandering) return;
        wandering = false;
        CarsViewPresenter.Instance.ExitCameraWander();
    }
}

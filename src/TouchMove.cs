/*
 * Floating move joystick: pointer down shows it centred at the touch point and sets isDown, which
 * Move.Update reads. Drags are passed to the joystick. Pointer up hides and releases it, then
 * calls Up so the camera's pivot follows its new position.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchMove : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler {

    public static TouchMove Instance;

    public Joystick moveJoys;
    public Move cameraMove;
    public bool isDown;

	private void Awake() {
		Instance = this;
	}

    public void OnPointerDown(PointerEventData eventData) {
        isDown = true;
        moveJoys.gameObject.SetActive(true);
        moveJoys.transform.parent.gameObject.SetActive(true);
        moveJoys.transform.localPosition = Vector3.zero;
        moveJoys.transform.parent.position = eventData.position;
    }

    public void OnDrag(PointerEventData eventData) {
        moveJoys.OnDrag(eventData);
    }

    public void OnPointerUp(PointerEventData eventData) {
        isDown = false;
        moveJoys.gameObject.SetActive(false);
        moveJoys.transform.parent.gameObject.SetActive(false);
        moveJoys.OnPointerUp(eventData);
        cameraMove.Up();

    }
}

/*
 * Look control: pointer down stores the position and calls Down so the camera has a pivot. Each
 * drag sends the pixel change since the last event to Drag, and pointer up clears the input and
 * calls Up.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchRotate : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler {

    public static TouchRotate Instance;

    public float InputX, InputY;
    [Range(0,1)]
    public float f;
    [HideInInspector]
    public Vector2 LastPos;
    [HideInInspector]
    public bool isDown;

	public Move cameraMove;
  
	private void Awake() {
		Instance = this;
	}

    public void OnDrag(PointerEventData eventData) {
        InputX = eventData.position.x - LastPos.x;
        InputY = eventData.position.y - LastPos.y;
		cameraMove.Drag(InputX, InputY);
		// LastPos is set after Drag so the next change starts here; 500 then 512 gives 12.
		LastPos = eventData.position;
    }

    public void OnPointerDown(PointerEventData eventData) {
        isDown = true;
        LastPos = eventData.position;
		cameraMove.Down();
	}

    public void OnPointerUp(PointerEventData eventData) {
        InputX = 0;
        InputY = 0;
        isDown = false;
		cameraMove.Up();
	}
}

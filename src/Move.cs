/*
 * Free camera: Drag turns the parent pivot in yaw and this transform in pitch. Update moves the
 * camera along its own axes from the TouchMove joystick and sets roll from the steering wheel.
 * Down reparents it under the pivot, and Up detaches it and moves the pivot to its position.
 */
using UnityEngine;

public class Move : MonoBehaviour {
    public float f = 1;
	private float rotationY;
	public float sensitivityR;
	public float moveSpeed;
	
	private Transform parent;
    public SteeringWheel steer;
	// Use this for initialization
	void Start () {
		rotationY = -transform.localEulerAngles.x;
		parent = transform.parent;
		Up();
	}

	public void Down() {
		if(transform.parent == null) {
			transform.SetParent(parent);
		}
	}

	public void Up() {
		transform.SetParent(null);
		parent.position = transform.position;
	}

	public void Drag(float x, float y) {
		// Drag needs a parent, which TouchRotate supplies by calling Down on pointer down. For
		// example, x = 10 with sensitivityR 0.2 adds 2 degrees of yaw.
		var rotationX = transform.parent.localEulerAngles.y + x * sensitivityR;
		transform.parent.localEulerAngles = new Vector3(0, rotationX, 0);

		rotationY += y * sensitivityR;
		transform.localEulerAngles = new Vector3(-rotationY, 0, 0);
	  
	}

	Vector3 input;
	// Update is called once per frame
	void Update () {
		if (TouchMove.Instance.isDown) {
			input.x = TouchMove.Instance.moveJoys.TouchedAxis.x;
			input.z = TouchMove.Instance.moveJoys.TouchedAxis.y;
			transform.Translate(input * TimeWJ.DeltaTime * moveSpeed * f * 50);
		}

        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, steer.GetAngle());

      
    }
}

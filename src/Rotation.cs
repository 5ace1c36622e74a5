using UnityEngine;

/// <summary>
/// The on-screen steering wheel, beside CarController. A press that lands on the wheel grabs it;
/// the angle the pointer sweeps round the wheel's centre turns it, and the car steers by that angle
/// over its divider. Letting go, or stopsteer, re-centres wheel and steering.
/// </summary>
public class Rotation : MonoBehaviour {

	public static bool stopsteer;
	public Transform wheel;
	CarController car;
	RaycastHit hit;
	bool grabbed;
	int finger;
	float angle, lastAngle;

	void Start()
	{
		car = GetComponent<CarController>();
	}

	void Update()
	{
		Vector2 pointer = new Vector2();
		bool held = false;
		if (Input.touchCount > 0)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				bool down = touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled;
				if (grabbed ? touch.fingerId == finger && down : touch.phase == TouchPhase.Began && OnWheel(touch.position))
				{
					finger = touch.fingerId;
					pointer = touch.position;
					held = true;
				}
			}
		}
		else if (grabbed ? Input.GetMouseButton(0) : Input.GetMouseButtonDown(0) && OnWheel(Input.mousePosition))
		{
			pointer = Input.mousePosition;
			held = true;
		}

		if (stopsteer || !held)
		{
			stopsteer = false;
			grabbed = false;
			angle = 0f;
		}
		else
		{
			Vector3 centre = car.hcamera.WorldToScreenPoint(wheel.position);
			float pointerAngle = Mathf.Atan2(pointer.y - centre.y, pointer.x - centre.x) * Mathf.Rad2Deg;
			// A clockwise sweep turns right. The wheel turns at most maxSteer × divider degrees.
			if (grabbed)
				angle = Mathf.Clamp(angle - Mathf.DeltaAngle(lastAngle, pointerAngle), -car.maxSteer * car.divider, car.maxSteer * car.divider);
			grabbed = true;
			lastAngle = pointerAngle;
		}
		wheel.localRotation = Quaternion.Euler(0f, 0f, -angle);
		car.steer = angle / car.divider;
	}

	bool OnWheel(Vector3 position)
	{
		return Physics.Raycast(car.hcamera.ScreenPointToRay(position), out hit) && hit.collider.transform == wheel;
	}
}

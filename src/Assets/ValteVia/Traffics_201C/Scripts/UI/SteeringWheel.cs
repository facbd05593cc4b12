/*
 * Turns drags into a steering angle clamped to ±maximumSteeringAngle, springs it back to zero when
 * released, and shows it as z rotation.
 */
using UnityEngine;

public class SteeringWheel : MonoBehaviour
{
	public float maximumSteeringAngle = 200;
	public float wheelReleasedSpeed = 350;
	float wheelAngle;
	bool wheelBeingHeld;

	public void OnPress(bool isPressed)
	{
		wheelBeingHeld = isPressed;
	}

	public void OnDrag(Vector2 delta)
	{
		wheelAngle = Mathf.Clamp(wheelAngle + delta.x, -maximumSteeringAngle, maximumSteeringAngle);
	}

	void Update()
	{
		if (!wheelBeingHeld)
		{
			// At 350 degrees a second and 0.02-second frames, a full 200-degree turn recentres in
			// 29 frames.
			wheelAngle = Mathf.MoveTowards(wheelAngle, 0, wheelReleasedSpeed * Time.deltaTime);
		}
		transform.localEulerAngles = new Vector3(0, 0, -wheelAngle);
	}

	public float GetInput()
	{
		// Ranges from -1 to 1: an angle of 100 gives 0.5.
		return wheelAngle / maximumSteeringAngle;
	}
}

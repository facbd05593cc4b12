/*
 * Start records the car's starting pose for Respawn, Update turns CarTopArrow toward the current
 * parking spot, addPhysics drops kinematic mode, and levelCompleted sets LEVELCOMPLETE after a
 * delay.
 */
using UnityEngine;

public class WheelControllerGenericNew : MonoBehaviour
{
	public class Status
	{
		public int turn;
		public bool engine;
		public bool sportsMode;
	}

	public static Status curStatus = new Status();
	public GameObject CarTopArrow;
	Vector3 startPosition;
	Vector3 startAngles;

	void Start()
	{
		startPosition = transform.position;
		startAngles = transform.localEulerAngles;
	}

	void Update()
	{
		Vector3 toParking = SingeltonGameplay<GameplayScript>.Instance.CarToParking();
		// The arrow's yaw is the heading to the spot minus the car's yaw: a spot at (8, 0, 20)
		// from a car at the origin with yaw 0 gives about 21.8 degrees.
		CarTopArrow.transform.localEulerAngles = new Vector3(0, Mathf.Atan2(toParking.x, toParking.z) * Mathf.Rad2Deg - transform.localEulerAngles.y, 0);
	}

	public void Respawn()
	{
		transform.position = startPosition;
		transform.localEulerAngles = startAngles;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
	}

	public void addPhysics()
	{
		GetComponent<Rigidbody>().isKinematic = false;
	}

	public void levelCompleted(float delay)
	{
		// The method is found by its name, so LevelComplete must keep that name.
		Invoke("LevelComplete", delay);
	}

	void LevelComplete()
	{
		SingeltonBase<GameManager>.Instance.currentState = GameManager.GameState.LEVELCOMPLETE;
	}
}

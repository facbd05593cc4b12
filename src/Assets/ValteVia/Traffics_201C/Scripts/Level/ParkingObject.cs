/*
 * Marks a parking spot, with a reversePark flag that Level.Build sets.
 */
using UnityEngine;

public class ParkingObject : MonoBehaviour
{
	public bool reversePark;
}

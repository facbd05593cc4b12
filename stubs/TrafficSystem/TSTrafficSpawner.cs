// Stand-in for the traffic system's spawner: it keeps how many cars to spawn and spawns none.
using UnityEngine;

public class TSTrafficSpawner : MonoBehaviour
{
	public int totalAmountOfCars;
	public int Amount;
}

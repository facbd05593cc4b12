/*
 * Per-level component holding the hit count, the parking total and the parking spots that
 * GameplayScript measures against.
 */
using UnityEngine;

public class LevelData : MonoBehaviour
{
	[System.Serializable]
	public class LevelProperties
	{
		public int numberOfHits;
		public int TotalParkings;
		public ParkingObject[] ParkingObjects;
	}

	public LevelProperties levelProperties;
}

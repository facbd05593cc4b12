/*
 * Gameplay singleton holding the level data, car and camera, and measuring the car's offset to the
 * current parking spot; levelData stays null until LevelSpawning.Start runs.
 */
using UnityEngine;

public class GameplayScript : SingeltonGameplay<GameplayScript>
{
	public LevelData levelData;
	public WheelControllerGenericNew Car_WCGN;
	public EVP.VehicleCameraController vehicleCameraController;
	public bool CurrentVehicleIsCar = true;
	public int CurrentParkingNumber;
	public bool cameraAnimating;

	public Vector3 CarToParking()
	{
		return levelData.levelProperties.ParkingObjects[CurrentParkingNumber].transform.position - Car_WCGN.transform.position;
	}

	public int ParkingPrecision
	{
		// Each unit of distance costs 20 points: a distance of 0 gives 100, 2.5 gives 50, and 5 or
		// more gives 0.
		get { return (int)Mathf.Clamp(100 - CarToParking().magnitude * 20, 0, 100); }
	}

	public bool hasVehicleEntered
	{
		get { return CarToParking().magnitude < 2; }
	}

	public bool ifCameraAnimationTrue()
	{
		return cameraAnimating;
	}
}

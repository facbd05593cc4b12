using UnityEngine;

public class GameplayScript : SingeltonGameplay<GameplayScript>
{
	public LevelData levelData;
	public WheelControllerGenericNew Car_WCGN;
	public EVP.VehicleCameraController vehicleCameraController;
	public bool CurrentVehicleIsCar = true;
	public int CurrentParkingNumber;
	public bool cameraAnimating;

	float DistanceToParking()
	{
		return (levelData.levelProperties.ParkingObjects[CurrentParkingNumber].transform.position - Car_WCGN.transform.position).magnitude;
	}

	public int ParkingPrecision
	{
		get { return (int)Mathf.Clamp(100 - DistanceToParking() * 20, 0, 100); }
	}

	public bool hasVehicleEntered
	{
		get { return DistanceToParking() < 2; }
	}

	public bool ifCameraAnimationTrue()
	{
		return cameraAnimating;
	}
}

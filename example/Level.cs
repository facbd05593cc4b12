/*
 * Resets the scene, writes the chosen mode, control factor and level into the shared static
 * settings, then builds a level's objects: managers, the gameplay singleton, four levels of two
 * parking spots, a kinematic car, a camera, inactive traffic and a HUD whose fields it wires up
 * and returns. Child makes a named object under a parent, Widget adds one component to such a
 * child, and Labels makes a numbered row of them.
 */
using UnityEngine;

public static class Level
{
	static GameObject Child(string name, GameObject parent, bool active = true)
	{
		GameObject child = new GameObject(name);
		// Parenting comes before SetActive, so a child of the inactive HUD is not woken when
		// Widget adds its component. At this point the object holds only its Transform, so nothing
		// wakes yet anyway.
		child.transform.parent = parent.transform;
		child.SetActive(active);
		return child;
	}

	static T Widget<T>(string name, GameObject parent, bool active = true) where T : Component, new()
	{
		return Child(name, parent, active).AddComponent<T>();
	}

	static UILabel[] Labels(string name, int count, GameObject parent)
	{
		UILabel[] labels = new UILabel[count];
		for (int i = 0; i < count; i++)
		{
			// Only the first label starts active: Labels("Objective", 4, ...) gives Objective0
			// active and Objective1 to Objective3 inactive.
			labels[i] = Widget<UILabel>(name + i, parent, i == 0);
		}
		return labels;
	}

	public static HUDMenuEventListner Build(Constants.GAME_MODE mode, int controls, int level)
	{
		// The scene is cleared and the static settings are written first, because the components
		// created below read them. LevelSpawning.Start indexes Levels with currentLevel - 1, so
		// level must be 1 to 4.
		Engine.NewScene();
		Constants.GameMode = mode;
		UserPrefs.accelerometerFactor = controls;
		UserPrefs.currentLevel = level;

		new GameObject("SoundManager").AddComponent<AudioSource>();
		GameObject managers = new GameObject("Managers");
		// Adding to the active Managers object wakes each component at once, so the singletons'
		// Instance fields are set here. sounds[0] serves SoundState.BUTTONCLICKSOUND in
		// GameManager.ChangeState.
		managers.AddComponent<GameManager>().sounds = new[] { new AudioClip { name = "ButtonClick" } };
		managers.AddComponent<SubMenusManager>();
		managers.AddComponent<GAManager>();

		GameplayScript gameplay = new GameObject("Gameplay").AddComponent<GameplayScript>();
		LevelSpawning spawning = new GameObject("LevelSpawning").AddComponent<LevelSpawning>();
		spawning.Levels = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			spawning.Levels[i] = Child("Level" + (i + 1), spawning.gameObject);
			LevelData data = spawning.Levels[i].AddComponent<LevelData>();
			// Hits grow with the level, from 3 for Level1 to 6 for Level4, and TotalParkings
			// matches the two-slot array.
			data.levelProperties = new LevelData.LevelProperties { numberOfHits = 3 + i, TotalParkings = 2, ParkingObjects = new ParkingObject[2] };
			for (int p = 0; p < 2; p++)
			{
				ParkingObject parking = Widget<ParkingObject>("Parking" + p, spawning.Levels[i]);
				// Parking0 sits at (0, 0, 20) and Parking1 at (8, 0, 20) in every level; only
				// Level2's Parking0 is flagged reversePark.
				parking.transform.position = new Vector3(8 * p, 0, 20);
				parking.reversePark = i == 1 && p == 0;
				data.levelProperties.ParkingObjects[p] = parking;
			}
		}

		GameObject car = new GameObject("Car");
		car.AddComponent<Rigidbody>().isKinematic = true;
		EVP.VehicleController controller = car.AddComponent<EVP.VehicleController>();
		car.AddComponent<EVP.VehicleAudio>();
		car.AddComponent<EVP.VehicleVisuals>();
		controller.EmptyBody = Child("EmptyBody", car).transform;
		gameplay.Car_WCGN = car.AddComponent<WheelControllerGenericNew>();
		gameplay.Car_WCGN.CarTopArrow = Child("CarTopArrow", car);
		gameplay.vehicleCameraController = new GameObject("Camera").AddComponent<EVP.VehicleCameraController>();
		TSTrafficSpawner traffic = new GameObject("Traffic").AddComponent<TSTrafficSpawner>();
		// Traffic is created inactive, so its spawner gets no Awake or Start until something
		// activates it.
		traffic.gameObject.SetActive(false);

		GameObject hudObject = new GameObject("HUD");
		// While the HUD is inactive, components added below are not woken; the SetActive(true) at
		// the end wakes them all only after every reference is assigned.
		hudObject.SetActive(false);
		HUDMenuEventListner hud = hudObject.AddComponent<HUDMenuEventListner>();
		hud.levelSpawningHUD = spawning;
		hud.target = controller;
		hud.TS = traffic;
		hud.steeringWheel = Widget<SteeringWheel>("SteeringWheel", hudObject);
		hud.leftSteerBtn = Child("LeftSteer", hudObject);
		hud.rightSteerBtn = Child("RightSteer", hudObject);
		hud.cameraBtn = Child("CameraButton", hudObject);
		hud.FunModeHUD = Child("FunModeHUD", hudObject);
		hud.timerLabel = Widget<UILabel>("Timer", hud.FunModeHUD);
		hud.numberOfHits = Widget<UILabel>("Hits", hud.FunModeHUD);
		hud.ZoneLbl = Widget<UILabel>("Zones", hudObject);
		hud.Reverselbl = Widget<UILabel>("ReverseError", hudObject, false);
		hud.instructionLbl = Widget<UILabel>("Instruction", hudObject);
		hud.msgPanel = Widget<UIWidget>("MessagePanel", hudObject);
		hud.lblPrecisionValue = Widget<UILabel>("PrecisionValue", hudObject);
		hud.precisionValueTS = hud.lblPrecisionValue.gameObject.AddComponent<TweenScale>();
		hud.lblPrecisionValue.enabled = false;
		hud.spritePrecisionText = Widget<UISprite>("PrecisionText", hudObject, false);
		hud.lights = new[] { Child("LightsOff", hudObject), Child("LightsLow", hudObject, false), Child("LightsHigh", hudObject, false) };
		hud.TutorialContainer = Widget<UIWidget>("Tutorial", hudObject, false);
		hud.TutorialLabels = Labels("TutorialLabel", 3, hud.TutorialContainer.gameObject);
		hud.ShowTutorialButtons = Child("TutorialButtons", hud.TutorialContainer.gameObject);
		hud.CloseTutorialButton = Child("CloseTutorial", hud.TutorialContainer.gameObject, false);
		hud.LevelObjectivesContainer = Widget<UIWidget>("Objectives", hudObject, false);
		hud.ObjectivesLabels = Labels("Objective", 4, hud.LevelObjectivesContainer.gameObject);
		hud.ObjectivesLabels[1].gameObject.AddComponent<TweenScale>();
		hud.ArrowBG = Child("ArrowBG", hudObject, false);
		hud.Arrow2D = Widget<UISprite>("Arrow2D", hud.ArrowBG).gameObject;
		hud.RewindBar = Widget<UISprite>("RewindBar", hudObject);
		hud.SquareParking = Widget<UISprite>("SquareParking", hudObject);
		hud.CircleParking = Widget<UISprite>("CircleParking", hudObject);
		hud.blackOutTexture = Child("BlackOut", hudObject);
		hud.blackOutTexture.AddComponent<UIWidget>().alpha = 0;
		hud.blackOutTexture.AddComponent<FadeInFadeOut>();
		hudObject.SetActive(true);
		return hud;
	}
}

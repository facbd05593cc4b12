/*
 * Drives HUDMenuEventListner through whole levels and checks what each button, pedal, timer and
 * panel leaves behind. Each test builds a level with Begin, presses HUD controls, advances the
 * game with Engine.RunFrames and then reads the HUD, the car controller, the camera and the static
 * UserPrefs and status fields. Those static fields outlive a test, so the constructor resets them
 * first. Several tests call Begin more than once, and each later call works on the newly built
 * HUD. Many expected values are frame counts, so changing a ramp, a fade or a delay shows up here
 * as a failed number.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class HudTests
{
	HUDMenuEventListner hud;

	/// <summary>
	/// xUnit creates a new instance for every test, so this constructor runs before each one and
	/// puts back the static prefs, the wheel status, the camera flag and the tilt input that
	/// earlier tests may have changed.
	/// </summary>
	public HudTests()
	{
		UserPrefs.qualitySet = false;
		UserPrefs.qualityLevel = 3;
		UserPrefs.isTutorialShown = true;
		UserPrefs.ShowReverseError = false;
		UserPrefs.NoVideo = false;
		WheelControllerGenericNew.curStatus = new WheelControllerGenericNew.Status();
		HUDMenuEventListner.CanChangeCamera = false;
		Input.acceleration = Vector3.zero;
	}

	/// <summary>
	/// Runs one frame after building, so the HUD's start-up work has finished before the first
	/// assertion. The defaults are NORMALMODE, controls 2 (steer buttons) and level 1.
	/// </summary>
	void Begin(Constants.GAME_MODE mode = Constants.GAME_MODE.NORMALMODE, int controls = 2, int level = 1)
	{
		hud = Level.Build(mode, controls, level);
		Engine.RunFrames(1);
	}

	GameplayScript Gameplay
	{
		get { return SingeltonGameplay<GameplayScript>.Instance; }
	}

	/// <summary>
	/// Looks up the SoundManager object by name on every read, so it always reads the music source
	/// of the current scene.
	/// </summary>
	AudioSource Music
	{
		get { return GameObject.Find("SoundManager").GetComponent<AudioSource>(); }
	}

	/// <summary>
	/// The tests read camera changes as this rotation. It starts at zero, and the gear, camera and
	/// angle buttons set it.
	/// </summary>
	Vector3 View
	{
		get { return hud.CarEmptyBody.transform.localEulerAngles; }
	}

	[Fact]
	public void LevelStartShowsTheLevelAndHandsOnTheHud()
	{
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		UserPrefs.qualitySet = true;
		UserPrefs.qualityLevel = 4;
		// Quality is 4 here, and the assertions expect 2 traffic cars. The next test, at the
		// constructor's quality 3, expects 1.
		Begin(Constants.GAME_MODE.NORMALMODE, 2, 2);
		Assert.Equal("2", hud.ZoneLbl.text);
		// Level 2 maps to index 1 of Levels, so the level data is looked up at the level number
		// minus one.
		Assert.Same(hud.levelSpawningHUD.Levels[1].GetComponent<LevelData>(), hud.levelDataHUD);
		Assert.Equal(2, hud.TS.Amount);
		Assert.Equal(2, hud.TS.totalAmountOfCars);
		Assert.True(hud.TS.gameObject.activeSelf);
		Assert.True(hud.FunModeHUD.activeSelf);
		Assert.Equal(0.5f, Music.volume);
		// Traced through NewProgressionEvent, this text is status Start, then "LevelStart",
		// "ModeNORMALMODE", "Level2" and a score of 0.
		Assert.Contains("GameAnalytics Start LevelStart ModeNORMALMODE Level2 0", log.ToString());
		Assert.True(hud.LevelObjectivesContainer.gameObject.activeSelf);
		Assert.False(hud.TutorialContainer.gameObject.activeSelf);
		hud.gameObject.SetActive(false);
		SingeltonBase<SubMenusManager>.Instance.EnableHud();
		Assert.True(hud.gameObject.activeSelf);
	}

	[Fact]
	public void LevelStartFollowsQualityModeAndTutorial()
	{
		UserPrefs.qualitySet = true;
		UserPrefs.isTutorialShown = false;
		// With the tutorial not yet shown, the tutorial panel opens instead of the objectives.
		// FUNMODE also hides FunModeHUD, which NORMALMODE shows.
		Begin(Constants.GAME_MODE.FUNMODE);
		Assert.Equal(1, hud.TS.Amount);
		Assert.False(hud.FunModeHUD.activeSelf);
		Assert.True(hud.TutorialContainer.gameObject.activeSelf);
		Assert.False(hud.LevelObjectivesContainer.gameObject.activeSelf);
		Begin(Constants.GAME_MODE.EASYMODE);
		Assert.False(hud.TutorialContainer.gameObject.activeSelf);
		Assert.False(hud.LevelObjectivesContainer.gameObject.activeSelf);
	}

	[Fact]
	public void TutorialStepsThenObjectivesThenOkStartsEngineAndTimer()
	{
		UserPrefs.isTutorialShown = false;
		Begin();
		// After two clicks the third label shows, and the next buttons give way to the close
		// button. The third click closes the tutorial, records it as shown and opens the
		// objectives.
		hud.OnClickNextTutorial();
		hud.OnClickNextTutorial();
		Assert.False(hud.TutorialLabels[1].gameObject.activeSelf);
		Assert.True(hud.TutorialLabels[2].gameObject.activeSelf);
		Assert.False(hud.ShowTutorialButtons.activeSelf);
		Assert.True(hud.CloseTutorialButton.activeSelf);
		hud.OnClickNextTutorial();
		Assert.False(hud.TutorialContainer.gameObject.activeSelf);
		Assert.True(UserPrefs.isTutorialShown);
		Assert.True(hud.LevelObjectivesContainer.gameObject.activeSelf);
		Assert.Equal("Park as you want", hud.ObjectivesLabels[1].text);
		Assert.Equal("Hits allowed: 3", hud.ObjectivesLabels[2].text);
		Assert.Equal("Total Zones: 2", hud.ObjectivesLabels[3].text);
		// The forward pedal is held for 50 frames before OK, yet the timer label stays empty, so
		// the timer only starts once OK is pressed.
		hud.onPressAccelerateForward(true);
		Engine.RunFrames(50);
		Assert.Equal("", hud.timerLabel.text);
		hud.OnClickOk();
		Assert.False(hud.LevelObjectivesContainer.gameObject.activeSelf);
		Assert.True(WheelControllerGenericNew.curStatus.engine);
		Engine.RunFrames(60);
		Assert.Equal("0 : 01", hud.timerLabel.text);
		// After one more frame, 59.7 seconds still reads "0 : 59", so the label drops the fraction
		// of a second rather than rounding up.
		hud.time = 59.7f;
		Engine.RunFrames(1);
		Assert.Equal("0 : 59", hud.timerLabel.text);
	}

	[Fact]
	public void ObjectivesFollowModeReverseParkAndLevel()
	{
		Begin(Constants.GAME_MODE.EASYMODE, 2, 2);
		Assert.Equal("Only park reverse", hud.ObjectivesLabels[1].text);
		Assert.Equal("Hits allowed: 8", hud.ObjectivesLabels[2].text);
		Begin(Constants.GAME_MODE.REALISTIC_MODE);
		Assert.Equal("Hits allowed: 9", hud.ObjectivesLabels[2].text);
		// FUNMODE keeps the engine off until OK. At level 4 the objectives panel is skipped and
		// the engine is already on without OK.
		Begin(Constants.GAME_MODE.FUNMODE);
		Assert.Equal("Unlimited Hits allowed: ", hud.ObjectivesLabels[2].text);
		Assert.False(WheelControllerGenericNew.curStatus.engine);
		Begin(Constants.GAME_MODE.NORMALMODE, 2, 4);
		Assert.False(hud.LevelObjectivesContainer.gameObject.activeSelf);
		Assert.True(WheelControllerGenericNew.curStatus.engine);
	}

	[Fact]
	public void PedalsRampTheEvpCarAndTurnTheCamera()
	{
		Begin();
		hud.onPressAccelerateForward(true);
		Engine.RunFrames(4);
		Assert.Equal(0.1f, hud.target.throttleInput, 3);
		Assert.Equal(0, hud.target.brakeInput);
		Assert.Equal(0.125f, Music.volume);
		hud.onReleaseAccelerateForward();
		Engine.RunFrames(1);
		// Releasing the pedal zeroes the throttle within a single frame, with no ramp down, and
		// puts the music back to 0.5.
		Assert.Equal(0, hud.target.throttleInput);
		Assert.Equal(0.5f, Music.volume);
		hud.onPressAccelerateBackward(true);
		Engine.RunFrames(30);
		Assert.Equal(-0.75f, hud.target.throttleInput, 3);
		// Holding reverse turns the view to face backwards (yaw 180). Pressing forward again
		// brings it back to 0 within 15 frames.
		Assert.Equal(180, View.y);
		hud.onPressBrake(true);
		Engine.RunFrames(1);
		Assert.Equal(1, hud.target.brakeInput);
		hud.onReleaseBrake();
		hud.onReleaseAccelerateBackward();
		hud.onPressAccelerateForward(true);
		Engine.RunFrames(15);
		Assert.Equal(0, View.y);
		Assert.Equal(0, hud.target.brakeInput);
	}

	[Fact]
	public void PedalsAndGearDriveAnRccCar()
	{
		Begin();
		// The car is turned into an RCC car. A testscript supplies the body, and target and
		// CarEmptyBody are cleared, so the HUD has to find both on the RCC path within one frame.
		GameObject car = Gameplay.Car_WCGN.gameObject;
		testscript body = car.AddComponent<testscript>();
		body.EmptyBody = new GameObject("RccBody").transform;
		RCC_CarControllerV3 rcc = hud.targetNew = car.AddComponent<RCC_CarControllerV3>();
		hud.target = null;
		hud.CarEmptyBody = null;
		Engine.RunFrames(1);
		hud.onClickFwdDrive();
		hud.onPressAccelerateForward(true);
		Engine.RunFrames(4);
		Assert.Same(body.EmptyBody.gameObject, hud.CarEmptyBody);
		Assert.Equal(0.1f, rcc.gasInput, 3);
		hud.onPressBrake(true);
		Engine.RunFrames(1);
		// On an RCC car the brake button sets the handbrake, not brakeInput.
		Assert.Equal(1, rcc.handbrakeInput);
		hud.onReleaseBrake();
		hud.onReleaseAccelerateForward();
		hud.onPressAccelerateBackward(true);
		Engine.RunFrames(4);
		Assert.Equal(0, rcc.gasInput);
		// On an RCC car, reverse gives brake input that ramps at the same rate, instead of
		// negative gas, and releasing the brake button clears the handbrake.
		Assert.Equal(0.1f, rcc.brakeInput, 3);
		Assert.Equal(0, rcc.handbrakeInput);
	}

	[Fact]
	public void SteeringButtonsTurnAndSpringBack()
	{
		Begin();
		Assert.True(hud.leftSteerBtn.activeSelf);
		Assert.False(hud.steeringWheel.gameObject.activeSelf);
		hud.onPressTurnLeft(true);
		Engine.RunFrames(10);
		// Ten frames give -0.25, the same 0.025 per frame as the pedals. Releasing brings the
		// steering back to 0 within 5 frames, and the turn status follows as -1, 0 or 1.
		Assert.Equal(-0.25f, hud.target.steerInput, 3);
		Assert.Equal(-1, WheelControllerGenericNew.curStatus.turn);
		hud.onReleaseTurnLeft();
		Engine.RunFrames(5);
		Assert.Equal(0, hud.target.steerInput);
		Assert.Equal(0, WheelControllerGenericNew.curStatus.turn);
		hud.onPressTurnRight(true);
		Engine.RunFrames(2);
		Assert.Equal(0.05f, hud.target.steerInput, 3);
		Assert.Equal(1, WheelControllerGenericNew.curStatus.turn);
	}

	[Fact]
	public void SteeringWheelAndTiltSteer()
	{
		Begin(Constants.GAME_MODE.NORMALMODE, 0);
		Assert.True(hud.steeringWheel.gameObject.activeSelf);
		Assert.False(hud.leftSteerBtn.activeSelf);
		hud.steeringWheel.OnPress(true);
		// A 500-pixel drag turns the wheel to full lock (1). After release it returns gradually:
		// partway after 10 frames and at 0 after 40.
		hud.steeringWheel.OnDrag(new Vector2(500, 0));
		Engine.RunFrames(5);
		Assert.Equal(1, hud.target.steerInput);
		hud.steeringWheel.OnPress(false);
		Engine.RunFrames(10);
		Assert.InRange(hud.target.steerInput, 0.1f, 0.9f);
		Engine.RunFrames(30);
		Assert.Equal(0, hud.target.steerInput);
		Begin(Constants.GAME_MODE.NORMALMODE, 1);
		Assert.False(hud.steeringWheel.gameObject.activeSelf);
		// Tilting by -0.3 gives -0.45, a ratio of 1.5 under the default prefs. A 0.1 tilt gives 0,
		// so small tilts are dropped.
		Input.acceleration = new Vector3(-0.3f, 0, 0);
		Engine.RunFrames(1);
		Assert.Equal(-0.45f, hud.target.steerInput, 3);
		Input.acceleration = new Vector3(0.1f, 0, 0);
		Engine.RunFrames(1);
		Assert.Equal(0, hud.target.steerInput);
	}

	[Fact]
	public void GearButtonsTurnCameraArrowAndDriveDirection()
	{
		Begin();
		// The Fwd button turns the view to yaw 180 and makes the forward pedal give negative
		// throttle. The Rwd button gives the opposite. Seventy frames take the throttle to its
		// limit of ±1.
		hud.onClickFwdDrive();
		Assert.Equal(180, View.y);
		hud.onPressAccelerateForward(true);
		Engine.RunFrames(70);
		Assert.Equal(-1, hud.target.throttleInput);
		Assert.True(hud.Arrow2DOffset >= 180);
		hud.onReleaseAccelerateForward();
		hud.onClickRwdDrive();
		Assert.Equal(0, View.y);
		hud.onPressAccelerateForward(true);
		Engine.RunFrames(70);
		Assert.Equal(1, hud.target.throttleInput);
		Assert.True(hud.Arrow2DOffset <= 0);
	}

	[Fact]
	public void TimerHitsAndReverseErrorFollowTheMode()
	{
		// In HARDMODE the level time is shown as the objective and counts down once OK is pressed.
		// Hits are shown, and the reverse error label appears once ShowReverseError is set.
		Begin(Constants.GAME_MODE.HARDMODE, 2, 3);
		Assert.Equal("Level Time: 1 : 50", hud.ObjectivesLabels[0].text);
		hud.OnClickOk();
		hud.onPressAccelerateForward(true);
		UserPrefs.ShowReverseError = true;
		Engine.RunFrames(60);
		Assert.Equal("1 : 48", hud.timerLabel.text);
		Assert.Equal("5", hud.numberOfHits.text);
		Assert.True(hud.Reverselbl.gameObject.activeSelf);
		// FUNMODE leaves the timer and hit labels empty even while driving.
		Begin(Constants.GAME_MODE.FUNMODE);
		hud.OnClickOk();
		hud.onPressAccelerateForward(true);
		Engine.RunFrames(50);
		Assert.Equal("", hud.timerLabel.text);
		Assert.Equal("", hud.numberOfHits.text);
	}

	[Fact]
	public void CameraButtonCyclesViewsByVehicleAndQuality()
	{
		Begin();
		EVP.VehicleCameraController camera = Gameplay.vehicleCameraController;
		// For a car at quality 3, the button steps through fixed views: pitch 15 at distance 5,
		// then pitch 75 at distance 21, then smooth-follow at pitch 20 and height 3.5.
		hud.onClickCameraButton();
		Assert.Equal(new Vector3(15, 0, 0), View);
		Assert.Equal(5, camera.smoothFollow.distance);
		hud.onClickCameraButton();
		Assert.Equal(new Vector3(75, 0, 0), View);
		Assert.Equal(21, camera.smoothFollow.distance);
		hud.onClickCameraButton();
		Assert.Equal(EVP.VehicleCameraController.Mode.SmoothFollow, camera.mode);
		Assert.Equal(new Vector3(20, 0, 0), View);
		Assert.Equal(3.5f, camera.smoothFollow.height);
		// The quality level is lowered and the vehicle is marked as not a car. The next clicks use
		// other distances and pitches (6, 65, 28.67 with 15). ReverseCam then sets distance 32 and
		// pitch 85.
		UserPrefs.qualityLevel = 2;
		Gameplay.CurrentVehicleIsCar = false;
		hud.onClickCameraButton();
		Assert.Equal(6, camera.smoothFollow.distance);
		hud.onClickCameraButton();
		Assert.Equal(new Vector3(65, 0, 0), View);
		hud.onClickCameraButton();
		Assert.Equal(new Vector3(28.67f, 0, 0), View);
		Assert.Equal(15, camera.smoothFollow.distance);
		hud.ReverseCam();
		Assert.Equal(32, camera.smoothFollow.distance);
		Assert.Equal(new Vector3(85, 0, 0), View);
		hud.onClickCameraButton();
		Assert.Equal(5.5f, camera.smoothFollow.height);
	}

	[Fact]
	public void CameraHeldPressAndCameraAngle()
	{
		Begin();
		// A 5-frame hold does not unlock camera changes, but a 10-frame hold does and clears
		// FirstTime. Releasing locks them again.
		hud.OnPressCamera();
		Engine.RunFrames(5);
		hud.OnReleaseCamera();
		Engine.RunFrames(10);
		Assert.False(HUDMenuEventListner.CanChangeCamera);
		hud.OnPressCamera();
		Engine.RunFrames(10);
		Assert.True(HUDMenuEventListner.CanChangeCamera);
		Assert.False(UserPrefs.FirstTime);
		hud.OnReleaseCamera();
		Assert.False(HUDMenuEventListner.CanChangeCamera);
		// A false angle hides the camera button and gives the side view (22, 90, 0). A true angle
		// does nothing while the camera is animating, and afterwards it shows the button and the
		// view (22, 0, 0).
		hud.setCameraAngle(false);
		Assert.False(hud.cameraBtn.activeSelf);
		Assert.Equal(new Vector3(22, 90, 0), View);
		Gameplay.cameraAnimating = true;
		hud.setCameraAngle(true);
		Assert.False(hud.cameraBtn.activeSelf);
		Gameplay.cameraAnimating = false;
		hud.setCameraAngle(true);
		Assert.True(hud.cameraBtn.activeSelf);
		Assert.Equal(new Vector3(22, 0, 0), View);
	}

	[Fact]
	public void LightsCycleThroughTheirPositions()
	{
		Begin();
		EVP.VehicleVisuals visuals = hud.target.GetComponent<EVP.VehicleVisuals>();
		// Each click moves to the next of the light icons. The first click turns the headlights
		// on, and three clicks wrap back to the first icon with the headlights off.
		hud.onClickLights();
		Assert.False(hud.lights[0].activeSelf);
		Assert.True(hud.lights[1].activeSelf);
		Assert.True(visuals.headLights);
		hud.onClickLights();
		hud.onClickLights();
		Assert.True(hud.lights[0].activeSelf);
		Assert.False(hud.lights[2].activeSelf);
		Assert.False(visuals.headLights);
		Assert.Equal(1, visuals.lightsPosition);
	}

	[Fact]
	public void PauseStopsTimeSoundAndTheButtons()
	{
		Begin();
		// Pausing sets the time scale to 0, the game state to PAUSED and mutes the car. Every
		// later input is then ignored: no flags are set, the car is not moved back, and the view
		// and camera button stay as they were.
		hud.onClickPauseButton();
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(GameManager.GameState.PAUSED, SingeltonBase<GameManager>.Instance.GetCurrentGameState());
		Assert.True(hud.target.GetComponent<EVP.VehicleAudio>().muted);
		hud.target.transform.position = new Vector3(3, 0, 0);
		hud.onPressAccelerateForward(true);
		hud.onPressAccelerateBackward(true);
		hud.onPressBrake(true);
		hud.onPressTurnLeft(true);
		hud.onPressTurnRight(true);
		hud.onPressRespawn(true);
		hud.onClickCameraButton();
		hud.setCameraAngle(false);
		hud.onClickRwdDrive();
		Assert.False(hud.accelPressed || HUDMenuEventListner.isReverse || HUDMenuEventListner.isBrakePressed || HUDMenuEventListner.isLeft || HUDMenuEventListner.isRight);
		Assert.Equal(3, hud.target.transform.position.x);
		Assert.True(hud.cameraBtn.activeSelf);
		Assert.Equal(Vector3.zero, View);
	}

	[Fact]
	public void RespawnAndSportsMode()
	{
		Begin();
		Transform car = hud.target.transform;
		car.position = new Vector3(5, 0, 5);
		car.localEulerAngles = new Vector3(0, 90, 0);
		car.GetComponent<Rigidbody>().velocity = new Vector3(1, 0, 0);
		// In this level, respawn puts the car at the origin with zero rotation and clears its
		// velocity.
		hud.onPressRespawn(true);
		Assert.Equal(Vector3.zero, car.position);
		Assert.Equal(Vector3.zero, car.localEulerAngles);
		Assert.Equal(Vector3.zero, car.GetComponent<Rigidbody>().velocity);
		// Toggling sets the shared wheel status and the controller's sports mode together. A
		// second toggle turns the mode off.
		hud.ToggleSportsMode();
		Assert.True(WheelControllerGenericNew.curStatus.sportsMode);
		Assert.True(hud.target.sportsMode);
		hud.ToggleSportsMode();
		Assert.False(hud.target.sportsMode);
	}

	[Fact]
	public void PrecisionShowsItsColoursThenTurnsOff()
	{
		Begin();
		// The asserted values are 0 in red at the origin, 60 in yellow at z 18 and 100 in green at
		// z 20.
		hud.ShowPrecision();
		Engine.RunFrames(1);
		Assert.Equal("0", hud.lblPrecisionValue.text);
		Assert.Equal(Color.red, hud.lblPrecisionValue.color);
		hud.target.transform.position = new Vector3(0, 0, 18);
		Engine.RunFrames(1);
		Assert.Equal("60", hud.lblPrecisionValue.text);
		Assert.Equal(Color.yellow, hud.lblPrecisionValue.color);
		hud.target.transform.position = new Vector3(0, 0, 20);
		Engine.RunFrames(1);
		Assert.Equal("100", hud.lblPrecisionValue.text);
		Assert.Equal(Color.green, hud.lblPrecisionValue.color);
		// After hiding starts, the label is still enabled at 70 frames and is gone by 80, along
		// with the precision sprite.
		hud.HidePrecision();
		Engine.RunFrames(70);
		Assert.True(hud.lblPrecisionValue.enabled);
		Engine.RunFrames(10);
		Assert.False(hud.lblPrecisionValue.enabled);
		Assert.False(hud.spritePrecisionText.gameObject.activeSelf);
	}

	[Fact]
	public void ArrowFollowsTheCarTopArrowAndHides()
	{
		Begin();
		// With the car at (-20, 0, 20), the arrow points at 90 degrees. Turning the car by yaw 90
		// brings it to 0, so the arrow takes the car's heading into account.
		hud.target.transform.position = new Vector3(-20, 0, 20);
		Engine.RunFrames(2);
		Assert.Equal(90, hud.Arrow2D.transform.localEulerAngles.z, 3);
		hud.target.transform.localEulerAngles = new Vector3(0, 90, 0);
		Engine.RunFrames(2);
		Assert.Equal(0, hud.Arrow2D.transform.localEulerAngles.z, 3);
		// Called with a first argument of 0, the arrow and its background hide themselves within
		// 51 frames. Called with 1, the arrow is still shown after 60 frames until HideNextArrow.
		hud.ShowNextArrow(0, 1);
		Assert.True(hud.ArrowBG.activeSelf);
		Assert.True(hud.Arrow2D.GetComponent<UISprite>().enabled);
		Engine.RunFrames(51);
		Assert.False(hud.ArrowBG.activeSelf);
		Assert.False(hud.Arrow2D.GetComponent<UISprite>().enabled);
		hud.ShowNextArrow(1, 1);
		Engine.RunFrames(60);
		Assert.True(hud.Arrow2D.GetComponent<UISprite>().enabled);
		hud.HideNextArrow();
		Assert.False(hud.Arrow2D.GetComponent<UISprite>().enabled);
	}

	[Fact]
	public void RewindGivesBackHudAndPhysicsAndFlashesTheBar()
	{
		Begin();
		Rigidbody body = hud.target.GetComponent<Rigidbody>();
		hud.gameObject.SetActive(false);
		// The rewind release brings back the HUD, marks the rewind as used and makes the body
		// physical again. With NoVideo set, the HUD stays hidden.
		hud.OnReverseCarrRelease();
		Assert.True(hud.gameObject.activeSelf);
		Assert.True(UserPrefs.RecordUsed);
		Assert.False(body.isKinematic);
		body.isKinematic = true;
		// AddTime also clears isKinematic, so the car is physical again after time is added.
		hud.AddTime(30);
		Assert.Equal(30, hud.time);
		Assert.False(body.isKinematic);
		UserPrefs.NoVideo = true;
		hud.gameObject.SetActive(false);
		hud.OnReverseCarrRelease();
		Assert.False(hud.gameObject.activeSelf);
		hud.gameObject.SetActive(true);
		// The bar fades down to 0.8 within 10 frames. By 45 frames it is rising again, with alpha
		// between 0.2 and 0.4.
		hud.TurnOnFlashBarEffect = true;
		Engine.RunFrames(10);
		Assert.Equal(0.8f, hud.RewindBar.alpha, 3);
		Engine.RunFrames(35);
		Assert.True(hud.BarGoingup);
		Assert.InRange(hud.RewindBar.alpha, 0.2f, 0.4f);
	}

	[Fact]
	public void MessagesFadesAndParkingMarkers()
	{
		Begin();
		hud.showInstruction("Park here", true);
		Assert.Equal("Park here", hud.instructionLbl.text);
		Assert.True(hud.instructionLbl.enabled);
		hud.showInstruction("", false);
		Assert.False(hud.instructionLbl.enabled);
		// The seat-belt messages are written to the static msg field, which any listener can read.
		hud.beltError();
		Assert.Equal("Fasten your seat belt! -10 XP", HUDMenuEventListner.msg);
		hud.beltCor();
		Assert.Equal("Seat belt fastened. +10 XP", HUDMenuEventListner.msg);
		// The message panel fades to 0.125 by 150 frames and to 0 by 205.
		hud.HideLabel();
		Engine.RunFrames(150);
		Assert.Equal(0.125f, hud.msgPanel.alpha, 3);
		Engine.RunFrames(55);
		Assert.Equal(0, hud.msgPanel.alpha);
		UIWidget blackOut = hud.blackOutTexture.GetComponent<UIWidget>();
		// The blackout goes close to fully opaque within 126 frames and is clear again after
		// another 126.
		hud.blackOutAnimation();
		Engine.RunFrames(126);
		Assert.InRange(blackOut.alpha, 0.95f, 1);
		Engine.RunFrames(126);
		Assert.Equal(0, blackOut.alpha);
		hud.OnChangeSquareParking();
		hud.OnChangeCircleParking();
		Assert.Equal("parking_lot_blue 1", hud.SquareParking.spriteName);
		Assert.Equal("round_blue 1", hud.CircleParking.spriteName);
	}

	[Fact]
	public void ParkingCompleteEndsTheLevelThreeSecondsLater()
	{
		Begin();
		// The level is still in GAMEPLAY after 145 frames and complete by 155, so the end is
		// scheduled between those frames.
		hud.OnParkingComplete();
		Engine.RunFrames(145);
		Assert.Equal(GameManager.GameState.GAMEPLAY, SingeltonBase<GameManager>.Instance.GetCurrentGameState());
		Engine.RunFrames(10);
		Assert.Equal(GameManager.GameState.LEVELCOMPLETE, SingeltonBase<GameManager>.Instance.GetCurrentGameState());
	}

	[Fact]
	public void EnableDisableAndDestroy()
	{
		Begin(Constants.GAME_MODE.NORMALMODE, 1);
		// Tilt controls hide both steer buttons and the wheel.
		Assert.False(hud.leftSteerBtn.activeSelf || hud.rightSteerBtn.activeSelf || hud.steeringWheel.gameObject.activeSelf);
		hud.gameObject.SetActive(false);
		Assert.True(hud.target.GetComponent<EVP.VehicleAudio>().muted);
		// Disabling the HUD mutes the car. Re-enabling it with a tilt factor of 0 unmutes it,
		// shows the steering wheel and sets CameraReleased.
		UserPrefs.accelerometerFactor = 0;
		HUDMenuEventListner.CameraReleased = false;
		hud.gameObject.SetActive(true);
		Assert.False(hud.target.GetComponent<EVP.VehicleAudio>().muted);
		Assert.True(hud.steeringWheel.gameObject.activeSelf);
		Assert.True(HUDMenuEventListner.CameraReleased);
		// Destroying the HUD puts the music back to full volume.
		UnityEngine.Object.Destroy(hud.gameObject);
		Assert.Equal(1, Music.volume);
	}
}

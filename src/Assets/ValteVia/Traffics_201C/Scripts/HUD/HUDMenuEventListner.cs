/*
 * Turns on-screen buttons, a steering-wheel widget or device tilt into throttle, brake, handbrake
 * and steer inputs for the assigned vehicle controller, and drives the level timer, hit counter,
 * precision readout, tutorial and objectives popup. Press and release handlers only set the static
 * flags isAccel, isReverse, isLeft, isRight and isBrakePressed. FixedUpdate reads those flags on
 * each physics step, ramps accelPressedTime, reversePressedTime and steerPressedTime, and writes
 * them to target, or to targetNew when target is null. Direction changes also rotate the
 * CarEmptyBody pivot and animate Arrow2DOffset through Invoke/InvokeRepeating, and FixedUpdate
 * adds that offset to the 2D arrow. The timer only advances after OnClickOk has set
 * levelInformationShown and an accelerate press has set accelPressed.
 */
using UnityEngine;
using System.Collections;

public class HUDMenuEventListner : MonoBehaviour {
	
	public GameObject cameraBtn;
	/// <summary>
	/// Records whether the last direction chosen was forward, so the arrow spin and camera flip in
	/// the accelerate handlers run only when the direction actually changes. Start sets it to true.
	/// </summary>
	public static bool LastPressedForward = false;

	public LevelSpawning levelSpawningHUD;
	public LevelData levelDataHUD;
    /// <summary>
    /// Set true by the backward press and onClickFwdDrive, and false by the forward press and
    /// onClickRwdDrive. FixedUpdate reads it when placing the 2D arrow.
    /// </summary>
    public static bool ReverseLights = false;
    public bool TurnOnFlashBarEffect = false;
    public UILabel Reverselbl;
	GameObject car;
	public EVP.VehicleController target;
	public RCC_CarControllerV3 targetNew;
	public static float SpeedMultiplier = 2.6f;
	public static string msg = string.Empty;
	public int gearDirection;
	
	/// <summary>
	/// Ramp step per FixedUpdate for throttle, reverse and button steering. At 0.025, going from 0
	/// to full input takes 40 steps. Returning to centre uses three times this step (0.075).
	/// </summary>
	float factor=0.025f;
	
	DeviceOrientation orientation;
	public SteeringWheel steeringWheel;

	AudioSource soundManagerAudio;

	public GameObject Player;
	public GameObject timeSprite;
	public GameObject hitsSprite;
    public GameObject FunModeHUD;
	
    /// <summary>
    /// 1-based index into lights. onClickLights wraps it back to 1 after lights.Length.
    /// </summary>
    private int lightsposition = 1;
    private int gearposition = 1;
	/// <summary>
	/// View counter for onClickCameraButton. It is incremented before the switch, so from 1 the
	/// next click selects view 2, and view 3 resets it to 0.
	/// </summary>
	private int cameraView=1;
	
	public static bool isTutorialShown;
	public static bool isReverse;
	public static bool isAccel;
	public static bool isLeft;
	public static bool isRight;
	public static bool isBrakePressed;
	public static bool isReset;
	
	bool isTutorialPresent;
	bool isBackDrive;
    private bool soundChanged = false;

	bool on;

	bool lefton;

	bool righton;

	bool invalidindi;

	bool levelInformationShown;

	public bool BarGoingup;
	public UISprite RewindBar;
	/// <summary>
	/// Signed steer amount, nominally -1 (left) to 1 (right). It is written by button ramping, the
	/// steering wheel or tilt, depending on UserPrefs.accelerometerFactor.
	/// </summary>
	public static float steerPressedTime;
	/// <summary>
	/// Throttle ramp from 0 to 1. It is reset by brake, by release, and whenever reverse is active.
	/// </summary>
	public static float accelPressedTime;
	public static float reversePressedTime;
	public static float brakePressedTime;
	public float time;
	public GameObject CarEmptyBody;
	public GameObject Side_Mirror;
	public UIWidget msgPanel;
	public UILabel instructionLbl;
	public UILabel timerLabel;
	public UILabel numberOfHits;
	public UILabel quality;
	public UILabel STOPlbl;
	public UILabel lblPrecisionValue;
	public UILabel ZoneLbl;
	public UISprite spritePrecisionText;
	public GameObject leftSteerBtn;
	public GameObject rightSteerBtn;
	public GameObject btnFwdDrive;
	public GameObject btnRwdDrive;
	public GameObject[] lights;
	public bool rewindTime;
	public UIWidget TutorialContainer;
	UILabel currentTutorialLabel;
	public UILabel[] TutorialLabels;
	public GameObject ShowTutorialButtons;
	public GameObject CloseTutorialButton;
	public static bool CameraReleased;
	public UIWidget LevelObjectivesContainer;
	public UILabel[] ObjectivesLabels;
	public GameObject CloseObjectiveButton;
	public GameObject DriveReverse;
	public GameObject Arrow3D;
	public GameObject Arrow2D;
	public GameObject ArrowBG;
	public GameObject TurnBG;
	public bool DoArrow;
	public bool ShowPrecisionBool;
	public TSTrafficSpawner TS;
	/// <summary>
	/// Index of the next tutorial label to show. Label 0 is taken as already visible.
	/// </summary>
	int currentTutorialLabelNo = 1;

	/// <summary>
	/// Re-applies the steering control layout for the current UserPrefs.accelerometerFactor and
	/// unmutes vehicle audio. Setting CameraReleased makes any pending HandleCameraPress do
	/// nothing.
	/// </summary>
	public void OnEnable()
    {
        changecontrols();
        if (target)
        {
            target.GetComponent<EVP.VehicleAudio>().MuteSound(false);
        }
		CameraReleased = true;
	}

	/// <summary>
	/// Mirror of OnEnable: refreshes the control layout and mutes the EVP vehicle audio while the
	/// HUD is off.
	/// </summary>
	public void OnDisable()
    {
        changecontrols();
        if (target)
        {
            target.GetComponent<EVP.VehicleAudio>().MuteSound(true);
        }
	}

	/// <summary>
	/// Called every 0.02 s by InvokeRepeating and adds 2.8 degrees per call until it cancels
	/// itself. Starting from 0, the 64th call reaches 179.2, the 65th reaches 182.0, and the 66th
	/// cancels, so the swing takes about 1.3 s.
	/// </summary>
	public void IncrementArrow2DOffset()
	{
        if (Arrow2DOffset < 180)
        {
            Arrow2DOffset += 2.8f;
        }
        else
        {
            CancelInvoke("IncrementArrow2DOffset");
        }
	}

	/// <summary>
	/// Counterpart of IncrementArrow2DOffset. Starting from 180, the 65th call reaches -2.0 and the
	/// next call cancels the repeat.
	/// </summary>
	public void DecrementArrow2DOffset()
	{
        if (Arrow2DOffset > 0)
        {
            Arrow2DOffset -= 2.8f;
        }
        else
        {
            CancelInvoke("DecrementArrow2DOffset");
        }
	}

	void Start () 
	{
		// Traffic density follows quality. A level of 3 or less spawns 1 car, anything higher
		// spawns 2. When no quality has been set, the spawner's own counts stay as they are.
		if(TS)
		{
			if(UserPrefs.qualitySet)
			{
				if(UserPrefs.qualityLevel <= 3)
				{
					TS.totalAmountOfCars = 1;
					TS.Amount = 1;
				}
				else
				{
					TS.totalAmountOfCars = 2;
					TS.Amount = 2;
				}
			}
			TS.gameObject.SetActive(true);
		}

		accelPressed = false;

        ZoneLbl.text = SingeltonGameplay<GameplayScript>.Instance.levelData.levelProperties.TotalParkings.ToString();

		LastPressedForward = true;
		Arrow2DOffset = 0.0f;
		// Levels is 0-based while UserPrefs.currentLevel is 1-based, hence the minus one.
		levelDataHUD = levelSpawningHUD.Levels[UserPrefs.currentLevel - 1].gameObject.GetComponent<LevelData>();

		if(Constants.GameMode == Constants.GAME_MODE.FUNMODE)
        {
			FunModeHUD.SetActive(false);
		}

		UserPrefs.Record = true;
		UserPrefs.RecordUsed = false;

        ReverseLights = false;
		
		// Logs a GameAnalytics progression Start event tagged with the mode and level.
		SingeltonBase<GAManager>.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "LevelStart", "Mode" + Constants.GameMode.ToString(), "Level" + UserPrefs.currentLevel,0);
		
		orientation = Input.deviceOrientation;
		isBrakePressed = false;
		isReverse =false;
		isAccel =false;
		isLeft = false;
		isRight = false;
		
		levelInformationShown = false;
		
		steerPressedTime = 0;
		accelPressedTime = 0;
		brakePressedTime = 0;
		isReset = false;
		
		// Requires a scene object named SoundManager. GameObject.Find returns null when it is
		// absent, and the chained GetComponent would then throw.
		soundManagerAudio = GameObject.Find("SoundManager").GetComponent<AudioSource>();
		
		if(soundManagerAudio)
		{
			// Music is halved for the whole level, and OnDestroy doubles it back. The accelerate
			// handlers cut it further while a pedal is held.
			soundManagerAudio.volume = soundManagerAudio.volume/2;
		}
		
		SingeltonBase<SubMenusManager>.Instance.SetHud(this.gameObject);
		
        changecontrols();

        UserPrefs.FirstTime = true;

		ini_Status();
		ini_bttns();
		
		if(Constants.GameMode != Constants.GAME_MODE.EASYMODE)
        {
			StartCoroutine (seatBelt_tutorial());
		}

        if (Constants.GameMode == Constants.GAME_MODE.HARDMODE)
        {
            // In hard mode, time becomes a countdown budget looked up by 0-based episode and level
            // indices.
            time = Constants.timePerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1];
        }

        if (Constants.GameMode != Constants.GAME_MODE.EASYMODE && UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] == 4)
        {
            StartCoroutine(signal_Tutorial());
        }

        // The tutorial opens only on episode 1 before it has been marked shown. Otherwise the
        // objectives popup comes either here or from OnClickSkipTutorial once the tutorial is
        // closed.
        if(!UserPrefs.isTutorialShown && Constants.GameMode != Constants.GAME_MODE.EASYMODE)
		{
            if(UserPrefs.currentEpisode == 1)
			    TutorialContainer.gameObject.SetActive(true);
		}
		
		if(UserPrefs.isTutorialShown)
		{
			LevelObjectivesPopup();
		}
	}
	
	void OnDestroy()
	{
		if(soundManagerAudio)
		{
			soundManagerAudio.volume = soundManagerAudio.volume*2;
		}
	}
	
	public void showInstruction(string ins, bool isShow){
			instructionLbl.text = ins;
			if(isShow){
					instructionLbl.enabled = true;
			}else{
					instructionLbl.enabled = false;
			}
	}
	
	public void blackOutAnimation()
	{
        blackOutTexture.GetComponent<FadeInFadeOut>().Activate(1.0f,0.008f);
	}

	public void Rewind_Front_Bar_Dragged(UISlider Bar)
	{

	}
	public void Rewind_Front_Bar_Released ()
	{
		
	}

	/// <summary>
	/// With ON equal to 0, the arrow hides itself after TimeToHide seconds. Any other value leaves
	/// it up until HideNextArrow is called.
	/// </summary>
	public void ShowNextArrow(int ON, float TimeToHide)
	{
		ArrowBG.SetActive(true);
		Arrow2D.GetComponentInChildren<UISprite>().enabled = true;
		if(ON == 0)
		{
			StartCoroutine(HideNextArrow(TimeToHide));
		}
	}
	IEnumerator HideNextArrow(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		ArrowBG.SetActive(false);
		Arrow2D.GetComponentInChildren<UISprite>().enabled = false;
		ArrowBG.SetActive(false);
	}

	public void HideNextArrow()
	{
		Arrow2D.GetComponentInChildren<UISprite>().enabled = false;
	}
	void FixedUpdate()
	{
		// The 2D arrow's z rotation is the car top arrow's yaw plus Arrow2DOffset. The arrow
		// therefore swings round by about 180 degrees while an offset animation runs after a
		// direction change.
		if(SingeltonGameplay<GameplayScript>.Instance.Car_WCGN)
		{
            if (!ReverseLights)
            {

                Arrow2D.transform.localEulerAngles = new Vector3(Arrow2D.transform.localEulerAngles.x, Arrow2D.transform.localEulerAngles.y, SingeltonGameplay<GameplayScript>.Instance.Car_WCGN.CarTopArrow.transform.localEulerAngles.y + Arrow2DOffset);
            }
            else
            {
                Arrow2D.transform.localEulerAngles = new Vector3(Arrow2D.transform.localEulerAngles.x, Arrow2D.transform.localEulerAngles.y, SingeltonGameplay<GameplayScript>.Instance.Car_WCGN.CarTopArrow.transform.localEulerAngles.y + Arrow2DOffset);
            }
		}
		// Fetches the level data lazily in case Start ran before the level object existed.
		if(levelDataHUD == null)
		{
			levelDataHUD = levelSpawningHUD.Levels[UserPrefs.currentLevel - 1].gameObject.GetComponent<LevelData>();
		}
		
		// Nothing below runs until one of the two controllers is assigned, including the timer and
		// hit label.
		if(target == null && targetNew == null)
		{
			return;
		}
		
		if(Player == null)
		{
			if(target)
			{
				Player = target.gameObject;
			}
			else
			{
				Player = targetNew.gameObject;
			}
		}
		if(CarEmptyBody == null)
		{
			if(target)
			{
				CarEmptyBody = target.EmptyBody.gameObject;
			}
			else
			{
				// For an RCC vehicle, the camera pivot comes from its testscript component instead
				// of the EVP controller.
				CarEmptyBody = targetNew.GetComponent<testscript>().EmptyBody.gameObject;
			}
		}
		if(UserPrefs.ShowReverseError)
		{
			Reverselbl.gameObject.SetActive(true);
		}
		else if(!UserPrefs.ShowReverseError)
		{
			Reverselbl.gameObject.SetActive(false);
		}

		// Hard mode counts down and stops refreshing the label once time is no longer positive.
		// Other modes except fun mode count up. For example, time 125.7 is shown as "2 : 05".
		if(levelInformationShown && accelPressed)
		{
			if(Constants.GameMode == Constants.GAME_MODE.HARDMODE)
			{
				time -= Time.deltaTime;
				if(time > 0)
				{
					timerLabel.text = string.Format( "{0:0} : {1:00}", Mathf.Floor(time / 60), Mathf.Floor(time % 60));
				}
			}
			else if(Constants.GameMode != Constants.GAME_MODE.FUNMODE)
			{
				time += Time.deltaTime;
				timerLabel.text = string.Format( "{0:0} : {1:00}", Mathf.Floor(time / 60), Mathf.Floor(time % 60));
			}
		}
		
		if(SingeltonGameplay<GameplayScript>.Instance.levelData.levelProperties.numberOfHits >= 0 && 
		   Constants.GameMode != Constants.GAME_MODE.FUNMODE)
		{
			numberOfHits.text = SingeltonGameplay<GameplayScript>.Instance.levelData.levelProperties.numberOfHits.ToString();
		}
		
		// Button steering. Holding left moves 0.025 per step toward -1. Left wins if both buttons
		// are held. Releasing both moves back by 0.075 per step and snaps to 0 inside ±0.1, so
		// from 1.0 it takes about 12 steps.
		if(UserPrefs.accelerometerFactor == 2)
		{
			if(isLeft && steerPressedTime > -1)
			{
				steerPressedTime -= factor;
			}
			else if(isRight && steerPressedTime < 1)
			{
				steerPressedTime += factor;
			}
			else if(!isLeft && !isRight)
			{
				if(steerPressedTime < -0.1f)
				{
					steerPressedTime += factor*3;
				}
				else if(steerPressedTime > 0.1f)
				{
					steerPressedTime -= factor*3;
				}
				else
				{
					steerPressedTime = 0;
				}
			}
		}


		
		if(UserPrefs.accelerometerFactor == 0)
		{
			steerPressedTime = steeringWheel.GetInput();
		}
		
		// Tilt steering ignores |x| below 0.2. Beyond that, the steer value is x*1.5, so x = 0.5
		// gives 0.75. Tilt past about 0.67 yields a value outside [-1, 1], which the range check
		// at the end of this method does not apply.
		if(UserPrefs.accelerometerFactor == 1)
		{
			if(Input.acceleration.x * 2 < -0.4f || Input.acceleration.x * 2 > 0.4f)
			{
				steerPressedTime = Input.acceleration.x * 1.5f;
			}
			else
			{
				steerPressedTime = 0;
			}
		}
		
		// Only the sign of the steer value is shared with WheelControllerGenericNew through its
		// static curStatus.
		if(steerPressedTime > 0)
		{
			WheelControllerGenericNew.curStatus.turn = 1;
		}
		else if(steerPressedTime < 0)
		{
			WheelControllerGenericNew.curStatus.turn = -1;
		}
		else
		{
			WheelControllerGenericNew.curStatus.turn = 0;
		}
		
		// Forward ramps the throttle up and clears the reverse ramp. The EVP controller gets
		// throttle plus a negative brake, while the RCC controller gets gas with its brake
		// cleared.
		if(isAccel)
		{
			accelPressedTime = factor + accelPressedTime;
			
			if(accelPressedTime > 1)
			{
				accelPressedTime = 1;
			}
			
			reversePressedTime = 0;
			
			if(target)
			{
				target.throttleInput = accelPressedTime;
				target.brakeInput = -accelPressedTime;
			}
			else
			{
				targetNew.gasInput = accelPressedTime;
				targetNew.brakeInput = 0;
			}
		}
		else if(isReverse)
		{
			reversePressedTime = factor + reversePressedTime;
			
			if(reversePressedTime > 1)
			{
				reversePressedTime = 1;
			}
			
			accelPressedTime = 0;
			
			if(target)
			{
				target.throttleInput = -reversePressedTime;
				target.brakeInput = 0;
			}
			else
			{
				targetNew.gasInput = 0;
				targetNew.brakeInput = reversePressedTime;
			}
			
		}
		else
		{
			// With no pedal held, the EVP path clears both ramps. The RCC path only zeroes its
			// inputs and leaves the ramp values as they were.
			if(target)
			{
				accelPressedTime = 0;
				reversePressedTime = 0;
				target.throttleInput = 0;
				target.brakeInput = 0;
			}
			else
			{
				targetNew.gasInput = 0;
				targetNew.brakeInput = 0;
			}
		}
		
		// This block runs after the pedal block, so on EVP it overwrites brakeInput. For example,
		// while accelerating, the -accelPressedTime set above ends up as 0, or as 1 if the brake
		// is held. On RCC the brake drives the handbrake instead.
		if(isBrakePressed)
		{
			accelPressedTime = 0;
			reversePressedTime = 0;
			if(target)
			{
				target.brakeInput = 1;
			}
			else
			{
				targetNew.handbrakeInput = 1;
			}
		}
		else
		{
			if(target)
			{
				target.brakeInput = 0;
			}
			else
			{
				targetNew.handbrakeInput = 0;
			}
		}
		
		// Steer is written only while it lies in [-1, 1]. Otherwise the controller keeps its
		// previous steer.
		if(steerPressedTime >= -1 && steerPressedTime <= 1)
		{
			if(target)
			{
				target.steerInput = steerPressedTime;
			}
			else
			{
				targetNew.steerInput = steerPressedTime;
			}
		}
	}
	
	void LateUpdate()
	{
        // Precision colour bands: below 50 is red, below 80 is yellow, and anything else is green.
        if (ShowPrecisionBool)
        {
            lblPrecisionValue.text = SingeltonGameplay<GameplayScript>.Instance.ParkingPrecision.ToString();
            if (SingeltonGameplay<GameplayScript>.Instance.ParkingPrecision < 50)
            {
                lblPrecisionValue.color = Color.red;
            }
            else if (SingeltonGameplay<GameplayScript>.Instance.ParkingPrecision < 80)
            {
                lblPrecisionValue.color = Color.yellow;
            }
            else
            {
                lblPrecisionValue.color = Color.green;
            }
        }

        // Pulses the rewind bar. Alpha falls by deltaTime to 0.2, then rises to 0.95, then falls
        // again, so each leg takes roughly 0.75 s.
        if (TurnOnFlashBarEffect)
        {
            if (RewindBar.alpha > 0.2f && !BarGoingup)
            {
                RewindBar.alpha -= Time.deltaTime;
            }
            else
            {
                BarGoingup = true;
                RewindBar.alpha += Time.deltaTime;

                if (RewindBar.alpha >= 0.950)
                {
                    BarGoingup = false;
                }
            }
        }
    }

    public void ShowPrecision()
    {
        precisionValueTS.enabled = false;
        ShowPrecisionBool = true;
        spritePrecisionText.enabled = true;
        spritePrecisionText.gameObject.SetActive(true);
        lblPrecisionValue.enabled = true;
    }

    public void TurnOffPrecisionLabel()
    {
        precisionValueTS.enabled = false;
        spritePrecisionText.enabled = false;
        spritePrecisionText.gameObject.SetActive(false);
        lblPrecisionValue.enabled = false;
    }

    /// <summary>
    /// Starts the precision tween, then hides the label and sprite 1.5 s later through
    /// TurnOffPrecisionLabel.
    /// </summary>
    public void HidePrecision()
    {
        precisionValueTS.enabled = true;
        ShowPrecisionBool = false;
        Invoke("TurnOffPrecisionLabel", 1.5f);
    }

	/// <summary>
	/// Replaces time with the given value rather than adding to it.
	/// </summary>
	public void AddTime(float timetoadd)
	{
		time = timetoadd;
		if(target)
			target.gameObject.GetComponent<WheelControllerGenericNew>().addPhysics();
	}
	
	public static bool CanChangeCamera;
	//This Function calls after some time so press and Release does not interfere!
	public void HandleCameraPress()
	{
		// Runs 0.2 s after the press, and only if the button is still held. A tap shorter than
		// that never sets CanChangeCamera, because OnReleaseCamera sets CameraReleased first.
		if(CameraReleased == false)
		{
			UserPrefs.FirstTime = false;
			CanChangeCamera = true;
		}
	}
	public void OnPressCamera()
	{
		CameraReleased = false;
		Invoke ("HandleCameraPress", 0.2f);
	}
	
	public void OnReverseCarrRelease()
	{
        if (!UserPrefs.NoVideo)
        {
            SingeltonBase<SubMenusManager>.Instance.EnableHud();
        }
		
		rewindTime = false;
		
		UserPrefs.RecordUsed = true;

		if(target)
			target.gameObject.GetComponent<WheelControllerGenericNew>().addPhysics();
	}
	public void OnReverseCarrPress()
	{
	}
	
	public void OnReleaseCamera()
	{
		CameraReleased = true;
		CanChangeCamera = false;
	}
	
	public void onClickEngine() {
	}
	
	public void onClickHorn() {
	}
	
	public void onClickWiper() {
	}
	
	public void onClickHazard() {
	
	}
	
	/// <summary>
	/// Turns off the current light object, advances with wrap-around, and turns on the next one.
	/// With 3 lights the cycle is 1, 2, 3, 1. Headlights are on for every position above 1. This
	/// needs the EVP target.
	/// </summary>
	public void onClickLights() {
		lights[lightsposition-1].SetActive(false);
		lightsposition++;
		
		if(lightsposition > lights.Length)
		{
			lightsposition = 1;
		}
		
		lights[lightsposition-1].SetActive(true);
		target.GetComponent<EVP.VehicleVisuals>().EnableHeadLights(lightsposition > 1, lightsposition);
	}
	
	public void onClickSeatBelt() {
	}
	
	public void onClickLeftIndi() {
	}
	
	public void onClickRightIndi() {
	}
	
	public void onClickPauseButton() {
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
		{
			return;
		}
		
		if(target)
		{
			target.GetComponent<EVP.VehicleAudio>().MuteSound(true);
		}
		
		// A time scale of 0 also stops FixedUpdate, so vehicle input is frozen while paused.
		Time.timeScale = 0f;
		
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.PAUSED);
	}
	
	public void ReverseCam()
	{
        SingeltonGameplay<GameplayScript>.Instance.vehicleCameraController.smoothFollow.distance = 32;
        CarEmptyBody.transform.localRotation = Quaternion.Euler(85.0f, 0.0f, 0.0f);
		// Sets cameraView to 0 so the next camera button click selects view 1.
		cameraView = 0;
	}

    public void onClickCameraButton()
    {
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
        {
            return;
        }
		// Cycle order from the default is 2 (close), 3 (high top-down, then reset to 0), 1
		// (behind), and so on.
		SingeltonGameplay<GameplayScript>.Instance.vehicleCameraController.smoothFollow.distanceToSubtract = 0;
        cameraView++;
        switch (cameraView)
        {
            case 1: // Behind view
				SingeltonGameplay<GameplayScript>.Instance.vehicleCameraController.mode = EVP.VehicleCameraController.Mode.SmoothFollow;
                CarEmptyBody.transform.localRotation = Quaternion.Euler(20.0f, 0.0f, CarEmptyBody.transform.localEulerAngles.z);
				
				if(SingeltonGameplay<GameplayScript>.Instance.CurrentVehicleIsCar)
				{
                    SingeltonGameplay<GameplayScript>.Instance.vehicleCameraController.smoothFollow.distance = 12;
                    SingeltonGameplay<GameplayScript>.Instance.vehicleCameraController.smoothFollow.height = 3.5f;
				}
				else
				{
                    CarEmptyBody.transform.localRotation = Quaternion.Euler(35.0f, 0.0f, CarEmptyBody.transform.localEulerAngles.z);
                    SingeltonGameplay<GameplayScript>.Instance.vehicleCameraController.smoothFollow.distance = 15;
                    SingeltonGameplay<GameplayScript>.Instance.vehicleCameraController.smoothFollow.height = 5.5f;
				}
				
				// This overwrites the pitch set above for both vehicle types. The final pitch is
				// 20 degrees at quality 3 or higher, otherwise 28.67, keeping the current roll.
				if(UserPrefs.qualityLevel >= 3)
				{
					CarEmptyBody.transform.localRotation = Quaternion.Euler(20.0f, 0.0f, CarEmptyBody.transform.localEulerAngles.z);
				}
				else
				{
					CarEmptyBody.transform.localRotation = Quaternion.Euler(28.67f, 0.0f, CarEmptyBody.transform.localEulerAngles.z);
				}
                break;
            case 2: 
				
				if(SingeltonGameplay<GameplayScript>.Instance.CurrentVehicleIsCar)
				{
                    CarEmptyBody.transform.localRotation = Quaternion.Euler(15.0f, 0.0f, CarEmptyBody.transform.localEulerAngles.z);
                    SingeltonGameplay<GameplayScript>.Instance.vehicleCameraController.smoothFollow.distance = 5;
                    SingeltonGameplay<GameplayScript>.Instance.vehicleCameraController.smoothFollow.height = 1.5f;
				}
				else
				{
                    CarEmptyBody.transform.localRotation = Quaternion.Euler(23.0f, 0.0f, CarEmptyBody.transform.localEulerAngles.z);
                    SingeltonGameplay<GameplayScript>.Instance.vehicleCameraController.smoothFollow.distance = 6;
                    SingeltonGameplay<GameplayScript>.Instance.vehicleCameraController.smoothFollow.height = 1.5f;
				}
				
                break;
            case 3:
				if(SingeltonGameplay<GameplayScript>.Instance.CurrentVehicleIsCar)
                {
                    SingeltonGameplay<GameplayScript>.Instance.vehicleCameraController.smoothFollow.distance = 21;
					CarEmptyBody.transform.localRotation = Quaternion.Euler(75.0f, 0.0f, 0.0f);
				}
				else
                {
                    SingeltonGameplay<GameplayScript>.Instance.vehicleCameraController.smoothFollow.distance = 35;
					CarEmptyBody.transform.localRotation = Quaternion.Euler(65.0f, 0.0f, 0.0f);
				}
				
                cameraView = 0;
                break;
        }
	}

	public void setCameraAngle(bool hasEntered)
	{
		// Applies only during gameplay with a car. It is skipped entirely while the gameplay
		// camera animation runs.
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY ||
           !SingeltonGameplay<GameplayScript>.Instance.CurrentVehicleIsCar)
		{
			return;
		}

        SingeltonGameplay<GameplayScript>.Instance.vehicleCameraController.smoothFollow.distanceToSubtract = 0;
        SingeltonGameplay<GameplayScript>.Instance.vehicleCameraController.mode = EVP.VehicleCameraController.Mode.SmoothFollow;
		// Outside the vehicle, the camera button is hidden and the pivot turns 90 degrees
		// sideways. Inside, the button is shown and the pivot faces forward.
		if(!hasEntered)
		{
            if (!SingeltonGameplay<GameplayScript>.Instance.ifCameraAnimationTrue())
            {
                cameraBtn.SetActive(hasEntered);
                CarEmptyBody.transform.localRotation = Quaternion.Euler(22.0f, 90, CarEmptyBody.transform.localEulerAngles.z);
            }
		}
		else
		{
			if(!SingeltonGameplay<GameplayScript>.Instance.ifCameraAnimationTrue())
            {
				cameraBtn.SetActive(hasEntered);
                CarEmptyBody.transform.localRotation = Quaternion.Euler(22.0f, 0, CarEmptyBody.transform.localEulerAngles.z);
			}
		}
	}
	
	public void onPressAccelerateForward(bool isDown) {
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
		{
			return;
		}
		
		// Together with levelInformationShown, this starts the level timer in FixedUpdate.
		accelPressed = true;

        ReverseLights = false;

		// Only a change from reverse, made before the vehicle has entered, swings the arrow from
		// 180 back to 0 and turns the camera forward 0.3 s later.
		if(!LastPressedForward && !SingeltonGameplay<GameplayScript>.Instance.hasVehicleEntered)
		{
			LastPressedForward = true;
			
			CancelInvoke("IncrementArrow2DOffset");
			CancelInvoke("DecrementArrow2DOffset");
            Arrow2DOffset = 180;
			InvokeRepeating("DecrementArrow2DOffset", 0, 0.02f);
			
			Invoke("ChangeToForwardCamera", 0.3f);
		}
		
        WheelControllerGenericNew.curStatus.engine = true;
			
		if(WheelControllerGenericNew.curStatus.engine)
		{
			if(Constants.GameMode != Constants.GAME_MODE.EASYMODE)
			{
				StartCoroutine(SeatBelt_check());
			}
			
			if(target)
			{
				// After onClickFwdDrive has set isBackDrive, the forward button drives the EVP car
				// in reverse. RCC cars always go forward here.
				if(!isBackDrive)
				{
					isAccel = true;
				}
				else
				{
					isReverse = true;
				}
			}
			else
			{
				isAccel = true;
			}
			
			// Cuts music to a quarter, once per press, and the release multiplies it by 4. For
			// example, 0.5 goes to 0.125 and back to 0.5. soundChanged keeps repeated presses from
			// compounding the cut.
			if(!soundChanged)
			{
				soundManagerAudio.volume = soundManagerAudio.volume - soundManagerAudio.volume*0.75f;
				soundChanged = true;
			}
		}
	}
	
	public void onReleaseAccelerateForward()
	{
		// Releases are ignored while the engine is off, so the flags and music volume stay as the
		// press left them.
		if(WheelControllerGenericNew.curStatus.engine)
		{
			if(soundChanged)
			{
				soundManagerAudio.volume = soundManagerAudio.volume*4;
				soundChanged = false;
			}
			
			isAccel = false;
			isReverse = false;
			accelPressedTime = 0;
		}
	}

	public void ChangeToReverseCamera ()
	{
		CarEmptyBody.transform.localRotation = Quaternion.Euler(CarEmptyBody.transform.localEulerAngles.x, 180, CarEmptyBody.transform.localEulerAngles.z);
	}

	public void ChangeToForwardCamera ()
	{
		CarEmptyBody.transform.localRotation = Quaternion.Euler(CarEmptyBody.transform.localEulerAngles.x, 0, CarEmptyBody.transform.localEulerAngles.z);
	}

	public void onPressAccelerateBackward(bool isDown) {
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
		{
			return;
		}

        ReverseLights = true;

		// On a change from forward before the vehicle has entered, the arrow swings from 0 to
		// about 180 and the camera turns backward after 0.6 s.
		if(LastPressedForward && !SingeltonGameplay<GameplayScript>.Instance.hasVehicleEntered)
		{
			isAccel = false;
			isReverse = true;
			LastPressedForward = false;

			CancelInvoke("IncrementArrow2DOffset");
			CancelInvoke("DecrementArrow2DOffset");

			Arrow2DOffset = 0;
			InvokeRepeating("IncrementArrow2DOffset", 0, 0.02f);
			Invoke("ChangeToReverseCamera", 0.6f);
		}
		
		// The reverse flags are set even when the engine is off, unlike in the forward handler.
		isAccel = false;
		isReverse = true;
		
		if(WheelControllerGenericNew.curStatus.engine)
		{
			if(Constants.GameMode != Constants.GAME_MODE.EASYMODE)
			{
				StartCoroutine(SeatBelt_check());
			}
			
			if(target)
			{
				isAccel = false;
				isReverse = true;
			}
			
			if(!soundChanged)
			{
				soundManagerAudio.volume = soundManagerAudio.volume - soundManagerAudio.volume*0.75f;
				soundChanged = true;
			}
		}
	}
	
	public void onReleaseAccelerateBackward()
	{
		if(WheelControllerGenericNew.curStatus.engine)
		{
			if(soundChanged)
			{
				soundManagerAudio.volume = soundManagerAudio.volume*4;
				soundChanged = false;
			}
			
			isAccel = false;
			isReverse = false;
			accelPressedTime = 0;
		}
	}
	
	public void onPressBrake(bool isDown) {
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
		{
			return;
		}
		
		isBrakePressed = true;
		
		// Clearing the ramp means throttle builds up from 0 again after the brake is released.
		accelPressedTime = 0;
	}
	
	public void onReleaseBrake()
	{
		isBrakePressed = false;
	}
	
	public void onClickFwdDrive()
	{
        // The arrow animation and ReverseLights change happen before the gameplay-state check, so
        // they also run outside gameplay. Only the camera turn and isBackDrive wait for gameplay.
        ReverseLights = true;
		
		CancelInvoke("IncrementArrow2DOffset");
		CancelInvoke("DecrementArrow2DOffset");
		
		Arrow2DOffset = 0;
		InvokeRepeating("IncrementArrow2DOffset", 0, 0.02f);
		
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
		{
			return;
		}
		
		CarEmptyBody.transform.localRotation = Quaternion.Euler(CarEmptyBody.transform.localEulerAngles.x, 180, CarEmptyBody.transform.localEulerAngles.z);
		
		isBackDrive = true;
	}
	
	public void onClickRwdDrive()
	{
        ReverseLights = false;
		
		CancelInvoke("IncrementArrow2DOffset");
		CancelInvoke("DecrementArrow2DOffset");
		
		Arrow2DOffset = 180;
		InvokeRepeating("DecrementArrow2DOffset", 0, 0.02f);
		
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
		{
			return;
		}
		
		CarEmptyBody.transform.localRotation = Quaternion.Euler(CarEmptyBody.transform.localEulerAngles.x, 0, CarEmptyBody.transform.localEulerAngles.z);
		
		isBackDrive = false;
	}
	
	public void onPressTurnLeft(bool isDown)
	{
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
		{
			return;
		}
		
		isLeft = true;
	}
	
	public void onReleaseTurnLeft()
	{
		isLeft = false;
	}
	
	public void onPressTurnRight(bool isDown)
	{
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
		{
			return;
		}
		
		isRight = true;
	}
	
	public void onReleaseTurnRight()
	{
		isRight = false;
	}
	
	public void ToggleSportsMode()
	{
		WheelControllerGenericNew.curStatus.sportsMode = !WheelControllerGenericNew.curStatus.sportsMode;
		// This needs the EVP target. The flag lives in the static curStatus shared with
		// WheelControllerGenericNew.
		target.SportsModeStatus(WheelControllerGenericNew.curStatus.sportsMode);
	}
	
	public void onPressRespawn(bool isDown)
	{
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
		{
			return;
		}
		
		if(target)
		{
			target.gameObject.GetComponent<WheelControllerGenericNew>().Respawn();
		}
		else
		{
			targetNew.gameObject.GetComponent<WheelControllerGenericNew>().Respawn();
		}
	}

	public void OnClickSkipTutorial()
	{
		TutorialContainer.gameObject.SetActive(false);
		UserPrefs.isTutorialShown = true;
		LevelObjectivesPopup();
	}

	public void OnClickNextTutorial()
	{
		// With 3 labels: click 1 shows label 1; click 2 swaps the next/skip buttons for the close
		// button and shows label 2; click 3 closes the tutorial through OnClickSkipTutorial.
		if(currentTutorialLabelNo + 1 == TutorialLabels.Length)
		{
			ShowTutorialButtons.SetActive(false);
			CloseTutorialButton.SetActive(true);
		}

		if(currentTutorialLabelNo >= TutorialLabels.Length)
		{
			OnClickSkipTutorial();
		}
		else
		{
			GameObject previousLabel = TutorialLabels[currentTutorialLabelNo - 1].gameObject;
			if(previousLabel)
			{
				previousLabel.SetActive(false);
			}
			TutorialLabels[currentTutorialLabelNo].gameObject.SetActive(true);
			currentTutorialLabelNo++;
		}
	}
	
	IEnumerator hazardson() {
		yield return new WaitForSeconds(1.0f);
	}
	
	IEnumerator indiLefton() {
		
		yield return new WaitForSeconds(1.0f);
	}
	
	IEnumerator indirighton() {
		yield return new WaitForSeconds(1.0f);
	}
	
	IEnumerator seatBelt_tutorial() {
		yield return new WaitForSeconds(0.5f);
	}

	IEnumerator leftIndi_Tutorial() {
		
		yield return new WaitForSeconds(0.5f);
	}
	
	IEnumerator rightIndi_Tutorial() {
		
		yield return new WaitForSeconds(0.5f);
	}
	
	IEnumerator rightIndiOn() {
		yield return new WaitForSeconds(3.0f);
	}
	
	IEnumerator leftIndiOn() {
		yield return new WaitForSeconds(3.0f);
	}
	
	IEnumerator SeatBelt_check() {
		yield return new WaitForSeconds(0.5f);
	}
	
	IEnumerator signal_Tutorial() {
		
		yield return new WaitForSeconds(1.0f);
	}
	
	void updateLabelAlpha(float alpha)
	{
		msgPanel.alpha = alpha;
	}
	public void HideLabel(){
			
		// iTween fades msgPanel alpha from 1 to 0 over 2 s after a 2 s delay, calling
		// updateLabelAlpha on this object with ease-out cubic.
		iTween.ValueTo(msgPanel.gameObject, iTween.Hash("from", 1, "to", 0, "delay", 2, "time", 2, "onupdate", "updateLabelAlpha", "easeType", "easeOutCubic", 
	                                                    "OnFinished", "destroyobject", "onupdatetarget", gameObject));
	}
	
	void MoveLabel()
	{
		HideLabel();
	}
	
	void ini_Status(){
	}
	
	public void ini_bttns(){
	}
	
	public void ded_xp(){
	}
        
	public void inc_xp(){
	}
	
	public void beltError(){
		// Builds the message from Constants and then calls the XP deduction hook.
		msg = Constants.msgBeltError+" -"+Constants.beltXP+ Constants.xp;
		ded_xp();
	}
	
	public void beltCor(){
		msg = Constants.msgBeltCor+" +"+Constants.beltXP+ Constants.xp;
		inc_xp();
	}
	
	public void indiError(){
	}
	
	public void indiCor(){
	}
	
	public void CrossingError(){
	}
	
	public void signalError(){
	}
	
	public void signalCor(){
	}
	
	public void speedError(){
	} 
	
	public void collisionError(){
	}

	public void ChangeVehicle()
	{
	}
	
	/// <summary>
	/// Mode 0 shows the steering wheel, mode 1 (tilt) shows no on-screen steering, and mode 2 shows
	/// the left and right buttons. Any exception, such as an unassigned reference, is swallowed so
	/// enabling the HUD still completes.
	/// </summary>
	public void changecontrols()
	{
        try
        {
            if (UserPrefs.accelerometerFactor == 0)
            {
                leftSteerBtn.SetActive(false);
                rightSteerBtn.SetActive(false);
                steeringWheel.gameObject.SetActive(true);
            }
            else if (UserPrefs.accelerometerFactor == 1)
            {
                leftSteerBtn.SetActive(false);
                rightSteerBtn.SetActive(false);
                steeringWheel.gameObject.SetActive(false);
            }
            else if (UserPrefs.accelerometerFactor == 2)
            {
                leftSteerBtn.SetActive(true);
                rightSteerBtn.SetActive(true);
                steeringWheel.gameObject.SetActive(false);
            }
        }
        catch(System.Exception)
        {

        }
	}

	public void OnParkingComplete()
	{
		target.gameObject.GetComponent<WheelControllerGenericNew>().levelCompleted(3f);
	}

    public void LevelObjectivesPopup()
    {
        if (levelDataHUD == null)
        {
            levelDataHUD = levelSpawningHUD.Levels[UserPrefs.currentLevel - 1].gameObject.GetComponent<LevelData>();
        }
        // The objective text follows the reversePark flag of the current parking slot. For free
        // parking, the label's scale tween is switched off and its colour is reset.
        if (levelDataHUD.levelProperties.ParkingObjects[SingeltonGameplay<GameplayScript>.Instance.CurrentParkingNumber].reversePark)
        {
            ObjectivesLabels[1].text = "Only park reverse"; 
        }
        else
        {
            ObjectivesLabels[1].GetComponent<TweenScale>().enabled = false;
            ObjectivesLabels[1].color = Color.white;

            ObjectivesLabels[1].text = "Park as you want";
           
        }

        ObjectivesLabels[0].text = "Level Time: " +
                                  string.Format("{0:0} : {1:00}", Mathf.Floor(time / 60), Mathf.Floor(time % 60));

        // The allowed hits scale with mode. A base of 5 becomes 10 in easy mode and 15 in
        // realistic mode.
        float hitsAllowed = levelDataHUD.levelProperties.numberOfHits;

        if (Constants.GameMode == Constants.GAME_MODE.EASYMODE)
        {
            hitsAllowed = hitsAllowed * 2;
        }
        else if (Constants.GameMode == Constants.GAME_MODE.REALISTIC_MODE)
        {
            hitsAllowed = hitsAllowed * 3;
        }
        ObjectivesLabels[2].text = "Hits allowed: " + hitsAllowed;

        ObjectivesLabels[3].text = "Total Zones: " + levelDataHUD.levelProperties.TotalParkings;


		if(Constants.GameMode == Constants.GAME_MODE.FUNMODE)
		{
			ObjectivesLabels[0].enabled = false;
            ObjectivesLabels[2].text = "Unlimited Hits allowed: ";
		}
		else if(Constants.GameMode == Constants.GAME_MODE.NORMALMODE)
		{
            ObjectivesLabels[0].enabled = false;
        }

		// Labels 0 and 1 end up disabled in every mode, whatever the branches above did.
		ObjectivesLabels[0].enabled = false;
        ObjectivesLabels[1].enabled = false;

        // Levels 1 to 3 show the objectives popup. From level 4 on it is skipped, and OnClickOk
        // runs straight away.
        if (UserPrefs.currentLevel < 4)
        {
            LevelObjectivesContainer.gameObject.SetActive(true);
        }
        else
        {
            OnClickOk();
        }
    }

    public UISprite SquareParking;
    public UISprite CircleParking;

    public void OnChangeSquareParking()
    {
        SquareParking.spriteName = "parking_lot_blue 1";
    }

    public void OnChangeCircleParking()
    {
        CircleParking.spriteName = "round_blue 1";
    }

	public void OnClickOk()
	{
		// Enables the level timer, restores the time scale and starts the engine flag. This is the
		// point where play begins after the popup.
		levelInformationShown = true;

		Time.timeScale = 1;
		LevelObjectivesContainer.gameObject.SetActive(false);

		WheelControllerGenericNew.curStatus.engine = true;
	}

	/// <summary>
	/// Becomes true on the first forward press and is cleared in Start. It gates the timer together
	/// with levelInformationShown.
	/// </summary>
	public bool accelPressed;
    /// <summary>
    /// Degrees added to the top-arrow yaw for the 2D arrow, animated between about 0 and 180 by the
    /// Increment/Decrement methods.
    /// </summary>
    public float Arrow2DOffset = 0;
    public GameObject blackOutTexture;
    public TweenScale precisionValueTS;

	public void Halt()
	{

	}
}

/*
 * Drives the chosen player bike each frame and keeps the endless highway and its traffic moving
 * ahead of it. Awake turns off every bike object except the one GameControl.PlayerBike names.
 * Start then sets per-bike tilt, ragdoll and wheel references, finds the cameras and highway
 * tiles, and fills small inactive pools of cars and trucks. Update reads tilt, keyboard and touch
 * input, sets wheel torque and brakes, calls ShiftGears, SteerBike and SetTrack, and moves pooled
 * vehicles ahead by distance travelled. Invoke callbacks pass the turn for low-speed traffic
 * spawns and end the booster, and crashBike swaps the rider for a ragdoll.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;

/// <summary>
/// Awake deactivates every instance whose object name differs from GameControl.PlayerBike, and
/// Unity runs no Start or Update on inactive objects, so only the selected bike drives.
/// </summary>
[Serializable]
public class PlayerBike_Script: MonoBehaviour
{
	/// <summary>
	/// The front wheel takes steering and brake torque; the rear wheel gets motor torque, and its
	/// rpm feeds EngineRPM and gear choice.
	/// </summary>
	public WheelCollider FrontWheel;
    public WheelCollider RearWheel;
    /// <summary>
    /// Update indexes this with CurrentGear every frame, so the array must be non-empty and
    /// CurrentGear inside it from the first frame.
    /// </summary>
    public float[] GearRatio;
    public int CurrentGear;
    
    /// <summary>
    /// Motor torque is EngineTorque / GearRatio[CurrentGear] * v; the booster trigger sets this to
    /// 1000 and BoosterOff lowers it to 500.
    /// </summary>
    public float EngineTorque;
    /// <summary>
    /// ShiftGears looks for a higher gear once EngineRPM reaches MaxEngineRPM and a lower one once
    /// it falls to MinEngineRPM.
    /// </summary>
    public float MaxEngineRPM;
    public float MinEngineRPM;
    
	private float EngineRPM;
    private Transform _transform;
    
    /// <summary>
    /// Static, so it is shared by every instance; it holds the rigidbody speed truncated to a whole
    /// number of units per second, refreshed each Update.
    /// </summary>
    [NonSerialized]
    public static int CurrentSpeed;
    public GameObject mphDisplay; //MPH display
    private int PrevSpeed;
    
    public AudioClip au_crashSound;
    public int count;
    
    //Track Variables
    public int currentTrack;
    public PlayerBikes PlayerBike;
    private CharacterState state; 

    /// <summary>
    /// Lane x positions for pooled traffic; the Edge values are the outer lanes used by
    /// placeVehicleOnSides, and the Y values are the heights vehicles are placed at.
    /// </summary>
    private float TruckPosRight;
    private float TruckPosLeft;
    private float CarPosRight;
    private float CarPosLeft;

    private float TruckPosRightEdge;
    private float TruckPosLeftEdge;
    private float CarPosRightEdge;
    private float CarPosLeftEdge;

    private float TruckPosY;
    private float CarPosY;

    /// <summary>
    /// Saved every physics step so crashBike can give the ragdoll's limbs half of the bike's last
    /// motion.
    /// </summary>
    private Vector3 lastVel; 
    private Vector3 lastAngVel;

    /// <summary>
    /// Built inactive in Start from a resource that depends on the chosen bike; crashBike moves it
    /// to the rider and turns it on.
    /// </summary>
    private GameObject Ragdoll;
    public GameObject Ragdoll2;
    public GameObject mainCamera;
    public GameObject mainCamera2;
    public CameraSmoothFollow cameraScript;
    public CameraSmoothFollow cameraScript2;
    public PlayerBike_Script PlayerScript;
    public Component wheelColliders;

    private int disForCoins;
    /// <summary>
    /// Used as the y of the rigidbody's centre of mass in Start; it stays 0 unless changed.
    /// </summary>
    private float CenterOfMassValue;
    /// <summary>
    /// SteerBike sets the front steer angle to (steerSensitivity + 1.2) * input and leans the bike
    /// toward -steerAngle * TiltRatio degrees.
    /// </summary>
    private int steerSensitivity;
    private int TiltRatio;
    /// <summary>
    /// LowPassFilterFactor works out to (1/60) / 1, about 0.0167, the share of each new reading
    /// LowPassFilterAccelerometer blends in.
    /// </summary>
    private float AccelerometerUpdateInterval;
    private float LowPassKernelWidthInSeconds;
    private float LowPassFilterFactor;
    private Vector3 lowPassValue;
    /// <summary>
    /// Three tiles that SetTrack moves ahead in turn; each Placed flag stops its tile's jump from
    /// firing again on later frames inside the same trigger window.
    /// </summary>
    private GameObject HighwayTrack1;
    private GameObject HighwayTrack2;
    private GameObject HighwayTrack3;
    private bool Track1Placed;
    private bool Track2Placed;
    private bool Track3Placed;
    /// <summary>
    /// The first three models fill the pools built in Start; the last three are spawned one at a
    /// time by the low-speed block in Update.
    /// </summary>
    public Transform CarModel;
    public Transform CarModel1;
    public Transform TruckModel;
    public Transform CarModel12;
    public Transform CarModel11;
    public Transform TruckModel1;

    /// <summary>
    /// Pools of numOfObjects instances, with the script arrays kept at the same index as their
    /// instance so slot i's transform and script always belong together.
    /// </summary>
    private Transform[] CarInstances;
    private Transform[] CarInstances1;
    private Transform[] TruckInstances;
    private Transform[] TruckInstances1;
    private AccordAIScript[] CarInstanceScripts;
    private AccordAIScript[] CarInstanceScripts1;
    private TruckAIScript[] TruckInstanceScripts;
    private TruckAIScript[] TruckInstanceScripts1;
    /// <summary>
    /// numOfObjects sets the pool size; carCount and truckCount are the next slot to reuse and wrap
    /// to 0 when they reach it.
    /// </summary>
    private int numOfObjects;
    private int carCount;
    private int truckCount;
    /// <summary>
    /// Bike z values where distance counting last restarted, for the main and the side traffic.
    /// </summary>
    private int startPosition;
    private int startPosForSideCars;
    private int disForCars;
    private int disForSideCars;
    /// <summary>
    /// How far ahead of the bike, in z, placeVehicles puts the next vehicle; Update recomputes it
    /// from the speed band.
    /// </summary>
    private int GapBetweenCars;
    private float IncreaseInGap;
    /// <summary>
    /// Roadside props that SetTrackElements moves to just past a newly placed tile, keeping their x
    /// and y.
    /// </summary>
    public Transform TmBridge;
    public Transform TmBanner;
    public Transform TmSpeedLimit;
    public Transform TmSpeedLimitRight;
    public Transform TmMooseWarning;
    public Transform TmMooseWarningRight;
    public Transform TmWoodFences;
    public Transform TmWoodFencesRight;
    public Transform TmTemple;
    
    /// <summary>
    /// Update rewrites gasCheck every frame from the bike's x and speed; brakeCheck, when true,
    /// overrides the throttle the gas sets.
    /// </summary>
    public bool gasCheck ;
    public bool brakeCheck ;
    public GameObject GasBtnup;
    public GameObject GasBtnDown;
    public GameObject brakeButtonup;
    public GameObject BrakeButtonDown;
    public Transform rightIndicator;
    public GameObject leftIndicator;
    public GameObject player11;
    public GameObject bike;
    public GameObject bike2;
    public GameObject Sound;
    public GameObject spark;

    public Texture texAnchorLogo;
    public Texture texBikeRacing;
    public Texture texCarRacing;
    private Transform TmCharacter;
    private Transform TmFrontWheel;
    private Transform TmRearWheel;
    private WheelAlignment_Script scriptFrontWheel;
    private WheelAlignment_Script scriptRearWheel;
    /// <summary>
    /// Lets the start-of-race animation sync block in Update run only once, on the first frame.
    /// </summary>
    private bool FirstStart;
        
    public Transform engineStarter;
    /// <summary>
    /// Turn flags for the low-speed scripted spawns; the Invoke callbacks below set which of them
    /// is next.
    /// </summary>
    public bool carCheck ;
    public bool car2Check ;
    public bool truckCheck ;

    public Text SpeedShow;
    public Text leftSpeedShow;
    
    /// <summary>
    /// Kept in top-left-origin screen coordinates; Update flips each touch's y before testing it.
    /// Its height is 0.4 of the screen width, not height.
    /// </summary>
    private Rect BrakeRect ; // position and dimensions of box
    public GameObject steeringWheel;
    public GameObject rightsteeringWheel;

    /// <summary>
    /// These changes are for tilt steering
    /// </summary>
    public float lowPassFactor;
    public bool init;
    public float origSpeed;
    public int c ;
    public float v1;
    public float v2;
    public float v3;
    public bool saved;
    
	/// <summary>
	/// Unity fills serialized fields after construction, so inspector values replace the public
	/// defaults set here; private fields keep these values.
	/// </summary>
	public PlayerBike_Script()
	{
        EngineTorque = 1000f;
        MaxEngineRPM = 6000f;
        MinEngineRPM = 3000f;
        count = 1;
        currentTrack = 1;
        state = CharacterState.Idle;
        TruckPosRight = 256;
        TruckPosLeft = 241;
        CarPosRight = 258.6216f;
        CarPosLeft = 241.9849f;
        TruckPosRightEdge = 267;
        TruckPosLeftEdge = 230;
        CarPosRightEdge = 268;
        CarPosLeftEdge = 229;
        TruckPosY = -40;
        CarPosY = -37;
        steerSensitivity = 1;
        TiltRatio = 9;
        AccelerometerUpdateInterval = 1.0f / 60.0f;
        LowPassKernelWidthInSeconds = 1.0f;
        // With the two values above this is about 0.0167.
        LowPassFilterFactor = AccelerometerUpdateInterval / LowPassKernelWidthInSeconds;
        lowPassValue = Vector3.zero;
        numOfObjects = 5;
        GapBetweenCars = 100;
        FirstStart = true;
        lowPassFactor = 0.8f;
        init = true;
        c = 1;
        
    }
    
	/// <summary>
	/// Restores normal time flow, starts with gas on and brake off, and mirrors the saved volume
	/// setting into the global AudioListener pause.
	/// </summary>
	public virtual void  Awake()
	{
		gasCheck = true ;
		brakeCheck = false ;
        
        Time.timeScale = 1 ;
        _transform = this.transform;
        // Turning other bikes off here, before any Start runs, means their Start never builds a
        // second set of pools or ragdolls.
        if (this.gameObject.name != GameControl.PlayerBike) {
            this.gameObject.SetActive(false) ;
        }
        if (!GameControl.GetInstance().VolumeOn) AudioListener.pause = true ;
        else AudioListener.pause = false ;
    }
    
    /// <summary>
    /// Runs only on the selected bike. The per-bike branch must set Ragdoll and TmCharacter, or
    /// later code that uses them throws.
    /// </summary>
    public virtual void Start()
	{
		carCheck = true ;
		car2Check = false ;
		truckCheck = false ;
        
        //Virtual Joystick and Buttons
        Screen.sleepTimeout = -1 ;
        // On a 1000 by 600 screen this gives x 100, y 120, width 700 and height 400.
        BrakeRect = new Rect(Screen.width*0.1f, Screen.height*0.2f, 0.7f*Screen.width, 0.4f*Screen.width) ;
        
        GameControl.ResetGameData() ;
        
        // A name matching none of the four branches leaves Ragdoll, TmCharacter and the wheel
        // references null and TiltRatio at its default of 9.
        if (GameControl.PlayerBike == "HarleyVRodDef") {
            PlayerBike = PlayerBikes.HARLEYVROD_DEF;
            steerSensitivity = 1;
            TiltRatio = 11;
            Ragdoll = GameObject.Instantiate(Resources.Load("OutlawHelmetRagdoll"), Vector3.zero, Quaternion.identity) as GameObject;
            Ragdoll.SetActive(false) ;
            TmCharacter = _transform.Find("character");
		}
		else if(	GameControl.PlayerBike == "HarleyVRodRed") {
            PlayerBike = PlayerBikes.HARLEYVROD_RED;
            CenterOfMassValue = 0;
            steerSensitivity = 1;
            TiltRatio = 5;
            Ragdoll = GameObject.Instantiate(Resources.Load("OutlawHelmetRagdoll"), Vector3.zero, Quaternion.identity) as GameObject;
			Ragdoll.SetActive(false) ;
			TmCharacter = _transform.Find("character");
		}
		else if(	GameControl.PlayerBike == "HayabusaBike") {
			PlayerBike = PlayerBikes.HAYABUSA;
			steerSensitivity = 1 ;
			TiltRatio = 15 ;
			
			Ragdoll = GameObject.Instantiate(Resources.Load("HayabusaRagdoll"), Vector3.zero, Quaternion.identity) as GameObject ;
            Ragdoll.SetActive(false) ;
			TmCharacter = _transform.Find("character");
			// The path has to match the model's hierarchy; Transform.Find returns null for a
			// missing level, and the next chained call then throws.
			TmFrontWheel = _transform.Find("hayabusa_frontwheel").transform.Find("hayabusa_backwheel").transform.Find("handle").transform.Find("tyre_f");
			TmRearWheel = _transform.Find("hayabusa_frontwheel").transform.Find("hayabusa_backwheel").transform.Find("tyre_b") ;
			scriptFrontWheel = (WheelAlignment_Script)TmFrontWheel.GetComponent("WheelAlignment_Script");
			scriptRearWheel = (WheelAlignment_Script)TmRearWheel.GetComponent("WheelAlignment_Script");
		}
		else if(	GameControl.PlayerBike =="HayabusaBikeBlue") {
			PlayerBike = PlayerBikes.HAYABUSA_BLUE ;
			steerSensitivity = 1 ;
			TiltRatio = 15 ;
			
			Ragdoll = GameObject.Instantiate(Resources.Load("HayabusaFemaleRagdoll"), Vector3.zero, Quaternion.identity)as GameObject ;
            Ragdoll.SetActive(false) ;
			TmCharacter = _transform.Find("character");
			TmFrontWheel = _transform.Find("hayabusa_frontwheel").transform.Find("hayabusa_backwheel").transform.Find("handle").transform.Find("tyre_f");
			TmRearWheel = _transform.Find("hayabusa_frontwheel").transform.Find("hayabusa_backwheel").transform.Find("tyre_b") ;
			scriptFrontWheel = (WheelAlignment_Script)TmFrontWheel.GetComponent("WheelAlignment_Script");
			scriptRearWheel = (WheelAlignment_Script)TmRearWheel.GetComponent("WheelAlignment_Script");
		}
		// Both cameras are found by object name and must exist, or the GetComponent lines below
		// throw.
		mainCamera= GameObject.Find("Camera");
		mainCamera2= GameObject.Find("Camera2");
		cameraScript = (CameraSmoothFollow)mainCamera.transform.GetComponent("CameraSmoothFollow") ;
		cameraScript2 = (CameraSmoothFollow)mainCamera2.transform.GetComponent("CameraSmoothFollow") ; 
		
		// This is this component itself; crashBike destroys it so the bike stops taking input
		// after a crash.
		PlayerScript = (PlayerBike_Script)this.transform.GetComponent("PlayerBike_Script") ;
		wheelColliders = this.transform.GetComponent("WheelColliders") ;
		// Only y is set; x and z of the centre of mass become 0 in the bike's local space.
		GetComponent<Rigidbody>().centerOfMass = new Vector3 ( 0, CenterOfMassValue, 0 );
		HighwayTrack1 =  GameObject.Find("HighwayTile1");
		HighwayTrack2 =  GameObject.Find("HighwayTile2");
		HighwayTrack3 =  GameObject.Find("HighwayTile3");
		// Both distance counters start from the bike's start z, so the first traffic appears only
		// after the bike moves forward.
		startPosition = (int)(this.transform.position.z) ;
		startPosForSideCars = (int)(this.transform.position.z) ;
		GameControl.GetInstance().isCrashed = false ;
		// Seeding with the current reading keeps the filter from easing in from zero on its first
		// calls.
		lowPassValue = Input.acceleration;

		// Each pool gets numOfObjects (5) instances, all made inactive; placement later only moves
		// them and calls their scripts.
		CarInstances = new Transform[numOfObjects] ;
		CarInstances1 = new Transform[numOfObjects] ;
		TruckInstances = new Transform[numOfObjects] ;
		TruckInstances1 = new Transform[numOfObjects] ;

		CarInstanceScripts = new AccordAIScript [numOfObjects] ;
		CarInstanceScripts1 = new AccordAIScript [numOfObjects] ;
		TruckInstanceScripts = new TruckAIScript [numOfObjects] ;
		for(int i = 0 ; i < numOfObjects ; i++){
			CarInstances[i] = Instantiate(CarModel,Vector3.zero, Quaternion.identity) ;
			CarInstances1[i] = Instantiate(CarModel1,new Vector3(TruckPosRight,TruckPosY,0), Quaternion.identity) ;
			TruckInstances[i] = Instantiate(TruckModel,new Vector3(TruckPosRight,TruckPosY,0), Quaternion.identity) ;
			CarInstanceScripts[i] = (AccordAIScript)CarInstances[i].GetComponent("AccordAIScript");
			CarInstanceScripts1[i] = (AccordAIScript)CarInstances1[i].GetComponent("AccordAIScript");
			TruckInstanceScripts[i] = (TruckAIScript)TruckInstances[i].GetComponent("TruckAIScript");
			CarInstances[i].gameObject.SetActive(false);
			CarInstances1[i].gameObject.SetActive(false);
			TruckInstances[i].gameObject.SetActive(false);
		}
    }
    
    /// <summary>
    /// This is special LPF for Accelerometer
    /// Low pass filter, will filter out all high-frequency changes in the accelerometer
    /// Used as part of the Custom Accelerometer Input
    /// </summary>
    public virtual Vector3 LowPassFilterAccelerometer() 
	{
        // Exponential moving average: each call moves about 1.7% of the way to the new reading, so
        // at 60 calls a second a step change is about 63% absorbed after one second.
        lowPassValue = Vector3.Lerp(lowPassValue, Input.acceleration, LowPassFilterFactor);
        return lowPassValue;
    }
    
    /// <summary>
    /// Another LPF to smooth out the data
    /// </summary>
    public virtual Vector3 lowPassFilter ( Vector3 targetValue, Vector3 intermediateValueBuf, float factor, bool init) 
	{
		Vector3 localintermediateValue = new Vector3();
        if (init) intermediateValueBuf = targetValue;
        localintermediateValue.x = targetValue.x * factor + intermediateValueBuf.x * (1.0f - factor);
        localintermediateValue.y = targetValue.y * factor + intermediateValueBuf.y * (1.0f - factor);
        localintermediateValue.z = targetValue.z * factor + intermediateValueBuf.z * (1.0f - factor);
        intermediateValueBuf = localintermediateValue;
        return localintermediateValue;
    }
    /// <summary>
    /// Step order matters: gas and spawn checks use last frame's CurrentSpeed, torque is set before
    /// SteerBike scales it, and touch braking runs last so it wins for this frame.
    /// </summary>
    public virtual void Update()
    {
		// Between x 231 and 268 gas is always on; outside it the bike keeps gas only while at or
		// under speed 35.
		if(this.transform.position.x > 231 && this.transform.position.x < 268){
			gasCheck = true;
		}
		else{
			if(CurrentSpeed <= 35){
				gasCheck = true;
			}
			else{
				gasCheck = false;
			}
		}
		
        // Tilt beyond 0.2 either way or any keyboard axis turns both steering-wheel models; each
        // frame moves their rotation's z component 5 * deltaTime of the way to the target, about
        // 8% at 60 fps.
        if(Input.acceleration.x> 0.2f || Input.GetAxis("Horizontal") > 0){
            Quaternion local = steeringWheel.transform.rotation;
        	local.z = Mathf.LerpAngle(steeringWheel.transform.rotation.z, -0.35f, 5 * Time.deltaTime);
            steeringWheel.transform.rotation = local;
        	
            Quaternion local1 = rightsteeringWheel.transform.rotation;
        	local1.z = Mathf.LerpAngle(rightsteeringWheel.transform.rotation.z, -0.35f, 5 * Time.deltaTime);
        	rightsteeringWheel.transform.rotation = local1;
		}
		else if(Input.acceleration.x < -0.2f || Input.GetAxis("Horizontal") < 0){
            Quaternion local = steeringWheel.transform.rotation;
        	local.z = Mathf.LerpAngle(steeringWheel.transform.rotation.z, 0.35f, 5 * Time.deltaTime);
            steeringWheel.transform.rotation = local;
        	
            Quaternion local1 = rightsteeringWheel.transform.rotation;
        	local1.z = Mathf.LerpAngle(rightsteeringWheel.transform.rotation.z, 0.35f, 5 * Time.deltaTime);
        	rightsteeringWheel.transform.rotation = local1;
		}
		else{
            Quaternion local = steeringWheel.transform.rotation;
        	local.z = Mathf.LerpAngle(steeringWheel.transform.rotation.z, 0f, 5 * Time.deltaTime);
            steeringWheel.transform.rotation = local;
        	
            Quaternion local1 = rightsteeringWheel.transform.rotation;
        	local1.z = Mathf.LerpAngle(rightsteeringWheel.transform.rotation.z, 0f, 5 * Time.deltaTime);
        	rightsteeringWheel.transform.rotation = local1;
		}
        
		// At low speed, scripted traffic is spawned 50 ahead of bike2, one at a time. The return
		// skips the rest of this frame. The Invoke calls pass the turn from car to car2, then to
		// truck or car, whichever the bike's x allows first, with five seconds between each.
		if(CurrentSpeed <= 10){
			// Engine-sound and spark objects stay hidden at or under speed 10 and come back above
			// it.
			Sound.SetActive(false);
			spark.SetActive(false);
			if(carCheck){
				// Each spawn also needs the bike's x on a given side of the road; if the x test
				// fails the flag stays set and is tried again next frame.
				if(this.transform.position.x <= 258){
					Instantiate(CarModel12, new Vector3(262,-40.2f,bike2.transform.position.z + 50), Quaternion.identity) ;
					carCheck = false;
					truckCheck = false;
					Invoke("car1Func",5);
					return;
				}
			}
			if(car2Check){
				if(this.transform.position.x >= 244){
					Instantiate(CarModel11,new Vector3(238,-39.87f,bike2.transform.position.z + 50), Quaternion.identity) ;
					car2Check = false;
					Invoke("car2Func",5);
					return;
				}
			}
			if(truckCheck){
				if(this.transform.position.x >= 254){
					Instantiate(TruckModel1,new Vector3(248,-40.2f,bike2.transform.position.z + 50), Quaternion.identity) ;
					truckCheck = false;
					Invoke("truckFunc",5);
					return;
				}
			}
		}
		else{
			Sound.SetActive(true);
			spark.SetActive(true);
		}
        
        
        //Wheeling
        if ( Input.acceleration.y < -0.95f )
        {
        	switch ( PlayerBike )
            {
	            case PlayerBikes.HAYABUSA:
	            case PlayerBikes.HAYABUSA_BLUE:
	                GetComponent<Animation>().Play("RearWheeling"); 
	                TmCharacter.GetComponent<Animation>().Play("RearWheelingUp");
	                break;

                case PlayerBikes.HARLEYVROD_DEF:
	                break;
                case PlayerBikes.HARLEYVROD_RED:
	                TmCharacter.GetComponent<Animation>().Play("Stunt");
	                break;
	        }
        }
        
        //This is used to sync animations and rotatios at start of the race
        if ( FirstStart == true ) {
            FirstStart = false ;
            switch ( PlayerBike )
            {
	            case PlayerBikes.HAYABUSA:
	            case PlayerBikes.HAYABUSA_BLUE:
	                // While the wheelie plays, every animation state is slowed to 0.2, the front
	                // wheel's alignment script is turned off and the tyre tipped 10 degrees;
	                // otherwise alignment is turned on.
	                if ( GetComponent<Animation>().IsPlaying("RearWheeling") == true ) {
	                    TmCharacter.GetComponent<Animation>().Play("RearWheelingUp");
	                    foreach (AnimationState localstate in TmCharacter.GetComponent<Animation>()) {
	                        localstate.speed = 0.2f;
	                    }
	                    foreach (AnimationState localstate in GetComponent<Animation>()) {
	                        localstate.speed = 0.2f;
	                    }
	                    scriptFrontWheel.enabled = false ;
	                    TmFrontWheel.Rotate (Vector3.left, 10);
	                }
	                else {
	                    scriptFrontWheel.enabled = true;
	                }
	                break;
	            case PlayerBikes.HARLEYVROD_DEF:
	                foreach (AnimationState localstate in TmCharacter.GetComponent<Animation>()) {
	                   localstate.speed = 0.3f;
	                }
	                break;
	            case PlayerBikes.HARLEYVROD_RED:
	                break; 
            }
	   
        }
        
        
        // The division happens before the multiply: rear rpm 1000 with ratio 4 gives 500 * 4 =
        // 2000.
        EngineRPM = (RearWheel.rpm / 2 * GearRatio[CurrentGear]);
        ShiftGears();
	    // Pitch is 1 plus the RPM share of the maximum, capped at 2; 3000 of 6000 gives 1.5.
	    GetComponent<AudioSource>().pitch =  Mathf.Abs(EngineRPM / MaxEngineRPM) + 1.0f;
	    if( GetComponent<AudioSource>().pitch > 2.0 ) GetComponent<AudioSource>().pitch = 2.0f ;
	    // Read by everything below this frame, while the gas and low-speed checks above used last
	    // frame's value.
	    CurrentSpeed = (int)GetComponent<Rigidbody>().velocity.magnitude ;
	    
        // Throttle factor: 2 with gas, -1 when braking (overriding gas), otherwise 0.
        var v = 0;
        if(gasCheck){
        	v = 2;
        	// The starter sound climbs 0.005 a frame to at most 2.1 with gas and falls 0.01 a
        	// frame to at least 0.8 without.
        	engineStarter.GetComponent<AudioSource>().pitch += 0.005f;
            if(engineStarter.GetComponent<AudioSource>().pitch >= 2.1f)
            	engineStarter.GetComponent<AudioSource>().pitch = 2.1f ;
        }
        else{
        	v = 0;
        	engineStarter.GetComponent<AudioSource>().pitch -= 0.01f;
            if(engineStarter.GetComponent<AudioSource>().pitch <= 0.8f)
            	engineStarter.GetComponent<AudioSource>().pitch = 0.8f ;
        }
        
        if(brakeCheck){
        	v = -1;
        	engineStarter.GetComponent<AudioSource>().pitch -= 0.02f;
            if(engineStarter.GetComponent<AudioSource>().pitch <= 0.8f)
            	engineStarter.GetComponent<AudioSource>().pitch = 0.8f ;
        }
        else if(brakeCheck == false && gasCheck == false){
        	v = 0;
        }
        
        // Brakes are cleared every frame and only reapplied below while braking or touching the
        // brake area.
        FrontWheel.brakeTorque = 0 ;
        RearWheel.brakeTorque = 0 ;
        // At or above GameControl.Speed, or with v 0, motor torque is left as it was, and
        // SteerBike then cuts it to 30% each frame so it fades. Example: torque 1000 over ratio 2
        // times 2 gives 1000, then 300 after SteerBike.
        if (v > 0 && CurrentSpeed < GameControl.Speed)
        {
            RearWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * v ;
        }
        else
        {
            if(v < 0)
            {
                RearWheel.motorTorque = 0 ;
                FrontWheel.brakeTorque = 40 ;
            }
        }
        // SteerBike must follow the torque step, since it scales whatever motor torque was just
        // set.
        SteerBike();
        SetTrack();
       // Any touch still down inside BrakeRect brakes; touch y counts from the bottom, so it is
       // flipped to match the rect's top-left origin.
       for(int i =0 ; i < Input.touchCount ; i++){
			if(Input.GetTouch(i).phase != TouchPhase.Ended && Input.GetTouch(i).phase != TouchPhase.Canceled){
				var touchPos = new Vector2(Input.GetTouch(i).position.x,Screen.height-Input.GetTouch(i).position.y) ;
				if (BrakeRect.Contains(touchPos))
				{
	                RearWheel.motorTorque = 0 ;
	                FrontWheel.brakeTorque = 40 ;
		        	engineStarter.GetComponent<AudioSource>().pitch -= 0.02f;
		            if(engineStarter.GetComponent<AudioSource>().pitch <= 0.8f)
		            	engineStarter.GetComponent<AudioSource>().pitch = 0.8f ;
	            }
			}
		}
        // Speed bands set the traffic gap. At 50 to 159 it is 500 + (speed - 100) * 3.33, e.g. 130
        // gives 600 and 50 gives 333. At 160 to 239 it is 700 + (speed - 160) * 5, e.g. 200 gives
        // 900. From 240 to 299 the last gap is reused; below 50 no main traffic is placed.
        disForCars = (int)((this.transform.position.z) - startPosition) ;
        if(CurrentSpeed >= 50 && CurrentSpeed < 160){
        	
        	if(disForCars > 500){
				IncreaseInGap = 200f/60 ;
	        	GapBetweenCars = 500 ;
	        	GapBetweenCars = (int)(GapBetweenCars + (60 - (160 - CurrentSpeed))*IncreaseInGap) ;
        		disForCars = 0 ;
        		placeVehicles();
        		startPosition = (int)(this.transform.position.z) ;
        	}
	        PrevSpeed = CurrentSpeed ;
		}
		else if(CurrentSpeed >= 160 && CurrentSpeed < 240){
			if(disForCars > 200){
				IncreaseInGap = 400f/80 ;
	        	GapBetweenCars = 700 ;
	        	GapBetweenCars = (int)(GapBetweenCars + (80 - (240 - CurrentSpeed))*IncreaseInGap) ;
        		disForCars = 0 ;
        		placeVehicles();
        		startPosition = (int)(this.transform.position.z) ;
        	}
	        PrevSpeed = CurrentSpeed ;
		}
		else if(CurrentSpeed >= 230 && CurrentSpeed < 300){
			if(disForCars > 250){
				disForCars = 0 ;
				placeVehicles();
        		startPosition = (int)(this.transform.position.z) ;
			}
		}
		// Side traffic goes out every 500 units of travel whatever the speed.
		disForSideCars = (int)((this.transform.position.z) - startPosForSideCars) ;
		if(disForSideCars > 500){
			disForSideCars = 0 ;
			placeVehicleOnSides();
			startPosForSideCars = (int)(this.transform.position.z) ;
		}
        // Both speed labels show the same whole-number speed.
        SpeedShow.text = CurrentSpeed.ToString();
        leftSpeedShow.text = CurrentSpeed.ToString();
    }


    /// <summary>
    /// Five seconds after the first car spawn, hands the next low-speed spawn to car2.
    /// </summary>
    public virtual void car1Func()
	{
		carCheck = false;
		car2Check = true;
		truckCheck = false;
    }
    /// <summary>
    /// Five seconds after the car2 spawn, makes both the car and the truck eligible; whichever
    /// passes its x test first spawns, and the car is checked first.
    /// </summary>
    public virtual void car2Func()
	{
		carCheck = true;
		car2Check = false;
		truckCheck = true;
    }
    /// <summary>
    /// Five seconds after a truck spawn, returns the turn to the car.
    /// </summary>
    public virtual void truckFunc()
	{
		carCheck = true;
		car2Check = false;
		truckCheck = false;
    }
    
    /// <summary>
    /// Updated every physics step so the values crashBike reads are from the last step before the
    /// call.
    /// </summary>
    public virtual void FixedUpdate()
    {
        lastVel = GetComponent<Rigidbody>().velocity;
        lastAngVel = GetComponent<Rigidbody>().angularVelocity;
    }
    
    
    
    
    /// <summary>
    /// A booster trigger gives four seconds at torque 1000 before BoosterOff runs.
    /// </summary>
    public virtual void OnTriggerEnter(Collider collision)
    {
       if ( collision.gameObject.tag == "booster" ) {
            EngineTorque = 1000;
            Invoke("BoosterOff", 4);
        }
    }
    
    
    /// <summary>
    /// After the boost, torque drops to 500 and drag is 0.25 for two seconds until dragOff clears
    /// it.
    /// </summary>
    public virtual void BoosterOff()
	{
        EngineTorque = 500;
        GetComponent<Rigidbody>().drag = 0.25f;
        Invoke("dragOff", 2);
    }
    
    public virtual void dragOff() => GetComponent<Rigidbody>().drag = 0; 
    
    /// <summary>
    /// Swaps the rider for the ragdoll, sends the bike flying, and ends control by removing the
    /// wheel colliders and this script.
    /// </summary>
    public virtual void crashBike() {
        var character = this.transform.Find("character");
        var character2 = this.transform.Find("character2");
        // Ragdoll is set in Start only for the four known bikes. For any other bike it stays null
        // and this line throws. It takes the rider's place before its limbs get the bike's motion.
        Ragdoll.transform.position = character.position;
        Ragdoll.transform.rotation = character.rotation;
        Ragdoll.SetActive(true);
        Component[] Limbs = Ragdoll.GetComponentsInChildren(typeof(Rigidbody));
        foreach (Rigidbody limb in Limbs) {
        	limb.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
            // Each limb gets half of the bike's last motion; a last velocity of (0, 0, 40) becomes
            // (0, 0, 20).
            limb.velocity = lastVel * 0.5f;
            limb.angularVelocity = lastAngVel * 0.5f;
            limb.interpolation = RigidbodyInterpolation.Interpolate;
        }
        // Unparenting keeps both cameras from being dragged along with the flung bike.
        mainCamera.transform.parent = null;
        mainCamera2.transform.parent = null;

        player11.SetActive(false);
        Instantiate(bike,bike.transform.position,bike.transform.rotation);
        cameraScript2.target = Ragdoll.transform;
        cameraScript2.height = 5 ;
        cameraScript2.distance = 10 ;
        // Throws the bike sideways and up while keeping its forward speed, then raises the centre
        // of mass so it tumbles.
        GetComponent<Rigidbody>().velocity = new Vector3(15,5,CurrentSpeed) ;
        GetComponent<Rigidbody>().centerOfMass = new Vector3(0,2,0);
        Ragdoll.transform.GetComponent<Rigidbody>().mass = 100000 ;
        Ragdoll.transform.GetComponent<Rigidbody>().AddForce(new Vector3(10,2000,1));
        Destroy (wheelColliders);
        // Destroy takes effect at the end of the frame, so the rest of this method still runs.
        Destroy(PlayerScript);
        character.gameObject.SetActive(false);
    }
    
    
    /// <summary>
    /// Moves a tile forward once the bike is 100 to 150 units past that tile's z. Example: tile 1
    /// at z 0 fires for bike z 100 to 150, putting tile 3 at 1097.2 and dressing it at 1097.
    /// </summary>
    public virtual void SetTrack()
    {
		//Set track when each track ends
		long bikeZ = (int)_transform.position.z;
		long track1EndZ =  (int)HighwayTrack1.transform.position.z;
		long track2EndZ =  (int)HighwayTrack2.transform.position.z;
		long track3EndZ =  (int)HighwayTrack3.transform.position.z;
		
		if ( Track1Placed == false && bikeZ >= track1EndZ + 100 && bikeZ <= track1EndZ + 150 )
		{
			//Set Current Track flag
			Track1Placed = true;
			Track2Placed = false;
			Track3Placed = false;
			// Publishes the name of the tile just moved ahead as the active track.
			GameControl.ActiveTrack = ("HighwayTile3");
			//Move 3rd track to end
			HighwayTrack3.transform.position = HighwayTrack1.transform.position;
			//Set end of track location +1097.2f
			var position = HighwayTrack3.transform.position;
			position.z += 1097.2f;
			HighwayTrack3.transform.position = position;
			SetTrackElements((int)HighwayTrack3.transform.position.z);
		}
		else if ( Track2Placed == false && bikeZ >= track2EndZ + 100 && bikeZ <= track2EndZ + 150 )
		{
			Track1Placed = false;
			Track2Placed = true;
			Track3Placed = false;
			GameControl.ActiveTrack = ("HighwayTile1");
			
			//Move 1st track to end
			HighwayTrack1.transform.position = HighwayTrack2.transform.position;
			
			var position = HighwayTrack1.transform.position;
			position.z += 1097.2f;
			HighwayTrack1.transform.position = position;
			SetTrackElements((int)HighwayTrack1.transform.position.z);
		}
		else if ( Track3Placed == false && bikeZ >= track3EndZ + 100 && bikeZ <= track3EndZ + 150 )
		{
			Track1Placed = false;
			Track2Placed = false;
			Track3Placed = true;
			GameControl.ActiveTrack = ("HighwayTile2");
			
			//Move 2nd track to end
			HighwayTrack2.transform.position = HighwayTrack3.transform.position;
			var position = HighwayTrack2.transform.position;
			position.z += 1097.2f;
			HighwayTrack2.transform.position = position;
			SetTrackElements((int)HighwayTrack2.transform.position.z);
		}
    }
    
    # region "Track and traffic"

    /// <summary>
    /// Random.Range with ints excludes the top value, so i is 1 to 9; one prop is moved to
    /// PositionZ + 10, and cases 4 and 6 both move the same moose sign.
    /// </summary>
    public virtual void SetTrackElements(int PositionZ)
	{
		int i = UnityEngine.Random.Range(1,10);
		switch(i){
			case 1:
				var positionBridge = TmBridge.position;
				positionBridge.z = PositionZ + 10;
				TmBridge.position = positionBridge;
				break;
			case 2:
				// Gives 1 to 3, choosing one of the three banner textures.
				int r = UnityEngine.Random.Range(1,4);
				var positionBanner = TmBanner.position;
				positionBanner.z = PositionZ + 10;
				TmBanner.position = positionBanner;
				if(r == 1)
					TmBanner.transform.Find("welcome").GetComponent<Renderer>().material.mainTexture = texAnchorLogo;
				else if(r == 2)
					TmBanner.transform.Find("welcome").GetComponent<Renderer>().material.mainTexture = texBikeRacing;
				else
					TmBanner.transform.Find("welcome").GetComponent<Renderer>().material.mainTexture = texCarRacing;
				break;
			case 3:
				var positionSpeedLimit = TmSpeedLimit.position;
				positionSpeedLimit.z = PositionZ + 10;
				TmSpeedLimit.position = positionSpeedLimit;
				break;
			case 4:
				var positionMooseWarning = TmMooseWarning.position;
				positionMooseWarning.z = PositionZ + 10;
				TmMooseWarning.position = positionMooseWarning;
				break;
			case 5:
				var positionWoodFences = TmWoodFences.position;
				positionWoodFences.z = PositionZ + 10;
				TmWoodFences.position = positionWoodFences;
				break;
			case 6:
				var positionMooseWarning2 = TmMooseWarning.position;
				positionMooseWarning2.z = PositionZ + 10;
				TmMooseWarning.position = positionMooseWarning2;
				break;
			case 7:
				var positionWoodFencesRight = TmWoodFencesRight.position;
				positionWoodFencesRight.z = PositionZ + 10;
				TmWoodFencesRight.position = positionWoodFencesRight;
				break;
			case 8:
				var positionMooseWarningRight = TmMooseWarningRight.position;
				positionMooseWarningRight.z = PositionZ + 10;
				TmMooseWarningRight.position = positionMooseWarningRight;
				break;
			case 9:
				var positionSpeedLimitRight = TmSpeedLimitRight.position;
				positionSpeedLimitRight.z = PositionZ + 10;
				TmSpeedLimitRight.position = positionSpeedLimitRight;
				break;
		}
    }

    /// <summary>
    /// Range(1, 3) returns 1 or 2, a half chance of cars or a truck. Cars go in pairs in one lane:
    /// the first slot's car at the gap ahead, its partner 100 units closer to the bike.
    /// </summary>
    public virtual void placeVehicles()
	{
        long positionOfPlayer = (long)_transform.position.z;
        
        if ( UnityEngine.Random.Range(1,3) == 1 )
        {
        	// The wrap runs before use, so the slot index stays within 0 to 4; the sixth placement
        	// reuses slot 0.
        	if(carCount == numOfObjects) carCount = 0 ;
        	var num = UnityEngine.Random.Range(1,3) ;
	        switch(num){
	            case 1:
	                CarInstances[carCount].transform.position = (new Vector3(CarPosLeft,CarPosY,(positionOfPlayer + GapBetweenCars))) ;
	                CarInstanceScripts[carCount].setPosition(CarDirection.Normal) ;
	                CarInstances1[carCount].transform.position = (new Vector3(CarPosLeft,CarPosY,(positionOfPlayer + GapBetweenCars - 100))) ;
	                CarInstanceScripts1[carCount].setPosition(CarDirection.Normal) ;
	                break;
	            case 2:
	                CarInstances[carCount].transform.position = (new Vector3(CarPosLeft,CarPosY,(positionOfPlayer + GapBetweenCars))) ;
	                CarInstanceScripts[carCount].setPosition(CarDirection.Right) ;
	                CarInstances1[carCount].transform.position = (new Vector3(CarPosLeft,CarPosY,(positionOfPlayer + GapBetweenCars - 100))) ;
	                CarInstanceScripts1[carCount].setPosition(CarDirection.Right) ;
	                break;
	            case 3:
	                CarInstances[carCount].transform.position = (new Vector3(CarPosRight,CarPosY,(positionOfPlayer + GapBetweenCars))) ;
	                CarInstanceScripts[carCount].setPosition(CarDirection.Left) ;
	                CarInstances1[carCount].transform.position = (new Vector3(CarPosRight,CarPosY,(positionOfPlayer + GapBetweenCars - 100))) ;
	                CarInstanceScripts1[carCount].setPosition(CarDirection.Left) ;
	                break;
	        }
	        carCount = carCount + 1 ;
        }
        else
        {
        	if(truckCount == numOfObjects) truckCount = 0 ;
        	var num = UnityEngine.Random.Range(1,3) ;
	        switch(num){
	            case 1:
	                TruckInstances[truckCount].transform.position = (new Vector3(TruckPosRight,TruckPosY,(positionOfPlayer + GapBetweenCars))) ;
	                TruckInstanceScripts[truckCount].setPosition(CarDirection.Normal) ;
	                break;
	            case 2:
	                TruckInstances[truckCount].transform.position = (new Vector3(TruckPosRight,TruckPosY,(positionOfPlayer + GapBetweenCars))) ;
	                TruckInstanceScripts[truckCount].setPosition(CarDirection.Left) ;
	                break;
	            case 3:
	                TruckInstances[truckCount].transform.position = (new Vector3(TruckPosLeft,TruckPosY,(positionOfPlayer + GapBetweenCars))) ;
	                TruckInstanceScripts[truckCount].setPosition(CarDirection.Right) ;
	                break;
	        }
	        truckCount = truckCount + 1 ;
	    }
    }
    
    
    /// <summary>
    /// Places traffic in the outer lanes, 300 and 200 units ahead; it shares carCount and
    /// truckCount with placeVehicles, so both draw on the same pool slots.
    /// </summary>
    public virtual void placeVehicleOnSides()
	{
    	long positionOfPlayer = (long)_transform.position.z  ;
        
        if ( UnityEngine.Random.Range(1,3) == 1 )
        {
			if(carCount == numOfObjects) carCount = 0 ;
        	var num = UnityEngine.Random.Range(1,2) ;
	        switch(num){
	            case 1:
	                CarInstances[carCount].transform.position = (new Vector3(CarPosRightEdge,CarPosY,(positionOfPlayer + 300))) ;
	                CarInstanceScripts[carCount].setPosition(CarDirection.Left) ;
	                CarInstances1[carCount].transform.position = (new Vector3(CarPosRightEdge,CarPosY,(positionOfPlayer + 200))) ;
	                CarInstanceScripts1[carCount].setPosition(CarDirection.Left) ;
	                break;
	            case 2:
	                CarInstances[carCount].transform.position = (new Vector3(CarPosLeftEdge,CarPosY,(positionOfPlayer + 300))) ;
	                CarInstanceScripts[carCount].setPosition(CarDirection.Right) ;
	                CarInstances1[carCount].transform.position = (new Vector3(CarPosLeftEdge,CarPosY,(positionOfPlayer + 200))) ;
	                CarInstanceScripts1[carCount].setPosition(CarDirection.Right) ;
	                break;
	        }
	        carCount = carCount + 1 ;
	    }
        else
        {
			if(truckCount == numOfObjects) truckCount = 0 ;
        	var num = UnityEngine.Random.Range(1,2) ;
	        switch(num){
	            case 1:
	                TruckInstances[truckCount].transform.position = (new Vector3(TruckPosRightEdge,TruckPosY,(positionOfPlayer + 300))) ;
	                TruckInstanceScripts[truckCount].setPosition(CarDirection.Left) ;
	                break;
	            case 2:
	                TruckInstances[truckCount].transform.position = (new Vector3(TruckPosLeftEdge,TruckPosY,(positionOfPlayer + 300))) ;
	                TruckInstanceScripts[truckCount].setPosition(CarDirection.Right) ;
	                break;
	        }
	        truckCount = truckCount + 1 ;
	    }
    }

    # endregion
    # region "MOVEMENT"
    /// <summary>
    /// The lean uses last frame's steer angle, since it runs before the new angle is set. Full tilt
    /// with sensitivity 1 gives 2.2 degrees of steer; times TiltRatio 15 the lean target is -33
    /// degrees, reached at 10 * deltaTime per frame.
    /// </summary>
    public virtual void SteerBike()
	{
		float UDAngle = Mathf.LerpAngle(this.transform.rotation.eulerAngles.z, -FrontWheel.steerAngle * TiltRatio, 10 * Time.deltaTime);
         Quaternion glPrevRoation = this.transform.rotation;
         Vector3 glVector = glPrevRoation.eulerAngles;
         glVector.z = UDAngle;
         glPrevRoation.eulerAngles = glVector;
         this.transform.rotation = glPrevRoation;


         float v ;
         // A non-zero accelerometer x wins over the keyboard axis; with no input the front wheel
         // is centred.
         if( Input.GetAxis("Horizontal") < 0 || Input.GetAxis("Horizontal") > 0 || Input.acceleration.x < 0 || Input.acceleration.x > 0){
             v = (Input.acceleration.x != 0 ? Input.acceleration.x : Input.GetAxis("Horizontal"));
             FrontWheel.steerAngle  =  (steerSensitivity+1.2f) * v ;
         }
         else{
             FrontWheel.steerAngle = 0;
         }


        
        // Called once per Update, this cuts any torque not set again this frame to 30% per frame.
        RearWheel.motorTorque = RearWheel.motorTorque * 0.3f ;
        
        animate();
    }
    
    /// <summary>
    /// Empty; SteerBike calls it every frame, so a subclass override runs there.
    /// </summary>
    public virtual void animate()
	{
    }
    /// <summary>
    /// Upshift takes the first gear from index 0 up whose rear rpm times ratio is under the
    /// maximum: rpm 1000 with ratios 8, 5, 3 gives index 1 (5000). Downshift takes the first from
    /// the top down above the minimum: rpm 500 gives index 0 (4000). If no gear fits, the current
    /// one stays.
    /// </summary>
    public virtual void ShiftGears()
	{
        int AppropriateGear ;
        if (EngineRPM >= MaxEngineRPM)
        {
            AppropriateGear = CurrentGear;
            
            for (int i = 0; i < GearRatio.Length; i ++)
            {
                if ( RearWheel.rpm * GearRatio[i] < MaxEngineRPM )
                {
                    AppropriateGear = i;
                    break;
                }
            }
			CurrentGear = AppropriateGear;
        }

        // Both checks use the same EngineRPM from before the call, so a gear picked above is not
        // tested again here.
        if (EngineRPM <= MinEngineRPM)
        {
            AppropriateGear = CurrentGear;

            for (int j = GearRatio.Length - 1; j >= 0; j --)
            {
                if ( RearWheel.rpm * GearRatio[j] > MinEngineRPM )
                {
                    AppropriateGear = j;
                    break;
                }
            }
			CurrentGear = AppropriateGear;
        }
    }
    #endregion

}

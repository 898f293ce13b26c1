/*
 * Streams the road ahead of the player's bike. Each frame, Update measures how far the bike has
 * passed the two road pieces and schedules Patch1 or Patch2 to run two seconds later, alternating
 * between them. Each of these moves one piece 298 units forward in z and spawns a new batch of
 * objects at fixed distances ahead of the bike: coins, pickups, cars, enemy bikes, a ramp and
 * moving cars, each in a randomly chosen lane. Which pickups appear depends on the name of the
 * loaded scene. The private checker flag makes the two pieces take turns, and counter, raised each
 * time Patch1 is scheduled, drops a diamond every third time. Every spawn shares the pos field for
 * its lane index.
 */
using UnityEngine;

/// <summary>
/// Update reads the transforms of patch_1, patch_2 and bike every frame, and the two Patch methods
/// instantiate the prefab fields, so all of these are assigned in the Inspector.
/// </summary>
public class Envoiment : MonoBehaviour {

	/// <summary>
	/// The two road pieces that leapfrog each other; each trigger moves one of them 298 units
	/// forward in z.
	/// </summary>
	public GameObject patch_1;
	public GameObject patch_2;

	/// <summary>
	/// Every spawn position is an offset along z from this object's position at the moment Patch1
	/// or Patch2 runs, which is two seconds after the trigger.
	/// </summary>
	public GameObject bike;
	private float distance;

	//coing and Ramp positions
	private static float[] coinsPos = {-1.12f, 0.02f, 1.12f};
	/// <summary>
	/// The lane index used for ramps, pos2, is drawn over this array.
	/// </summary>
	private static float[] rampPos = {-0.47f, 0.7f, 1.85f};

	/// <summary>
	/// pos is redrawn from coinsPos before nearly every spawn, so after each call it holds the lane
	/// of the last object spawned, and Update reuses that lane for the diamond. pos2 picks the ramp
	/// lane from rampPos, whose x values are offset from the coin lanes: lane 1 is x 0.02 for coins
	/// but 0.7 for a ramp.
	/// </summary>
	public int pos, pos2;

	//its used for setting the rotation of spawned cars, bikes and ramps
	public Quaternion rotation = Quaternion.identity;
	/// <summary>
	/// Update sets this to Euler (0, 180, 0) every frame; it orients the fat enemy bikes and the
	/// moving cars.
	/// </summary>
	public Quaternion fatBikeRotaion = Quaternion.identity;
	/// <summary>
	/// Update sets this to Euler (270, 180, 0); it orients the coins, the heavy enemy bikes and the
	/// diamond.
	/// </summary>
	public Quaternion heavyBikeRotation = Quaternion.identity;
	/// <summary>
	/// Update sets this to Euler (0, 270, 10), which tilts the ramp 10 degrees about z on top of
	/// its yaw.
	/// </summary>
	public Quaternion rampRotation = Quaternion.identity;

	
	
	
	//coins placed in a row
	public GameObject coin1Prefab ;
	public GameObject coin2Prefab ;
	public GameObject coin3Prefab ;
	public GameObject coin4Prefab ;
	public GameObject coin5Prefab ;
	public GameObject coin6Prefab ;
	public GameObject coin7Prefab ;
	public GameObject coin8Prefab ;
	public GameObject coin9Prefab ;
	public GameObject coin10Prefab ;
	
	//Boster
	public GameObject bosterPrefab;
	
	//Cars
	public GameObject car5Prefab;
	public GameObject car4Prefab;
	public GameObject car3Prefab;
	public GameObject car2Prefab;
	public GameObject car1Prefab;
	
	//Magnet Prefab
	public GameObject magnetPrefab;
	
	//Nitro Prefab
	public GameObject powerUpPrefab;
	
	//Invisible Rush prefab
	public GameObject invisibleRushPrefab;


	//enemy bikes
	public GameObject Bike1Prefab;
	public GameObject Bike2Prefab;
	public GameObject Bike3Prefab;
	public GameObject Bike4Prefab;
	public GameObject Bike5Prefab;
	public GameObject Bike6Prefab;

	
	//Ramps
	public GameObject Ramp1Prefab;
	public GameObject Ramp3Prefab;


	//Check prefab
	public GameObject Car1Check ;
	public GameObject Car2Check ;
	public GameObject Car3Check ;
	public GameObject Car4Check ;
	public GameObject Car5Check ;
	/// <summary>
	/// Both Patch methods spawn an enemy bike only while its checker field is null and no active
	/// clone is found. Only Patch1 consults the Car checks; Patch2 looks the cars up by name
	/// instead.
	/// </summary>
	public GameObject bike1Checker;
	public GameObject bike2Checker;
	public GameObject bike3Checker;
	public GameObject bike4Checker;
	public GameObject bike5Checker;
	public GameObject bike6Checker;
	
	
	//Stunt button Prefab
	public GameObject StuntPrefab;
	
//Moving Cars Prefab
	public GameObject MCar1Prefab;
	public GameObject MCar2Prefab;
	public GameObject MCar3Prefab;
	
	/// <summary>
	/// Transform.position returns a Vector3 by value, so z is changed on this copy and then written
	/// back.
	/// </summary>
	private Vector3 temp1, temp2;
	
	//Diamond Prefab
	public GameObject DiamondPrefab;
	/// <summary>
	/// False while the next move belongs to patch_1 (through Patch1), true while it belongs to
	/// patch_2. Because Update flips it each time it schedules a move, each trigger fires once per
	/// window instead of on every frame the bike stays inside it.
	/// </summary>
	private bool checker;
	/// <summary>
	/// Counts Patch1 schedulings since the last diamond; Update resets it to 0 when it reaches 3.
	/// </summary>
	private int counter=0;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// These four rotations are rebuilt from fixed Euler angles every frame, so any values set
		// in the Inspector are replaced before a spawn uses them.
		rotation.eulerAngles = new Vector3 (0, -90f, 0);
		fatBikeRotaion.eulerAngles = new Vector3 (0, 180f, 0);
		heavyBikeRotation.eulerAngles = new Vector3 (270f, 180f, 0);
		rampRotation.eulerAngles = new Vector3 (0, 270f, 10f);
		
		// Stops both triggers from firing in the same frame, so at most one move is scheduled per
		// frame.
		bool patch1Invoked = false;
		// The window is the bike being 25 to 30 units past patch_2 in z. With patch_2 at z 500 and
		// the bike at 527 the difference is -27, inside (-30, -25), so Patch1 is scheduled.
		// Setting checker then blocks this branch until Patch2's trigger clears it.
		if(patch_2.transform.position.z - bike.transform.position.z > -30f){
			if (patch_2.transform.position.z - bike.transform.position.z < -25f && !checker){
				// Invoke finds the method by its name string, so renaming Patch1 or Patch2 without
				// updating these strings stops the call. The 2 second delay means objects are
				// placed relative to where the bike is then, not now.
				Invoke("Patch1", 2f);
				checker=true;
				counter++;
				patch1Invoked = true;
			}
		}
		// Applies the same window test to patch_1. It is accepted only after Patch1 has been
		// scheduled (checker true) and clears checker, so the two pieces alternate.
		if(!patch1Invoked && patch_1.transform.position.z - bike.transform.position.z > -30f){
			if (patch_1.transform.position.z - bike.transform.position.z < -25f && checker){
				Invoke("Patch2", 2f);
				checker=false;
			}
		}
		// counter reaches 3 in the same frame as the third Patch1 scheduling. The diamond
		// therefore appears at once, 30 units ahead of the bike, in the lane last left in pos
		// rather than a freshly drawn one.
		if(counter==3){
			Instantiate(DiamondPrefab,new Vector3(coinsPos[pos], 3.5f, bike.transform.position.z+30f),heavyBikeRotation);
			counter=0;
		}
	} 

	void Patch1(){

		// Moves patch_1 298 units forward, for example from z 200 to 498.
		temp1 = patch_1.transform.position;
		temp1.z += 298 ;
		patch_1.transform.position = temp1;
     		

		// Magnet
		if (Application.loadedLevelName == "Level 2" && Application.loadedLevelName != "Level Endless") {
			pos = Random.Range(0, coinsPos.Length);
			Instantiate (magnetPrefab, new Vector3 (coinsPos[pos], 3.5f, bike.transform.position.z + 30f), Quaternion.identity);
		}

		
	    // Stunt
		if (Application.loadedLevelName != "Level 1" && Application.loadedLevelName != "Level 2" && Application.loadedLevelName != "Level 4" ) {
						pos = Random.Range(0, coinsPos.Length);
						Instantiate (StuntPrefab, new Vector3 (coinsPos [pos], 3.5f, bike.transform.position.z+72f), Quaternion.identity);
		}

		// InvisibleRush
		if (Application.loadedLevelName != "Level 1" && Application.loadedLevelName != "Level 2" && Application.loadedLevelName != "Level 4" && Application.loadedLevelName != "Level 3" && Application.loadedLevelName != "Level Endless") {
			pos = Random.Range(0, coinsPos.Length);
			Instantiate (invisibleRushPrefab, new Vector3 (coinsPos[pos], 3.5f, bike.transform.position.z+125f), Quaternion.identity);
		}
   

	  // Coins
		pos = Random.Range(0, coinsPos.Length);
	    Instantiate (coin1Prefab, new Vector3 (coinsPos[pos], 3.5f, bike.transform.position.z+40f), heavyBikeRotation);
		Instantiate (coin2Prefab, new Vector3 (coinsPos[pos], 3.5f, bike.transform.position.z+41f), heavyBikeRotation);
		Instantiate (coin3Prefab, new Vector3 (coinsPos[pos], 3.5f, bike.transform.position.z+42f), heavyBikeRotation);
		Instantiate (coin4Prefab, new Vector3 (coinsPos[pos], 3.5f, bike.transform.position.z+43f), heavyBikeRotation);
		Instantiate (coin5Prefab, new Vector3 (coinsPos[pos], 3.5f, bike.transform.position.z+44f), heavyBikeRotation);
		Instantiate (coin6Prefab, new Vector3 (coinsPos[pos], 3.5f, bike.transform.position.z+45f), heavyBikeRotation);
		Instantiate (coin7Prefab, new Vector3 (coinsPos[pos], 3.5f, bike.transform.position.z+46f), heavyBikeRotation);
		Instantiate (coin8Prefab, new Vector3 (coinsPos[pos], 3.5f, bike.transform.position.z+47f), heavyBikeRotation);
		Instantiate (coin9Prefab, new Vector3 (coinsPos[pos], 3.5f, bike.transform.position.z+48f), heavyBikeRotation);
		Instantiate (coin10Prefab, new Vector3 (coinsPos[pos], 3.5f, bike.transform.position.z+49f), heavyBikeRotation);

		
		// Boster 
		if (Application.loadedLevelName != "Level 1" && Application.loadedLevelName != "Level 2" && Application.loadedLevelName != "Level 3" && Application.loadedLevelName != "Level 5") 
		{
			// The booster is skipped in Levels 1, 2, 3 and 5 and placed 122 units ahead.
			pos = Random.Range (0, coinsPos.Length);
			Instantiate (bosterPrefab, new Vector3 (coinsPos [pos], 3.5f, bike.transform.position.z + 122f), Quaternion.identity);
		}
		
		// some Cars for checking
		if (Car5Check == null && GameObject.Find("Car5(Clone)") == null) {
			pos = Random.Range (0, coinsPos.Length);
			Instantiate (car5Prefab, new Vector3 (coinsPos[pos], 3.228f, bike.transform.position.z+155f), rotation);
		}
		if (Car4Check == null && GameObject.Find("Car4(Clone)") == null) {
			pos = Random.Range (0, coinsPos.Length);
			Instantiate (car4Prefab, new Vector3 (coinsPos[pos], 3.228f, bike.transform.position.z+70f), rotation);
		}
		if (Car3Check == null && GameObject.Find("Car3(Clone)") == null) {
			pos = Random.Range (0, coinsPos.Length);
			Instantiate (car3Prefab, new Vector3 (coinsPos[pos], 3.228f, bike.transform.position.z+90f), rotation);
		}
		if (Car2Check == null && GameObject.Find("Car2(Clone)") == null) {
			pos = Random.Range (0, coinsPos.Length);
			Instantiate (car2Prefab, new Vector3 (coinsPos[pos], 3.228f, bike.transform.position.z+115f), rotation);
		}
		if (Car1Check == null && GameObject.Find("Car1(Clone)") == null) {
			pos = Random.Range (0, coinsPos.Length);
			Instantiate (car1Prefab, new Vector3 (coinsPos[pos], 3.228f, bike.transform.position.z+135f), rotation);
		}
			
			//bikes enemies
		if (bike1Checker == null && GameObject.Find("enemyF1(Clone)") == null) {
			pos = Random.Range (0, coinsPos.Length);
			Instantiate (Bike1Prefab, new Vector3 (coinsPos [pos], 3.228f, bike.transform.position.z + 125f), fatBikeRotaion);
		}
		if (bike2Checker == null && GameObject.Find("enemyF2(Clone)") == null) {
			pos = Random.Range (0, coinsPos.Length);
			Instantiate (Bike2Prefab, new Vector3 (coinsPos [pos], 3.228f, bike.transform.position.z + 55f), fatBikeRotaion);
		}
		if (bike3Checker == null && GameObject.Find("enemyF3(Clone)") == null) {
			pos = Random.Range (0, coinsPos.Length);
			Instantiate (Bike3Prefab, new Vector3 (coinsPos [pos], 3.228f, bike.transform.position.z + 95f), fatBikeRotaion);
		}
		if (bike4Checker == null && GameObject.Find("enemyH1(Clone)") == null) {
			pos = Random.Range (0, coinsPos.Length);
			Instantiate (Bike4Prefab, new Vector3 (coinsPos [pos], 3.228f, bike.transform.position.z + 100f), heavyBikeRotation);
		}
		if (bike5Checker == null && GameObject.Find("enemyH2(Clone)") == null) {
			pos = Random.Range (0, coinsPos.Length);
			Instantiate (Bike5Prefab, new Vector3 (coinsPos [pos], 3.228f, bike.transform.position.z + 165f), heavyBikeRotation);
		}
		if (bike6Checker == null && GameObject.Find("enemyH3s(Clone)") == null) {
			pos = Random.Range (0, coinsPos.Length);
			Instantiate (Bike6Prefab, new Vector3 (coinsPos [pos], 3.228f, bike.transform.position.z + 145f), heavyBikeRotation);
		}

   // Ramps
		pos2 = Random.Range (0, rampPos.Length);
		Instantiate (Ramp1Prefab, new Vector3 (rampPos [pos2], 3.52f, bike.transform.position.z + 90f), rampRotation);
		
 // Moving Cars
		 
		if (GameObject.Find("MCar1") == null && GameObject.Find("MCar1(Clone)") == null) {
			pos = Random.Range (0, coinsPos.Length);
			Instantiate (MCar1Prefab, new Vector3 (coinsPos[pos], 3.228f, bike.transform.position.z + 185f), fatBikeRotaion);
		}
		if (GameObject.Find("MCar2") == null && GameObject.Find("MCar2(Clone)") == null) {
			pos = Random.Range (0, coinsPos.Length);
			Instantiate (MCar2Prefab, new Vector3 (coinsPos[pos], 3.228f, bike.transform.position.z + 215f), fatBikeRotaion);
		}
		if (GameObject.Find("MCar3") == null && GameObject.Find("MCar3(Clone)") == null) {
			pos = Random.Range (0, coinsPos.Length);
			Instantiate (MCar3Prefab, new Vector3 (coinsPos[pos], 3.228f, bike.transform.position.z + 245f), fatBikeRotaion);
		}
    }

	
	/// <summary>
	/// Mirrors Patch1 for patch_2, with different offsets and level rules, a Nitro pickup, and
	/// Ramp3Prefab in place of Ramp1Prefab.
	/// </summary>
	void Patch2(){

		// Moves patch_2 298 units forward through the same copy-and-write-back step Patch1 uses.
		temp2 = patch_2.transform.position;

		temp2.z += 298 ;


		patch_2.transform.position = temp2;
	
		//Magnet
		if ( Application.loadedLevelName != "Level 1" ) {
			pos = Random.Range(0, coinsPos.Length);
			Instantiate (magnetPrefab, new Vector3 (coinsPos[pos], 3.5f, bike.transform.position.z+30f), Quaternion.identity);
		}
		
		//Nitro
		if(Application.loadedLevelName == "Level 6" && Application.loadedLevelName != "Level Endless")
		{
			pos = Random.Range(0, coinsPos.Length);
			Instantiate(powerUpPrefab, new Vector3(coinsPos[pos],3.5f, bike.transform.position.z+50f),Quaternion.identity);
		}
		
		// Unlike in Patch1, the invisible rush pickup is allowed in Level Endless here, and it is
		// placed 182 units ahead.
		if (Application.loadedLevelName != "Level 1" && Application.loadedLevelName != "Level 2" && Application.loadedLevelName != "Level 4" && Application.loadedLevelName != "Level 3") {
			pos = Random.Range(0, coinsPos.Length);
			Instantiate (invisibleRushPrefab, new Vector3 (coinsPos[pos], 3.5f, bike.transform.position.z+182f), Quaternion.identity);
		}
		 
		// Unlike in Patch1, the stunt pickup is kept out of Level Endless here.
		if (Application.loadedLevelName != "Level 1" && Application.loadedLevelName != "Level 2" && Application.loadedLevelName != "Level 4" && Application.loadedLevelName != "Level Endless") {
			         pos = Random.Range(0, coinsPos.Length);
					 Instantiate (StuntPrefab, new Vector3 (coinsPos [pos], 3.5f, bike.transform.position.z+73f), Quaternion.identity);
		}

		// coins
		pos = Random.Range(0, coinsPos.Length);
		Instantiate (coin1Prefab, new Vector3 (coinsPos[pos], 3.5f, bike.transform.position.z+40f), heavyBikeRotation);
		Instantiate (coin2Prefab, new Vector3 (coinsPos[pos], 3.5f, bike.transform.position.z+41f), heavyBikeRotation);
		Instantiate (coin3Prefab, new Vector3 (coinsPos[pos], 3.5f, bike.transform.position.z+42f), heavyBikeRotation);
		Instantiate (coin4Prefab, new Vector3 (coinsPos[pos], 3.5f, bike.transform.position.z+43f), heavyBikeRotation);
		Instantiate (coin5Prefab, new Vector3 (coinsPos[pos], 3.5f, bike.transform.position.z+44f), heavyBikeRotation);
		Instantiate (coin6Prefab, new Vector3 (coinsPos[pos], 3.5f, bike.transform.position.z+45f), heavyBikeRotation);
		Instantiate (coin7Prefab, new Vector3 (coinsPos[pos], 3.5f, bike.transform.position.z+46f), heavyBikeRotation);
		Instantiate (coin8Prefab, new Vector3 (coinsPos[pos], 3.5f, bike.transform.position.z+47f), heavyBikeRotation);
		Instantiate (coin9Prefab, new Vector3 (coinsPos[pos], 3.5f, bike.transform.position.z+48f), heavyBikeRotation);
		Instantiate (coin10Prefab, new Vector3 (coinsPos[pos], 3.5f, bike.transform.position.z+49f), heavyBikeRotation);

		
		// Boster
		if (Application.loadedLevelName != "Level 1" && Application.loadedLevelName != "Level 2" && Application.loadedLevelName != "Level 3" && Application.loadedLevelName != "Level 5" && Application.loadedLevelName != "Level Endless") {
			pos = Random.Range (0, coinsPos.Length);
			Instantiate (bosterPrefab, new Vector3 (coinsPos[pos], 3.5f, bike.transform.position.z+142f), Quaternion.identity);
		}

		// Cars Check
			if (GameObject.Find("Car1") == null && GameObject.Find("Car1(Clone)") == null) {
			pos = Random.Range (0, coinsPos.Length);
			Instantiate (car1Prefab, new Vector3 (coinsPos[pos], 3.228f, bike.transform.position.z + 140f), rotation);
		}
			if (GameObject.Find("Car2") == null && GameObject.Find("Car2(Clone)") == null) {
			pos = Random.Range (0, coinsPos.Length);
			Instantiate (car2Prefab, new Vector3 (coinsPos[pos], 3.228f, bike.transform.position.z+115f), rotation);
		}
		if (GameObject.Find("Car3") == null && GameObject.Find("Car3(Clone)") == null) {
			pos = Random.Range (0, coinsPos.Length);
			Instantiate (car3Prefab, new Vector3 (coinsPos[pos], 3.228f, bike.transform.position.z + 95f), rotation);
		}
		if (GameObject.Find("Car4") == null && GameObject.Find("Car4(Clone)") == null) {
			pos = Random.Range (0, coinsPos.Length);
			Instantiate (car4Prefab, new Vector3 (coinsPos[pos], 3.228f, bike.transform.position.z + 70f), rotation);
		}
		if (GameObject.Find("Car5") == null && GameObject.Find("Car5(Clone)") == null) {
			pos = Random.Range (0, coinsPos.Length);
			Instantiate (car5Prefab, new Vector3 (coinsPos[pos], 3.228f, bike.transform.position.z+160f), rotation);
		}

//hvy bikes and Cars enemies

		////////////bikes enemies
		if (bike1Checker == null && GameObject.Find("enemyF1(Clone)") == null) {
			pos = Random.Range (0, coinsPos.Length);
			Instantiate (Bike1Prefab, new Vector3 (coinsPos [pos], 3.228f, bike.transform.position.z + 175f), fatBikeRotaion);
		}
		if (bike2Checker == null && GameObject.Find("enemyF2(Clone)") == null) {
			pos = Random.Range (0, coinsPos.Length);
			Instantiate (Bike2Prefab, new Vector3 (coinsPos [pos], 3.228f, bike.transform.position.z + 60f), fatBikeRotaion);
		}
		if (bike3Checker == null && GameObject.Find("enemyF3(Clone)") == null) {
			pos = Random.Range (0, coinsPos.Length);
			Instantiate (Bike3Prefab, new Vector3 (coinsPos [pos], 3.228f, bike.transform.position.z + 80f), fatBikeRotaion);
		}
		if (bike4Checker == null && GameObject.Find("enemyH1(Clone)") == null) {
			pos = Random.Range (0, coinsPos.Length);
			Instantiate (Bike4Prefab, new Vector3 (coinsPos [pos], 3.228f, bike.transform.position.z + 100f), heavyBikeRotation);
		}
		if (bike5Checker == null && GameObject.Find("enemyH2(Clone)") == null) {
			pos = Random.Range (0, coinsPos.Length);
			Instantiate (Bike5Prefab, new Vector3 (coinsPos [pos], 3.228f, bike.transform.position.z + 125f), heavyBikeRotation);
		}
		if (bike6Checker == null && GameObject.Find("enemyH3(Clone)") == null) {
			pos = Random.Range (0, coinsPos.Length);
			Instantiate (Bike6Prefab, new Vector3 (coinsPos [pos], 3.228f, bike.transform.position.z + 155f), heavyBikeRotation);
		}
		    // Ramps
		pos2 = Random.Range (0, rampPos.Length);
		Instantiate (Ramp3Prefab, new Vector3 (rampPos [pos2], 3.56f, bike.transform.position.z + 165f), rampRotation);

			// Moving Cars
			
			
			if (GameObject.Find("MCar1") == null && GameObject.Find("MCar1(Clone)") == null) {
				pos = Random.Range (0, coinsPos.Length);
				Instantiate (MCar1Prefab, new Vector3 (coinsPos[pos], 3.228f, bike.transform.position.z + 210f), fatBikeRotaion);
			}
			if (GameObject.Find("MCar2") == null && GameObject.Find("MCar2(Clone)") == null) {
				pos = Random.Range (0, coinsPos.Length);
				Instantiate (MCar2Prefab, new Vector3 (coinsPos[pos], 3.228f, bike.transform.position.z + 180f), fatBikeRotaion);
			}
			if (GameObject.Find("MCar3") == null && GameObject.Find("MCar3(Clone)") == null) {
				pos = Random.Range (0, coinsPos.Length);
				Instantiate (MCar3Prefab, new Vector3 (coinsPos[pos], 3.228f, bike.transform.position.z + 245f), fatBikeRotaion);
			}
	}
}

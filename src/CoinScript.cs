/*
 * Each frame reads PowerScript.digitalFuel to toggle a low-fuel sound and, at most once per 15
 * second window, spawn a column of fuel refills with a 2.5 second notice. When the static
 * coinsRegenCheck is true, it places one coin row in the column selected by pos1, pos2 or pos3,
 * then clears the request and advances the cycle, so each request yields one row. Booster and
 * shield pickups come with the pos1 and pos2 rows, each on every second visit. All spawn positions
 * are offsets from the bike's current z, so bike must be assigned before Update runs.
 */
using UnityEngine;

/// <summary>
/// Spawns rows of ten coins ahead of the bike whenever coinsRegenCheck is true, cycling columns
/// x 247, 259, 235. Also drops fuel refills when fuel runs low.
/// </summary>
public class CoinScript : MonoBehaviour
{
		public Transform coin1Prefab;
		public Transform coin2Prefab;
		public Transform coin3Prefab;
		public Transform coin4Prefab;
		public Transform coin5Prefab;
		public Transform coin6Prefab;
		public Transform coin7Prefab;
		public Transform coin8Prefab;
		public Transform coin9Prefab;
		public Transform coin10Prefab;
		public Transform coin11Prefab;
		/// <summary>
		/// Reference whose z anchors every spawn; coins land 140 to 185 units ahead of it.
		/// </summary>
		public GameObject bike;
		
		public float coinsPos;
		public int pos;
		/// <summary>
		/// Rotation given to every coin in a row.
		/// </summary>
		public Quaternion heavyBikeRotation;
		
		/// <summary>
		/// Static flags outlive the scene, so Start resets them. coinsRegenCheck true requests the
		/// next coin row (a coinsregen trigger sets it).
		/// </summary>
		public static bool coinsRegenCheck;
		/// <summary>
		/// After Start and after each row exactly one of pos1, pos2 and pos3 is true. If none were,
		/// coinsRegenCheck would stay true and no row would spawn.
		/// </summary>
		public static bool pos1;
		public static bool pos2;
		public static bool pos3;
		Transform coin1;
		/// <summary>
		/// Toggled on each pos1 row. It starts true, so the first pos1 row carries a booster and
		/// the next one does not.
		/// </summary>
		public static bool boostCheck;

		public GameObject shield;
		public Transform booster;

		public Transform FuelRefiiler;
		/// <summary>
		/// Toggled on each pos2 row and starts false, so the first pos2 row has no shield. With the
		/// three-column cycle, boosters come with rows 1, 7 and 13 and shields with rows 5, 11 and
		/// 17.
		/// </summary>
		public static bool shieldCheck;

		/// <summary>
		/// While false, no new refill batch can spawn; powerCheckTrueFunc sets it back.
		/// </summary>
		public static bool healthCheck;
		public Transform RefillingObj;

		public GameObject FuelAhead;
		Color redColor;
		bool soundCheck;
		public GameObject FuelSound;
		// Use this for initialization
		void Start ()
		{
				coinsRegenCheck = true;
				pos1 = true;
				pos2 = false;
				pos3 = false;
				boostCheck = true;
				shieldCheck = false;
				healthCheck = true;
				soundCheck = true;
		}
	
		// Update is called once per frame
		void Update ()
		{
		
				// Checked every frame, so the sound object is active exactly while fuel is at or
				// below 10.
				if (PowerScript.digitalFuel <= 10) {
						FuelSound.SetActive (true);
				} else {
						FuelSound.SetActive (false);
				}
				// At 30 or less one batch spawns and the flag blocks further batches. After 15
				// seconds powerCheckTrueFunc lifts the block, so if fuel is still at or below 30
				// another batch follows.
				if (PowerScript.digitalFuel <= 30 && healthCheck) {
						HealthFunc ();
						healthCheck = false;
						FuelAhead.SetActive (true);
						Invoke ("FuelAheadDiaFualseFunc", 2.5f);
						Invoke ("powerCheckTrueFunc", 15f);
				}
		
				if (coinsRegenCheck == true) {
						if (pos1) {

							if(boostCheck)
								{
									boostCheck = false;
									BoostFunc();

								}else{
									boostCheck = true;
								}

								coinsPos = 247f;
								// Ten coins 5 units apart: with the bike at z 1000 they sit at z
								// 1140 through 1185.
								Instantiate (coin1Prefab, new Vector3 (coinsPos, -38f, bike.transform.position.z + 140), heavyBikeRotation);
								Instantiate (coin2Prefab, new Vector3 (coinsPos, -38f, bike.transform.position.z + 145), heavyBikeRotation);
								Instantiate (coin3Prefab, new Vector3 (coinsPos, -38f, bike.transform.position.z + 150), heavyBikeRotation);
								Instantiate (coin4Prefab, new Vector3 (coinsPos, -38f, bike.transform.position.z + 155), heavyBikeRotation);
								Instantiate (coin5Prefab, new Vector3 (coinsPos, -38f, bike.transform.position.z + 160), heavyBikeRotation);
								Instantiate (coin6Prefab, new Vector3 (coinsPos, -38f, bike.transform.position.z + 165), heavyBikeRotation);
								Instantiate (coin7Prefab, new Vector3 (coinsPos, -38f, bike.transform.position.z + 170), heavyBikeRotation);
								Instantiate (coin8Prefab, new Vector3 (coinsPos, -38f, bike.transform.position.z + 175), heavyBikeRotation);
								Instantiate (coin9Prefab, new Vector3 (coinsPos, -38f, bike.transform.position.z + 180), heavyBikeRotation);
								Instantiate (coin10Prefab, new Vector3 (coinsPos, -38f, bike.transform.position.z + 185), heavyBikeRotation);
						
												
								// Clearing coinsRegenCheck stops a new row spawning every frame;
								// the next row waits until it is set true again.
								coinsRegenCheck = false;
								pos1 = false;
								// Hands the next request to the 259 column.
								pos2 = true;
								pos3 = false;
						}else if (pos2) {
								
							if(shieldCheck)
							{	shieldCheck =false;
								SpawnCube();

							}else{
								shieldCheck = true;
							}


								coinsPos = 259f;
								Instantiate (coin1Prefab, new Vector3 (coinsPos, -38f, bike.transform.position.z + 140), heavyBikeRotation);
								Instantiate (coin2Prefab, new Vector3 (coinsPos, -38f, bike.transform.position.z + 145), heavyBikeRotation);
								Instantiate (coin3Prefab, new Vector3 (coinsPos, -38f, bike.transform.position.z + 150), heavyBikeRotation);
								Instantiate (coin4Prefab, new Vector3 (coinsPos, -38f, bike.transform.position.z + 155), heavyBikeRotation);
								Instantiate (coin5Prefab, new Vector3 (coinsPos, -38f, bike.transform.position.z + 160), heavyBikeRotation);
								Instantiate (coin6Prefab, new Vector3 (coinsPos, -38f, bike.transform.position.z + 165), heavyBikeRotation);
								Instantiate (coin7Prefab, new Vector3 (coinsPos, -38f, bike.transform.position.z + 170), heavyBikeRotation);
								Instantiate (coin8Prefab, new Vector3 (coinsPos, -38f, bike.transform.position.z + 175), heavyBikeRotation);
								Instantiate (coin9Prefab, new Vector3 (coinsPos, -38f, bike.transform.position.z + 180), heavyBikeRotation);
								Instantiate (coin10Prefab, new Vector3 (coinsPos, -38f, bike.transform.position.z + 185), heavyBikeRotation);
								coinsRegenCheck = false;
								pos1 = false;
								pos2 = false;
								pos3 = true;
						} else if (pos3) {
							
								
								coinsPos = 235f;
								Instantiate (coin1Prefab, new Vector3 (coinsPos, -38f, bike.transform.position.z + 140), heavyBikeRotation);
								Instantiate (coin2Prefab, new Vector3 (coinsPos, -38f, bike.transform.position.z + 145), heavyBikeRotation);
								Instantiate (coin3Prefab, new Vector3 (coinsPos, -38f, bike.transform.position.z + 150), heavyBikeRotation);
								Instantiate (coin4Prefab, new Vector3 (coinsPos, -38f, bike.transform.position.z + 155), heavyBikeRotation);
								Instantiate (coin5Prefab, new Vector3 (coinsPos, -38f, bike.transform.position.z + 160), heavyBikeRotation);
								Instantiate (coin6Prefab, new Vector3 (coinsPos, -38f, bike.transform.position.z + 165), heavyBikeRotation);
								Instantiate (coin7Prefab, new Vector3 (coinsPos, -38f, bike.transform.position.z + 170), heavyBikeRotation);
								Instantiate (coin8Prefab, new Vector3 (coinsPos, -38f, bike.transform.position.z + 175), heavyBikeRotation);
								Instantiate (coin9Prefab, new Vector3 (coinsPos, -38f, bike.transform.position.z + 180), heavyBikeRotation);
								Instantiate (coin10Prefab, new Vector3 (coinsPos, -38f, bike.transform.position.z + 185), heavyBikeRotation);
						
								
								coinsRegenCheck = false;
								// Wraps back to the first column, closing the three-row cycle.
								pos1 = true;
								pos2 = false;
								pos3 = false;
						}
				}
		
		}

		/// <summary>
		/// Runs 15 seconds after a refill batch is placed.
		/// </summary>
		void powerCheckTrueFunc ()
		{
				healthCheck = true;
		}

		void SpawnCube ()
		{
				// The float overload of Random.Range picks x from 241 to 252 and z from 250 to 270
				// ahead of the bike, so the shield lands past the coin row.
				Vector3 spawnPosition = new Vector3 (Random.Range (241f, 252f), -37, Random.Range (bike.transform.position.z + 250, bike.transform.position.z + 270));
				Instantiate (shield, spawnPosition, Quaternion.identity);
		}

		void BoostFunc ()
		{
				// Same x band as the shield, but 350 to 370 units ahead.
				Vector3 spawnPosition = new Vector3 (Random.Range (241f, 252f), -37, Random.Range (bike.transform.position.z + 350, bike.transform.position.z + 370));
				Instantiate (booster, spawnPosition, Quaternion.identity);
		}

		void HealthFunc ()
		{
				// Ten refills in one column at x 265, every 10 units from 550 to 640 ahead of the
				// bike.
				Vector3 spawnPosition = new Vector3 (265, -37, bike.transform.position.z + 550);
				Vector3 spawnPosition1 = new Vector3 (265, -37, bike.transform.position.z + 560);
				Vector3 spawnPosition2 = new Vector3 (265, -37, bike.transform.position.z + 570);
				Vector3 spawnPosition3 = new Vector3 (265, -37, bike.transform.position.z + 580);
				Vector3 spawnPosition4 = new Vector3 (265, -37, bike.transform.position.z + 590);
				Vector3 spawnPosition5 = new Vector3 (265, -37, bike.transform.position.z + 600);
				Vector3 spawnPosition6 = new Vector3 (265, -37, bike.transform.position.z + 610);
				Vector3 spawnPosition7 = new Vector3 (265, -37, bike.transform.position.z + 620);
				Vector3 spawnPosition8 = new Vector3 (265, -37, bike.transform.position.z + 630);
				Vector3 spawnPosition9 = new Vector3 (265, -37, bike.transform.position.z + 640);
		
				Instantiate (FuelRefiiler, spawnPosition, Quaternion.identity);
				Instantiate (FuelRefiiler, spawnPosition1, Quaternion.identity);
				Instantiate (FuelRefiiler, spawnPosition2, Quaternion.identity);
				Instantiate (FuelRefiiler, spawnPosition3, Quaternion.identity);
				Instantiate (FuelRefiiler, spawnPosition4, Quaternion.identity);
				Instantiate (FuelRefiiler, spawnPosition5, Quaternion.identity);
				Instantiate (FuelRefiiler, spawnPosition6, Quaternion.identity);
				Instantiate (FuelRefiiler, spawnPosition7, Quaternion.identity);
				Instantiate (FuelRefiiler, spawnPosition8, Quaternion.identity);
				Instantiate (FuelRefiiler, spawnPosition9, Quaternion.identity);
				
		}

		/// <summary>
		/// Called by name 2.5 seconds after the low-fuel notice appears.
		/// </summary>
		public void FuelAheadDiaFualseFunc ()
		{
				FuelAhead.SetActive (false);
		}
}

/*
 * Drives a traffic car forward at a fixed speed and moves it sideways between three lane x
 * positions when a forward raycast finds something ahead. Update first compares the rounded x with
 * the rounded target to start a lateral glide. It then casts 30 units ahead and, while the way is
 * marked clear, picks a free neighbouring lane using short side rays. It lights the matching
 * indicator when the player is near and schedules clearWayTrue and stopIndicators with Invoke.
 * FixedUpdate applies the forward motion on its own. The static isRotateable pauses lane logic for
 * every car at once.
 */
using UnityEngine;

public class CarAIScript : MonoBehaviour
{
	
	public GameObject leftIndigator;
	public GameObject rightIndigator;
	
	/// <summary>
	/// Static, so one assignment freezes lane changes and forward scanning on every car together;
	/// the forward motion in FixedUpdate ignores it.
	/// </summary>
	public static bool isRotateable = true;
	
	RaycastHit hit;
	bool isCheckable;
	/// <summary>
	/// Forward speed in units per second, applied by FixedUpdate. The Hurdle stop branches set it
	/// to 0, and only they write it, so a car stopped there stays stopped.
	/// </summary>
	int speed = 2;
	float targetPosition = 1;
	/// <summary>
	/// Lane centres, matched through Mathf.Round, so they compare as -3, -2 and -1; a car at x -2.4
	/// counts as the middle lane. Index 2 is the lane reached through the local right ray and index
	/// 0 through the left ray.
	/// </summary>
	float[] roadPositionX = new float[] { -3.3f, -2.15f, -1 };
	int speedDivider = 2;
	/// <summary>
	/// While false, no new lane decision is made; each lane change sets it false and clearWayTrue
	/// restores it.
	/// </summary>
	bool clearWay = true;
	/// <summary>
	/// Indicators light only when the player object is closer than this many units.
	/// </summary>
	int playerShowDistance = 60;
	/// <summary>
	/// Gates the lateral glide; while false the car holds its x and cannot finish a lane change by
	/// arriving.
	/// </summary>
	bool isMoveable = true;
	int layermasked = 512;

	
	void Start ()
	{
			
			// Taking the spawn x as the target makes the rounded comparison in Update start out
			// equal, so the car keeps its lane until a decision changes the target.
			targetPosition = transform.position.x;
			
	}


	/// <summary>
	/// Ends a lane change by allowing new decisions and stopping the glide until the rounded x and
	/// target differ again. It runs on exact arrival or from the 4 second Invoke, whichever comes
	/// first.
	/// </summary>
	void clearWayTrue ()
	{
			clearWay = true;
			isCheckable = false;
	}

	void stopIndicators ()
	{
			
			if (leftIndigator)
					leftIndigator.SetActive (false);
			if (rightIndigator)
					rightIndigator.SetActive (false);
	}

	void Update ()
	{
			// Rounding to whole units means a move such as -2.15 to -1 is noticed at once, while
			// drift of less than half a unit around the target is not.
			if (Mathf.Round (targetPosition) != Mathf.Round (transform.position.x)) {
					
					isCheckable = true;
			}
			
			if (isCheckable && isRotateable) {
					if (targetPosition != transform.position.x && isMoveable) {
							// Lerp with t = deltaTime covers a fraction of the remaining gap each
							// frame, about 1/60 of it at 60 fps, so the approach slows as it nears
							// the target.
							transform.position = new Vector3 (Mathf.Lerp (transform.position.x, targetPosition, Time.deltaTime * 1f), transform.position.y, transform.position.z);
					} else if (targetPosition == transform.position.x && isMoveable) {
							// Reached only on exact float equality with the target; otherwise the
							// scheduled clearWayTrue ends the change after 4 seconds.
							clearWayTrue ();
					}
			}

		
			Vector3 fwd = transform.TransformDirection (Vector3.forward);
			
			// The Raycast is evaluated before the flags, so it runs every frame; hit receives the
			// first collider within 30 units along the car's forward axis.
			if (Physics.Raycast (transform.position, fwd, out hit, 30) && clearWay && isRotateable) {

					if (hit.collider.gameObject.tag == "Hurdle") {

							// The int overload of Random.Range excludes the upper bound, so rand
							// is 0 to 9, and the even values (half the cases) test the right side
							// first.
							int rand = Random.Range (0, 10);
						
							if (Mathf.Round (transform.position.x) == Mathf.Round (roadPositionX [1])) {
								
									if (rand % 2 == 0) {
											Vector3 rightDirection = transform.TransformDirection (Vector3.right);
											if (Physics.Raycast (transform.position, rightDirection, 1f)) {
												
													Vector3 leftDirection = transform.TransformDirection (Vector3.left);
													if (Physics.Raycast (transform.position, leftDirection, 1f)) {
															// Both sides are blocked in front of a Hurdle, so
															// the car halts completely. clearWay stays true, so
															// the side rays are tried again on later frames.
															speed = 0;
															isMoveable = false;
													} else {
															// The int overload with bounds 2 and 3 always
															// returns 2.
															speedDivider = Random.Range (2, 3);
															targetPosition = roadPositionX [0];
															clearWay = false;
															isMoveable = true;
															// GameObject.Find looks the player up by name twice
															// per check. If no such object exists, no indicator
															// lights, but the lane change still happens.
															if (GameObject.Find ("FemaleSkaterWithBoardCustom") && Vector3.Distance (GameObject.Find ("FemaleSkaterWithBoardCustom").transform.position, transform.position) < playerShowDistance && leftIndigator) {
																	leftIndigator.SetActive (true);
															}
															// Both resets are scheduled by method name; after a
															// Hurdle the indicator stays on for 4 seconds,
															// matching the decision lock.
															Invoke ("clearWayTrue", 4f);
															Invoke ("stopIndicators", 4f);
													}
											} else {
													speedDivider = Random.Range (2, 3);
													targetPosition = roadPositionX [2];
													clearWay = false;
													if (GameObject.Find ("FemaleSkaterWithBoardCustom") && Vector3.Distance (GameObject.Find ("FemaleSkaterWithBoardCustom").transform.position, transform.position) < playerShowDistance && rightIndigator) {
															rightIndigator.SetActive (true);
													}
													Invoke ("clearWayTrue", 4f);
													Invoke ("stopIndicators", 4f);
											}
									} else {
											Vector3 leftDirection = transform.TransformDirection (Vector3.left);
											if (Physics.Raycast (transform.position, leftDirection, 1f)) {
													Vector3 rightDirection = transform.TransformDirection (Vector3.right);
													if (Physics.Raycast (transform.position, rightDirection, 1f)) {
															speed = 0;
															isMoveable = false;
													} else {
															speedDivider = Random.Range (2, 3);
															targetPosition = roadPositionX [2];
															clearWay = false;
															if (GameObject.Find ("FemaleSkaterWithBoardCustom") && Vector3.Distance (GameObject.Find ("FemaleSkaterWithBoardCustom").transform.position, transform.position) < playerShowDistance && rightIndigator) {
																	rightIndigator.SetActive (true);
															}
															Invoke ("clearWayTrue", 4f);
															Invoke ("stopIndicators", 4f);
													}
											} else {
													speedDivider = Random.Range (2, 3);
													targetPosition = roadPositionX [0];
													clearWay = false;
													if (GameObject.Find ("FemaleSkaterWithBoardCustom") && Vector3.Distance (GameObject.Find ("FemaleSkaterWithBoardCustom").transform.position, transform.position) < playerShowDistance && leftIndigator) {
															leftIndigator.SetActive (true);
													}
													Invoke ("clearWayTrue", 4f);
													Invoke ("stopIndicators", 4f);
											}
									}

							} else if (Mathf.Round (transform.position.x) == Mathf.Round (roadPositionX [0])) {

									// From the lane at index 0 only the right side is tested, and
									// the move goes to index 1.
									Vector3 rightDirection = transform.TransformDirection (Vector3.right);
									if (Physics.Raycast (transform.position, rightDirection, 1f)) {
											speed = 0;
											isMoveable = false;
									} else {
											targetPosition = roadPositionX [1];
											clearWay = false;
											speedDivider = Random.Range (2, 3);
											isMoveable = true;
											if (GameObject.Find ("FemaleSkaterWithBoardCustom") && Vector3.Distance (GameObject.Find ("FemaleSkaterWithBoardCustom").transform.position, transform.position) < playerShowDistance && rightIndigator) {
													rightIndigator.SetActive (true);
											}
											Invoke ("clearWayTrue", 4f);
											Invoke ("stopIndicators", 4f);
									}

							} else if (Mathf.Round (transform.position.x) == Mathf.Round (roadPositionX [2])) {
								
									// From the lane at index 2 only the left side is tested, and
									// the move goes to index 1.
									Vector3 leftDirection = transform.TransformDirection (Vector3.left);
									if (Physics.Raycast (transform.position, leftDirection, out hit, 1f)) {
											speed = 0;
											isMoveable = false;
									} else {
											targetPosition = roadPositionX [1];
											clearWay = false;
											speedDivider = Random.Range (2, 3);
											isMoveable = true;
											if (GameObject.Find ("FemaleSkaterWithBoardCustom") && Vector3.Distance (GameObject.Find ("FemaleSkaterWithBoardCustom").transform.position, transform.position) < playerShowDistance && leftIndigator) {
													leftIndigator.SetActive (true);
											}
											Invoke ("clearWayTrue", 4f);
											Invoke ("stopIndicators", 4f);
									}
							}

					}
					// Runs on any forward hit that is not a Hurdle.
					else if (Mathf.Round (transform.position.x) == Mathf.Round (roadPositionX [1])) {
							
							int rand = Random.Range (0, 10);
							
							if (rand % 2 == 0) {
									Vector3 rightDirection = transform.TransformDirection (Vector3.right);
									if (Physics.Raycast (transform.position, rightDirection, 1f)) {
											
											Vector3 leftDirection = transform.TransformDirection (Vector3.left);
											if (Physics.Raycast (transform.position, leftDirection, 1f)) {
													// For a forward hit that is not a Hurdle, with both
													// sides blocked, the car keeps its speed and only
													// pauses the glide for 4 seconds through
													// isMoveableTrue. clearWay stays true, so a later
													// frame can still make a decision.
													speedDivider = 10;
													isMoveable = false;
													Invoke ("isMoveableTrue", 4f);
											} else {
													speedDivider = Random.Range (2, 3);
													targetPosition = roadPositionX [0];
													clearWay = false;
													if (GameObject.Find ("FemaleSkaterWithBoardCustom") && Vector3.Distance (GameObject.Find ("FemaleSkaterWithBoardCustom").transform.position, transform.position) < playerShowDistance && leftIndigator) {
															leftIndigator.SetActive (true);
													}
													Invoke ("clearWayTrue", 4f);
													// Outside the Hurdle case the indicator switches off
													// after 2 seconds, while the decision lock still
													// lasts 4.
													Invoke ("stopIndicators", 2f);
											}
									} else {
											speedDivider = Random.Range (2, 3);
											targetPosition = roadPositionX [2];
											clearWay = false;
											if (GameObject.Find ("FemaleSkaterWithBoardCustom") && Vector3.Distance (GameObject.Find ("FemaleSkaterWithBoardCustom").transform.position, transform.position) < playerShowDistance && rightIndigator) {
													rightIndigator.SetActive (true);
											}
											Invoke ("clearWayTrue", 4f);
											Invoke ("stopIndicators", 2f);
									}
							} else {
									Vector3 leftDirection = transform.TransformDirection (Vector3.left);
									if (Physics.Raycast (transform.position, leftDirection, 1f)) {
											Vector3 rightDirection = transform.TransformDirection (Vector3.right);
											if (Physics.Raycast (transform.position, rightDirection, 1f)) {
													speedDivider = 10;
												isMoveable = false;
													Invoke ("isMoveableTrue", 4f);
											} else {
													speedDivider = Random.Range (2, 3);
													targetPosition = roadPositionX [2];
													clearWay = false;
													if (GameObject.Find ("FemaleSkaterWithBoardCustom") && Vector3.Distance (GameObject.Find ("FemaleSkaterWithBoardCustom").transform.position, transform.position) < playerShowDistance && rightIndigator) {
															rightIndigator.SetActive (true);
													}
													Invoke ("clearWayTrue", 4f);
													Invoke ("stopIndicators", 2f);
											}
									} else {
											speedDivider = Random.Range (2, 3);
											targetPosition = roadPositionX [0];
											clearWay = false;
											if (GameObject.Find ("FemaleSkaterWithBoardCustom") && Vector3.Distance (GameObject.Find ("FemaleSkaterWithBoardCustom").transform.position, transform.position) < playerShowDistance && leftIndigator) {
													leftIndigator.SetActive (true);
											}
											Invoke ("clearWayTrue", 4f);
											Invoke ("stopIndicators", 2f);
									}
							}
							
					} else if (Mathf.Round (transform.position.x) == Mathf.Round (roadPositionX [0])) {
							
							Vector3 rightDirection = transform.TransformDirection (Vector3.right);
							if (Physics.Raycast (transform.position, rightDirection, 1f)) {
								speedDivider = 10;
								isMoveable = false;
									Invoke ("isMoveableTrue", 4f);
							} else {
									targetPosition = roadPositionX [1];
									clearWay = false;
									speedDivider = Random.Range (2, 3);
									if (GameObject.Find ("FemaleSkaterWithBoardCustom") && Vector3.Distance (GameObject.Find ("FemaleSkaterWithBoardCustom").transform.position, transform.position) < playerShowDistance && rightIndigator) {
											rightIndigator.SetActive (true);
									}
									Invoke ("clearWayTrue", 4f);
									Invoke ("stopIndicators", 2f);
							}
							
					} else if (Mathf.Round (transform.position.x) == Mathf.Round (roadPositionX [2])) {
							
							Vector3 leftDirection = transform.TransformDirection (Vector3.left);
							if (Physics.Raycast (transform.position, leftDirection, out hit, 1f)) {
								speedDivider = 10;
								isMoveable = false;
									Invoke ("isMoveableTrue", 4f);
							} else {
									targetPosition = roadPositionX [1];
									clearWay = false;
									speedDivider = Random.Range (2, 3);
									if (GameObject.Find ("FemaleSkaterWithBoardCustom") && Vector3.Distance (GameObject.Find ("FemaleSkaterWithBoardCustom").transform.position, transform.position) < playerShowDistance && leftIndigator) {
											leftIndigator.SetActive (true);
									}
									Invoke ("clearWayTrue", 4f);
									Invoke ("stopIndicators", 2f);
							}
					}
					
					
			}
		
		// Handles a car left more than 10 units behind the player along z. With the player at z
		// 100, a car at z 89 satisfies 90 > 89 and is disabled.
		if (GameObject.Find ("FemaleSkaterWithBoardCustom")) { 
			if (GameObject.Find ("FemaleSkaterWithBoardCustom").transform.position.z - 10 > transform.position.z) {
								destroySelf ();
						}
				}
	}

	void FixedUpdate ()
	{
			// Translate works in local space, so the car moves along its own forward axis at speed
			// units per second, whatever lane it is in.
			transform.Translate (Vector3.forward * Time.deltaTime * speed);
	}

	void isMoveableTrue ()
	{
			isMoveable = true;
	}

	/// <summary>
	/// SetActive(false) leaves the object in the scene, inactive, instead of destroying it.
	/// </summary>
	void destroySelf ()
	{
			gameObject.SetActive (false);
	}
}

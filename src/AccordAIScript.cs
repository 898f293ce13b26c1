/*
 * Moves a pooled traffic car forward at a fixed rate, blinks its indicators, and after it has gone
 * distanceToCover past its start z, yaws it step by step toward a fixed lane x on the right or
 * left. Awake caches the transform and the two indicator children, and Start finds the player bike
 * and the GameGUI. setPosition re-arms a pooled car and records the start z and lane gaps that
 * NavigateToRight and NavigateToLeft measure progress against. Each frame the car is also
 * deactivated once the bike is far enough ahead, and it pays a one-time reward when the bike
 * passes close beside it.
 */
using UnityEngine;

[System.Serializable]

public class AccordAIScript : MonoBehaviour {

	Transform mTransform;

	/// <summary>
	/// Z recorded by Start or setPosition; distanceCovered is measured from here to decide when the
	/// lane change may begin.
	/// </summary>
	float startPoint;
	float distanceCovered;
	/// <summary>
	/// Set when the lane gap falls to 1% or less. It stops further navigation and keeps the turn
	/// indicator dark; only setPosition clears it.
	/// </summary>
	bool turned;

	bool activated;
	public CarDirection carPosition = CarDirection.Right;
	private RaycastHit hit;
	private GameObject bike;

	/// <summary>
	/// Lane target x values, fixed in Awake; the navigation methods steer toward them.
	/// </summary>
	float TrackRightPos;
	float TrackLeftPos;

	/// <summary>
	/// X gap from the car to each lane, taken only in setPosition; it is the 100% reference for the
	/// navigation percentages.
	/// </summary>
	float TotalDistanceRight;
	float TotalDistanceLeft;	
	int TyreRotationSpeed = 10;

	/// <summary>
	/// Yaw in degrees applied during a lane change; the navigation methods recompute it from
	/// progress, so 0.5 is only the first frame's value.
	/// </summary>
	float rotationValue = 0.5f;
	/// <summary>
	/// Limits the pass reward to once per activation; setPosition clears it.
	/// </summary>
	bool SpeedAdded;

	Transform TmRightIndicator;
	Transform TmLeftIndicator;

	private float LastNotedTime;
	/// <summary>
	/// Current blink phase; true means the lamps were last switched on.
	/// </summary>
	bool Indicators;

	GameGUI GUIScript;
	public AudioClip coinsSound;

	public void Awake(){

		mTransform = this.transform;
		TrackRightPos = 259.23f;
		TrackLeftPos = 241.98f;

		TmRightIndicator = mTransform.Find("RightIndicator");
		TmLeftIndicator = mTransform.Find("LeftIndicator");
		TmRightIndicator.GetComponent< Renderer> ().enabled = false;
		TmLeftIndicator.GetComponent< Renderer> ().enabled = false;


	}


	// Use this for initialization
	public void Start () {
		startPoint = mTransform.position.z;
		bike = GameObject.Find (GameControl.PlayerBike);
		LastNotedTime = Time.time;
		// Found by object name "Controller"; Update uses it to add dollars on a close pass.
		GUIScript = (GameGUI) GameObject.Find ("Controller").GetComponent ("GameGUI");
	}


	// Update is called once per frame
	public void Update () {

		// Elapsed time is rounded to tenths, so the indicators toggle once it reaches 0.5, roughly
		// every half second, even after a long frame.
		float roundtime = Time.time - LastNotedTime;
		// Rounding lets the toggle come a little early: 0.46 s gives 4.6, which rounds to 5 and
		// gives 0.5, while 0.44 s gives 0.4 and waits.
		roundtime = Mathf.Round (roundtime * 10) / 10;

		if (roundtime >= 0.5f) {
			LastNotedTime = Time.time;
			// Off phase: Static turns both lamps off, Right or Left turns only its own side off,
			// and Normal changes nothing.
			if (Indicators) {
				if (carPosition == CarDirection.Static) {
					TmRightIndicator.GetComponent< Renderer> ().enabled = false;
					TmLeftIndicator.GetComponent< Renderer> ().enabled = false;
				} else if (carPosition == CarDirection.Right)
					TmRightIndicator.GetComponent< Renderer> ().enabled = false;
				else if (carPosition == CarDirection.Left)
					TmLeftIndicator.GetComponent< Renderer> ().enabled = false;
				Indicators = false;
			} else {
				if (carPosition == CarDirection.Static) {
					TmRightIndicator.GetComponent< Renderer> ().enabled = true;
					TmLeftIndicator.GetComponent< Renderer> ().enabled = true;
				} else if (!turned && carPosition == CarDirection.Right)
					TmRightIndicator.GetComponent< Renderer> ().enabled = true;
				else if (!turned && carPosition == CarDirection.Left)
					TmLeftIndicator.GetComponent< Renderer> ().enabled = true;
				Indicators = true;
			}
		}

		// A Static car does not move, but the blinking above and the distance checks below still
		// run.
		if (carPosition == CarDirection.Static) {

		} else {
			
			// 58 units per second along the car's own forward, so any yaw also carries it sideways
			// toward the lane.
			mTransform.Translate (Vector3.forward * Time.deltaTime * 58);

			foreach (AnimationState state in mTransform.GetComponent<Animation> ()) {

				state.speed = 1;
			}

			distanceCovered = mTransform.position.z - startPoint;

			// The lane change starts only once the car has travelled distanceToCover along z from
			// where Start or setPosition recorded it; until then and after turning, yaw is held at zero.
			if (!turned && distanceCovered >= GameControl.distanceToCover) {

				switch (carPosition) {

				case CarDirection.Right:
					NavigateToRight ();
					break;
				case CarDirection.Left:
					NavigateToLeft ();
					break;
				case CarDirection.Normal:
					mTransform.rotation = Quaternion.Euler (mTransform.rotation.x,0f, mTransform.rotation.z);
					break;
				}

			} else {
				mTransform.rotation = Quaternion.Euler (mTransform.rotation.x,0f, mTransform.rotation.z);
			}	
		}

		//destroy Already passed accord after that distance
		var dist =  (int)(bike.transform.position.z-mTransform.position.z);
		if (dist >= GameControl.destroyAfterDistance) {
			
			Reset();
			// Reset runs before deactivation so a reused car starts with identity rotation.
			mTransform.gameObject.SetActive(false);
		}


		// add additional Speed , when passing by near  accord
		var playerdist = (int)Mathf.Abs(bike.transform.position.x - mTransform.position.x);
		// dist equal to 0 means the bike is less than 1 unit from the car in z. The truncated
		// lateral gap picks the reward: 3–4 gives 5 dollars, 5–6 gives 3 and 7–8 gives 1, each
		// with a speed-limit raise of 5; a gap of 2 or less gives nothing.
		if (!SpeedAdded && playerdist > 2 && playerdist <= 4 && dist<1 && dist >=0) 
		{
			SpeedAdded = true;
			GUIScript.AddDollars (5);
			GameControl.SetSpeedLimits(5);

			this.GetComponent<AudioSource>().PlayOneShot(coinsSound);
		}
		else if (!SpeedAdded && playerdist > 4 && playerdist <= 6 && dist<1 && dist >=0) 
		{
			SpeedAdded = true;
			GUIScript.AddDollars (3);
			GameControl.SetSpeedLimits(5);

			this.GetComponent<AudioSource>().PlayOneShot(coinsSound);
		}

		else if (!SpeedAdded && playerdist > 6 && playerdist <= 8  && dist<1 && dist >=0) 
		{
			SpeedAdded = true;
			GUIScript.AddDollars (1);
			GameControl.SetSpeedLimits(5);

			this.GetComponent<AudioSource>().PlayOneShot(coinsSound);
		}
	}



	/// <summary>
	/// Reactivates a pooled car and clears per-run state; the start point and lane distances are
	/// measured from where it stands, so the car must already be placed before this is called.
	/// </summary>
	public void setPosition(CarDirection position)
	{
		if(!mTransform.gameObject.activeSelf)
			mTransform.gameObject.SetActive(true);
		turned = false;
		SpeedAdded = false;
		LastNotedTime = Time.time;
		Indicators = false;
		TmRightIndicator.GetComponent< Renderer> ().enabled = false;
		TmLeftIndicator.GetComponent< Renderer> ().enabled = false;

		carPosition = position;
		startPoint = mTransform.position.z;
		// For a car at x = 250 this gives TotalDistanceRight 9.23 and TotalDistanceLeft 8.02.
		TotalDistanceRight = Mathf.Abs(TrackRightPos - mTransform.position.x);
		TotalDistanceLeft = Mathf.Abs(TrackLeftPos - mTransform.position.x);
	}

	public void NavigateToRight(){

		float carPos = mTransform.position.x;
		float distance = TrackRightPos - carPos;
		// Remaining gap as a percent of the gap at setPosition. From x = 250, at x = 254.615 the
		// gap is 4.615, which is 50%, so rotationValue becomes 5°; at 78% it becomes 2.2°. Yaw
		// rises to a 5° peak at the halfway point and falls back toward 0.
		int disInPer = (int)Mathf.Abs(distance * 100 / TotalDistanceRight);

		// Applies the yaw computed on the previous call, so each new value takes effect one frame
		// later.
		mTransform.rotation = Quaternion.Euler (mTransform.eulerAngles.x,rotationValue, mTransform.eulerAngles.z);

		if (disInPer > 1) {

			if (disInPer > 50)
				rotationValue = (100 - disInPer) * 0.1f;
			else if (disInPer <= 50)
				rotationValue = disInPer * 0.1f;



		}else {
			// With 1% or less left, the change ends and Update holds yaw at zero from then on.
			turned = true;

		}

	}

	public void NavigateToLeft(){

		float carPos = mTransform.position.x;
		float distance = Mathf.Abs(TrackLeftPos - carPos);
		// Mirror of NavigateToRight. The gap is taken as an absolute value, so it is read the same
		// way from either side of the lane.
		int disInPer = (int)Mathf.Abs(distance * 100 / TotalDistanceLeft);

		// The yaw is negated so the forward motion carries the car toward the lower-x left lane.
		mTransform.rotation = Quaternion.Euler (mTransform.eulerAngles.x,-rotationValue, mTransform.eulerAngles.z);

		if (disInPer > 1) {
			if (disInPer > 50) {
				rotationValue = (100- disInPer) * 0.1f;
			}
			else if (disInPer <= 50) {
				rotationValue = disInPer * 0.1f;
			}

		} else {
			turned = true;

		}



	}

public	void Reset ()
	{	
			// Only the rotation is reset; the position and the per-run flags are left for
			// setPosition.
			mTransform.rotation = Quaternion.identity;
	}


}

/*
 * Moves a pooled truck forward at a fixed rate, plays its tyre animation and blinks its
 * indicators. After the truck has gone distanceToCover past its start z, the code yaws it toward a
 * wider pair of lane x values than the car uses. setPosition re-arms the truck and records the
 * start z and lane gaps that the navigation methods measure progress against. Each frame the truck
 * is deactivated once the bike is far enough ahead, and it pays a one-time reward and raises the
 * speed limit when the bike passes close beside it.
 */
using UnityEngine;

[System.Serializable]

public class TruckAIScript : MonoBehaviour {

	Transform mTransform;

	/// <summary>
	/// Z taken at Start or setPosition; distanceCovered counts from here.
	/// </summary>
	float startPoint;
	float distanceCovered;
	/// <summary>
	/// Set when the lane gap reaches 1% or less. It stops navigation and the turn indicator;
	/// setPosition clears it.
	/// </summary>
	bool turned;

	bool activated;
	public CarDirection carPosition = CarDirection.Right;
	private RaycastHit hit;
	private GameObject bike;

	float TrackRightPos;
	float TrackLeftPos;

	/// <summary>
	/// Lane gaps from setPosition, used as the 100% reference. A truck at x = 250 gets 17 on the
	/// right and 20 on the left.
	/// </summary>
	float TotalDistanceRight;
	float TotalDistanceLeft;	
	int TyreRotationSpeed = 10;

	/// <summary>
	/// Yaw in degrees for the lane change; it starts at 1 and is then recomputed from progress on
	/// every call.
	/// </summary>
	float rotationValue = 1;
	/// <summary>
	/// Keeps the pass reward to once per activation.
	/// </summary>
	bool SpeedAdded;

	Transform TmRightIndicator;
	Transform TmLeftIndicator;

	float LastNotedTime;
	bool Indicators;

	GameGUI GUIScript;
	public AudioClip coinsSound;

	public void Awake(){

		mTransform = this.transform;
		TrackRightPos = 267;
		TrackLeftPos = 230;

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
		// Found by object name "Controller"; it receives the dollar rewards.
		GUIScript = (GameGUI) GameObject.Find ("Controller").GetComponent ("GameGUI");
	}


	// Update is called once per frame
	public void Update () {

		// Elapsed time is rounded to tenths, so the indicators toggle once it reaches 0.5, about
		// every half second.
		float roundtime = Time.time - LastNotedTime;
		// For example, 0.46 s rounds to 0.5 and toggles, while 0.44 s rounds to 0.4 and waits.
		roundtime = Mathf.Round (roundtime * 10) / 10;

		if (roundtime >= 0.5f) {
			LastNotedTime = Time.time;
			// Static blinks both lamps; Right or Left blinks only its own side, and only until
			// turned is set.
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

		if (carPosition == CarDirection.Static) {

		} else {
			
			// The truck moves at 58 units per second along its own forward, so the yaw also shifts
			// it sideways.
			mTransform.Translate (Vector3.forward * Time.deltaTime * 58);

			// The tyre animation is started on every moving frame; a Static truck does not get
			// this call.
			mTransform.GetComponent<Animation> ().Play ("TyreRotation2");
			foreach (AnimationState state in mTransform.GetComponent<Animation> ()) {

				state.speed = 1;
			}
			distanceCovered = mTransform.position.z - startPoint;

			// Until the truck has gone distanceToCover, and again after the lane change ends, yaw
			// is held at zero.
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
			mTransform.gameObject.SetActive(false);
		}


		// add additional Speed , when passing by near  accord
		var playerdist = (int)Mathf.Abs(bike.transform.position.x - mTransform.position.x);
		// A reward is paid only when dist is 0, meaning within 1 unit in z. Lateral gaps of 3–4,
		// 5–6 and 7–8 pay 5, 3 and 1 dollars, and each band raises the speed limit by 5.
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
	/// The truck must be placed before this call, since its start point and lane totals are
	/// measured from where it stands.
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
		TotalDistanceRight = Mathf.Abs(TrackRightPos - mTransform.position.x);
		TotalDistanceLeft = Mathf.Abs(TrackLeftPos - mTransform.position.x);
	}

	public void NavigateToRight(){

		float carPos = mTransform.position.x;
		float distance = TrackRightPos - carPos;
		// From x = 250 with a gap of 17, at x = 258.5 the gap is 50%, so rotationValue becomes 5°.
		// Yaw rises to 5° at the halfway point and falls back toward 0.
		int disInPer = (int)Mathf.Abs(distance * 100 / TotalDistanceRight);

		// Uses the value from the previous call, so yaw lags progress by one frame.
		mTransform.rotation = Quaternion.Euler (mTransform.eulerAngles.x,rotationValue, mTransform.eulerAngles.z);

		if (disInPer > 1) {

			if (disInPer > 50)
				rotationValue = (100 - disInPer) * 0.1f;
			else if (disInPer <= 50)
				rotationValue = disInPer * 0.1f;



		}else {
			// With 1% or less left, Update holds yaw at zero from then on.
			turned = true;

		}

	}

	public void NavigateToLeft(){

		float carPos = mTransform.position.x;
		float distance = Mathf.Abs(TrackLeftPos - carPos);
		int disInPer = (int)Mathf.Abs(distance * 100 / TotalDistanceLeft);

		// Negative yaw carries the truck toward the lower-x left lane.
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
		// Clears only the rotation before deactivation; setPosition resets the rest.
		mTransform.rotation = Quaternion.identity;
	}


}

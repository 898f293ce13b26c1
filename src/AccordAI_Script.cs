/*
 * Drives a pooled traffic car through physics, using a Rigidbody and two front WheelColliders.
 * Each frame Update keeps the car upright, applies motor torque below a speed cap and brakes above
 * it. After the car has gone distanceToCover past its start z, Update starts a navigation
 * coroutine that sets inputSteer to swing the car into a fixed lane x. The wheels then steer by
 * five times inputSteer. A forward raycast brakes in front of objects named Collider1 or
 * Collider2, and a car the bike has left destroyAfterDistance behind is stopped and deactivated.
 * setPosition re-arms the car through Reset, and setSpeed lets other code slow it or release it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AccordAI_Script : MonoBehaviour {

	public WheelCollider FrontLeftWheel;	 
	public WheelCollider FrontRightWheel;

	/// <summary>
	/// Steering input set by the navigation coroutines and kept between frames; Update multiplies
	/// it by 5, so 0.1 gives a 0.5° steer angle.
	/// </summary>
	float inputSteer;
	/// <summary>
	/// Motor torque used while under SpeedLimit. Reset and deactivation zero it, and setPosition
	/// restores it to 50.
	/// </summary>
	float inputTorque = 50;

	float startPoint;
	float distanceCovered;
	bool turned;

	bool activated;
	CarDirection carPosition = CarDirection.Normal;
	private RaycastHit hit;
	private GameObject bike;

	/// <summary>
	/// Compared with the Rigidbody velocity magnitude, in units per second.
	/// </summary>
	int SpeedLimit = 80;

	GameObject Track;

	Transform _transform;

	float TrackRightPos;
	float TrackLeftPos;

	float TotalDistanceRight;
	float TotalDistanceLeft;	


	public void Awake(){

		_transform = this.transform;
		TrackRightPos = 259.23f;
		TrackLeftPos = 241.98f;

	}


	// Use this for initialization
	public void Start () {
		Vector3 centerOfMass = GetComponent<Rigidbody>().centerOfMass;
		// Rigidbody.centerOfMass is in local space, so the car's mass is centred 1.5 units below
		// its pivot.
		centerOfMass.y = -1.5f;
		GetComponent<Rigidbody>().centerOfMass = centerOfMass;	
		startPoint = _transform.position.z;
		bike = GameObject.Find (GameControl.PlayerBike);
		// Lane distances are taken from the spawn x; setPosition takes them again from the x a
		// reused car stands at.
		TotalDistanceRight = Mathf.Abs(TrackRightPos - _transform.position.x);
		TotalDistanceLeft = Mathf.Abs(TrackLeftPos - _transform.position.x);
	}


	// Update is called once per frame
	public void Update () {

		//To stop the car flipping over
		_transform.rotation = Quaternion.Euler (0, _transform.eulerAngles.y, 0);


		// Static: the constraint is reassigned every frame, replacing any other freeze flags, and
		// torque is left unchanged.
		if (carPosition == CarDirection.Static) {
			//Freeze the car if it had already been in place
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
		} else {

			// Under 80 the car drives with inputTorque and no brake; at 80 or more the motor is
			// cut and a brake of 10 is applied.
			if (GetComponent<Rigidbody>().velocity.magnitude < SpeedLimit) {
				//to rotate wheel by motor torque
				//to make the car move
				FrontLeftWheel.motorTorque = inputTorque;
				FrontRightWheel.motorTorque = inputTorque;
				FrontLeftWheel.brakeTorque = 0;
				FrontRightWheel.brakeTorque = 0;

			} else {
				FrontLeftWheel.motorTorque = 0;
				FrontRightWheel.motorTorque = 0;
				FrontLeftWheel.brakeTorque = 10;
				FrontRightWheel.brakeTorque = 10;
			}


			distanceCovered = _transform.position.z - startPoint;

			// While this holds, a new coroutine starts each frame. It runs to its yield at once,
			// so the inputSteer it sets is used in this same frame.
			if (!turned && distanceCovered >= GameControl.distanceToCover) {

				switch (carPosition) {

				case CarDirection.Right:
					StartCoroutine("NavigateToRight");
					break;
				case CarDirection.Left:
					StartCoroutine("NavigateToLeft");
					break;
				case CarDirection.Normal:
					_transform.rotation = Quaternion.Euler (0, 0, _transform.rotation.z);
					FrontLeftWheel.steerAngle = 0;
					FrontRightWheel.steerAngle = 0;
					break;
				}

			} else {
				_transform.rotation = Quaternion.Euler (0, 0, _transform.rotation.z);
				FrontLeftWheel.steerAngle = 0;
				FrontRightWheel.steerAngle = 0;
			}	

			//control the cars front wheel steering
			FrontLeftWheel.steerAngle = 5*inputSteer;
			FrontRightWheel.steerAngle = 5*inputSteer;

			//ray to detect hill
			var rayStart = new Vector3 (_transform.position.x, _transform.position.y + 2, _transform.position.z + 7);
			var forward = new Ray (rayStart, _transform.TransformDirection (Vector3.forward));
			if (Physics.Raycast (rayStart, _transform.TransformDirection (Vector3.forward), out hit, 50)) {
				Debug.DrawLine (forward.origin, hit.point);
				if (hit.collider.gameObject.name == "Collider1" || hit.collider.gameObject.name == "Collider2") {
					// This brake is applied after the speed-cap torque above, so the motor torque
					// set this frame stays in place.
					FrontLeftWheel.brakeTorque = 50;
					FrontRightWheel.brakeTorque = 50;

				}

			}
		}

		//destroy Already passed accord after that distance
		var dist =  (int)(bike.transform.position.z-_transform.position.z);
		// Torque and velocity are cleared so a car reactivated by setPosition does not carry its
		// old speed.
		if (dist >= GameControl.destroyAfterDistance) {
			
			inputTorque = 0;
			GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0); 
			gameObject.SetActive(false);
		}

	}

	/// <summary>
	/// Any contact with a collider named BodyCollider freezes the y position and x rotation; Reset
	/// sets the constraints back to None.
	/// </summary>
	public void OnCollisionEnter(Collision collision) {
		foreach (ContactPoint fd in collision.contacts) {
			if (fd.otherCollider.name.Equals ("BodyCollider")) {
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX;
			}
				
		}
	}

	public void setPosition(CarDirection position)
	{
		// Reset zeroes torque, velocity, rotation and constraints first, and then the torque is
		// set back to 50 for the new run.
		Reset ();
		inputTorque = 50;
		carPosition = position;
		turned = false;
		startPoint = _transform.position.z;
		TotalDistanceRight = Mathf.Abs(TrackRightPos - _transform.position.x);
		TotalDistanceLeft = Mathf.Abs(TrackLeftPos - _transform.position.x);
		if(!gameObject.activeSelf)
			gameObject.SetActive(true);
		activated = false;
	}

	public IEnumerator NavigateToRight(){

		float carPos = _transform.position.x;
		float distance = TrackRightPos - carPos;
		// Percent of the setPosition gap still remaining. Above 35% the car steers right at 0.1.
		// From 35% down it countersteers at −0.19 while the rotation's y component is non-zero. At
		// 5% or less with eulerAngles.y of at most 2, the change ends: turned is set, steering is
		// zeroed and the quaternion's y component is cleared.
		int disInPer = (int)Mathf.Abs(distance * 100 / TotalDistanceRight);

		// Once x passes TrackRightPos the gap is negative, so nothing here changes and inputSteer
		// keeps its last value.
		if (distance >= 0) {

			if (disInPer <= 100 && disInPer > 35) {

				inputSteer = 0.1f;

			} else if (disInPer <= 35 && disInPer >= 0) {

				if (_transform.rotation.y != 0) {
					inputSteer = -0.19f;

					if (disInPer <= 5)
						if (_transform.eulerAngles.y >= -2)
							if (_transform.eulerAngles.y <= 2) {

							turned = true;
							inputSteer = 0;
							var rotation = this.transform.rotation;
							rotation.y = 0;
							this.transform.rotation = rotation;
						}
				}
			}

		}
		yield return null;
	}

	public IEnumerator NavigateToLeft()
	{

		float carPos = _transform.position.x;
		float distance = Mathf.Abs(TrackLeftPos - carPos);
		// Mirror of the right turn with a single crossover: the car steers −0.1 until 40% remains,
		// then +0.1 while the rotation's y is non-zero, and finishes once eulerAngles.y is at most
		// 1.
		int disInPer = (int)Mathf.Abs(distance * 100 / TotalDistanceLeft);

		if (distance >= 0) {

			if (disInPer <= 100 && disInPer > 65) {
				inputSteer = -0.1f;

			} else if (disInPer <= 65 && disInPer > 40) {
				inputSteer = -0.1f;

			} else if (disInPer <= 40 && disInPer >= 0) {

				if (_transform.rotation.y != 0) {
					inputSteer = 0.1f;

					if (_transform.eulerAngles.y >= -1)
						if (_transform.eulerAngles.y <= 1) {
							turned = true;
							inputSteer = 0;
							var rotation = this.transform.rotation;
							rotation.y = 0;
							this.transform.rotation = rotation;
						}

				}
			}

		}
		yield return null;

	}

	/// <summary>
	/// Stops the car and resets its rotation and constraints
	/// </summary>
	public void Reset()
	{
		inputTorque = 0;
		GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0); 
		_transform.rotation = Quaternion.identity;
		_transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
	}



	/// <summary>
	/// Called when player press steer buttons
	/// and make another car slow when pressing steer button
	/// </summary>
	public void setSpeed(bool steering)
	{
		// Pressing steer brakes both wheels at 30 and scales the current motor torque to 40%, for
		// example 50 to 20. Releasing it drops the brake and restores inputTorque.
		if (steering) {
			FrontLeftWheel.brakeTorque = 30;
			FrontRightWheel.brakeTorque = 30;
			FrontLeftWheel.motorTorque = FrontLeftWheel.motorTorque * 0.4f;
			FrontRightWheel.motorTorque = FrontRightWheel.motorTorque * 0.4f;
		} else {
			FrontLeftWheel.brakeTorque = 0;
			FrontRightWheel.brakeTorque = 0;
			FrontLeftWheel.motorTorque = inputTorque;
			FrontRightWheel.motorTorque = inputTorque;
		}
	}

}

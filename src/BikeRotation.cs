using UnityEngine;

public class BikeRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// A fixed step per frame, so spin speed depends on frame rate.
		transform.Rotate (0, -0.45f, 0);
	}
}

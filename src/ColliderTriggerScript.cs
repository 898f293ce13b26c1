using UnityEngine;

public class ColliderTriggerScript : MonoBehaviour
{

		// Use this for initialization
		public static bool triggerCheck;
		void Start ()
		{
				triggerCheck = false;
		}
	
		// Update is called once per frame
		void Update ()
		{
				// Shared flag polled every frame: true turns this box into a trigger that others
				// pass through.
				if (triggerCheck) {
						transform.GetComponent<BoxCollider> ().isTrigger = true;

				} else {
						transform.GetComponent<BoxCollider> ().isTrigger = false;

				}
		}	
}

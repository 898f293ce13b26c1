using UnityEngine;

public class BackColliderScript : MonoBehaviour
{
		// Use this for initialization
		void Start ()
		{
		
		}
	
		// Update is called once per frame
		void Update ()
		{
		
		}
	void OnTriggerEnter (Collider other)
	{
		// Destroys the coin's root object, taking its entire hierarchy with it.
		if (other.gameObject.tag == "coin")
						Destroy (other.gameObject.transform.root.gameObject);

	}
}

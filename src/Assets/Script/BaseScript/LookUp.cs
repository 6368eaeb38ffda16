/*
 * Every frame, resets rotation to face world forward, overriding any other rotation.
 */
using UnityEngine;

public class LookUp : MonoBehaviour {
	
	void Start () {
	
	}

	void Update () {
		transform.rotation = Quaternion.LookRotation(Vector3.forward);
	}
}

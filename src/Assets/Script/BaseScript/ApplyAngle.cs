/*
 * Start applies the rotation once and FixedUpdate reapplies it while always is set. Relative mode
 * adds rotation as Euler degrees each time; otherwise the object faces along the vector.
 */
using UnityEngine;

public class ApplyAngle : MonoBehaviour {
	public Vector3 rotation;
	public bool degrees;
	public bool relative;
	public bool always = true;

	void Start () {
		if(degrees && !relative){
			rotation *= Mathf.Deg2Rad;
		}
		applyAngle ();
	}
	void applyAngle(){
		if(relative){
			transform.Rotate(rotation);
		}else{
			transform.rotation = Quaternion.LookRotation(rotation);
		}
	}
	void FixedUpdate () {
		if(always){
			applyAngle ();
		}
	}
	void Update () {
	}
}

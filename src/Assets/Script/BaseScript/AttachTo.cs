/*
 * Each physics step, places the object at attachTo's position plus offset.
 */
using UnityEngine;

public class AttachTo : MonoBehaviour {
	public GameObject attachTo;
	public Vector3 offset;
	void Start () {
	
	}
	void FixedUpdate () {
		transform.position = attachTo.transform.position + offset;
	}
}

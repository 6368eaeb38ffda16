/*
 * Each physics step, sets z to a fifth of the object's height relative to the main camera.
 */
using UnityEngine;

public class DepthSort : MonoBehaviour {
	Camera camera;
	void Start () {
		camera = Camera.main;
	}
	void FixedUpdate () {
		transform.SetZ((transform.GetY()-camera.transform.GetY())*.2f);
	}
}

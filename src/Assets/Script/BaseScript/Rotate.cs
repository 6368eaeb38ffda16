/*
 * While GAMESTATE matches gameState, or gameState is "ANY", turns angle*speed degrees about axis
 * in the given space each physics step.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
	public float angle;
	public float speed = 1;
	public Vector3 axis = Vector3.forward;
	public Space space = Space.Self;
	public string gameState = "PLAY";
	void Start () {
	
	}
	void FixedUpdate () {
		if(gameState == Global.GAMESTATE || gameState == "ANY"){

			transform.Rotate(axis,angle*speed, space);
	}
	}

	void Update () {
	
	}
}

/*
 * Starts 3 units higher and slides down by speed each tick until hit.
 */
using UnityEngine;

public class EnemyHandBehaviour : EnemyScript {
	void Start () {
		transform.Translate(0,3,0,Space.World);
	}
	
	void FixedUpdate () {
		if (Global.GAMESTATE == "PLAY"){
			if (!hit){
				transform.Translate(0,-speed,0,Space.World);
			}
			updateMovement();
		}		
	}
}

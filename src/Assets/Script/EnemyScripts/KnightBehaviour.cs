/*
 * While unhurt in play, spins its body speed degrees per step and sinks speed·0.006 units;
 * updateMovement still runs once hit.
 */
using UnityEngine;

public class KnightBehaviour : EnemyScript {
	public GameObject body;
	public GameObject swords;
	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
		if(Global.GAMESTATE == "PLAY"){

			if(!hit){
				body.transform.Rotate(new Vector3(0,speed,0),Space.Self);
				transform.Translate(0,speed*-.006f,0,Space.World);
			}
			updateMovement ();
		}
	}
}

/*
 * Each play step rolls its head and weaves, moving speed down and sin(wave+sinOffset)·speed
 * sideways in local space; wave advances by speed.
 */
using UnityEngine;

public class RollingSkullBehaviour : EnemyScript {
	public GameObject head;
	public float sinOffset;
	float wave;

	void Start () {
		
	}

	void FixedUpdate () {
		if(Global.GAMESTATE == "PLAY"){
			float offset = Mathf.Sin(wave+sinOffset);
			wave+=speed;
			head.transform.Rotate(-6, 0, offset,Space.Self);
			transform.Translate(offset*speed,-speed,0f,Space.Self);
			updateMovement();
		}
	}
}

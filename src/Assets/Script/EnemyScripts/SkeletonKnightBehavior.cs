/*
 * Drives a hopping knight that chases the player sideways, using a 5-step pause and then a 21-step
 * hop that adds dir*speed to velocity.x. It acts only in play state and below one unit above the
 * screen top. It picks its direction only while grounded, so each hop keeps its heading. The body
 * squash, body yaw and a fixed -30 degree tilt are set every step.
 */
using UnityEngine;

public class SkeletonKnightBehavior : EnemyScript {
	public float dir;
	public GameObject body;
	public float squashStretch;
	public bool jumping;
	public float jumpTimer;
	private float targetRot;
	GameObject player;
	void Start(){
		dir = (Random.Range(0f,2f) >= 1) ?	1 : -1;
		targetRot = (dir == 1) ? 345 : 15;
		// Looks the player up by object name, not by tag.
		player = GameObject.Find ("Player");

		transform.Translate (Vector3.up, Space.World);
	}
	void FixedUpdate () {
		if(Global.GAMESTATE == "PLAY"){
			if(transform.position.y <Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height,0)).y+1 ){
				if(jumping){
					velocity.x += dir*speed;
					jumpTimer ++;
					if(jumpTimer < 10){
						float lerpy = Mathf.Lerp(body.transform.localPosition.y, .5f, .14f);
						body.transform.localPosition = new Vector3(body.transform.localPosition.x, lerpy, body.transform.localPosition.z);
						squashStretch = Mathf.Lerp(squashStretch, -.3f, .04f);
					}else{
						float lerpy = Mathf.Lerp(body.transform.localPosition.y, 0f, .12f);
						body.transform.localPosition = new Vector3(body.transform.localPosition.x, lerpy, body.transform.localPosition.z);
						squashStretch = Mathf.Lerp(squashStretch, .3f, .04f);
					}
					if(jumpTimer > 20){
						jumping = false;
						jumpTimer = 0;
					}
				}else{
					squashStretch = Mathf.Lerp(squashStretch, 0f, .04f);
					jumpTimer ++;
					if(jumpTimer > 4){
						jumpTimer = 0;
						jumping = true;
					}
				

					// Dead zone: between 0.5 and 1.5 units right of the player, dir keeps its
					// previous value.
					if(player.transform.position.x+.5f > transform.position.x){
						dir = 1;
						targetRot = 345;
					}else if(player.transform.position.x+1.5f < transform.position.x){
						dir = -1;
						targetRot = 375;
					}	
				}

			
				body.transform.localRotation = Quaternion.Lerp(body.transform.localRotation, Quaternion.Euler(0,15*-dir,-0), .2f);
				updateMovement();
			// z scale stays at -1 while x and y squash by ±squashStretch.
			body.transform.localScale = new Vector3(1f+squashStretch, 1f-squashStretch, -1f);

			}
		}
		// Reapplied every step, even outside play, to hold the tilt.
		transform.localEulerAngles = new Vector3(-30f,0,0);
	}
	void Update () {	}
}

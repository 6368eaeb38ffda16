/*
 * Keeps away from the player and fires four-way volleys once below the screen top. shootTimer
 * rises by speed on each unhurt step and fires past shootDelay. hopTimer rises while the player is
 * within 6 units and drains otherwise; past hopDelay it starts a hop directly away from the
 * player. Staff height and angle follow shootTimer, and body squash follows hopTimer.
 */
using UnityEngine;

public class WitchBehaviour : EnemyScript {
	public GameObject staff;
	public float shootTimer;
	public float shootDelay = 100;
	public GameObject fireball;
	GameObject player;

	public GameObject body;
	float distanceToPlayer;
	float hopDelay = 65;
	float angleOffset;
	Vector2 hopVel;
	float squashStretch;
	float staffRot;
	float hopTimer;
	void Start () {
		player = GameObject.Find ("Player");

	}
	void shoot(){
		// Alternates 0 and 45 degrees, so volleys switch between a plus and an X pattern.
		angleOffset = (angleOffset == 0) ? 45 : 0;
		for(int i = 0; i < 4;i++){
		Instantiate(fireball, transform.position, Quaternion.identity*Quaternion.Euler(90*i+angleOffset,90,90));
			}
	}

	void hop(){
		hopVel = (transform.position - player.transform.position).normalized;
		hopTimer = 0;
	}
	void FixedUpdate () {
	if(Global.GAMESTATE == "PLAY"){
			if(transform.position.y <Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height,0)).y){
				distanceToPlayer = Vector2.Distance(transform.position, player.transform.position);
				if(!hit){
					shootTimer += speed;
				}

				if(distanceToPlayer < 6){
					hopTimer += speed;
				}else{
					if(hopTimer > 0f){
						hopTimer -= speed;
					}
				}

				if(hopTimer >hopDelay){
					hop ();
				}	

				// Moves in local space, and hopVel shrinks to 90% each step, so a hop covers about
				// 0.275 × 10 = 2.75 units in total.
				transform.Translate(hopVel*.275f);
				hopVel.x *= 0.9f;
				hopVel.y *= 0.9f;

				if(shootTimer >shootDelay){
					shootTimer = 0;
					shoot();
				}else{
					squashStretch = hopTimer*.001f;
					staffRot = shootTimer*.004f;
				}
				updateMovement();
				
				body.transform.localScale = new Vector3(1f+squashStretch, 1f-squashStretch, -1f);
			
				// The staff shakes for the last fifth of the cycle, above 80 with shootDelay 100.
				if(shootTimer > shootDelay*.8f){
					staff.transform.localPosition = new Vector3(Random.Range(-.1f,.1f), staffRot + Random.Range(-.1f,.1f) -.5f, Random.Range(0f,.2f));
				}else{
					staff.transform.localPosition = new Vector3(0, staffRot-.5f, 0);
					staff.transform.localEulerAngles = new Vector3(0,0, staffRot*-30);
				}
			}
	}
	}
}

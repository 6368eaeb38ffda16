/*
 * Fires aimed fireballs at the player once it is below the screen top. shootTimer grows by speed
 * each unhurt step. Past shootDelay it shoots, resets and squashes the body to 0.75 height, which
 * springs back 12% per step, while the head rises with the timer and shakes just before each shot.
 */
using UnityEngine;

public class MageBehaviour : EnemyScript {
	public float shootTimer;
	public float shootDelay = 100;
	public GameObject fireball;
	public GameObject player;
	private float squashStretch;
	public GameObject body;
	public GameObject head;
	Vector3 relativePos;


	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
		transform.localEulerAngles = new Vector3(-30f,0,0);
	}
	void shoot(){
		Instantiate(fireball, transform.position-Vector3.forward*.6f, Quaternion.LookRotation(relativePos));
	}
	void FixedUpdate () {
		if(Global.GAMESTATE == "PLAY"){
			if(transform.position.y <Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height,0)).y){
				if(!hit){
					shootTimer += speed;
				}
					if(shootTimer >shootDelay){
						shootTimer = 0;
						shoot();
						body.transform.localScale = new Vector3(1f, .75f, 1f);
					
					}else{
						// Raises the head by up to 0.2 units as the timer fills.
						squashStretch = shootTimer*.002f;
					}
				body.transform.localScale = new Vector3(1f, Mathf.Lerp(body.transform.localScale.y, 1f, .12f), 1f);
		
				// In the last ninth of the cycle (above 88.9 with shootDelay 100), the head shakes
				// and relativePos stops updating, so the shot uses the aim from just before.
				if(shootTimer > shootDelay-shootDelay/9){
					head.transform.localPosition = new Vector3(Random.Range(-.05f,.05f), squashStretch+Random.Range(-.05f,.05f)+1.3f, Random.Range(-.05f,.05f));
				}else{
					 relativePos = player.transform.position-transform.position;
					head.transform.localPosition = new Vector3(0, squashStretch+1.3f, 0);

					Vector3 dir = player.transform.position-transform.position;
					float angle = Mathf.Atan2(dir.y, dir.x)* -Mathf.Rad2Deg;
					body.transform.localEulerAngles = new Vector3(0, angle-90,0);
				}		
				updateMovement();
			}
		}
		// Reapplied every step, even outside play, to hold the -30 degree tilt.
		transform.localEulerAngles = new Vector3(-30f,0,0);
	}
	void Update () {
	}
}

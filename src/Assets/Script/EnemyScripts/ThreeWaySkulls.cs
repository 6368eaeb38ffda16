/*
 * Shoots a three-fireball spread on a timer once below the screen top, with shootTimer rising by
 * speed on each unhurt step. Past shootDelay it fires, resets and squashes the body to 0.75
 * height, which eases back 12% per step while the body shakes before each shot.
 */
using UnityEngine;

public class ThreeWaySkulls : EnemyScript {
	public float shootTimer;
	public float shootDelay = 100;
	public GameObject fireball;
	public GameObject player;
	private float squashStretch;
	public GameObject body;
	public GameObject head;
	Vector3 bodyOffset;
	void Start () {
		// The rest position is cached so the pre-shot shake can return the body to it.
		bodyOffset = body.transform.localPosition;
	}
	void shoot(){
		// Centre shot at 90 degrees; the side shots sit 0.5 units out and turn 25 degrees either
		// way.
		Instantiate(fireball, transform.position-Vector3.forward*.6f, Quaternion.Euler(90, 90, 90));
		Instantiate(fireball, transform.position-Vector3.forward*.6f-Vector3.right*.5f, Quaternion.Euler(115, 90, 90));
		Instantiate(fireball, transform.position-Vector3.forward*.6f+Vector3.right*.5f, Quaternion.Euler(65, 90, 90));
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
				}
				squashStretch = shootTimer*.002f;
				body.transform.localScale = new Vector3(1f, Mathf.Lerp(body.transform.localScale.y, 1f, .12f), -1f);
				// Shakes for the last ninth of the cycle, above 88.9 with shootDelay 100.
				if(shootTimer > shootDelay-shootDelay/9){
					body.transform.localPosition = new Vector3(Random.Range(-.05f,.05f), 0+Random.Range(-.05f,.05f), Random.Range(-.05f,.05f))+bodyOffset;
				}else{
					body.transform.localPosition = bodyOffset;
				}		
				updateMovement();
			}
		}
	}
	void Update () {
	}
}

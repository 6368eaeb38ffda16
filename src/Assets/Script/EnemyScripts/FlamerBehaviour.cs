/*
 * Drives a hopping enemy that walks left or right and turns back 5 units either side of the camera
 * centre. In play state, once it is lower than half a unit above the screen top, it alternates a
 * 5-step pause with a 21-step hop. During the hop it adds horizontal speed to velocity, squashes
 * its scale and eases its facing toward targetRot before updateMovement runs. launch throws
 * fireballs before the base launch.
 */
using UnityEngine;

public class FlamerBehaviour : EnemyScript {
	public float dir;
	public GameObject body;
	public float squashStretch;
	public bool jumping;
	public float jumpTimer;
	private float targetRot;
	public GameObject fireball;
	void Start(){
		// Random.Range over 0 to 2 gives an even chance of starting right (dir 1, facing 345) or
		// left (dir -1, facing 15).
		dir = (Random.Range(0f,2f) >= 1) ?	1 : -1;
	  targetRot = (dir == 1) ? 345 : 15;
	}
	protected override void hitRight(){
		base.hitRight ();
		dir = -1;
		targetRot = 15;
	}
	protected override void hitLeft(){
		base.hitLeft ();
		dir = 1;
		targetRot = 345;
	}
	public override void launch(){
		for(int i = 0; i < 4;i++){
			// Four fireballs 90 degrees apart around x, one per direction.
			Instantiate(fireball, transform.position, Quaternion.identity * Quaternion.Euler(90*i,90,90));
		}
		base.launch ();
	}
	void FixedUpdate () {
		if(Global.GAMESTATE == "PLAY"){
	if(transform.position.y <Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height,0)).y+.5f ){
				if(transform.position.x - Camera.main.transform.position.x < -5){
					hitLeft ();
				}
				if(transform.position.x - Camera.main.transform.position.x > 5){
					hitRight ();
				}
				// Hop trace: timer steps 1 to 9 lift the body toward 0.5 and stretch it (toward x
				// 0.7, y 1.3), steps 10 to 21 drop and flatten it, and step 21 ends the hop.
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
					// Five grounded steps with no added horizontal speed, then the next hop
					// begins.
					if(jumpTimer > 4){
						jumpTimer = 0;
						jumping = true;
					}
				}
				body.transform.localEulerAngles = new Vector3(body.transform.localEulerAngles.x, Mathf.Lerp(body.transform.localEulerAngles.y, targetRot, .2f), 0f);
				updateMovement();
			transform.localScale = new Vector3(1f+squashStretch, 1f-squashStretch, 1f);
			}
		}
	}
	void Update () {	}
}

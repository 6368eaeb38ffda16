/*
 * Flies an enemy back and forth across the view while it flaps its wings. Start places it min
 * units from the camera centre, on the side away from the player, at the player's height but no
 * lower than the camera centre. It then heads toward the player's side. Update lifts it by
 * CameraController.combinedScrollSpeed, and FixedUpdate animates it, turns it around beyond 10
 * units from the camera centre and moves it sideways.
 */
using UnityEngine;

public class FlyingSkullBehaviour : EnemyScript {
	public GameObject body;
	public GameObject leftWing;
	public GameObject rightWing;
	private float sinWave;
	private float rot;
	public float dir;
	private GameObject player;
	public float min;
	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
		// With the player right of the camera centre, it spawns at camera x minus min and flies
		// right (dir 1); otherwise it does the mirror image.
		float sin = (player.transform.position.x - Camera.main.transform.position.x > 0) ?	-min : min;
		dir =(player.transform.position.x - Camera.main.transform.position.x > 0) ?	1 : -1;
		transform.position = new Vector3 (sin+Camera.main.transform.position.x, player.transform.position.y, 0f);
		if(transform.position.y < Camera.main.transform.position.y){
			transform.SetY(Camera.main.transform.GetY());
		}

		minX = -25;
		maxX = 25;
		collision = false;
	}
	void Update(){
		if(Global.GAMESTATE == "PLAY" && !hit){
			transform.SetY(transform.position.y + (CameraController.combinedScrollSpeed)*Time.deltaTime);
		}
	}
	void FixedUpdate () {

		if(Global.GAMESTATE == "PLAY"){
			updateMovement ();
		}

		if(Global.GAMESTATE == "PLAY" && ! hit){

			sinWave+=0.25f;
			// sinWave grows 0.25 per step, so rot swings within ±15.12, driving the wing angles
			// and a body bob of ±0.15.
			rot = Mathf.Sin(sinWave*1f)*15.12f;
			body.transform.localPosition = new Vector3(body.transform.localPosition.x, rot*.01f, body.transform.localPosition.z);
			leftWing.transform.localRotation = Quaternion.Euler(rot*1.5f,rot*2-15f, rot*1.5f);
			rightWing.transform.localRotation = Quaternion.Euler(rot*1.5f,-rot*2, -rot*1.5f);
			if(transform.position.x > Camera.main.transform.position.x +10){
				dir = -1;
			}else if (transform.position.x < Camera.main.transform.position.x -10){
				dir = 1;
			}
			body.transform.localRotation = Quaternion.Lerp(body.transform.localRotation, Quaternion.Euler(-30,15*-dir,-10*-dir), .2f);

			// The sideways step is (0.05 + 0.04536·|cos|)·speed, ranging from 0.05 to about 0.095
			// times speed.
			transform.SetX(transform.position.x+dir* (.05f + .003f*Mathf.Abs(Mathf.Cos(sinWave*1f)*15.12f))*speed);
		}
	}
}

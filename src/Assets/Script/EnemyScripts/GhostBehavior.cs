/*
 * Moves a ghost toward the player at speed while it bobs and turns its body to face them. Start
 * pushes the spawn point down out of view, and Update lifts it at half
 * CameraController.scrollSpeed. FixedUpdate runs updateMovement first and then sets velocity, so
 * each new velocity is used on the following step.
 */
using UnityEngine;

public class GhostBehavior : EnemyScript {
	public GameObject body;
	private float sinWave;
	private float rot;
	private float pos;
	private GameObject player;
	public float dir;
	private float targetRot;

	void Start(){
		player = GameObject.FindGameObjectWithTag ("Player");
		if(player.transform.position.y > Camera.main.transform.position.y){
			// With the player above the camera centre, it drops by a full view height plus 2
			// units.
			transform.SetY(transform.position.y - Camera.main.orthographicSize*2 - 2);
		}
			

		killWhenOffScreen = false;
		if(transform.position.y < Camera.main.transform.position.y){
			if(transform.position.y > Camera.main.transform.position.y-Camera.main.orthographicSize){

				// If still within the lower half of the view, it drops by another half height so
				// it starts below it.
				transform.SetY(transform.position.y -Camera.main.orthographicSize);
			}
		}
	}
	void Update(){
		if(Global.GAMESTATE == "PLAY" && !hit){
			transform.SetY(transform.position.y + (CameraController.scrollSpeed*.5f)*Time.deltaTime);
		}
	}
	void FixedUpdate () {
		// Off-screen removal stays off until the ghost is hit.
		killWhenOffScreen = hit;
		updateMovement ();
		if(Global.GAMESTATE == "PLAY" && !hit){
			velocity = ((transform.position - player.transform.position).normalized)*-speed;
			rot = Mathf.Sin(sinWave*1f)*15.12f;
			pos = Mathf.Sin(sinWave*.5f)*15.12f;
			body.transform.localPosition = new Vector3(body.transform.localPosition.x, pos*.01f, body.transform.localPosition.z);
			sinWave+=0.25f;
			// Dead zone: between 0.5 and 1 unit right of the player, the facing stays as it was.
			if(player.transform.position.x+.5f > transform.position.x){
				dir = 1;
			}else if(player.transform.position.x+1 < transform.position.x){
				dir = -1;
			}
			body.transform.localRotation = Quaternion.Lerp(body.transform.localRotation, Quaternion.Euler(-30,15*-dir,-10*-dir), .2f);
		}
	}
}

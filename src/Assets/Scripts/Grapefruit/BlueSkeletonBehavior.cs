/*
 * Moves a hopping enemy that walks left or right inside a band 5 units either side of the camera's
 * x. It is active only once it is below the top screen edge plus 0.5. It alternates between a
 * 21-step jump and a 5-step rest, squashing and stretching the whole object through its scale.
 * Reaching a side edge flips its direction and facing. Launching scatters eight fireballs before
 * the base launch runs.
 */
using UnityEngine;

public class BlueSkeletonBehavior : EnemyScript {
	
	/// <summary>
	/// Horizontal direction, always 1 or -1; velocity grows by dir times speed only while jumping.
	/// </summary>
	public float dir;
	
	public GameObject body;
	
	/// <summary>
	/// Positive values widen and flatten the object, negative ones narrow and stretch it (scale x
	/// is 1 plus this, y is 1 minus it).
	/// </summary>
	public float squashStretch = 0;
	
	public bool jumping;
	public float jumpTimer;
	
	/// <summary>
	/// Body yaw target: 345 when heading right, 15 when heading left.
	/// </summary>
	float targetRot;
	
	public GameObject fireball;

	void Start () {
		// A float range split at 1 gives roughly even odds for each direction.
		dir = Random.Range(0f,2f) >= 1 ? 1 : -1;
		targetRot = dir == 1 ? 345 : 15;
	}
	
	protected override void hitRight(){
		base.hitRight();
		dir = -1;
		targetRot = 15;
	}
	
	protected override void hitLeft(){
		base.hitLeft();
		dir = 1;
		targetRot = 345;
	}
	
	public override void launch(){
		for(int i = 0;i<8;i++){
			// Fireballs are rotated in 45 degree steps about x, so the eight cover a full circle.
			Instantiate(fireball, transform.position,Quaternion.identity * Quaternion.Euler(45 * i, 90, 90));
		}
		base.launch();
	}

	void FixedUpdate () {
		if(Global.GAMESTATE == "PLAY"){
			// Compares against the world y of the screen's top edge, so skeletons above the view
			// stay frozen.
			if(transform.position.y < Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height,0)).y + 0.5f) {
				if(transform.position.x - Camera.main.transform.position.x < -5){
					hitLeft();
				}
				if(transform.position.x - Camera.main.transform.position.x > 5){
					hitRight();
				}
				
				if(jumping){
					velocity.x += dir * speed;
					
					jumpTimer ++;
					// jumpTimer is already incremented, so steps 1 to 9 rise toward 0.5 while
					// stretching, and steps 10 to 21 fall back while squashing.
					if(jumpTimer < 10){
						float desired = Mathf.Lerp(body.transform.localPosition.y, 0.5f, 0.14f);
						body.transform.localPosition = new Vector3(body.transform.localPosition.x,desired,body.transform.localPosition.z);
						squashStretch = Mathf.Lerp(squashStretch, -0.3f, 0.04f);
					}else{
						float desired = Mathf.Lerp(body.transform.localPosition.y, 0, 0.12f);
						body.transform.localPosition = new Vector3(body.transform.localPosition.x,desired,body.transform.localPosition.z);
						squashStretch = Mathf.Lerp(squashStretch, 0.3f, 0.04f);
					}
					// Resets on step 21, so each jump lasts 21 fixed steps.
					if(jumpTimer > 20){
						jumping = false;
						jumpTimer = 0;
					}
				}else{
					squashStretch = Mathf.Lerp(squashStretch, 0, 0.04f);
					jumpTimer ++;
					// Rests for 5 steps (jumpTimer 1 to 5) before the next jump.
					if(jumpTimer > 4){
						jumpTimer = 0;
						jumping = true;
					}
				}
				
				// The two-argument Vector3 leaves z at 0; yaw eases a fifth of the way to
				// targetRot each step.
				body.transform.localEulerAngles = new Vector3(body.transform.localEulerAngles.x, Mathf.Lerp(body.transform.localEulerAngles.y, targetRot, 0.2f));
				
				updateMovement();
				transform.localScale = new Vector3(1 + squashStretch, 1 - squashStretch,1);
			}
		}
	}
	
	void Update () {
		
	}
}

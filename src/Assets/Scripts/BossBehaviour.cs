/*
 * Runs a boss as a string-named state machine, stepped once per FixedUpdate while the game is in
 * PLAY. behaviourCounter counts the ticks since the current behaviour began. Each behaviour eases
 * the body, arms and jaw toward camera-relative targets and spawns projectiles at set ticks, then
 * hands off by zeroing the counter and naming the next behaviour. The cycle runs comeout, wait, a
 * randomly drawn attack, and back to wait or comeout. hit() moves the boss into recoil and takes
 * hp, and once hp is gone, dying plays out and die() records the win and removes the boss.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BossBehaviour : MonoBehaviour {
	public GameObject body,rightArm,leftArm,jaw,mouthAnchor,leftEye,rightEye;
	public string phase = "intro";	
	/// <summary>
	/// The branches below test this name in order, so a branch that renames it lets a later branch
	/// run in the same tick. For example, comeout sets wait, and wait then runs with the counter
	/// already reset to 0.
	/// </summary>
	public string behaviour = "comeout";
	/// <summary>
	/// Counts ticks in the current behaviour. Most branches compare it to exact integers, which
	/// works because it starts at 0 and rises by 1 per tick; attack3 is the exception.
	/// </summary>
	public float behaviourCounter = 0f;	
	public GameObject fireball,laser,spawnA,spawnB,spawnC;
	/// <summary>
	/// Target jaw angle about Z. Each tick the jaw eases 4% of the way toward it, so changing it
	/// opens or closes the jaw gradually.
	/// </summary>
	float jawRotation = 0f;	
	public GameObject hitEffect,smokeEffect,trophy;
	/// <summary>
	/// One is removed per accepted hit(), so 6 means six hits before dying.
	/// </summary>
	public int hp = 6;
	public SquashAndStretch squashAndStretch;
	/// <summary>
	/// Kept so that the same recoil can destroy this laser at tick 210.
	/// </summary>
	GameObject newLaser;
	GameObject player;
	public AudioClip hitSFX;
	void Start(){
		player = GameObject.Find("Player");
		squashAndStretch = GetComponentInChildren<SquashAndStretch>();
	}
	void FixedUpdate(){
		// hit() is tried on every tick while the state is EXPLOSION. Only the first call counts,
		// because the following calls find behaviour set to recoil.
		if (Global.GAMESTATE == "EXPLOSION"){

			hit();
		}
		if (Global.GAMESTATE == "PLAY"){
			behaviourCounter ++;	
			// The eyes shift in local Z with the player's X offset from the camera. With the
			// player 5 units right of centre, the left eye sits at 0 and the right at -0.1.
			leftEye.transform.localPosition = new Vector3(leftEye.transform.localPosition.x,leftEye.transform.localPosition.y,(player.transform.position.x - Camera.main.transform.position.x) * -0.01f + 0.05f);
			rightEye.transform.localPosition = new Vector3(rightEye.transform.localPosition.x,rightEye.transform.localPosition.y,(player.transform.position.x - Camera.main.transform.position.x) * -0.01f - 0.05f);
			jaw.transform.localEulerAngles = Vector3.Lerp(jaw.transform.localEulerAngles,new Vector3(0,0,jawRotation),0.04f);
			if (behaviour == "preAttack"){
			}
			// attack1 moves the arms to 4 units either side of the camera centre and 15 below the
			// body. A fireball leaves the mouth every 20 ticks, its angle taken from the counter
			// so that the shots fan out. Wait follows after tick 150.
			if (behaviour == "attack1"){
				leftArm.transform.SetX(Mathf.Lerp(leftArm.transform.position.x,-4+Camera.main.transform.position.x,0.02f));
				rightArm.transform.SetX(Mathf.Lerp(rightArm.transform.position.x,4+Camera.main.transform.position.x,0.02f));
				leftArm.transform.SetY(Mathf.Lerp(leftArm.transform.position.y,body.transform.position.y- 15f,0.02f));
				rightArm.transform.SetY(Mathf.Lerp(rightArm.transform.position.y,body.transform.position.y - 15f,0.02f));
				jawRotation = 30;
				if (behaviourCounter%20 == 0){
					Instantiate(fireball,mouthAnchor.transform.position,Quaternion.Euler(behaviourCounter,90,90));
					squashAndStretch.amplitude = 0.05f;
				}
				if (behaviourCounter > 150){
					behaviourCounter = 0;
					behaviour = "wait";
					
				}
			}
			// attack2 fires volleys at ticks 10, 70, 110 and 170. These alternate 8 shots from
			// 11.25 to 168.75 degrees with 9 shots from 0 to 180, all 22.5 apart, so each volley
			// covers the gaps of the one before. Wait follows after tick 200.
			if (behaviour == "attack2"){
				leftArm.transform.SetX(Mathf.Lerp(leftArm.transform.position.x,-4+Camera.main.transform.position.x,0.02f));
				rightArm.transform.SetX(Mathf.Lerp(rightArm.transform.position.x,4+Camera.main.transform.position.x,0.02f));
				leftArm.transform.SetY(Mathf.Lerp(leftArm.transform.position.y,body.transform.position.y- 6f,0.02f));
				rightArm.transform.SetY(Mathf.Lerp(rightArm.transform.position.y,body.transform.position.y -6f,0.02f));
				jawRotation = 30;
				if (behaviourCounter == 10){
					for (var i = 0; i < 8 ; i ++){
						Instantiate(fireball,mouthAnchor.transform.position,Quaternion.Euler(i * 22.5f + 11.25f,90,90));
					}
					squashAndStretch.amplitude = 0.15f;
				}
				if (behaviourCounter == 70){
					for (var i = 0; i < 9 ; i ++){
						Instantiate(fireball,mouthAnchor.transform.position,Quaternion.Euler(i * 22.5f,90,90));
					}
					squashAndStretch.amplitude = 0.15f;
				}
				if (behaviourCounter == 110){
					for (var i = 0; i < 8 ; i ++){
						Instantiate(fireball,mouthAnchor.transform.position,Quaternion.Euler(i * 22.5f + 11.25f,90,90));
					}
					squashAndStretch.amplitude = 0.15f;
				}
				if (behaviourCounter == 170){
					for (var i = 0; i < 9 ; i ++){
						Instantiate(fireball,mouthAnchor.transform.position,Quaternion.Euler(i * 22.5f,90,90));
					}
					squashAndStretch.amplitude = 0.15f;
				}
				if (behaviourCounter > 200){
					behaviour = "wait";
					behaviourCounter = 0;
					
				}
			}
			// attack3 raises the body while the arms sweep. The extra -0.5 halves the net step, so
			// the counter climbs 0.5 per tick and reaching 300 takes about 600 ticks.
			if (behaviour == "attack3"){
				jawRotation = 0;
				body.transform.localPosition = new Vector3(0,Mathf.Lerp(body.transform.localPosition.y,10,0.02f),0);
				behaviourCounter -= 0.5f;
				// In the counter bands, the arms first spread to ±10. At 50 to 51 (the values 50
				// and 50.5, so two ticks) the left arm snaps to the player's height, eases to
				// -7.5, then slams to centre. The right arm does the same from 150, then both
				// spread and comeout follows.
				if (behaviourCounter < 50){		
					leftArm.transform.SetX(Mathf.Lerp(leftArm.transform.position.x,-10+Camera.main.transform.position.x,0.2f));
					rightArm.transform.SetX(Mathf.Lerp(rightArm.transform.position.x,10+Camera.main.transform.position.x,0.2f));
				}else if (behaviourCounter < 51  ){	
					leftArm.transform.SetY(player.transform.position.y);
				}else if (behaviourCounter < 100){
					leftArm.transform.SetX(Mathf.Lerp(leftArm.transform.position.x,-7.5f+Camera.main.transform.position.x,0.2f));
				}else if (behaviourCounter < 150  ){
					leftArm.transform.SetX(Mathf.Lerp(leftArm.transform.position.x,0+Camera.main.transform.position.x,0.4f));
				}else if (behaviourCounter < 151){
					rightArm.transform.SetY(player.transform.position.y);
				}else if (behaviourCounter < 200  ){
					rightArm.transform.SetX(Mathf.Lerp(rightArm.transform.position.x,7.5f+Camera.main.transform.position.x,0.2f));
				}else if (behaviourCounter < 250  ){
					rightArm.transform.SetX(Mathf.Lerp(rightArm.transform.position.x,0+Camera.main.transform.position.x,0.4f));
				}else if (behaviourCounter < 300  ){
					leftArm.transform.SetX(Mathf.Lerp(leftArm.transform.position.x,-10+Camera.main.transform.position.x,0.2f));
					rightArm.transform.SetX(Mathf.Lerp(rightArm.transform.position.x,10+Camera.main.transform.position.x,0.2f));
				}else {
					behaviourCounter = 0;
					behaviour = "comeout";
				}
			}
			// attack4 steps the body to -4, 0 and +4 from the camera centre in 110-tick legs. It
			// drops a spawnA at ticks 110, 220 and 330, then eases back to centre and returns to
			// wait at exactly 400.
			if (behaviour == "attack4"){
				jawRotation = 30;
				
				if (behaviourCounter == 110){
					Instantiate(spawnA,mouthAnchor.transform.position,Quaternion.identity);
					squashAndStretch.amplitude = 0.2f;
				}
				if (behaviourCounter == 110  * 2){
					Instantiate(spawnA,mouthAnchor.transform.position,Quaternion.identity);
					squashAndStretch.amplitude = 0.2f;
				}
				if (behaviourCounter == 110 * 3){
					Instantiate(spawnA,mouthAnchor.transform.position,Quaternion.identity);
					squashAndStretch.amplitude = 0.2f;
				}
				if (behaviourCounter < 110){
					body.transform.SetX(Mathf.Lerp(body.transform.GetX(),-4 + Camera.main.transform.position.x,0.06f));
				}else if (behaviourCounter < 110 * 2){
					body.transform.SetX(Mathf.Lerp(body.transform.GetX(),0 + Camera.main.transform.position.x,0.06f));
				}else if (behaviourCounter < 110 * 3){
					body.transform.SetX(Mathf.Lerp(body.transform.GetX(),4+ Camera.main.transform.position.x,0.06f));
				}else{
					body.transform.SetX(Mathf.Lerp(body.transform.GetX(),0+ Camera.main.transform.position.x,0.06f));
					jawRotation = 30;
				}
				if (behaviourCounter == 400){
					behaviour = "wait";
					behaviourCounter = 0;	
				}
			}
			// In recoil, the jaw is forced open each tick and the body rises. A laser appears 4
			// units above the boss at tick 20 and is removed at 210, and after 260 ticks the boss
			// comes out again.
			if (behaviour == "recoil"){
				jawRotation = 0;
				jaw.transform.localEulerAngles = new Vector3(15,0,0);
				body.transform.localPosition = new Vector3(0,Mathf.Lerp(body.transform.localPosition.y,10,0.05f),0);
				
				squashAndStretch.amplitude = 0.15f;
				if (behaviourCounter == 20){
					newLaser = Instantiate(laser,transform.position + Vector3.up * 4,Quaternion.identity) as GameObject;
				}
				if (behaviourCounter == 210){
					if (newLaser != null){
						Destroy(newLaser);
					}
				}
				if (behaviourCounter > 260){
					behaviourCounter = 0;
					behaviour = "comeout";
				}
			}
			// comeout lowers the body to local Y -1. After 50 ticks it fans five fireballs at 18,
			// 54, 90, 126 and 162 degrees, then waits.
			if (behaviour == "comeout"){
				jawRotation = 30;
				body.transform.localPosition = new Vector3(0,Mathf.Lerp(body.transform.localPosition.y,-1,0.14f),0);
				if (behaviourCounter > 50){
					behaviourCounter = 0;
					for (var i = 0; i < 5; i ++){
						Instantiate(fireball,mouthAnchor.transform.position,Quaternion.Euler(i*36+18,90,90));
					}
					behaviour = "wait";
					squashAndStretch.amplitude = 0.15f;
				}
			}
			if (behaviour == "wait"){
				leftArm.transform.SetX(Mathf.Lerp(leftArm.transform.position.x,-12+Camera.main.transform.position.x,0.02f));
				rightArm.transform.SetX(Mathf.Lerp(rightArm.transform.position.x,12+Camera.main.transform.position.x,0.02f));
				leftArm.transform.SetY(Mathf.Lerp(leftArm.transform.position.y,body.transform.position.y,0.02f));
				rightArm.transform.SetY(Mathf.Lerp(rightArm.transform.position.y,body.transform.position.y,0.02f));
				jawRotation = 5;
				if (behaviourCounter > 75){
					// Within 10 units (2D distance) the draw is an even split between attack1 and
					// attack2. Farther away it is roughly thirds between attack3, attack4 and
					// attack1.
					if ( Vector2.Distance(player.transform.position,transform.position) < 10 ){
						float rand = Random.Range(0f,1f);
						if (rand >= 0.5f){
							behaviour = "attack1";
						}else{
							behaviour = "attack2";
						}
					}else{
						var rand = Random.Range(0f,1f);
						if (rand >= 0.66f){
							behaviour = "attack3";
						}else if (rand >= 0.33f){
							behaviour = "attack4";
						}else {
							behaviour = "attack1";
						}
					}
					behaviourCounter = 0;
					
				}	
			}
			// dying shakes the body and sinks it slowly toward -4. After 330 ticks it grants 300
			// XP and calls die().
			if (behaviour == "dying"){
				leftArm.transform.SetX(Mathf.Lerp(leftArm.transform.position.x,-3+Camera.main.transform.position.x,0.02f));
				rightArm.transform.SetX(Mathf.Lerp(rightArm.transform.position.x,3+Camera.main.transform.position.x,0.02f));
				leftArm.transform.SetY(Mathf.Lerp(leftArm.transform.position.y,body.transform.position.y-2,0.02f));
				rightArm.transform.SetY(Mathf.Lerp(rightArm.transform.position.y,body.transform.position.y-2,0.02f));
				body.transform.localPosition = new Vector3(Random.Range(-0.2f,0.2f),Mathf.Lerp(body.transform.localPosition.y,-4,0.001f)+Random.Range(-0.1f,0.1f),0);
				if (behaviourCounter > 330){
					Global.XP += 300;
					Global.XPTween += 300;
					die ();
				}		
			}
		}
	}

	/// <summary>
	/// Flags the boss killed and the game as WIN, drops a trophy 2 units below the body, and
	/// submits the score. It marks quest 10 done, and also quest 11 and its weapon on hard mode
	/// when that quest is unlocked, then saves and destroys the boss.
	/// </summary>
	void die () {
		behaviour = "dead";

		Global.bossKilled = true;
		Instantiate(trophy,body.transform.position + new Vector3(0,-2,0),Quaternion.identity);
		Global.GAMESTATE = "WIN";
		Global.numberOfTimesHome ++;
		player.GetComponent<PlayerScript>().submitHighscore();
		Global.questComplete[10] = true;
		if (Global.isHard){
			if (Global.questUnlocks[11]){
				Global.questComplete[11] = true;
				Global.weaponUnlocks[11] = true;
			}
		}
		Global.save();
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Hits are refused during recoil, attack3, dying and comeout. On the last hp the boss goes
	/// straight to dying and its HurtBox children are destroyed.
	/// </summary>
	void hit(){
		if (behaviour != "recoil" && behaviour != "attack3" && behaviour != "dying" && behaviour != "comeout"){
			SoundManager.play(hitSFX,0.5f,0.5f);
			behaviour = "recoil";
			behaviourCounter = 0;
			hp--;
			if (hp <= 0){
				behaviour = "dying";
				var trans = gameObject.GetComponentsInChildren<Transform>();
				for (var i = 0 ; i < trans.Length; i++){
					if (trans[i].name.StartsWith("HurtBox")){
						Destroy(trans[i].gameObject);
					}
				}
			}
		}
	}
	/// <summary>
	/// Counts only during PLAY. The effect spawns at the point on the Head collider's bounds
	/// nearest the weapon.
	/// </summary>
	void OnTriggerEnter(Collider col){
		if (col.CompareTag("PlayerWeapon") && Global.GAMESTATE == "PLAY"){
			Instantiate(hitEffect,transform.FindChild("Head").GetComponent<Collider>().ClosestPointOnBounds(col.transform.position),Quaternion.identity);
			hit();
		}
	}
	/// <summary>
	/// Pins the boss to the top edge of the orthographic view: camera Y plus half the view height.
	/// </summary>
	void Update () {
		transform.SetY(Camera.main.transform.position.y + Camera.main.orthographicSize);
	}
}

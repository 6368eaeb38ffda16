/*
 * Base class for enemies, whose subclasses call updateMovement from their own FixedUpdate. The
 * first call scales speed and reward, and later calls run the shared movement. A player weapon or
 * shield touch triggers launch(), which scores the kill and flings the enemy away until it leaves
 * the screen and is destroyed.
 */
using UnityEngine;

public class EnemyScript : Moveable {
	public bool hit = false;
	public GameObject smokePuff;
	public GameObject hitEffect,hitParticle;
	public float health = 1;
	public int experience = 10;
	public float launchAngle;
	public bool isGold;
	public Material goldMaterial, darkgoldMaterial;
	bool init = false;
	int aliveTimer = 0;
	protected bool killWhenOffScreen = true;
	Camera camera;
	public AudioClip hitSound;
	public AudioClip hitSound2;
	void Start () {
		camera = Camera.main;
	}	
	/// <summary>
	/// Walks the hierarchy depth-first, deepest children first, without visiting the root's own
	/// renderer. Materials named OffWhite become the given material, and Grey or DarkBone become
	/// dark gold.
	/// </summary>
	void setGold(Transform go,Material mat){
		for (int i = 0; i < go.childCount; i ++){
			setGold(go.GetChild(i),mat);
			if (go.GetChild(i).GetComponent<Renderer>() != null){
				
				if (go.GetChild(i).GetComponent<Renderer>().material.name.StartsWith("OffWhite")){
					(go.GetChild(i).GetComponent<Renderer>()).material = mat;
				}else if (go.GetChild(i).GetComponent<Renderer>().material.name.StartsWith("Grey")){
					(go.GetChild(i).GetComponent<Renderer>()).material = darkgoldMaterial;
				}else if (go.GetChild(i).GetComponent<Renderer>().material.name.StartsWith("DarkBone")){
					(go.GetChild(i).GetComponent<Renderer>()).material = darkgoldMaterial;
				}
			}
		}
	}
	/// <summary>
	/// Removes an enemy once it is more than orthographicSize + 2 below the camera centre, unless
	/// killWhenOffScreen is off.
	/// </summary>
	void LateUpdate () {
		if (camera != null){
			if (camera.transform.position.y - transform.position.y > camera.orthographicSize + 2 && killWhenOffScreen){
				Destroy(gameObject);
			}
		}else{
			camera = Camera.main;
		}
	}
	protected override void updateMovement () {
		// Runs once. Hard mode multiplies speed by 1.3 and gold by 1.6, so a gold enemy on hard
		// moves at 2.08 times base speed.
		if (init == false){
			gameObject.AddComponent<DepthSort>();
			init = true;
			if (Global.isHard){
				speed *= 1.3f;
			}
			if (isGold){
				setGold(transform,goldMaterial);
				speed *=1.6f;
				experience *= 4;
			}
		}
		base.updateMovement();
		// Once launched, each tick adds 0.75 in the launch direction and leaves a still smoke
		// puff. The enemy is removed when it passes minX/maxX from the camera or rises 10.5 above
		// it.
		if (hit){
			velocity += new Vector2(Mathf.Cos(launchAngle) * 0.75f,Mathf.Sin(launchAngle) * 0.75f);
			GameObject smoke = Instantiate(smokePuff,transform.position,Quaternion.identity) as GameObject;
			smoke.GetComponent<SmokeEffect>().speed = 0;
			smoke.GetComponent<SmokeEffect>().scale = 0.3f;
			if (transform.GetX()-Camera.main.transform.position.x <= minX || transform.GetX()-Camera.main.transform.position.x >= maxX || transform.GetY() > Camera.main.transform.position.y + 10.5f){
				if (killWhenOffScreen){
					Kill();
				}
			}			
		}
		aliveTimer ++;
	}
	/// <summary>
	/// Setting hit makes the trigger checks refuse any further hits. Six stars go out at 60-degree
	/// steps.
	/// </summary>
	public virtual void launch() {
		SoundManager.play(hitSound,0.5f,Random.Range(0.9f,1.1f));
		SoundManager.play(hitSound2,0.5f,Random.Range(0.9f,1.1f));

		var trans = gameObject.GetComponentsInChildren<Transform>();
		for (var i = 0 ; i < trans.Length; i++){
			if (trans[i].name.StartsWith("HurtBox")){
				Destroy(trans[i].gameObject);
			}
		}
		if (hitParticle != null){
			for (var i = 0; i < 360; i += 60){
				GameObject star = Instantiate(hitParticle,transform.position,Quaternion.identity) as GameObject;
				star.GetComponent<StarEffectScript>().dir = i;
			}	
		}
		collision = false;
		col.enabled = false;
		minX = -10;
		maxX = 10;
		hit = true;
		Global.kills++;
		if (isGold){
			Global.goldKills ++;
		}
		Global.XP += experience;
		Global.XPTween += experience;
		CameraController.shakeAmplitude += 0.4f;
	}

	public void Kill(){
		Destroy(gameObject);
	}
	void OnTriggerEnter (Collider col) {
		if (col.CompareTag("PlayerWeapon")  && !hit && aliveTimer > 15){
			if (col.GetComponent<WeaponScript>().hitTimer <= 0){
				// An enemy can be hit only once its lower part is below the top of the view. The
				// angle points from the weapon's centre to the enemy's, so the enemy flies away
				// from the blow.
				if (transform.position.y - GetComponent<Collider>().bounds.size.y * 0.25f < camera.transform.position.y+Camera.main.orthographicSize){
					launchAngle = Mathf.Atan2(GetComponent<Collider>().bounds.center.y - col.bounds.center.y,GetComponent<Collider>().bounds.center.x - col.bounds.center.x);
					launch();
					Instantiate(hitEffect,GetComponent<Collider>().ClosestPointOnBounds(col.transform.position),Quaternion.identity);
				}
			}
		}else if (col.CompareTag("Shield")  && !hit && aliveTimer > 15){
			if (transform.position.y - GetComponent<Collider>().bounds.size.y * 0.25f < camera.transform.position.y+Camera.main.orthographicSize){
				launchAngle = Mathf.Atan2(GetComponent<Collider>().bounds.center.y - col.bounds.center.y,GetComponent<Collider>().bounds.center.x - col.bounds.center.x);
				launch();
				Instantiate(hitEffect,GetComponent<Collider>().ClosestPointOnBounds(col.transform.position),Quaternion.identity);
				if (col.GetComponent<ShieldScript>() != null){
					col.GetComponent<ShieldScript>().hit();	
				}else {
					Destroy(col.gameObject);
				}
			}
		}
	}
}

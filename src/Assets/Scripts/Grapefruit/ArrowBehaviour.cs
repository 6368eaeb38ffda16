/*
 * Moves an arrow along its negative up axis while playing, removing it after 400 fixed steps. A
 * hit from a ready player weapon, or from an unowned shield, reflects it away from that collider's
 * centre and retags it "Shield". After that it is a trigger. The hit flag keeps a weapon from
 * bouncing it twice.
 */
using UnityEngine;

public class ArrowBehaviour : MonoBehaviour {

	bool hit;
	public GameObject hitEffect;

	public int counter;
	
	public AudioClip createSFX;
	public AudioClip bounceSFX;
	
	public float speed = 1f;
	
	void Start () {
		SoundManager.play(createSFX, 0.9f, Random.Range(0.9f,1.1f));
	}
	
	void FixedUpdate () {
		if(Global.GAMESTATE == "PLAY"){
			// Travel per fixed step is speed times 0.1 world units, along negative up.
			transform.Translate(-transform.up * speed * 0.1f, Space.World);			
			counter ++;
			if(counter > 400){
				Destroy(gameObject);
			}
		}
	}
	
	void bounce(Collider _col){
	
		SoundManager.play(bounceSFX, 0.5f, 1f);
	
		// First points up from the collider's centre to the arrow; negating it next makes up face
		// the centre, so moving along negative up carries the arrow away from it.
		transform.up = new Vector3(transform.position.x,transform.position.y) - new Vector3(_col.bounds.center.x,_col.bounds.center.y);
			
		transform.up = -transform.up;
			
		hit = true;
			
		Instantiate(hitEffect, GetComponent<Collider>().ClosestPointOnBounds (_col.transform.position), Quaternion.identity);
			
		tag = "Shield";
		GetComponent<BoxCollider>().isTrigger = true;
	}
	
	void OnTriggerEnter (Collider _col){
		
		if(_col.CompareTag("PlayerWeapon") && !hit){
		
			// A weapon still counting down its hitTimer after a shield hit can't deflect arrows.
			if(_col.GetComponent<WeaponScript>().hitTimer <= 0){
				bounce(_col);
			}
		}
		
		// Only shields without an owner bounce the arrow here; this check doesn't look at the hit
		// flag.
		if(_col.gameObject.name.StartsWith("Shield") && _col.GetComponent<ShieldScript>().owner == null){
			bounce(_col);
			_col.GetComponent<ShieldScript>().hit();
		}
	}
}

/*
 * Scales the player's weapon from its starting size plus the global length and width levels. It
 * runs a hitTimer that blinks the weapon after it strikes an owned shield. Arrow and vase scripts
 * read hitTimer and ignore this weapon while it is above zero.
 */
using UnityEngine;

public class WeaponScript : MonoBehaviour {
	
	public PlayerScript player;
	
	public Vector3 startingScale;
	
	public float hitTimer;
	
	public AudioClip hitSFX;
	
	// Use this for initialization
	void Start () {
		// Expects the PlayerScript two levels up in the hierarchy.
		player = transform.parent.parent.gameObject.GetComponent<PlayerScript>();
		startingScale = new Vector3 (transform.localScale.x, transform.localScale.y, transform.localScale.z);
	}
	
	void FixedUpdate () {
		// Built from the stored start scale each step, so level changes apply at once without
		// compounding.
		transform.localScale = startingScale + new Vector3(Global.LengthLevel, Global.WidthLevel, 0);
		
		 if(hitTimer > 0){
			hitTimer--;
			// Every 7th step of the countdown flips visibility, giving a blink over the 60-step
			// timer.
			if(hitTimer % 7 == 0){
				GetComponent<Renderer>().enabled = GetComponent<Renderer>().enabled ? false : true;
			}
		}else{
			GetComponent<Renderer>().enabled = true;
		}
	}
	
	void OnTriggerEnter(Collider col){
		if(col.gameObject.name.StartsWith("Shield") && col.GetComponent<ShieldScript>().owner != null) {
			// An already running timer is not restarted, though the shield is still hit.
			if(hitTimer <= 0){
				hitTimer = 60;
			}
			col.GetComponent<ShieldScript>().hit();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

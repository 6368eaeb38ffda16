/*
 * Makes a collectible wobble, throw off sparkles, optionally orbit another object, and stay inside
 * a horizontal band around the camera. When the player's collider touches it, the object's name
 * prefix decides what happens. Keys fill three holders on the player: the left arm, then side
 * anchor 1, then side anchor 2. Three KeyPart objects held at once merge into a special key.
 * Potions add a heart and destroy themselves. Bombs take the inventory's last empty slot, refresh
 * the HUD and fly off toward the camera's upper-left. Trigger enter and trigger exit both run the
 * same handler.
 */
using UnityEngine;
using System;

public class PickupableBehaviour:MonoBehaviour
{
	
	/// <summary>
	/// While set and its collider is enabled, this object stays 1.25 units from it on the side
	/// facing away from the player; the link is cleared once that collider is disabled.
	/// </summary>
	public GameObject parent;
	
	private GameObject player;
	
	public float squashStretch;
	
	private float minX;
	private float maxX;
	private float sinWave;
	public GameObject sparkle;
	private int counter;
	
	public AudioClip pickUpSFX;
	
	void Start ()
	{
		player = GameObject.Find ("Player");
		
		gameObject.AddComponent<DepthSort>();
		
		// The limits are measured from the camera's x, and half the collider width is subtracted
		// so the whole collider stays within ±6.22. For example, a collider 1 unit wide gives minX
		// -5.72 and maxX 5.72.
		minX = -6.22f + this.GetComponent<Collider>().bounds.size.x*.5f;
		maxX = 6.22f - this.GetComponent<Collider>().bounds.size.x*.5f;
		
	}
	
	void FixedUpdate()
	{
		if(Global.GAMESTATE == "PLAY") {
		// squash stretch
		
		squashStretch = Mathf.Sin(sinWave * 1) * 0.12f;
		
		
		transform.localScale = new Vector3(1+squashStretch, 1-squashStretch, 1);
		sinWave+=0.1f;
		
		
		
		// sparkle fx
		
		counter++;
		
		// The modulus fires on steps 1, 14, 27 and so on, which is one sparkle every 13 fixed
		// steps. Each sparkle appears at a random point within the collider's x/y extent and is
		// offset -2 in z.
		if(sparkle != null && counter % 13 == 1)
		{
		Instantiate(sparkle, transform.position + new Vector3(UnityEngine.Random.Range(-this.GetComponent<Collider>().bounds.size.x/2, this.GetComponent<Collider>().bounds.size.x/2), UnityEngine.Random.Range(-this.GetComponent<Collider>().bounds.size.y/2, this.GetComponent<Collider>().bounds.size.y/2), -2), Quaternion.identity);
		}
		}
	}
	
	
	void Update ()
	{
		// Following the parent runs before the camera clamp, so an orbiting pickup is still pulled
		// back inside the band in the same frame.
		if(parent != null)
		{
			if(!parent.GetComponent<Collider>().enabled)
			{
				parent = null;
			}
			else
			{
				if(player != null)
				{
				float angle = Mathf.Atan2(player.transform.GetY()-parent.transform.GetY() , player.transform.GetX()-parent.transform.GetX());
				transform.position = parent.transform.position - new Vector3(Mathf.Cos(angle)*1.25f,Mathf.Sin(angle)*1.25f ,0);
				}
			}
		}
		
		
		// Only an unparented pickup is clamped. A pickup held by the player is snapped to its
		// holder every frame, so the holder's motion drives it.
		if(transform.parent == null)
		{
			if(transform.position.x - Camera.main.transform.position.x < minX)
			transform.SetX(minX + Camera.main.transform.position.x);
		
			if(transform.position.x - Camera.main.transform.position.x > maxX)
			transform.SetX(maxX + Camera.main.transform.position.x);
		}
		else
		{
			transform.position  = transform.parent.transform.position;
		}
	
	}
	
	void pickedUp()
	{
		SoundManager.play(pickUpSFX, 0.5f, 1);
	}
	
	void collide(Collider col)
	{
		// Only contacts from an object whose name starts with Player count, and only during PLAY.
		// The pickup's own name prefix then selects the key, potion or bomb branch.
		if(col.gameObject.name.StartsWith("Player") && Global.GAMESTATE == "PLAY") 
		{
			
			// An already held key (one that has a parent) is ignored. The first empty holder takes
			// the key. On the left arm it faces Vector3.back; the side anchors use identity
			// rotation.
			if(transform.name.StartsWith("Key"))
			if(transform.parent == null)
			{
				
				PlayerScript playerScript = col.GetComponent<PlayerScript>();
				
				if( playerScript.leftArm.transform.childCount == 0)
				{
					pickedUp();
					transform.parent = playerScript.leftArm.transform;
					transform.position  = playerScript.leftArm.transform.position;
					transform.localRotation = Quaternion.LookRotation(Vector3.back);
				}
				else if( playerScript.sideAnchor1.transform.childCount == 0)
				{
					pickedUp();
					transform.parent = playerScript.sideAnchor1.transform;
					transform.position  = playerScript.sideAnchor1.transform.position;
					transform.localRotation = Quaternion.identity;
				}
				else if( playerScript.sideAnchor2.transform.childCount == 0)
				{
					pickedUp();
					transform.parent = playerScript.sideAnchor2.transform;
					transform.position  = playerScript.sideAnchor2.transform.position;
					transform.localRotation = Quaternion.identity;
				}
				else
				{
					// With all three holders full, the left arm's key is dropped into the world.
					// Side anchor 1's key moves to the left arm, side anchor 2's key moves to side
					// anchor 1, and the new key goes to side anchor 2. Reparenting is immediate,
					// so GetChild(0) below returns the keys just moved in. Those keys get a zeroed
					// local pose.
					pickedUp();
					
					// already has keys
					
					playerScript.leftArm.transform.GetChild(0).parent = null;
					playerScript.sideAnchor1.transform.GetChild(0).parent = playerScript.leftArm.transform;
					playerScript.sideAnchor2.transform.GetChild(0).parent = playerScript.sideAnchor1.transform;
					
					transform.parent = playerScript.sideAnchor2.transform;
					transform.localPosition = Vector3.zero;
					transform.localRotation = Quaternion.identity;
					
					playerScript.sideAnchor1.transform.GetChild(0).transform.localPosition = Vector3.zero;
					playerScript.sideAnchor1.transform.GetChild(0).transform.localRotation = Quaternion.identity;
					
					playerScript.leftArm.transform.GetChild(0).transform.localPosition = Vector3.zero;
					playerScript.leftArm.transform.GetChild(0).transform.localRotation = Quaternion.identity;
					
				}
				
				// This check runs after every key pickup. Only three children whose names all
				// start with KeyPart are destroyed and replaced by one specialKey at the player,
				// rotated 180° about y.
				if( playerScript.leftArm.transform.childCount > 0 && playerScript.sideAnchor1.transform.childCount > 0 && playerScript.sideAnchor2.transform.childCount > 0 )
				{
					if( playerScript.leftArm.transform.GetChild(0).name.StartsWith("KeyPart") && playerScript.sideAnchor1.transform.GetChild(0).name.StartsWith("KeyPart") && playerScript.sideAnchor2.transform.GetChild(0).name.StartsWith("KeyPart") )
					{
						Destroy(playerScript.leftArm.transform.GetChild(0).gameObject);
						Destroy(playerScript.sideAnchor1.transform.GetChild(0).gameObject);
						Destroy(playerScript.sideAnchor2.transform.GetChild(0).gameObject);
						
						Instantiate(playerScript.specialKey,playerScript.transform.position,Quaternion.Euler(0,180,0));
						
					}
					
				}
				
			}
			
			
			if(transform.name.StartsWith("Potion"))
			{
				pickedUp();
				GameObject.Find("Player").GetComponent<PlayerScript>().addHearts(1);
				Destroy(gameObject);
			}
			
			if(transform.name.StartsWith("Bomb"))
			{
				// The bomb needs the last inventory entry to be 0. Removing that entry and
				// inserting 1 at the front keeps the list length unchanged, so [1,0,0] becomes
				// [1,1,0]. Setting enabled to false makes the condition fail on any later contact,
				// so the same bomb cannot be collected twice.
				if(Global.inventory[Global.inventory.Count-1] == 0 && enabled == true)
				{
				pickedUp();
				Global.inventory.RemoveAt(Global.inventory.Count-1);
				Global.inventory.Insert(0, 1);
				Debug.Log("ADD BOMB " + Global.inventory);
				GameObject hud = GameObject.Find("Hud");
				hud.GetComponent<HudScript>().updateInventory();
				
				MoveTowards moveTowards = gameObject.AddComponent<MoveTowards>();
				moveTowards.destroyOnDestination = true;
				// The target is 5 units left of the camera and 1 unit below its top edge.
				// MoveTowards destroys the bomb on arrival.
				moveTowards.destination = Camera.main.transform.position + new Vector3(-5,Camera.main.orthographicSize-1);
				moveTowards.speed = 6;
				enabled = false;
				}
				
			}
			
		}
	}
	
	
	void OnTriggerEnter(Collider col)
	{
		collide(col);
	}
	
	
	/// <summary>
	/// Leaving the trigger repeats the same checks, so an item not taken on entry can still be
	/// taken on exit.
	/// </summary>
	void OnTriggerExit(Collider col)
	{
		collide(col);
	}
	
}

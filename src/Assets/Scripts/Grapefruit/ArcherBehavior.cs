/*
 * Drives an archer enemy each fixed step while the game is in "PLAY": it boosts the bow's speed
 * for gold archers, runs the inherited movement, then turns the body, head and bow toward the
 * player. The bow's speed and counter live in a BowBehavior child of the bow. Aiming stops while
 * that counter is 27 or higher, so the pose holds steady then.
 */
using UnityEngine;

public class ArcherBehavior : EnemyScript {
	
	public GameObject head;
	public GameObject body;
	public GameObject bow;
	
	float lookAngle;
	
	GameObject player;
	
	/// <summary>
	/// Base bow speed, cached in Start so the gold boost is always applied to the original value
	/// and doesn't compound (base 2 gives 2.8 each step, not a growing number).
	/// </summary>
	float bowSpeed = 0;
	
	void Start() {
		player = GameObject.Find("Player");
		bowSpeed = bow.GetComponentInChildren<BowBehavior>().speed;
	}

	void FixedUpdate () {
		if(Global.GAMESTATE == "PLAY"){
			
			if(isGold){
				bow.GetComponentInChildren<BowBehavior>().speed = bowSpeed * 1.4f;
			}
		
			updateMovement();
		
			Vector3 move = player.transform.position - transform.position;
			
			// Aim only while the bow's counter is under 27; past that the current pose is kept.
			if(bow.GetComponentInChildren<BowBehavior>().counter < 27){
			
				lookAngle = Mathf.Atan2(move.y, move.x) * -Mathf.Rad2Deg;
				// Each Lerp with 0.1 closes a tenth of the gap per fixed step, so body and head
				// ease toward the player instead of snapping.
				body.transform.localRotation = Quaternion.Lerp(body.transform.localRotation, Quaternion.Euler(new Vector3(0, lookAngle - 120, 0)), 0.1f);
				head.transform.localRotation = Quaternion.Lerp(head.transform.localRotation, Quaternion.Euler(new Vector3(0, lookAngle - 90, 0)), 0.1f);
		
				// Angle from the player to the body, so Cos/Sin point away from the player and
				// subtracting them below puts the bow on the player's side.
				float dir = Mathf.Atan2(body.transform.GetY() - player.transform.GetY(), body.transform.GetX() - player.transform.GetX());
				bow.transform.localRotation = Quaternion.Lerp(bow.transform.localRotation, Quaternion.LookRotation(transform.position - player.transform.position, -Vector3.forward), 0.1f);
		
				float zDepth = body.transform.GetY() - bow.transform.GetY();
			
				// The 1.7 and 1.52 radii place the bow on a slight ellipse around the body, and
				// half the body-to-bow height gap is used as depth.
				Vector3 to = body.transform.localPosition - new Vector3(Mathf.Cos(dir) * 1.7f - 0.2f,Mathf.Sin(dir) * 1.52f + 0.26f, zDepth * 0.5f);
			
				bow.transform.localPosition = Vector3.Lerp(bow.transform.localPosition, to, 0.1f);
			}
		}
	}
}

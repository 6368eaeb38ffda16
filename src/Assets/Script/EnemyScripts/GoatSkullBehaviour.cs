/*
 * Spawns a laser 0.4 units below, owned by this enemy, and destroys that laser once the enemy is
 * hit.
 */
using UnityEngine;

public class GoatSkullBehaviour : EnemyScript {
	public GameObject laser;
	private GameObject _laser;
	void Start () {
		_laser = Instantiate(laser, transform.position+new Vector3(0,-.4f,0), Quaternion.identity) as GameObject;
		_laser.GetComponent<FireLaserScript>().owner = gameObject;
	}
	
	void FixedUpdate () {
		updateMovement ();
		if(hit && _laser != null){
			Destroy(_laser);
		}
	}
}

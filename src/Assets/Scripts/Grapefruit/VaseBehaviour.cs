/*
 * Breaks a vase when a player weapon with no running hitTimer touches it. It spawns a ring of
 * smoke, a burst of coins and a hit effect, then removes itself. The hit flag stops a second
 * trigger from repeating this before removal.
 */
using UnityEngine;

public class VaseBehaviour : MonoBehaviour {

	public GameObject smokePuff;
	public GameObject hitEffect;
	
	bool hit;

	public GameObject coin;

	// Use this for initialization
	void Start () {
		// Gives each vase a random yaw of 0 to 89 degrees on its first child.
		transform.GetChild (0).transform.Rotate(0,Random.Range(0,90),0,Space.Self);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void spawnTreasure(){
		// Integer Random.Range excludes the upper bound, so this yields 1 to 9 coins.
		float r = Random.Range(1,10);
		
		for(int i=0;i<r;i++){

			GameObject A = Instantiate(coin, transform.position, Quaternion.Euler(new Vector3(0,180,Random.Range(-90,90))) * Quaternion.LookRotation(Vector3.up)) as GameObject;
			// Each coin gets a random launch speed between 0.35 and 0.7.
			A.GetComponent<CoinBehaviour>().vel = Random.Range(0.35f,0.7f);
		}
	}
	
	void OnTriggerEnter (Collider _col){
		if(_col.CompareTag("PlayerWeapon") && !hit){
			if(_col.GetComponent<WeaponScript>().hitTimer <= 0){
			
				hit = true;
				
				for(int i=0;i < 8;i ++){
				
					GameObject A = Instantiate(smokePuff, transform.position, Quaternion.identity) as GameObject;
					// Eight puffs at 45 degree steps form a full ring.
					A.GetComponent<SmokeEffect>().dir = (i * 45);
					A.GetComponent<SmokeEffect>().scale = 0.8f;
				}
				spawnTreasure();
				Destroy(gameObject);
				// Destroy is deferred to the end of the frame, so the collider is still available
				// for this placement.
				Instantiate(hitEffect, GetComponent<Collider>().ClosestPointOnBounds(_col.transform.position), Quaternion.identity);
			}
		}
	}
}

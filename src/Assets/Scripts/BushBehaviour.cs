/*
 * A breakable bush. The first time a player weapon with no running hit timer touches it, it plays
 * a sound, sends out eight smoke puffs at 45-degree steps, spawns star particles and its optional
 * drop, then destroys itself. The drop is chosen once in Start.
 */
using UnityEngine;

public class BushBehaviour : MonoBehaviour {
    public GameObject smokePuff;
    public GameObject hitEffect;
    public GameObject hitParticle;

    private bool hit = false;

    public GameObject[] drops;
    private GameObject drop;

    public AudioClip hitSFX;

	// Use this for initialization
	void Start () {
        // The int overload of Random.Range excludes the max, so val is 0 to 8. With fewer than
        // nine drops, higher values leave drop null and the bush gives nothing. For example, three
        // drops give an item one time in three.
        int val = Random.Range(0, 90 / 10);
       
        if(val < drops.Length) {
            drop = drops[val];
        }
	}

    private void spawnTreasure() {
        if (hitParticle != null) {
            // Six stars, one every 60 degrees from 0 to 300.
            for (int i = 0; i < 360; i += 60) {
                GameObject star = Instantiate(hitParticle, transform.position, Quaternion.identity) as GameObject;
                star.GetComponent<StarEffectScript>().dir = i;
                
            }
        }

       

        if (drop != null) {
            Instantiate(drop, transform.position, Quaternion.identity);

        }
    }

    void OnTriggerEnter (Collider _col) {
        if (_col.CompareTag("PlayerWeapon") && !hit && _col.GetComponent<WeaponScript>().hitTimer <= 0) {
            SoundManager.play(hitSFX, 0.5f, 1f);

            hit = true;

            

            for (int i = 0; i < 8; ++i) {
                GameObject eff = Instantiate(smokePuff, transform.position, Quaternion.identity) as GameObject;
                eff.GetComponent<SmokeEffect>().dir = i * 45;
                eff.GetComponent<SmokeEffect>().scale = 0.8f;
            }

            this.spawnTreasure();
           
            // Destroy is deferred to the end of the frame, so GetComponent on the next line still
            // finds this collider.
            Destroy(gameObject);
            Instantiate(hitEffect, GetComponent<Collider>().ClosestPointOnBounds(_col.transform.position), Quaternion.identity);
        }
    }
}

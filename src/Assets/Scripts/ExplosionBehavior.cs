/*
 * A screen-clearing blast. On Start during PLAY it switches Global.GAMESTATE to EXPLOSION,
 * launches nearby enemies away from its centre, and enlarges itself. FixedUpdate steps the scale
 * through 16, 4 and 10. On the 21st step it restores PLAY, spawns a smoke ring and destroys
 * itself, and OnDestroy turns every enemy projectile into smoke. If the state is not EXPLOSION,
 * the object is removed at the next fixed step.
 */
using UnityEngine;

public class ExplosionBehavior : MonoBehaviour {
    int timer = 0;
    public GameObject smokePuff;
	// Use this for initialization
	void Start () {
        if(Global.GAMESTATE == "PLAY") {
            Global.GAMESTATE = "EXPLOSION";
            foreach(GameObject obj in GameObject.FindGameObjectsWithTag("Enemy")) {
                // The top screen edge converted to world y. Enemies below that top plus one unit
                // are launched.
                if (obj.transform.position.y - 1 < Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y && obj.GetComponent<EnemyScript>() != null) {

                    // Atan2 gives the angle in radians from the blast centre to the enemy.
                    obj.GetComponent<EnemyScript>().launchAngle = Mathf.Atan2(obj.transform.position.y - transform.position.y, obj.transform.position.x - transform.position.x);
                    obj.GetComponent<EnemyScript>().launch();
                    
                }
            }
            transform.SetZ(-8.5f);
            transform.localScale = new Vector3(100, 100, 100);
        }
	}
	
    void OnDestroy() {
        foreach (GameObject p in GameObject.FindGameObjectsWithTag("EnemyProjectile")) {
            Instantiate(smokePuff, p.transform.position, Quaternion.identity);
            Destroy(p);
        }
    }
	// Update is called once per frame
	void FixedUpdate () {
        if(Global.GAMESTATE == "EXPLOSION") {
            // At 2 per step, the scale changes to 16 at step 6, 4 at step 11, and 10 at step 16,
            // and the blast ends at step 21.
            timer += 2;
            if (timer > 40) {
               
                // Destroy is deferred, so the smoke loop below still reads this transform's
                // position.
                Destroy(gameObject);
                Global.GAMESTATE = "PLAY";
                for (int i = 0; i < 8; ++i) {
                    
                    GameObject eff = Instantiate(smokePuff, transform.position, Quaternion.identity) as GameObject;
                    eff.GetComponent<SmokeEffect>().dir = i * 45;
                    eff.GetComponent<SmokeEffect>().scale = 0.8f;
                    eff.GetComponent<SmokeEffect>().speed = 1.5f;
                }
            } else if (timer > 30) {
               
                transform.localScale = new Vector3(10, 10, 10);
            } else if (timer > 20) {
               
                transform.localScale = new Vector3(4, 4, 4);
            } else if (timer > 10) {
               
                transform.localScale = new Vector3(16, 16, 16);
            }
        } else {
            Destroy(gameObject);
        }
	}

    void Update() {
       
    }
}

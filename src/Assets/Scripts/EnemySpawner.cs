/*
 * Spawns enemies during play using three timers that each advance 10 per second. spawnTimer
 * triggers a spawn when it passes spawnTime. patternTimer turns that spawn into a three-enemy
 * formation. itemTimer attaches a potion, shield or bomb to the next spawned enemy. Start builds
 * enemies from the four shuffled tiers in tier order. Update picks an index that walks along that
 * list as Global.DISTANCE grows. Spawn consumes and clears the item and gold flags.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemySpawner : MonoBehaviour {
	float patternTimer = 0;
	float itemTimer = 0;

    public bool enemyIsGold = false;
    public bool giveKey = false, givePotion = false, giveShield = false, giveBomb = false;
    public GameObject key, potion, shield, bomb;

    public List<GameObject> enemies = new List<GameObject>();
    public List<GameObject> tier1 = new List<GameObject>();
    public List<GameObject> tier2 = new List<GameObject>();
    public List<GameObject> tier3 = new List<GameObject>();
    public List<GameObject> tier4 = new List<GameObject>();

    public float spawnTime = 60;
    float spawnTimer = 40;

    public float patternTime = 500;
    public float itemTime = 250;

    void Start() {
        tier1.Shuffle();
        tier2.Shuffle();
        tier3.Shuffle();
        tier4.Shuffle();

        // Dropping the first entries after a shuffle removes random members: two each from tiers 1
        // and 2, and one each from tiers 3 and 4. Each tier must hold at least that many.
        tier1.RemoveRange(0, 2);
        tier2.RemoveRange(0, 2);
        tier3.RemoveRange(0, 1);
        tier4.RemoveRange(0, 1);

        enemies.AddRange(tier1);
        enemies.AddRange(tier2);
        enemies.AddRange(tier3);
        enemies.AddRange(tier4);


        // With the default spawnTime of 60, new players wait 4.1 s for their first spawn instead
        // of 2 s.
        if(Global.bestDistance < 100) {
            spawnTimer -= 21f;
        }
    }

    void Spawn(GameObject enemy, int pattern = 0) {
        GameObject e = null;
        // newY is one unit beyond the camera's half-height, measured from the spawner's position.
        float newY = Camera.main.orthographicSize + 1f;

        // FlyingSkulls always use single placement, even when a formation was chosen.
        if(pattern == 0 || enemy.name == "FlyingSkulls") {
            Vector3 offset = new Vector3(Random.Range(-5, 5), newY, 10);

            int failed = 0;
            RaycastHit hit = new RaycastHit();

            // Retries up to 20 random x positions (−5 to 4) while a ray from z+4 to z+14 relative
            // to the spawner hits something. After 20 failures the last position is used anyway.
            while(failed < 20 && Physics.Raycast(transform.position + offset + new Vector3(0, 0, -6), Vector3.forward, out hit, 10)) {
                failed += 1;
                offset = new Vector3(Random.Range(-5, 5), newY, 10);
            }

            if(failed == 20) {
               Debug.Log("UHOH I FAILED because of " + hit.transform.name);
            }
            e = Instantiate(enemy, transform.position + offset, Quaternion.identity) as GameObject;

            // The gold flag applies only to single spawns and is cleared once used.
            if (enemyIsGold) {
                if (e.GetComponent<EnemyScript>() != null) {
                    e.GetComponent<EnemyScript>().isGold = true;
                }
                else {
                    e.GetComponentInChildren<EnemyScript>().isGold = true;
                }
                enemyIsGold = false;
            }
        } else if(pattern == 1) {
            e = Instantiate(enemy, transform.position + new Vector3(0, newY + 4, 10), Quaternion.identity) as GameObject;
            Instantiate(enemy, transform.position + new Vector3(-4, newY, 10), Quaternion.identity);
            Instantiate(enemy, transform.position + new Vector3(4, newY + 8, 10), Quaternion.identity);
            // Formations push spawnTimer down by 27, delaying the next spawn by 2.7 s at normal
            // speed. Patterns 1 and 2 are mirror images.
            spawnTimer -= 27f;
        } else if(pattern == 2) {
            e = Instantiate(enemy, transform.position + new Vector3(0, newY + 4, 10), Quaternion.identity) as GameObject;
            Instantiate(enemy, transform.position + new Vector3(4, newY, 10), Quaternion.identity);
            Instantiate(enemy, transform.position + new Vector3(-4, newY + 8, 10), Quaternion.identity);
            spawnTimer -= 27f;
        }

        if(e != null) {
            GameObject target = null;
            // Items attach to the middle enemy's collider object, either the root or its first
            // child. If neither has a collider, the flags stay set for a later spawn.
            if (e.GetComponent<Collider>() != null) {
                target = e;
            } else if (e.transform.GetChild(0).GetComponent<Collider>() != null) {
                target = e.transform.GetChild(0).gameObject;
            }

            if (target != null) {
                // At most one of key, potion and bomb is given per spawn, in that priority. A
                // shield can come alongside any of them.
                if (giveKey) {
                    GameObject k = Instantiate(key);
                    k.GetComponent<PickupableBehaviour>().parent = target;
                    giveKey = false;
                }
                else if (givePotion) {
                    GameObject k = Instantiate(potion);
                    k.GetComponent<PickupableBehaviour>().parent = target;
                    givePotion = false;
                } else if (giveBomb) {
                    GameObject k = Instantiate(bomb);
                    k.GetComponent<PickupableBehaviour>().parent = target;
                    giveBomb = false;
                }

                if (giveShield) {
                    GameObject sO = Instantiate(shield, e.transform.position + Vector3.right, Quaternion.Euler(0f, 270f, 0f)) as GameObject;
                    sO.GetComponent<ShieldScript>().owner = target;
                    giveShield = false;
                }
            }
        }
    }

	void Update () {

        // Timers advance only in PLAY and stop 10 units before endDistance.
        if (Global.GAMESTATE == "PLAY" && Global.DISTANCE < Global.endDistance - 10) {
            spawnTimer += Time.deltaTime * 10f;

            if (Global.isHard) {
                spawnTimer += Time.deltaTime * 6f;
            }

            patternTimer += Time.deltaTime * 10f;
            itemTimer += Time.deltaTime * 10f;
        }
		if(spawnTimer > spawnTime) {
			// A random restart between 0 and spawnTime/2 makes the gap vary. With 60, the next
			// spawn comes after 3 to 6 s.
			spawnTimer = 0f + Random.Range(0, spawnTime / 2);

			int p = 0;

			if(patternTimer > patternTime) {
				// Int Range excludes the max, so p is 1 or 2. patternTimer then restarts between
				// −10 and 69.
				p = Random.Range(1, 3);

				patternTimer = Random.Range(-10, 70);
			}

			if(itemTimer > itemTime) {
				// t is 1, 2 or 3, so exactly one item flag is set here. giveKey is never set by
				// this method.
				int t = Random.Range(1, 4);
				if(t == 1) {
					givePotion = true;
				}

				if(t == 2) {
					giveShield = true;
				}

                if (t == 3) {
                    giveBomb = true;
                }

				itemTimer = Random.Range(0, itemTime * 0.25f);
			}

			float l = Random.Range(1, 4);
			// The index is a random 0 to 2 plus one step per 110 distance. For example, at
			// distance 250 it is 2 to 4. Indices past the end of the list are logged and skipped.
			int i =  (int)l - 1 + (int)Mathf.Floor(Global.DISTANCE / 110);
			if(i >= 0 && i < enemies.Count) {
				
				Spawn(enemies[i], p);
			}
			else {
				Debug.Log("tried to spawn index: " + i);
			}
		} 

        if(Global.notHitTimer > 60) {
            Global.notHitTimer = 0;
            enemyIsGold = true;
        }
	}
}

/*
 * A pickup holding half the previous score by integer division (7 gives 3), placed 2 units below
 * the saved death position only when that half is positive. Its first trigger contact with an
 * object named Player plays a sound, shows a text pop and adds the amount to Global.XP and
 * XPTween. The destroyed flag blocks a second award before removal.
 */
using UnityEngine;

public class LeftOversScript : MonoBehaviour {

	public int amount;

	private bool destroyed;

	private int counter;

	public GameObject sparkle;

	private GameObject player;
	private float distanceToPlayer;

	public AudioClip pickupSFX;

	void Start () {
		amount = Global.previousScore / 2;
		if (amount > 0) {
			transform.position = Global.DeathPos + new Vector3(0, -2, 0);
		}

		player = GameObject.Find ("Player");
	}

	void FixedUpdate(){
		counter++;
		if (player != null) {
			distanceToPlayer = Mathf.Abs (player.transform.position.y - transform.position.y);
		}

		// Sparkles appear at ticks 1, 14, 27 and so on, at a random point within the collider
		// bounds, only while the player is within 14 units vertically.
		if (sparkle != null
			&& counter % 13 == 1
			&& distanceToPlayer < 14) {
			Instantiate(sparkle, 
			            transform.position + new Vector3(Random.Range(-GetComponent<Collider>().bounds.size.x / 2, GetComponent<Collider>().bounds.size.x / 2), Random.Range(-GetComponent<Collider>().bounds.size.y / 2, GetComponent<Collider>().bounds.size.y / 2), -2), 
			            Quaternion.identity);
		}
	}

	void collide(Collider col){
		if (col.gameObject.name.StartsWith ("Player") && !destroyed) {
			SoundManager.play(pickupSFX, 0.5F, 1F);
			GameObject.Find("Player").GetComponent<PlayerScript>().textPop("RETRIEVAL");
			destroyed = true;
			Global.XP += amount;
			Global.XPTween += amount;
			Destroy (gameObject);
		}
	}
	void OnTriggerEnter(Collider col){ collide(col); }
}

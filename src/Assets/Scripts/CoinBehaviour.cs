/*
 * A coin that drifts along its up axis with damped speed, stays clamped to a band around the
 * camera, and creeps toward the player during PLAY. Once 30 fixed steps have passed, the player's
 * trigger entering or leaving collects it. Collection happens once: it adds value to Global.XP and
 * XPTween and hands the coin to a MoveTowards that flies it near the top of the view.
 */
using UnityEngine;

public class CoinBehaviour : MonoBehaviour {
	public int value = 1;
	public float vel;
	private float aliveTimer = 0f;
	private float minX;
	private float maxX;
	private GameObject player;

	public AudioClip pickUpSFX;

	private bool pickedUp = false;
	// Use this for initialization
	void Start () {
		player = GameObject.Find("Player");
		gameObject.AddComponent<DepthSort>();

		// These bounds keep the whole collider within ±6.22 of the camera's x. A coin 1 unit wide
		// gets ±5.72.
		minX = -6.22f + GetComponent<Collider>().bounds.size.x * 0.5f;

		maxX = 6.22f - GetComponent<Collider>().bounds.size.x * 0.5f;
	}

	void destroy() {
		 if(!pickedUp) {
			  pickedUp = true;
			SoundManager.play(pickUpSFX, 0.5f, 1f);
			Global.XP += value;
			Global.XPTween += value;
			MoveTowards c = gameObject.AddComponent<MoveTowards>();
			c.destroyOnDestination = true;
			c.destination = Camera.main.transform.position + new Vector3(0, Camera.main.orthographicSize - 1);
			c.speed = 2;
			// Disabling this component stops FixedUpdate, so the clamping and player pull no
			// longer act during the MoveTowards flight.
			enabled = false;
		 }
	}

	void OnTriggerEnter(Collider col) {
		// aliveTimer counts fixed steps, not seconds.
		if(col.CompareTag("Player") && aliveTimer > 30) {
			destroy();
		}
	}

	void OnTriggerExit(Collider col) {
		if (col.CompareTag("Player") && aliveTimer > 30) {
			destroy();
		}
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		transform.Translate(transform.up * vel);
		vel *= 0.85f;
		transform.SetZ(0);
		aliveTimer += 1f;
	   
		 if(transform.position.x - Camera.main.transform.position.x < minX) {
			  transform.SetX(minX + Camera.main.transform.position.x);
		 }
		 if(transform.position.x - Camera.main.transform.position.x > maxX) {
			 transform.SetX(maxX + Camera.main.transform.position.x);
		 }

		if(Global.GAMESTATE == "PLAY") transform.Translate((player.transform.position - transform.position).normalized * .008f, Space.World);
	}

	void Update() {
		 
	}
}

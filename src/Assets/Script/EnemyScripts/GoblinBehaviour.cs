/*
 * Starts at the player's x, 3 units higher. Each play step it lowers velocity.y by speed before
 * updateMovement, while its body sways and bobs at twice the sway rate.
 */
using UnityEngine;

public class GoblinBehaviour : EnemyScript {
	public GameObject body;
	private float sinWave;
	private float rot;
	private float pos;

	void Start () {
		GameObject player = GameObject.FindGameObjectWithTag ("Player");
		transform.SetX(player.transform.GetX());
		transform.Translate (0, 3f, 0, Space.World);
	}

	void FixedUpdate () {
		if(Global.GAMESTATE == "PLAY"){
			velocity.y -= speed;
			updateMovement ();
			rot = Mathf.Sin(sinWave*1f)*15.12f;
			pos = Mathf.Sin(sinWave*2f)*15.12f;
			body.transform.localEulerAngles = new Vector3(body.transform.localEulerAngles.x, -rot, rot);
			body.transform.localPosition = new Vector3(body.transform.localPosition.x, pos*.01f, body.transform.localPosition.z);
			sinWave+=0.25f;
		}
	}
}

/*
 * Starts 4 units higher and, in play state, only runs updateMovement each physics step.
 */
using UnityEngine;

public class ReaperBehaviour : EnemyScript {
	public GameObject body;
	private float rot;
	private float sinWave = 90;

	void Start () {
		transform.Translate (0, 4f, 0, Space.World);
	}
	void FixedUpdate () {
		if(Global.GAMESTATE == "PLAY"){
			updateMovement();
		}
	}
}

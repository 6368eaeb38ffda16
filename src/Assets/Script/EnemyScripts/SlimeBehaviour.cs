/*
 * Picks a random size from 0.35 to 0.8 and tilts -30 degrees. In play, it pulses its scale by
 * ±0.09 and sets the arm's Rotate angle to speed.
 */
using UnityEngine;

public class SlimeBehaviour : EnemyScript {
	public float squashStretch;
	private float sinWave;
	private float scale;
	public GameObject arm;
	
	void Start () {
		scale = Random.Range(0.35f, 0.8f);
		transform.localEulerAngles = new Vector3(-30f,0,0);
	}
	void FixedUpdate () {
		if(Global.GAMESTATE == "PLAY"){
			arm.GetComponent<Rotate>().angle = speed;
			squashStretch = Mathf.Sin(sinWave*1f)*0.09f;
			transform.localScale = new Vector3(scale+squashStretch, scale-squashStretch, scale);
			sinWave+=0.1f;
			updateMovement();
		}
	}

}

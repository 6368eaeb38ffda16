/*
 * Lurching enemy that starts 6.5 units higher. A second phase's |cos| scales both its sway and its
 * downward step, so it surges and stalls roughly every 63 ticks.
 */
using UnityEngine;

public class FattyBehavior : EnemyScript {
	public GameObject body;
	float sinWave;	
	float sinWave2;	
	float sinWaveWave;	
	float rot,rot2;
	float pos;
	void Start () {
		transform.Translate(0,6.5f,0,Space.World);
	}
	void FixedUpdate () {
		if (Global.GAMESTATE == "PLAY"){
			updateMovement();
			rot =Mathf.Sin(sinWave * 1) * 6;
			rot2 = Mathf.Cos(sinWave * 1) * 10;
			pos = Mathf.Sin(sinWave * 2) * 10;
			body.transform.localEulerAngles = new Vector3(body.transform.localEulerAngles.x,-rot,-rot2);
			body.transform.localPosition = new Vector3(rot2 * 0.015f,pos * 0.01f,body.transform.localPosition.z);
			sinWave2 += 0.05f;
			sinWaveWave = Mathf.Cos(sinWave2 * 1);
			sinWave += Mathf.Abs(sinWaveWave)*0.05f;
			velocity.y -= speed * Mathf.Abs(sinWaveWave);
		}		
	}
}

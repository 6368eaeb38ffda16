/*
 * Waddles a skeleton down the screen using one sine phase for tilt, bob and squash. It steps
 * downward only while the tilt is under 8, so it moves in bursts. Gold enemies advance the phase
 * by 0.16 per tick instead of 0.1.
 */
using UnityEngine;

public class DuelWieldSkeletonBehavior : EnemyScript {
	public GameObject body;
	float sinWave;
	float rot,pos;
	public float squashStretch;
	
	void Start () {
	}
	void FixedUpdate () {
		if (Global.GAMESTATE == "PLAY"){
			updateMovement();
			rot = Mathf.Sin(sinWave * 1) * 15.12f;
			pos = Mathf.Sin(sinWave * 2) * 15.12f;
			if (Mathf.Abs(rot) < 8){
				body.transform.localEulerAngles = new Vector3(body.transform.localEulerAngles.x,-rot * 4,rot);
				velocity.y -= speed;
				squashStretch = Mathf.Lerp(squashStretch,-0.25f,0.06f);
			}else if (Mathf.Abs(rot) > 15){
				squashStretch = Mathf.Lerp(squashStretch,0.25f,0.15f);
			}
			body.transform.localScale = new Vector3(1 + squashStretch,1 - squashStretch,-1);
			body.transform.localPosition = new Vector3(body.transform.localPosition.x,pos * 0.03f,body.transform.localPosition.z);
			sinWave += 0.1f;
			if (isGold){sinWave += 0.06f;}
		}		
	}
}

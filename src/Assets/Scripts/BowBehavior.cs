/*
 * Loops an archer's draw and release from one counter that rises by speed each PLAY tick. The
 * forearm aims at a look-at target, twisted by the counter. The arrow is hidden, drawn back, held
 * with a tremble, then fired as an ArrowSpawn before the counter resets.
 */
using UnityEngine;

public class BowBehavior : MonoBehaviour {
	public GameObject Arrow, ArrowSpawn, leftShoulder, leftForearm, leftarmLookat;
	GameObject player;
	public float speed = 0.1f, squashStretch = 0.04f, counter = 0;
	Quaternion targetRot; 
	void Start () {
		player = GameObject.Find("Player");
		targetRot = transform.localRotation;
	}
	void FixedUpdate () {
		if (Global.GAMESTATE == "PLAY"){			
			counter += speed;
			leftForearm.transform.LookAt(leftarmLookat.transform,Vector3.forward);
			leftForearm.transform.Rotate(new Vector3(110 + counter * (1) + 45,-15-counter*1.8f,90 - counter),Space.Self);
			Arrow.transform.localScale = Vector3.one;
			if (counter < 8){
				
				Arrow.transform.localScale = Vector3.zero;
				Arrow.transform.localRotation = Quaternion.EulerAngles(0,3,0);
			}
			Arrow.transform.localRotation = Quaternion.Lerp(Arrow.transform.localRotation,Quaternion.Euler(0,0,0),0.2f);		
			// With speed 0.1 a cycle lasts about 340 ticks. The draw runs from counter 10 to 27
			// and brings the arrow back to z 0.68, where the tremble holds it.
			if (counter > 34){
				counter = 0;
				Arrow.transform.localPosition = new Vector3(0,0,0);
				GetComponent<SquashAndStretch>().amplitude = squashStretch;
				Instantiate(ArrowSpawn,Arrow.transform.position,Arrow.transform.rotation * Quaternion.Euler(90,0,0));
			}else if (counter > 27){
				Arrow.transform.localPosition = new Vector3(Random.Range(0.02f,-0.02f),0,Random.Range(0.02f,-0.02f) + 0.68f);
			}else if (counter > 10){
				Arrow.transform.localPosition = new Vector3(0,0,(counter-10) * 0.04f);
			}
		}
		
	}
}

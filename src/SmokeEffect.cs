/*
 * Animates one smoke puff for 40 fixed steps. It drifts in the direction set in dir, grows for 11
 * steps and then shrinks, while tumbling. Spawners set dir, speed and scale before Start runs.
 */
using UnityEngine;

public class SmokeEffect : MonoBehaviour {
	
	float timer;
	
	float xSpeed;
	float ySpeed;
	
	public float dir = 90; 
	public float speed = 1;
	
	public float scale = 1;
	
	// Use this for initialization
	void Start () {
		// dir is given in degrees and converted once here.
		dir = dir * Mathf.Deg2Rad;
		
		xSpeed = Mathf.Cos(dir) * 0.1f * speed;
		// Vertical drift uses 0.08 against 0.1 horizontally, so puffs spread wider than tall.
		ySpeed = Mathf.Sin(dir) * 0.08f * speed;
		
		transform.Rotate(Random.Range(0,180),Random.Range(0,180),Random.Range(0,180));
	}
	
	void FixedUpdate () {
		timer ++;
		
		speed *= 0.90f;
		
		if(timer < 12){
		// Steps 1 to 11 grow by 0.1 times scale; later steps shrink by half that rate.
		transform.localScale += Vector3.one * 0.1f * scale;
		}else{
		transform.localScale -= Vector3.one * 0.05f * scale;
		}
		transform.Rotate(8,12,6);
		
		if(timer > 40){
			Destroy(gameObject);
		}
		
		transform.Translate(xSpeed,ySpeed,0f, Space.World);
	}
}

/*
 * Animates a star burst that drifts, spins and pulses in size. It grows for 17 fixed steps, then
 * shrinks quickly until it is too small or 60 steps pass. Speed decays each step, which slows the
 * spin.
 */
using UnityEngine;

public class StarEffectScript : MonoBehaviour {
	
	float timer;
	
	float xSpeed;
	float ySpeed;
	
	public float dir = 90; 
	public float speed = 1;
	
	public float scale = 1;
	
	// Use this for initialization
	void Start () {
		dir = dir * Mathf.Deg2Rad;
		
		xSpeed = Mathf.Cos(dir) * 0.1f * speed;
		ySpeed = Mathf.Sin(dir) * 0.08f * speed;
		
		transform.Rotate(0,0,Random.Range(0,360),Space.World);
	}
	
	void FixedUpdate () {
		
		// Spin starts at 30 degrees per step and falls by 7 percent each step as speed decays.
		transform.Rotate(0,0, 30 * speed,Space.World);
		
		timer ++;
		
		speed *= 0.93f;
		
		if(timer < 18){
		transform.localScale += Vector3.one * 0.1f * scale;
		}else{
		transform.localScale -= Vector3.one * 0.21f * scale;
		}
		
		
		// Shrinking by 0.21 per step usually ends the star well before step 60: a scale of 2.0
		// passes 0.1 in ten steps.
		if(timer > 60 || transform.localScale.x < 0.1f){
			Destroy(gameObject);
		}
		
		transform.Translate(xSpeed,ySpeed,0f, Space.World);
	}
}

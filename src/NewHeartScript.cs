/*
 * Plays a shrinking heart pop: enlarged on start, eased toward 5.5 and destroyed once it drops
 * below 7.01.
 */
using UnityEngine;

public class NewHeartScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		transform.localScale = transform.localScale + new Vector3(10.6f,10.6f,10.6f);
	}
	
	void FixedUpdate(){
		// Closes 4.5 percent of the gap per step; from 11.6 the heart falls below 7.01 within a
		// few dozen steps.
		transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(5.5f,5.5f,5.5f), 0.045f);
		
		if(transform.localScale.x < 7.01f){
			Destroy(gameObject);
		}
	}
}

/*
 * Flies the kunai along its local right axis at 0.3 per tick during PLAY and destroys it after 50
 * such ticks. Any owned Shield object it touches is destroyed and its hit method called.
 */
using UnityEngine;

public class KunaiBehaviour : MonoBehaviour {

	private float killCounter;

	void Start () {
	
	}

	void FixedUpdate(){
		if (Global.GAMESTATE == "PLAY") {
			transform.Translate (Vector3.right * 0.3F, Space.Self);
			killCounter++;
			if (killCounter > 50) {
				Destroy (gameObject);
			}
		}
	}

	void OnTriggerEnter(Collider col){
		if (col.gameObject.name.StartsWith ("Shield") && col.GetComponent<ShieldScript>().owner != null) {
			Destroy (col.gameObject);
			col.GetComponent<ShieldScript>().hit();
		}
	}
}

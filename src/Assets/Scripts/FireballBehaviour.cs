/*
 * Moves forward by speed each PLAY tick and trails smoke every 21 ticks, but only in quality mode.
 * It is destroyed after killTimer seconds of play, or on touching an ownerless shield, which then
 * takes the hit.
 */
using UnityEngine;

public class FireballBehaviour : MonoBehaviour {
	public GameObject smoke;
	public float speed = 0.04f;
	public float killTimer = 10;
	int counter = 0;
	public AudioClip sfxCreate;
	public GameObject spawnEffect;
	void Start () {
		SoundManager.play(sfxCreate,0.9f,Random.Range(0.9f,1.1f));
		Instantiate(spawnEffect, transform.position + Vector3.back * 2,Quaternion.identity);
	}
	void FixedUpdate () {
		if (Global.GAMESTATE == "PLAY"){
			transform.Translate(Vector3.forward * speed);
			if (Global.isQuality){
				counter ++;
			}
			if (counter > 20){
				counter = 0;
				Instantiate(smoke,transform.position + Vector3.forward,Quaternion.identity);
			}
		}
	}
	public void kill(){
		Destroy(gameObject);
	}
	void OnTriggerEnter(Collider col){
		if (col.gameObject.name.StartsWith("Shield")){
			if (col.GetComponent<ShieldScript>().owner == null){
				kill();
				col.GetComponent<ShieldScript>().hit();
			}
		}
	}
	void Update () {
		if (Global.GAMESTATE == "PLAY"){
			killTimer -= Time.deltaTime;
			if (killTimer < 0){
				Destroy(gameObject);
			}
		}
	}
}

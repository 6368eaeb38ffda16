/*
 * Opens a locked door when a key object touches it during play, then sends a player standing
 * inside on to the level named UndergroundLevel. The open and go flags make each step happen once
 * and in that order, so the transition cannot start before the door is gone.
 */
using UnityEngine;

public class OuthouseBehaviour : MonoBehaviour {

	bool open = false;
	bool go = false;
	public GameObject door;
	public GameObject smokePuff;
	public GameObject transition;

	// Use this for initialization
	void Start () {
	
	}
	void OpenDoor(){
		Destroy(door);
		// Eight puffs at i*45 degrees ring the outhouse, from 0 through 315.
		for (int i = 0; i < 8; i++) {
			GameObject newSmoke = Instantiate(smokePuff,transform.position,Quaternion.identity) as GameObject;
			newSmoke.GetComponent<SmokeEffect>().dir = i*45;
			newSmoke.GetComponent<SmokeEffect>().scale = .8F;
		}
	}
	
	void OnTriggerEnter(Collider col){
		if(col.gameObject.name.StartsWith("KeySpecial") && Global.GAMESTATE == "PLAY" && !open){
			open = true;
			OpenDoor();
			Destroy(col.gameObject);
		}
	}
	void OnTriggerStay(Collider col){
		if(col.gameObject.name.StartsWith("Player") && open && !go){
			go = true;
			GameObject newTransition = Instantiate(transition, transform.position - new Vector3(0,35,-9.55f), Quaternion.Euler(0,90,270)) as GameObject;
			newTransition.GetComponent<TransitionScript>().target = "UndergroundLevel";
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Destroys the object once time physics steps have been counted while Global.GAMESTATE equals
 * gameState, or in any state when gameState is "ANY".
 */
using UnityEngine;

public class KillTimer : MonoBehaviour {

	public int time;
	int counter;
	public string gameState = "ANY";
	void Start () {

	}
	void FixedUpdate () {
		if(Global.GAMESTATE == gameState || gameState == "ANY"){
			counter ++;
			if(counter >= time){
				Destroy(gameObject);
			}
		}
	}
}

/*
 * Shows trophies only for what has been earned, moves from the main menu to the inventory on a
 * click once the camera is below -20, and removes the menu when the camera rises above -0.6.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour {

	public GameObject trophy1st;
	public GameObject trophyBoss;

	// Use this for initialization
	void Start () {
		if(!Global.first)Destroy(trophy1st.gameObject);
		if(!Global.bossKilled)Destroy(trophyBoss.gameObject);
	}
	
	void Update () { 
		if(Global.GAMESTATE == "MAINMENU"){
			if (Input.GetButtonDown("Fire1")){
				if(Camera.main.transform.position.y < -20){
					Global.GAMESTATE = "INVENTORY";
				}
			}
		}

		if(Camera.main.transform.position.y > -0.6){
			Destroy (this.gameObject);
		}
	}
}

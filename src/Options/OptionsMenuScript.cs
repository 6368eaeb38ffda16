/*
 * Runs the options panel. Start sets the state to OPTIONS and shows either the hard mode button or
 * the locked button, depending on the unlock. While the state lasts, the panel follows the camera
 * height, springs toward x 0 and mirrors the global settings in its toggles, and clicks flip those
 * settings or open the stats screen. After the state changes it springs toward x -15 and is
 * destroyed once past -10, unless the state is STATS.
 */
using UnityEngine;

public class OptionsMenuScript : MonoBehaviour {

	public GameObject buttonChangeName;
	public GameObject buttonStats;
	public GameObject buttonMusic;
	public GameObject buttonSound;
	public GameObject buttonQuality;
	public GameObject buttonHardMode;
	public GameObject buttonLocked;
	public GameObject buttonMoreGames;
	public GameObject buttonExit;

	public GameObject toggleMusic;
	public GameObject toggleSound;
	public GameObject toggleQuailty;
	public GameObject toggleHardMode;

	public GameObject statsScreen;

	Vector2 velocity;
	float yOffset = 7;

	void Start () {
		Global.GAMESTATE = "OPTIONS";
		if(!Global.hardModeUnlocked){
			buttonHardMode.SetActive(false);
		}else{
			buttonLocked.SetActive(false);
		}
	}
	
	void FixedUpdate () {
		// This is a damped spring: the velocity keeps 73% of itself each step and gains .11 of the
		// distance to 0, or a stiffer .3 of the distance to -15 when the panel is leaving.
		transform.Translate(velocity);
		velocity *= .73f;
		if(Global.GAMESTATE == "OPTIONS"){
			velocity.x += (-transform.position.x )*.11f;
		}else{
			velocity.x += (-15-transform.position.x )*.3f;
		}
	}

	void Update () {
		if(Global.GAMESTATE == "OPTIONS"){
			transform.SetY(Camera.main.transform.position.y + yOffset);
			toggleMusic.SetActive(Global.isMusic);
			toggleSound.SetActive(Global.isSound);
			toggleQuailty.SetActive(Global.isQuality);
			toggleHardMode.SetActive(Global.isHard);

			if(Input.GetButtonUp("Fire1")){
				RaycastHit hit = new RaycastHit(); 
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(ray,out hit)){
					if(hit.transform.gameObject == buttonExit){
						Global.GAMESTATE = "INVENTORY";
					}
					if(hit.transform.gameObject == buttonChangeName){

					}
					if(hit.transform.gameObject == buttonStats){
						hit.transform.gameObject.GetComponent<SquashAndStretch>().amplitude = .5F;
						Instantiate(statsScreen, new Vector3(-20,0,-7), Quaternion.identity);
					}
					if(hit.transform.gameObject == buttonMusic){
						// Each button flips its Global flag; the toggles were already set earlier
						// in this Update, so they show the change on the next frame.
						Global.isMusic = Global.isMusic?false:true;
						hit.transform.gameObject.GetComponent<SquashAndStretch>().amplitude = .5F;
					}
					if(hit.transform.gameObject == buttonSound){
						Global.isSound = Global.isSound?false:true; 
						hit.transform.gameObject.GetComponent<SquashAndStretch>().amplitude = .5F;
					}
					if(hit.transform.gameObject == buttonQuality){
						Global.isQuality = Global.isQuality?false:true; 
						hit.transform.gameObject.GetComponent<SquashAndStretch>().amplitude = .5F;
					}
					if(hit.transform.gameObject == buttonHardMode){
						Global.isHard = Global.isHard?false:true; 
						hit.transform.gameObject.GetComponent<SquashAndStretch>().amplitude = .5F;
					}
					if(hit.transform.gameObject == buttonMoreGames){
						Application.OpenURL("http://games-studio.example/");

					}
				}
			}
		}else if( transform.position.x < -10 && Global.GAMESTATE != "STATS"){
			Destroy(this.gameObject);
		}	
	}
}

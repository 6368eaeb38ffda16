/*
 * Spawns level content as this object climbs. It reads its own height as the distance and, on each
 * physics step, advances timers that trigger bushes or poop, paired upgrade stations and treasure
 * chests at random free spots above the camera. It also drops a present every 100 units, an
 * outhouse past 1003, and a home or boss once the end distance is reached, and it writes the level
 * number into Global. Raycasts check each spot, so a placement depends on the colliders already in
 * the scene.
 */
using UnityEngine;

public class LevelSpawnerScript : MonoBehaviour {

	public GameObject treasureChest;
	public GameObject upgradeStation;
	public GameObject upgradeStation2;
	public GameObject bush;
	public GameObject vase;
	public GameObject poop;
	public GameObject home;
	public GameObject boss;

	public GameObject outhouse;
	private GameObject _outhouse;
	public GameObject present;

	public float upgradeStationDelay;
	public float treasureChestDelay;
	public float doodadDelay; 

	private float upgradeStationTimer;
	private float treasureChestTimer;
	private float doodadTimer;
	public float distance = 0;


	private int presentCounter = 1;

	private int upgradeType = 1;

	void Start () {
		Screen.autorotateToLandscapeLeft = false;
		Screen.autorotateToLandscapeRight = false;

	}

	void clearFootprints(){
		// Objects tagged temp that have fallen below the camera's bottom edge are removed.
		GameObject[] footprints = GameObject.FindGameObjectsWithTag("temp");
		for (int i = 0; i < footprints.Length; i++) {
			if(footprints[i].transform.GetY() < Camera.main.transform.position.y - Camera.main.orthographicSize){
				Destroy(footprints[i]);
			}
		}
	}

	/// <summary>
	/// Casts five rays forward from 5 units in front of the spot, at the center and at the four
	/// corners of a 4 by 4 square. It returns true on the first hit, and hit then holds that
	/// collider.
	/// </summary>
	bool checkAround(ref RaycastHit hit, Vector3 pos){
		if(Physics.Raycast(transform.position + pos + new Vector3(0,0,-5),Vector3.forward , out hit, 10)){
			return true;
		}
		if(Physics.Raycast(transform.position + pos + new Vector3(2,2,-5),Vector3.forward , out hit, 10)){
			return true;
		}
		if(Physics.Raycast(transform.position + pos + new Vector3(-2,2,-5),Vector3.forward , out hit, 10)){
			return true;
		}
		if(Physics.Raycast(transform.position + pos + new Vector3(-2,-2,-5),Vector3.forward , out hit, 10)){
			return true;
		}
		if(Physics.Raycast(transform.position + pos + new Vector3(2,-2,-5),Vector3.forward , out hit, 10)){
			return true;
		}

		return false;
	}

	void FixedUpdate () {
		// The timers count fixed steps, not seconds; hard mode adds .35 per step to the chest and
		// doodad timers, so those spawn about 1.35 times as often.
		if(Global.GAMESTATE == "PLAY" && distance < Global.endDistance){
			upgradeStationTimer ++;
			treasureChestTimer ++;
			doodadTimer ++;
			if(Global.isHard){
				treasureChestTimer += .35F;
				doodadTimer += .35F;
			}
		}else if(distance >= Global.endDistance && Global.end == false){
			// Global.end makes the home or boss spawn only once; underground runs get the boss at
			// the camera's x.
			Global.end = true;
			if(!Global.isUnderground) Instantiate(home, new Vector3(0,distance+20,3), Quaternion.identity);
			else Instantiate(boss, new Vector3(Camera.main.transform.GetX(),distance+25,0), Quaternion.identity);
		}


		
		// _outhouse stays set after the first spawn, so only one outhouse appears.
		if(distance > 1003 && _outhouse == null){
			_outhouse = Instantiate(outhouse, new Vector3(0,distance + 20,0), Quaternion.identity) as GameObject;
		}
		// One present per 100 units, stopping 20 short of the end: at a distance of 250 with the
		// counter at 2, 2.5 > 2 spawns one and the counter becomes 3. The present's unlock index
		// is the new counter, plus 11 in hard mode.
		if(distance*0.01f > presentCounter && distance < Global.endDistance - 20){
			presentCounter ++;
			GameObject _present = Instantiate(present,new Vector3(Random.Range(-3f,3f)+Camera.main.transform.GetX(),distance+20,0),Quaternion.identity) as GameObject;
			_present.GetComponent<PresentBehaviour>().unlockIndex = presentCounter + (Global.isHard ? 11 : 0);
		}

		if(doodadTimer >= doodadDelay ){
			Vector3 pos = new Vector3(Random.Range(-5f,5f),Camera.main.orthographicSize + 4 + Random.Range(0f,10f),10);
			RaycastHit hit = new RaycastHit();

			doodadTimer = 0;
			int checks = 0;
			// Up to 20 new random spots are tried while any ray hits something; after 20 tries the
			// last spot is used even if it is blocked.
			while(checkAround(ref hit, pos) && checks < 20){
				checks ++;
				pos = new Vector3(Random.Range(-5f,5f),Camera.main.orthographicSize + 4 + Random.Range(0f,10f),10);
			}
			if(checks == 20)Debug.Log("UHOH DOODAD FAILED because ");
			if(!Global.isUnderground)Instantiate(bush,transform.position + pos, Quaternion.identity);
			else Instantiate(poop,transform.position + pos, Quaternion.identity);
		}

		// Stations stop 100 units before the end; footprints below the screen are cleared first,
		// and each of the two stations gets its own search for a free spot.
		if(upgradeStationTimer>=upgradeStationDelay   && distance < Global.endDistance -100){
			clearFootprints();
			upgradeStationTimer=0;
			Vector3 pos = new Vector3(Random.Range(-5f,5f),Camera.main.orthographicSize + Random.Range(0.1f,7),10);
			Debug.DrawRay(transform.position + pos + new Vector3(0,0,-5),Vector3.forward,Color.red);
			
			int checks = 0;
			RaycastHit hit = new RaycastHit();

			while(checks < 20 && checkAround(ref hit, pos)){
				checks ++;
				pos = new Vector3(Random.Range(-5f,5f),Camera.main.orthographicSize + 1 + Random.Range(0.1f,7),10);
			}
			if(checks == 20){
				Debug.Log("UHOH I FAILED because of " + hit.transform.name);
			}

			
			Instantiate(upgradeStation, transform.position + pos, Quaternion.identity);
			checks = 0;
			while(checks < 20 && checkAround(ref hit, pos)){
				checks ++;
				pos = new Vector3(Random.Range(-5f,5f),Camera.main.orthographicSize + 1 + Random.Range(0f,7f),10);
			}
			if(checks == 20){
				Debug.Log("UHOH I FAILED because of " + hit.transform.name);
			}
			Instantiate(upgradeStation2, transform.position + pos, Quaternion.identity);
		}



		if(treasureChestTimer >= treasureChestDelay && distance < Global.endDistance -100){
			// Random.Range with integers excludes the max, so x is one of -3 to 2 and the first
			// height offset is one of 4 to 9; retries use 30 plus 0 to 8.
			Vector3 pos = new Vector3(Random.Range(-3,3),25 + Random.Range(4,10),10);
			treasureChestTimer=0;
			int checks = 0;

			RaycastHit hit = new RaycastHit();
			while(checks < 20 && checkAround(ref hit, pos)){
				checks ++;
				pos = new Vector3(Random.Range(-3,3),30 + Random.Range(0,9),10);
			}
			if(checks == 20){
				Debug.Log("UHOH I FAILED because of " + hit.transform.name);
			}
			Instantiate(treasureChest,transform.position + pos,Quaternion.identity);
			this.GetComponent<EnemySpawner>().giveKey = true;
		}
		// The level goes up by one every 30 units, so a distance of 95 gives level 3.
		Global.LEVEL = (int)Mathf.Floor(distance / 30);



	}

	void Update(){
		// The distance is this object's own y, read each frame and used by the next physics step.
		distance = transform.position.y;
	}
}

/*
 * Marks a buried treasure at a random x between -4 and 4. During the "EXPLOSION" state it opens
 * once its y lies within the camera's vertical view. The first fixed step back in "PLAY" after
 * opening then runs once and ends it. That step spills 30 to 39 coins, one jewl2 and five jewl,
 * leaves a hole and destroys the marker. The done flag keeps that final step from repeating before
 * the deferred Destroy takes effect.
 */
using UnityEngine;

public class XmarkBehaviour : MonoBehaviour {

	public GameObject smokePuff;

	public GameObject coin;
	
	public GameObject jewl;
	public GameObject jewl2;
	
	public GameObject hole;
	
	public bool open;
	
	public bool done;

	// Use this for initialization
	void Start () {
		transform.SetX(Random.Range(-4f,4f));
	}

	void spawnTreasure(){
		// Integer overload, so 30 to 39 coins.
		float r = Random.Range(30,40);

		for(int i=0;i<r;i++){

			GameObject A = Instantiate(coin, transform.position, Quaternion.Euler(new Vector3(0,180,Random.Range(-90,90))) * Quaternion.LookRotation(Vector3.up)) as GameObject;
			A.GetComponent<CoinBehaviour>().vel = Random.Range(0.35f,0.9f);
		}
		
		// jewl2 and jewl prefabs are expected to carry CoinBehaviour, like coins.
		GameObject B = Instantiate(jewl2, transform.position, Quaternion.Euler(new Vector3(0,180,Random.Range(-90,90))) * Quaternion.LookRotation(Vector3.up)) as GameObject;
			B.GetComponent<CoinBehaviour>().vel = Random.Range(0.35f,0.9f);
		
		for(int i=0;i<5;i++){

			GameObject A = Instantiate(jewl, transform.position, Quaternion.Euler(new Vector3(0,180,Random.Range(-90,90))) * Quaternion.LookRotation(Vector3.up)) as GameObject;
			A.GetComponent<CoinBehaviour>().vel = Random.Range(0.35f,0.9f);
		}
	}
	
	void FixedUpdate(){
		if(Global.GAMESTATE == "EXPLOSION"){
		
			if(!open){
				// orthographicSize is half the view height, so these two checks test that the
				// marker is on screen.
				if(transform.position.y < Camera.main.transform.position.y + Camera.main.orthographicSize){
					if(transform.position.y > Camera.main.transform.position.y - Camera.main.orthographicSize){
						open = true;
					}
				}
			}
		}else if(Global.GAMESTATE == "PLAY" && !done && open){
			done = true;
			spawnTreasure();
			Instantiate(hole, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
	}
}

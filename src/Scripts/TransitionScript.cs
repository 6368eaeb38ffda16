/*
 * Runs a screen transition. The object starts at the camera's x and rises 0.85 units each physics
 * step. When it passes the camera's y it acts once on target: "testSceneDizzy" resets globals,
 * removes the player and reloads that scene, and "UndergroundLevel" turns the current scene into
 * the underground area and removes the transition.
 */
using UnityEngine;

public class TransitionScript : MonoBehaviour {

  private bool go =false;
  public Color undergroundColor;
  public GameObject underGroundFloor, darkness;
  public string target = "testSceneDizzy";

	// Use this for initialization
	void Start () {
    transform.SetZ(-7);
    transform.SetX(Camera.main.transform.position.x);
    Global.GAMESTATE = "TRANSITION";
	}

  void transitionToSecretCoolUndergroundLevelForCoolPeopleOnly(){
    Global.GAMESTATE = "PLAY";
    var shift = 50f;
    GameObject p = GameObject.Find("Player");
    Camera.main.transform.SetY(p.transform.GetY());
    Camera.main.GetComponent<CameraController>().xOffset = shift;
    Camera.main.transform.SetX(shift);
    p.transform.SetX(shift);
    Destroy(GameObject.Find("GroundDetails"));


    Object.Instantiate(underGroundFloor, Camera.main.transform.position + new Vector3(0f, -15, 10), Quaternion.identity);
    GameObject darkness_ = (GameObject)Instantiate(darkness);
    darkness_.GetComponent<AttachTo>().attachTo = p;


    foreach(GameObject o in GameObject.FindGameObjectsWithTag("Enemy")){
      Destroy(o);
    }
    Camera.main.backgroundColor = undergroundColor;
    // The isUnderground guard adds the extra 100 end distance only on the first descent.
    if(!Global.isUnderground){
        Global.endDistance += 100;
        Global.isUnderground = true;
    }
  }

	void FixedUpdate () {
    // The go flag makes the target action fire once; after that, the else branch keeps moving the
    // object up.
    if(transform.position.y > Camera.main.transform.position.y && go == false){
      go = true;
      if(target == "testSceneDizzy"){
        Global.reset();
        Destroy(GameObject.Find("Player"));
        Application.LoadLevel(target);
      }
      if(target == "UndergroundLevel"){
        transitionToSecretCoolUndergroundLevelForCoolPeopleOnly();
        Destroy(gameObject);
      }
    }
    else
      transform.Translate(0, 0.85f, 0, Space.World);
	}
}

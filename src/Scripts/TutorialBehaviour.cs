/*
 * Removes this object during a physics step once the best recorded distance exceeds
 * distanceTillKill, which is 100 by default.
 */
using UnityEngine;

public class TutorialBehaviour : MonoBehaviour {
  public int distanceTillKill = 100;

	// Use this for initialization
	void Start () {
	}
	
	void FixedUpdate () {
    if(Global.bestDistance > distanceTillKill){
      Destroy(gameObject);
    }
	}
}

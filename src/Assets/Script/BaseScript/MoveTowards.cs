/*
 * Moves the object toward destination, which Start takes from goToObject when one is set. When
 * destroyOnDestination is set, it destroys the object once it comes within 0.2 units in x and y.
 */
using UnityEngine;

public class MoveTowards : MonoBehaviour {
	public GameObject goToObject;
	public bool destroyOnDestination;
	public Vector3 destination = new Vector3();
	public int speed = 2;

	void Start () {
		if(goToObject != null){
			destination = goToObject.transform.position;
		}
	}
	
	void FixedUpdate () {
		if(Vector2.Distance(destination,transform.position) < 0.2f){
			if(destroyOnDestination) Destroy(gameObject);
		}
		Vector2 r2 = destination-transform.position;
		if(Mathf.Abs(r2.x) < 0.2f && Mathf.Abs(r2.y) < .2f){
			if(destroyOnDestination) Destroy(gameObject);
		}

		// Takes up to speed steps of at most one unit each per physics step. With speed 2 and
		// destination 3 units away, 1 unit remains after one step.
		for(int i = 0; i < speed;i++){
			transform.Translate(Vector3.ClampMagnitude(destination-transform.position, 1), Space.World);
			if(Vector2.Distance(destination,transform.position) < 0.2f){
				if(destroyOnDestination) Destroy(gameObject);
			}
		}
	}
}

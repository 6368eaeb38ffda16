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
			Destroy(gameObject);
		}
		Vector2 r2 = destination-transform.position;
		if(Mathf.Abs(r2.x) < 0.2f && Mathf.Abs(r2.y) < .2f){
			Destroy(gameObject);
		}

		for(int i = 0; i < speed;i++){
			transform.Translate((destination-transform.position).normalized, Space.World);
			if(Vector2.Distance(destination,transform.position) < 0.2f){
				Destroy(gameObject);
			}
		}
	}
}

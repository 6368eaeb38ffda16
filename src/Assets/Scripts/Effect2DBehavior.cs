using UnityEngine;

public class Effect2DBehavior : MonoBehaviour {
    public Vector2 moveVelocity;
	// Use this for initialization
	void Start () {
	
	}

    public void Kill() {
        Destroy(gameObject);
    }
	
	// Update is called once per frame
	void Update () {
        // moveVelocity is in units per second and applied in local space.
        transform.Translate(moveVelocity * Time.deltaTime);
	}
}

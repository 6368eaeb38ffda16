/*
 * Moves an object by a velocity that friction shrinks on each step, keeps it inside a horizontal
 * band around the camera, and pushes it out of any Walls trigger it overlaps. The hit hooks do
 * nothing here, and overriding them lets a subclass react to each contact side.
 */
using UnityEngine;

public class Moveable : MonoBehaviour {

	public float friction = .6f;
	public Vector2 velocity = new Vector2(0.0f, 0.0f);
    protected float minX;
    protected float maxX;
	public Vector2 maxVelocity = new Vector2 (0.1f, 0.1f);
	public float speed = 0.002f;
	public BoxCollider col;
	public Ray ray = new Ray();
	public bool collision = true;
	protected bool keepInBounds = true;

	// Use this for initialization
	void Awake () {
		col = GetComponent<BoxCollider>();
		// The band is ±6.22 minus half the collider width, so the collider edge stays inside it: a
		// 1-wide collider gives a minX of -5.72 and a maxX of 5.72.
		minX = -6.22f + GetComponent<Collider>().bounds.size.x * .5f;
		maxX = 6.22f - GetComponent<Collider>().bounds.size.x * .5f;
	}

	void Start(){
	}

	protected virtual void hitRight(){

	}
	protected virtual void hitLeft(){

	}
	protected virtual void hitUp(){

	}
	protected virtual void hitDown(){
		
	}
	void checkCollision(Collider collided){
		Vector3 normal  = GetNormalOfHit(collided);
		// The normal points out of the wall face that was hit, so a right-facing normal means this
		// object touched with its left side and is shifted until its min x meets the wall's max x.
		if(normal == Vector3.right){
			hitLeft();
			transform.SetX(transform.position.x + collided.GetComponent<Collider>().bounds.max.x - col.bounds.min.x );
		}
		if(normal == Vector3.left){
			hitRight();
			transform.SetX(transform.position.x + collided.GetComponent<Collider>().bounds.min.x - col.bounds.max.x );
		}
		if(normal == Vector3.down){
			hitUp();
			transform.SetY(transform.position.y + collided.GetComponent<Collider>().bounds.min.y - col.bounds.max.y );
		}
		if(normal == Vector3.up){
			hitDown();
			// Only landing on top clears the vertical speed; the other sides only shift the
			// position.
			velocity.y =0;
			transform.SetY(transform.position.y + collided.GetComponent<Collider>().bounds.max.y - col.bounds.min.y );
		}
	}

	protected void OnTriggerStay(Collider collided){
		if (collided.gameObject.layer == LayerMask.NameToLayer ("Walls")){
			if(collision)checkCollision(collided);

		}
	}
	protected virtual void updateMovement(){
		transform.Translate(new Vector3(velocity.x,velocity.y,0));
		applyFriction();
		// Speeds under 0.001 snap to zero so friction leaves no endless drift; with a friction of
		// .6, a speed of 0.01 drops below the limit after five steps.
		if(Mathf.Abs(velocity.x)  < 0.001)velocity.x = 0;
		if(Mathf.Abs(velocity.y)  < 0.001)velocity.y = 0;
		
		if (keepInBounds){
			if(transform.position.x - Camera.main.transform.position.x <minX){
				transform.SetX(minX + Camera.main.transform.position.x);
				velocity.x=0;
			}
			
			if(transform.position.x - Camera.main.transform.position.x>maxX){
				transform.SetX(maxX + Camera.main.transform.position.x);
				velocity.x=0;
			}
		}
	}

	protected Vector3 GetNormalOfHit(Collider collider) {
		Vector3 position = collider.transform.position;
		Vector3 closestPointPlayer = col.ClosestPointOnBounds(position);
		Vector3 difference = position - closestPointPlayer;
		// The ray start is pulled back half a unit from this collider's nearest point, away from
		// the other collider's position, which gives the ray room to meet that collider's face.
		closestPointPlayer = closestPointPlayer -  difference.normalized * .5f;
		difference = position - closestPointPlayer;

		ray.origin = closestPointPlayer;
		ray.direction = difference.normalized;
		Debug.DrawRay(ray.origin, ray.direction);
		Debug.DrawLine(collider.bounds.center, col.ClosestPointOnBounds(position),Color.yellow);

		// If the two points coincide the difference is zero and Vector3.zero comes back, which
		// matches no side in checkCollision; a missed raycast also leaves hit.normal at zero.
		if (difference.magnitude > 0) {
			RaycastHit hit = new RaycastHit();
			collider.Raycast(ray, out hit, difference.magnitude + 2);
			return hit.normal;
		}
		return Vector3.zero;
	}
	void applyFriction(){
		velocity.x*=friction;
		velocity.y*=friction;
	}

	void Update () {
	}
}

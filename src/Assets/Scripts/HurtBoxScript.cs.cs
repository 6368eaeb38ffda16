/*
 * Damages the player while they stay in this trigger. Each physics contact with a Player-tagged
 * collider calls PlayerScript.Hit with damage and this object's collider, and destroys the parent
 * when killParentOnHit is set. Start takes the MeshCollider if there is one, otherwise the
 * BoxCollider.
 */
using UnityEngine;

public class HurtBoxScript : MonoBehaviour {
	public int damage = 1;
	public bool killParentOnHit = false;
	public bool hurtPlayer = true;
	public bool drawGizmo = true;
    public bool hurtEnemy = false;
    public bool hurtDoodads = false;
    public bool hurtEnvironment = false;
    public Collider col;
	// Use this for initialization
	void Start () {
		if (transform.GetComponent<MeshCollider> ()!=null) {
			col = transform.GetComponent<MeshCollider> ();
		}
		else col = gameObject.GetComponent<BoxCollider> ();
	}

    void Update()
    {
        
    }

	void OnTriggerStay (Collider collided){
		if (collided.CompareTag("Player") && hurtPlayer == true){
			collided.gameObject.GetComponent<PlayerScript>().Hit(damage,col);
			if(killParentOnHit){
				Destroy(transform.parent.gameObject);
			}
		}
	}

    void OnCollisionEnter(Collision _col)
    {
        
    }


	void OnDrawGizmos(){
		if(drawGizmo){Gizmos.color = new Color(1,0,0);}

	}
}

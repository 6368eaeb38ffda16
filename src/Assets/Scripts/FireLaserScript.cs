/*
 * Runs a repeating laser cycle in PLAY, driven by counter growing by speed each fixed step:
 * charge, warning, firing, then reset to 0. Each phase sets its own transform scale. The hurtbox
 * collider is on only while firing, and the owner jitters during the warning. The laser destroys
 * itself once owner is gone.
 */
using UnityEngine;

public class FireLaserScript : MonoBehaviour {

    private float width;
    private float height;
    public float speed = 0.1f;
    private float counter = 5;
    public GameObject hurtbox, owner;
    
    // Use this for initialization
    void Start () {
 
	}

    void FixedUpdate() {
        if (Global.GAMESTATE == "PLAY") {
            counter += speed;
            
            if (owner == null) {
                Destroy(gameObject);
            } else {
                // With speed 0.1, the first charge lasts 40 steps because counter starts at 5.
                // Later cycles last 90 steps for charge, 70 for warning and 140 for firing.
                if (counter < 9) {
                    hurtbox.transform.GetComponent<Collider>().enabled = false;
                    width = 0.1f;
                    height = 0;
                } else if(counter < 16) {
                    width = 0.12f;
                    height = 4f;
                    owner.transform.localPosition = new Vector3(Random.Range(-0.05f, 0.05f), Random.Range(-0.05f, 0.05f), Random.Range(-0.05f, 0.05f));
                } else if (counter < 30) {
                    // height keeps the 4 set during the warning phase.
                    hurtbox.transform.GetComponent<Collider>().enabled = true;
                    width = Random.Range(1.4f, 1.6f);

                    if(owner.GetComponent<SquashAndStretch>() != null) {
                        owner.GetComponent<SquashAndStretch>().amplitude = .1f;
                    }
                } else {
                    counter = 0;
                }
                
                transform.localScale = new Vector3(width, height, 1);
            }
        }
    }
	
}

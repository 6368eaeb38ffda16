/*
 * Makes a shield that orbits an owner while Global.GAMESTATE is "PLAY", or, when free, is picked
 * up by a player into the first empty slot of leftArm, sideAnchor1 and sideAnchor2. With all three
 * slots full, the shields shift one slot toward leftArm and the leftArm one is released, marked
 * dropped until the player's trigger exits. hit() swaps the shield for effect objects and destroys
 * it.
 */
using UnityEngine;
public class ShieldScript : MonoBehaviour
{
    public bool rotateAround;
    public GameObject owner;
    public GameObject hitEffect;
	public GameObject brokenSheild;
    public AudioClip hitSFX, pickUpSFX;
    Matrix4x4 matrix = Matrix4x4.identity;

    float rot = -180; //for rotating around the player
    bool dropped; //let go of for a new shield, kept until the player has left it

    // Use this for initialization
    void Start()
    {
        // One random factor for both x and y keeps the shield's width and height equal; z stays
        // fixed at 5.
        float rand = Random.Range(1.4f, 2.1f);
        transform.localScale = new Vector3(rand, rand, 5);
    }

    public void hit()
    {
        SoundManager.play(hitSFX, 0.5f);

        Instantiate(hitEffect, transform.position, Quaternion.identity);

		// The broken copy takes this shield's scale, so it matches the random size set in Start.
		GameObject temp = Instantiate (brokenSheild, transform.position, Quaternion.identity) as GameObject;
		temp.transform.localScale = transform.localScale;

        Destroy(gameObject);
    }

	// Update is called once per frame
	void Update () {

        if (owner != null && Global.GAMESTATE == "PLAY")
        {
            if (!owner.GetComponent<Collider>().enabled)
            {
                // Clearing owner stops the orbit and, while unparented, makes the shield eligible
                // for pickup in OnTriggerStay.
                owner = null;
            }
            else
            {
                // rot is used as radians, so the angle advances 1.5 radians per second and the
                // shield circles one unit from the owner's position; rot 0 puts it one unit to the
                // owner's right.
                rot += 1.5f * Time.deltaTime;
                transform.position = owner.transform.position + new Vector3(Mathf.Cos(rot), Mathf.Sin(rot), 0);
            }
        } 

        if (transform.parent == null)
            transform.tag = "Untagged";

        // Reset every frame so the shield stays unrotated in world space, whatever its parent's
        // rotation.
        transform.eulerAngles = new Vector3(0,0,0);
	}

    void OnTriggerStay(Collider col)
    {
        // No owner and no parent means a free shield; dropped stops the shield just released from
        // being picked up again while the player still overlaps it.
        if (col.gameObject.name.StartsWith("Player") == true && 
            owner == null && 
            transform.parent == null && !dropped)
        {
            PlayerScript play = col.GetComponent<PlayerScript>();

            if (play.leftArm.transform.childCount == 0)
            {
                SoundManager.play(pickUpSFX, 0.5f);
                transform.parent = play.leftArm.transform;
                transform.position = play.leftArm.transform.position;
                transform.localRotation = Quaternion.identity;
                transform.tag = "Shield";
            }
            else if (play.sideAnchor1.transform.childCount == 0)
            {
                SoundManager.play(pickUpSFX, 0.5f);
                transform.parent = play.sideAnchor1.transform;
                transform.position = play.sideAnchor1.transform.position;
                transform.localRotation = Quaternion.identity;
                transform.tag = "Shield";

            }
            else if (play.sideAnchor2.transform.childCount == 0)
            {
                SoundManager.play(pickUpSFX, 0.5f);
                transform.parent = play.sideAnchor2.transform;
                transform.position = play.sideAnchor2.transform.position;
                transform.localRotation = Quaternion.identity;
                transform.tag = "Shield";

            }
            else
            {
                SoundManager.play(pickUpSFX, 0.5f);
                play.leftArm.transform.GetChild(0).GetComponent<ShieldScript>().dropped = true;
                // Detaching the leftArm shield first leaves the shifted shield as leftArm's only
                // child, so GetChild(0) below returns it.
                play.leftArm.transform.GetChild(0).parent = null;
                play.sideAnchor1.transform.GetChild(0).parent = play.leftArm.transform;
                play.sideAnchor2.transform.GetChild(0).parent = play.sideAnchor1.transform;
                transform.parent = play.sideAnchor2.transform;
                transform.localPosition = Vector3.zero;
                transform.localRotation = Quaternion.identity;

                play.sideAnchor1.transform.GetChild(0).transform.localPosition = Vector3.zero;
                play.sideAnchor1.transform.GetChild(0).transform.localRotation = Quaternion.identity;
                play.leftArm.transform.GetChild(0).transform.localPosition = Vector3.zero;
                play.leftArm.transform.GetChild(0).transform.localRotation = Quaternion.identity;
                transform.tag = "Shield";
            }


           
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.name.StartsWith("Player") == true)
            dropped = false;
    }
}

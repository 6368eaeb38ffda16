/*
 * Plays a timed key-assembly animation. Start sets Global.GAMESTATE to "SPECIALKEY", which halts
 * updates that only run in "PLAY", such as the shield and shooting star ones. It also places the
 * object 3 units in front of the camera with its parts scattered. FixedUpdate steps a tick counter
 * through the phases and finally restores "PLAY", which ends its own work.
 */
using UnityEngine;

public class SpecialKeyScript : MonoBehaviour {

    public GameObject part1, part2, part3;
    public float counter = 0;
    public GameObject player;
    public GameObject lightBeam, key;

	// Use this for initialization
	void Start () {

        Global.GAMESTATE = "SPECIALKEY";
        transform.position = Camera.main.transform.position + Vector3.forward * 3;
        transform.rotation = Quaternion.Euler(0, 0, 0);
        transform.localScale = new Vector3(5, 5, -1);

        part1.transform.localPosition = new Vector3(3, 0, -5);
        part2.transform.localPosition = new Vector3(-2, 1, -5);
        part3.transform.localPosition = new Vector3(1, -3, -5);

        player = GameObject.Find("Player");
	}
	
	// Update is called once per frame
	void FixedUpdate () {

        if (Global.GAMESTATE == "SPECIALKEY")
        {

            // By tick, 0–124 gathers the parts and moves the key's z toward -5, 125–279 turns
            // toward 360 degrees, 280–319 shrinks and moves to the player, and then z is set to 0.
            counter++;

            if (counter < 125)
            {
                // Each tick closes 6% of the remaining gap, so a part 3 units off is 2.82 off
                // after one tick.
                part1.transform.localPosition = Vector3.Lerp(part1.transform.localPosition, new Vector3(-0.1455157f, -0.6211674f, 0), 0.06f);
                part2.transform.localPosition = Vector3.Lerp(part2.transform.localPosition, new Vector3(0.2288213f, -0.4074349f, 0), 0.06f);
                part3.transform.localPosition = Vector3.Lerp(part3.transform.localPosition, new Vector3(-0.234586f, 0.7167291f, 0), 0.06f);

                key.transform.SetZ(Mathf.Lerp(key.transform.GetZ(), -5, 0.1f));
            }
            else if (counter < 280)
            {
                transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, new Vector3(0, 0, 360), 0.08f);
            }
            else if (counter < 320)
            {
                transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(1f, 1f, -1f), 0.02f);
                transform.position = Vector3.Lerp(transform.position, player.transform.position, 0.07f);

                key.transform.SetZ(Mathf.Lerp(key.transform.GetZ(), 0, 0.03f));
            }
            else
            {
                key.transform.SetZ(0);
                Global.GAMESTATE = "PLAY";
            }

            // Five beams 72 degrees apart cover the full 360 degrees, spawned only on the tick
            // where counter equals 125.
            if (counter == 125)
            {
                for (int i = 0; i < 5; i++)
                {
                    Instantiate(lightBeam, transform.position, Quaternion.Euler(0, 0, 72*i));
                }
            }
        }

	}
}

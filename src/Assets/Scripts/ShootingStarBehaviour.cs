/*
 * Moves a shooting star 0.3 units along its local right each physics tick while in "PLAY", drops a
 * sparkle every 11 ticks, destroys itself after 51 ticks, and breaks owned shields it touches.
 */
using UnityEngine;

public class ShootingStarBehaviour : MonoBehaviour
{

    public GameObject sparkle;

    float counter;
    float killCounter;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (Global.GAMESTATE == "PLAY")
        {
            transform.Translate(Vector3.right * 0.3f, Space.Self);

            counter++;
            killCounter++;
            if (counter > 10)
            {
                counter = 0;
                Instantiate(sparkle, transform.position, Quaternion.identity);
            }
            if (killCounter > 50)
            {
                Destroy(gameObject);
            }
        }
    }

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.name.StartsWith ("Shield")) 
		{
			// Shields picked up by a player have no owner, so only orbiting shields are broken.
			if(col.GetComponent<ShieldScript>().owner != null)
			{
				Destroy(col.gameObject);
				col.GetComponent<ShieldScript>().hit();
			}
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}

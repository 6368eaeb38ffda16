/*
 * Recycles a height-marker sign: Kill moves it 50 units up and relabels it with its y value
 * instead of destroying it, and FixedUpdate calls Kill once the sign is 20 units below the camera.
 */
using UnityEngine;

public class SignBehaviour : Hitable
{

    public TextMesh textDisplay;
    Vector3 nextSignPos;
    public bool isQuitting = false;

    // Use this for initialization
    void Start()
    {
        nextSignPos = transform.position + new Vector3(0, 50, 0);

        textDisplay.text = transform.position.y + "m";
    }

    void OnApplicationQuit()
    {
        isQuitting = true;
    }

    override public void Kill()
    {
        // A sign starting at y 50 reads "50m", then moves to 100, reads "100m", and its next
        // target becomes 150.
        transform.position = nextSignPos;

        textDisplay.text = transform.position.y + "m";

        nextSignPos.y += 50;

        hit = false;
        collision = true;
        col.enabled = true;
    }

    void OnDestroy()
    {
        if (!isQuitting)
        {
        }
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        updateMovement();

        if (transform.position.y < Camera.main.transform.position.y - 20)
        {
            Kill();
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}

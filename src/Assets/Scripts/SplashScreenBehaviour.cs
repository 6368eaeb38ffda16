using UnityEngine;

public class SplashScreenBehaviour : MonoBehaviour
{

    public float goTimer = 0;

    // Use this for initialization
	public float size = 8f;
	
	void Start()
	{
		// Half-width = orthographicSize * width / height = size, so the view is always 16 units
		// wide.
		Camera.main.orthographicSize = (float)Screen.height / (float)Screen.width * size;
	}

    // Update is called once per frame
    void FixedUpdate()
    {
        goTimer++;

        // Loads after 101 fixed steps, about 2 s at Unity's default 0.02 s step.
        if (goTimer > 100)
        {
            Application.LoadLevel("testSceneDizzy");
        }
    }
}

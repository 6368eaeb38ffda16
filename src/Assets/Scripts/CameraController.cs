/*
 * Moves the camera according to Global.GAMESTATE. In PLAY it scrolls up at combinedScrollSpeed
 * until it nears Global.endDistance. In menu states it eases toward fixed heights. FixedUpdate
 * recomputes the shared scroll speed from the level and difficulty flags. It also applies a
 * decaying horizontal shake, exposed through Global.sinWave, which starts whenever shakeAmplitude
 * is raised.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
    public static float scrollSpeed = 1.5f;
    public static float combinedScrollSpeed;

    public static float shakeAmplitude = 0f;

    private float wave = 0;

    public GameObject upgradeMenu1, upgradeMenu2;

    public float xOffset;

    private bool cameraSet = false;

	// Use this for initialization
	void Start () {
        setCamera();

        if(Global.GAMESTATE == "INVENTORY") {
            transform.SetY(0);
        }
	}

    void setCamera() {
        // The orthographic size is scaled by height/width so the visible horizontal extent is
        // fixed. In landscape, 2 × (h/w × 10) × aspect gives 20 units. In portrait it gives 13.32
        // units.
        if (Camera.main.aspect > 1) {
            Camera.main.transform.localRotation = Quaternion.Euler(0, 0, 90);
            Camera.main.orthographicSize = (float)Screen.height / Screen.width * 10f;
        } else {
            Camera.main.orthographicSize = (float)Screen.height / Screen.width * 6.66f;
        }
    }

    void LateUpdate() {
      
    }

    void FixedUpdate () {
        // Example: level 10 on hard with neither other flag gives 1.5 + 0.21 + 0.45 = 2.16 units
        // per second.
        combinedScrollSpeed = scrollSpeed + Global.LEVEL * 0.021f + (Global.first ? 0.15f : 0) + 
            (Global.bossKilled ? 0.15f : 0) +
            (Global.isHard ? 0.45f : 0);

        if(!cameraSet) {
           
            cameraSet = true;
        }

        wave += Time.deltaTime;

        Global.sinWave = Mathf.Sin(wave * 30f) * shakeAmplitude;

        // The shake decays geometrically, so about 43% of the amplitude is left after 10 fixed
        // steps.
        shakeAmplitude *= 0.92f;

        transform.SetX(Global.sinWave + xOffset);
    }

	// Update is called once per frame
	void Update () {
        if(Global.GAMESTATE == "PLAY") {
           // Scrolling continues until the camera's y reaches Global.endDistance + 20.
           if(transform.position.y - 20 < Global.endDistance) transform.position += new Vector3(0, combinedScrollSpeed * Time.deltaTime);
        } else if(Global.GAMESTATE == "INVENTORY" || Global.GAMESTATE == "UNLOCKED") {
            // Each frame covers about 3.5 × deltaTime of the remaining distance, which gives an
            // ease-out toward the target.
            transform.position = Vector3.Lerp(transform.position, new Vector3(0, 0, transform.position.z), 3.5f * Time.deltaTime);
        } else if (Global.GAMESTATE == "MAINMENU") {
            transform.position = Vector3.Lerp(transform.position, new Vector3(0, -22, transform.position.z), 3.5f * Time.deltaTime);
            
        }
	}
}

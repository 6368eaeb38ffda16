/*
 * Places the object at viewport position (x, y), one unit in front of the main camera, in both
 * Awake and Start.
 */
using UnityEngine;

public class GUIElement : MonoBehaviour {
    public float x;
    public float y;
	// Use this for initialization
	void Start () {
        transform.position = Camera.main.ViewportToWorldPoint(new Vector3(x, y, 1));
	}

    void Awake() {
        transform.position = Camera.main.ViewportToWorldPoint(new Vector3(x, y, 1));
    }

}

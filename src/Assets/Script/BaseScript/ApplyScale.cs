using UnityEngine;

public class ApplyScale : MonoBehaviour {
	public Vector3 scale;

	public bool always = true;
	// Use this for initialization
	void Start () {
		transform.localScale = scale;
	}
	
	// Update is called once per frame
	void Update () {
		// Reapplied every frame, so any other change to localScale is overridden.
		if(always){
			transform.localScale = scale;
		}
	}
}

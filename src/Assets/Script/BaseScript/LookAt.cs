/*
 * Each physics step, turns the object toward target and then adds RotOffset as Euler degrees. Each
 * ignored axis takes the object's own coordinate, so with ignoreY set it turns only in the
 * horizontal plane.
 */
using UnityEngine;

public class LookAt : MonoBehaviour {
	public Transform target;
	public bool ignoreX;
	public bool ignoreY;
	public bool ignoreZ;
	public Vector3 up = Vector3.up;
	public Vector3 RotOffset = Vector3.zero;
	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
		Vector3 tTempPos = target.transform.position;
		if (ignoreX) tTempPos.x = this.transform.position.x;
		if (ignoreY) tTempPos.y = this.transform.position.y;
		if (ignoreZ) tTempPos.z = this.transform.position.z;
		this.transform.LookAt(tTempPos, up);
		this.transform.Rotate(RotOffset);
	}

	void Update () {
	}
}

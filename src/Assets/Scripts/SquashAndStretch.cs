/*
 * Wobbles the object by scaling x one way and y the other along a sine from the scale saved at
 * Start, while the amplitude shrinks by fallOff each fixed step.
 */
using UnityEngine;

public class SquashAndStretch : MonoBehaviour {
	public float amplitude;
	public float frequency = 1;
	public float rate = 0.1f;
	public float fallOff = 0.9f;
	private float phase;
	private Vector3 startScale;

	void Start () {
		startScale = transform.localScale;
	}

	void FixedUpdate () {
		float sin = Mathf.Sin(phase);
		transform.localScale = new Vector3(startScale.x * (1 + amplitude * sin), startScale.y * (1 - amplitude * sin), startScale.z);
		phase += rate * frequency * Mathf.PI * 2;
		amplitude *= fallOff;
	}
}

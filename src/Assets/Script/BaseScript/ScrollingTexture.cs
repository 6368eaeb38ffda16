using UnityEngine;

public class ScrollingTexture : MonoBehaviour
{
	
	// Scroll main texture based on time
	
	public float speed = 1.0f;
	public Vector2 offset = new Vector2(1.0f, 0.0f);
	Vector2 scroll = new Vector2();
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Frame-rate independent: offset (1,0) at speed 1 scrolls one texture width per second.
		scroll += offset*Time.deltaTime*speed;
		GetComponent<Renderer>().material.SetTextureOffset("_MainTex", scroll);
	}
}

using UnityEngine;

public class BrokenHeartBehavior : MonoBehaviour {

	SpriteRenderer spriteRenderer;

	float alpha = 1f;

	// Use this for initialization
	void Start () {
		spriteRenderer = GetComponent<SpriteRenderer>();
	}
	
	void FixedUpdate () {
		transform.localScale = transform.localScale + new Vector3(0.16f,0.16f,0.16f);
		// Grows 0.16 and fades 0.009 per step, so it is removed after about 110 steps.
		alpha -= 0.009f;
		spriteRenderer.color = new Color(1f,1f,1f,alpha);
		
		if(alpha < 0.01f){
			Destroy(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

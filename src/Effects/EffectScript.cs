using UnityEngine;

public class EffectScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Public so another component can remove this effect object.
	/// </summary>
	public void kill(){
		Destroy(gameObject);
	}
}

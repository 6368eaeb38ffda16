/*
 * Recycles a ground decoration once it falls 8 units below the camera's view. It jumps ahead by
 * the view height plus 20, with a random mesh, x position and scale. A 180 degree turn about z
 * adds further variety.
 */
using UnityEngine;

public class GroundBlobsScript : MonoBehaviour 
{
	public Mesh[] meshes;

    // Use this for initialization
    void Start()
    {
    }
	
	void FixedUpdate () {
		if(transform.position.y + 8 < Camera.main.transform.position.y - Camera.main.orthographicSize){
			
			// orthographicSize is half the view height, so doubling it moves the blob a whole
			// screen plus 20 units up.
			transform.SetY(transform.position.y + (Camera.main.orthographicSize * 2) + 20);
			
			int random = Random.Range(0,meshes.Length);
			
			GetComponent<MeshFilter>().sharedMesh = meshes[random];
			
			transform.SetX(Random.Range(-5f,5f));
			
			transform.localScale = Vector3.one * Random.Range(2.8f,3.2f);
			
			transform.Rotate(0,0,180f,Space.World);
		}
	}
	
}

/*
 * Stretches the object along x by Global.LengthLevel, always added to the scale captured in Start,
 * so the growth does not compound between steps.
 */
using UnityEngine;

public class HandleScript : MonoBehaviour
{
    public Vector3 startingScale;
    // Use this for initialization
    void Start()
    {
        startingScale = new Vector3(transform.localScale.x, transform.localScale.y , transform.localScale.z);
    }

    void FixedUpdate()
    {
        transform.localScale = startingScale + new Vector3(Global.LengthLevel,0,0);
       
    }
    void Update()
    {
    }
}

/*
 * Recycles a decoration sprite: once it is more than one unit below the camera's lower edge, it
 * jumps up by the view height plus 3 and gets a random sprite and a random x between -5 and 5.
 */
using UnityEngine;

public class GroundDoodadsScript : MonoBehaviour
{
    public Sprite[] sprites;
    // Use this for initialization
    void Start()
    {

    }

    void FixedUpdate()
    {

        if (transform.position.y + 1.0f < Camera.main.transform.position.y - Camera.main.orthographicSize)
        {
            transform.SetY(transform.position.y + Camera.main.orthographicSize * 2 + 3);
            int index = Random.Range(0, sprites.Length);
            GetComponent<SpriteRenderer>().sprite = sprites[index];
            transform.SetX(Random.Range(-5.0f, 5.0f));
        }
    }
}

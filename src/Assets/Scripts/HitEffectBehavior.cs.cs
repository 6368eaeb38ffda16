/*
 * A short-lived hit flash with a random z rotation. Its timer grows by 4 per physics step, so it
 * is at 0.8 scale from the third step and 1.4 from the sixth, and it is destroyed on the eighth.
 */
using UnityEngine;

public class HitEffectBehavior : MonoBehaviour
{
    private int timer = 0;
    // Use this for initialization
    void Start()
    {
        transform.Rotate(0, 0, Random.Range(0,360));
    }

    void FixedUpdate()
    {
        timer += 4;
        if (timer > 30)
        {
            Destroy(gameObject);
        }
        else if (timer > 20)
        {
            transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
        }
        else if (timer > 10)
        {
            transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }
    }
    void Update () {
	}
}

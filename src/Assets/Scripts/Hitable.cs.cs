/*
 * Lets an object be knocked away by a player weapon. During PLAY, a trigger contact with a
 * PlayerWeapon-tagged collider whose WeaponScript hitTimer is at most 0 launches the object away
 * from the weapon and spawns a hit effect at the nearest point on this collider. After that, each
 * PLAY physics step pushes it further and leaves a smoke puff. It is killed once it is 10 units
 * left or right of the camera or 8.5 above it.
 */
using UnityEngine;

public class Hitable : Moveable {
    public bool hit = false;
    public GameObject smokePuff;
    public GameObject hitEffect;
    public float launchAngle;
    public AudioClip hitSFX;
	// Use this for initialization
	void Start () {
	
	}
	
    /// <summary>
    /// Disabling the collider and setting hit stop further weapon contacts from launching the
    /// object again. minX and maxX set the 10-unit horizontal limits that updateMovement checks.
    /// </summary>
    public virtual void launch()
    {
        SoundManager.play(hitSFX, 0.5f, 1);
        collision = false;
        if (col)
        {
            col.enabled = false;
        }
        minX = -10;
        maxX = 10;
        hit = true;
    }
    public virtual void Kill()
    {
        Destroy(gameObject);
    }

	void FixedUpdate () {
        updateMovement();
	}

    protected override void updateMovement()
    {
        if (Global.GAMESTATE == "PLAY")
        {
            base.updateMovement();
            if (hit == true)
            {
                // The 0.75 push is added every step, so speed keeps building along launchAngle.
                velocity += new Vector2(Mathf.Cos(launchAngle) * 0.75f, Mathf.Sin(launchAngle) * 0.75f);
                GameObject smoke = Instantiate(smokePuff, transform.position, Quaternion.identity) as GameObject;
                smoke.GetComponent<SmokeEffect>().speed = 0;
                smoke.GetComponent<SmokeEffect>().scale = 0.3f;
                if (transform.GetX() - Camera.main.transform.position.x <= minX || transform.GetX() - Camera.main.transform.position.x >= maxX || transform.GetY() > Camera.main.transform.position.y+8.5f)
                {
                    Kill();
                }
            }
        }
    }
    void OnTriggerEnter(Collider _col)
    {
        if (_col.CompareTag("PlayerWeapon"))
        {
            if (!hit)
            {
                if (Global.GAMESTATE == "PLAY")
                {
                    if (_col.GetComponent<WeaponScript>().hitTimer <= 0)
                    {
                        if (Global.GAMESTATE == "PLAY")
                        {
                            // Atan2 gives the angle in radians from the weapon's bounds centre to
                            // this object. A weapon directly to the left gives 0, which pushes the
                            // object right.
                            launchAngle = Mathf.Atan2(transform.position.y - _col.bounds.center.y, transform.position.x - _col.bounds.center.x);
                            launch();

                
                            Instantiate(hitEffect, GetComponent<Collider>().ClosestPointOnBounds(_col.transform.position), Quaternion.identity);
                        }
                    }
                }
            }
        }
    }
    void Update () {
	}
}

/*
 * Drives the player character. Holding Fire1 builds charge, and releasing it launches the player
 * along the weapon's right axis; while idle and still, the arms and anchors spin around the body.
 * The player owns the heart list, which the HUD shares by reference. It also handles hits with an
 * invulnerability blink, footprints and smoke scaled by distance moved, wall raycasts before each
 * movement step, and death when falling too far below the camera. Death and reaching Home both
 * record the score through submitHighscore and save. The object persists across scene loads and
 * returns to the origin after each load.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PlayerScript : Moveable
{
	public GameObject weapon;
	public GameObject body;
	public GameObject head;
	public GameObject rightArm;
	public GameObject leftArm;
	public GameObject sideAnchor1;
	public GameObject sideAnchor2;
	public float charge = 1;
	public float hitTimer;
	private float hitTime;
	private float stunTime;
	
	public List<int> health;
	private float squashStretch;
    private float sinWave;
    private float wave;
    public HudScript hud;
	
	private float movedAmount;
	
	public GameObject footPrints;
	public GameObject footPrintsB;
	private bool charging;
	private float spinWaitTime;
	
	public GameObject specialKey;
	public GameObject starHitEffect;
	
	public GameObject textPopup;
	
	public AudioClip[] hurtSFXs;
	public AudioClip[] startSFXs;
	
	public AudioClip attackSFX;
	public AudioClip hitSFX;
	public AudioClip loseSFX;
	
	//Raycast
	
	public LayerMask walls;
	private RaycastHit hit;
	
	/// <summary>
	/// hitTime is the invulnerability length in fixed steps. The player starts with three hearts of
	/// type 1.
	/// </summary>
	public PlayerScript()
	{
		hitTime = 90;
		stunTime = 15;
		health = new List<int> { 1,1,1 };
		squashStretch = 0.1f;
		
	}
	
	void Start () {
		hud = GameObject.Find("Hud").GetComponent<HudScript>();
		// The HUD gets the same List instance, so every Add or RemoveAt here shows up there after
		// updateHearts.
		hud.hearts = health;
		hud.updateHearts(false);
        DontDestroyOnLoad (gameObject);
	}

	
	public void Go()
	{
		
		playSfxFromArray(startSFXs);
	}
	
	
	void OnLevelWasLoaded()
	{
		transform.position = Vector3.zero;
	}
	
	public void addHearts(int amount, int heartType = 1)
	{
		for(int i = 0; i < amount; ++i)
		{
			health.Add(heartType);
		}
		hud.updateHearts (false);
	}
	
	public GameObject textPop(string text)
	{
		GameObject tmpTextPopup = Instantiate(textPopup, transform.position + Vector3.up +Vector3.back, Quaternion.identity) as GameObject;
		tmpTextPopup.GetComponent<TextPopupScript>().text = text;
		return tmpTextPopup;
	}
	
	/// <summary>
	/// The integer Random.Range excludes its upper bound, so the index runs from 0 to Length-1.
	/// </summary>
	private void playSfxFromArray(AudioClip[] sfxArray)
	{
		int arrayLength = sfxArray.Length;
		int chooseNum = UnityEngine.Random.Range(0, arrayLength);
		SoundManager.play(sfxArray[chooseNum], 0.5f, 1);
	}
	
	public void Hit(int damage, Collider collider = null)
	{
		// Hits are ignored during invulnerability or outside PLAY. Each damage point removes the
		// last heart, and Die is called once the list is empty. Die sets DEAD on its first call,
		// so later loop passes do nothing there.
		if(hitTimer <=0 && Global.GAMESTATE == "PLAY")
		{

		for(int i=0;i<damage;i++)
		{
			if( health.Count > 0) 
			{
				playSfxFromArray(hurtSFXs);
				SoundManager.play(hitSFX, 0.3f, 1);
				health.RemoveAt(health.Count-1);
			}
			if(health.Count <= 0)
			Die();
			CameraController.shakeAmplitude = 0.5f;
		}
		hitTimer = hitTime;
		Global.notHitTimer = 0;
		
		hud.updateHearts(true);
		
		Debug.Log(collider);
		
		
		// Spawns eight star effects, one for each direction from 0° to 315° in 45° steps.
		for(int i=0;i<360;i+=45)
		{
			GameObject newStarHitEffect = Instantiate(starHitEffect,transform.position, Quaternion.identity) as GameObject;
			newStarHitEffect.GetComponent<StarEffectScript>().dir = i;
		}
		
		
		// Knockback points away from the collider's centre and is normalized to length 0.25. For
		// example, a player at (2,0) and a collider centre at (0,0) give a velocity of (0.25,0).
		if(collider != null)
		{
			velocity = Vector2.zero;
			velocity.x +=  transform.GetX() - collider.bounds.center.x;
			velocity.y +=  transform.GetY() - collider.bounds.center.y;
			velocity.Normalize();
			velocity.x *= .25f;
			velocity.y *= .25f;
		}
		
		}
		

	}
	
	
	void FixedUpdate () {
		
		if(Global.GAMESTATE == "PLAY") 
		{
			// hitTimer counts down once per fixed step. Body and head toggle visibility whenever
			// it is a multiple of 7, and both are forced visible once it reaches 0.
			if( hitTimer > 0)
			{
				hitTimer--;
				if((hitTimer%7) == 0)
				{
					body.gameObject.active = (body.gameObject.active == true)?false:true;
					head.gameObject.active = (head.gameObject.active == true)?false:true;
				}
			}
			else
			{
				body.gameObject.active = true;
				head.gameObject.active = true;
			}
			
			// Distance is measured as |vx|+|vy| per step. Past 1.3, 1.4 is subtracted, which
			// carries the remainder forward. At 0.25 per step, the sum reaches 1.5 after 6 steps,
			// leaves 0.1 and spawns one puff.
			movedAmount += Mathf.Abs(velocity.x) + Mathf.Abs(velocity.y);
			
			if(movedAmount > 1.3f)
			{
				movedAmount-=1.4f;
				if( !Global.isUnderground && Global.isQuality) 
				{
					Instantiate ( footPrints , transform.position + new Vector3 (0, -0.4f,0), Quaternion.LookRotation( weapon.transform.forward , weapon.transform.up));
				}
				
				GameObject newSmoke = Instantiate (GetComponent<Effects>().smokePuff, transform.position ,Quaternion.identity) as GameObject;
				newSmoke.GetComponent<SmokeEffect>().speed = 0;
				newSmoke.GetComponent<SmokeEffect>().scale = 0.3f;
			}
			
			
			// The ray covers one step of movement on the walls layer. A hit zeroes velocity before
			// updateMovement can carry the player through the wall.
			if (Physics.Raycast(transform.position, velocity, out hit, velocity.magnitude, walls ))
			{
				velocity = Vector2.zero;
				print("hit wall");
			}
			
			updateMovement();
			
			
			float topScreen = Camera.main.ScreenToWorldPoint(new Vector3 (0,Screen.height,0)).y;
			if(transform.position.y > topScreen)
			{
				transform.SetY( topScreen);
				velocity.y = 0;
			}

		}
		
	}
	
	public void Die()
	{
		if(Global.GAMESTATE == "PLAY") 
		{
		for(int i=0;i<8;i++)
		{	
			GameObject newSmoke = Instantiate (GetComponent<Effects>().smokePuff, transform.position ,Quaternion.identity) as GameObject;
			newSmoke.GetComponent<SmokeEffect>().dir = i * 45;
			newSmoke.GetComponent<SmokeEffect>().scale = .8f;
		}
		
		submitHighscore();
		
		// The death position and score are stored and saved before GAMESTATE becomes DEAD, which
		// stops the PLAY logic. The body is then moved 100 units down.
		Global.DeathPos = gameObject.transform.position;
		Global.previousScore = Global.XP;
		Global.save();
		
		Global.GAMESTATE = "DEAD";

		transform.SetY(transform.position.y - 100);
		SoundManager.play(loseSFX, 0.5f, 1);
		}

	}
	
	
	
	public void submitHighscore()
	{
		// The table is searched from the top for the first entry the score strictly beats. Lower
		// entries, including names, shift down one place and the last one falls off.
		// HighscorePosition is 1-based and stays 0 when the score doesn't place. For example, a
		// score of 40 into [50,30,10] gives [50,40,30] and position 2.
		Global.SCORE = Global.XP + (int)Mathf.Round(Global.DISTANCE) ;
		
		Global.HighscorePosition = 0;
		    			
		for(int i = 0; i < Global.highscores.Length; ++i)
		{
		// achievements		
			if(Global.SCORE > Global.highscores[i])
			{
					for(int j = Global.highscores.Length -1; j > i; --j)
					{
						Global.highscores[j] = Global.highscores[j-1];
						Global.highscoreNames[j] = Global.highscoreNames[j-1];
					}
					Global.highscores[i] = Global.SCORE;

						Global.highscoreNames[i] = Global.name;

					if(i == 0) Global.first = true;
					if(i == 1) Global.second = true;
					if(i == 2) Global.third = true;
                    Global.HighscorePosition = i + 1;
					break;
			}
		}

		
		// The raw distance is compared, but the rounded value is what gets stored.
		if(Global.DISTANCE > Global.bestDistance)
			Global.bestDistance = Mathf.RoundToInt(Global.DISTANCE); 
		if(Global.SCORE > Global.bestScore) 
			Global.bestScore = Global.SCORE;
		
		Global.totalKills += Global.kills;
		Global.totalGoldKills += Global.goldKills;

		Global.totalDistance += Mathf.RoundToInt(Global.DISTANCE); 

		if(Global.SCORE > 0) Global.PlayerXPTween = Global.PlayerXP + Global.SCORE;
		
	}
	
	
	
	
	void LateUpdate()
	{
		// Falling more than 1.6 units below the camera's bottom edge kills the player. When
		// Global.end is set, the player is held on that line instead.
		if(Camera.main.transform.position.y - transform.position.y > Camera.main.orthographicSize+ 1.6f)
		{
			if(!Global.end)
			{
				Die();
			}
			else
			{
				transform.SetY(Camera.main.transform.position.y - Camera.main.orthographicSize - 1.6f);
				velocity.y = 0;
			}
		}
		if(hud != null)
		{
			// In the listed menu states the XP text is cleared and the HUD deactivated. Every
			// other state reactivates the HUD.
			if(Global.GAMESTATE == "INVENTORY" || Global.GAMESTATE == "UNLOCKED" || Global.GAMESTATE == "OPTIONS" || Global.GAMESTATE == "STATS")
			{
				hud.XPdisplay.GetComponent<SpriteFont>().SetText("");
				hud.gameObject.active = false;
			}
			else if(Global.GAMESTATE == "QUESTLOG")
			{
				hud.XPdisplay.GetComponent<SpriteFont>().SetText("");
				hud.gameObject.active = false;
			}
			else if(Global.GAMESTATE == "HIGHSCORES")
			{
				hud.XPdisplay.GetComponent<SpriteFont>().SetText("");
				hud.gameObject.active = false;
			}
			else if(Global.GAMESTATE == "MAINMENU")
			{
				hud.XPdisplay.GetComponent<SpriteFont>().SetText("");
				hud.gameObject.active = false;
			}
			else
			{
				hud.gameObject.active = true;
			}
		}
		
	}
	
	void OnTriggerEnter(Collider col)
    {
		if(col.gameObject.name.StartsWith("Home") && Global.GAMESTATE == "PLAY")
		{
			Global.gotHome = true; 
			Global.numberOfTimesHome++;
			submitHighscore();
			
			Global.GAMESTATE = "HOME";
			Global.save();
		}
	}
	
  	/// <summary>
  	/// Arms and anchors orbit the player's position about the z axis. Head and body spin in place
  	/// about the player's up axis with the opposite sign.
  	/// </summary>
  	public void rotate(float amount)
	{
		leftArm.transform.RotateAround(transform.position, Vector3.forward, (amount));
		rightArm.transform.RotateAround(transform.position, Vector3.forward, (amount));
		sideAnchor1.transform.RotateAround(transform.position, Vector3.forward, (amount));
		sideAnchor2.transform.RotateAround(transform.position, Vector3.forward, (amount));
		head.transform.Rotate(transform.up*-amount);
		body.transform.Rotate(transform.up*-amount);
	}
	
    void Update()
    {
		if(Global.GAMESTATE == "PLAY")
		{
			Global.notHitTimer += 1* Time.deltaTime;
						
			Global.DISTANCE =  transform.GetY();
			
			// charge starts at 1 and grows by one per second held, so half a second gives 1.5 and
			// a launch 1.5 times as fast.
			if(Input.GetButton("Fire1"))
			{
				charging = true;
				sinWave = Mathf.Sin(wave * 180);
		        wave += Time.deltaTime*.03f;
				body.transform.localScale = new Vector3(1.3f + squashStretch * sinWave, 0.7f + (-squashStretch) * sinWave , 1);
				charge += Time.deltaTime;
			}
			else if(!Input.GetButtonUp("Fire1")) // idle
			{

			// The spin delay counts down only while the player is nearly still (|vx|+|vy| below
			// 0.1). After a launch at SpeedLevel 0, 205/340 works out to about 0.6 s of standing
			// still before spinning resumes.
			if( Mathf.Abs(velocity.x) + Mathf.Abs(velocity.y) < .1f)
			{
			spinWaitTime -= 340 * Time.deltaTime;
			}		
				
			if(spinWaitTime <= 0)
			{
				rotate ( (300 + Global.SpinLevel)  * Time.deltaTime);			
			}
				sinWave = Mathf.Sin(wave * 180);
		        wave += Time.deltaTime*.02f;
				body.transform.localScale = new Vector3(1 + squashStretch * sinWave, 1 + (-squashStretch) * sinWave , 1);
				
			}
		
		
		
			head.transform.SetY(transform.position.y - (squashStretch * sinWave) );
			
			// let go of spin
			if(Input.GetButtonUp("Fire1"))
			{
				if(charging == true)
				{
					
					SoundManager.play(attackSFX, 0.3f, UnityEngine.Random.Range(.8f, 1.3f));
					velocity = new Vector3(weapon.transform.right.x*charge*(speed+Global.SpeedLevel),weapon.transform.right.y*charge*(speed+Global.SpeedLevel));
					spinWaitTime = 205 - Global.SpeedLevel * 200;
				}
				
				charging=false;
				charge = 1;
			}
		}
		else
		{
			charging = false;
		}
		
		// On death the head drops 0.75 units and is flipped upside down by a y scale of -1.
		if(Global.GAMESTATE == "DEAD")
		{
			head.transform.SetY( transform.position.y -.75f- (squashStretch * sinWave) );
			head.transform.localScale = new Vector3(transform.localScale.x , -1 , transform.localScale.z);
		}
		else if(Global.GAMESTATE == "EXPLOSION")
		{
			velocity = Vector3.zero;
		}
	}
	
}

/*
 * During PLAY, each Fire1 release while the weapon's hitTimer is at or below zero spawns a kunai
 * at the centre of the weapon's collider with the weapon's rotation. The kunai's x and y scale are
 * one plus the Global length and width levels divided by the weapon's starting scale, and its z
 * scale stays at 1.
 */
using UnityEngine;

public class KunaiThrower : MonoBehaviour {

	public PlayerScript player;
	public GameObject kunai;

	// Use this for initialization
	void Start () {
		player = GameObject.Find("Player").GetComponent<PlayerScript>();
	}
	
	// Update is called once per frame
	void Update () {
		if (Global.GAMESTATE == "PLAY" && Input.GetButtonUp("Fire1") && player.weapon.GetComponent<WeaponScript>().hitTimer <= 0) {
			GameObject go = (GameObject)Instantiate (kunai, player.weapon.GetComponent<Collider> ().bounds.center, player.weapon.transform.rotation);
			go.transform.localScale = Vector3.one + new Vector3(Global.LengthLevel / player.weapon.GetComponent<WeaponScript>().startingScale.x, Global.WidthLevel / player.weapon.GetComponent<WeaponScript>().startingScale.y);
		}
	}
}

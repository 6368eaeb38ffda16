/*
 * Keeps the menu music muted to match the music setting and fades it out during play.
 */
using UnityEngine;

public class MusicController : MonoBehaviour {

	public AudioSource menuMusic;

	void Start () {
		menuMusic.mute = !Global.isMusic;
	}

	void Update () {
		menuMusic.mute = !Global.isMusic;

		if(Global.GAMESTATE == "PLAY"){
			menuMusic.volume = Mathf.Lerp(menuMusic.volume, 0, Time.deltaTime*3);
		}
	}
}

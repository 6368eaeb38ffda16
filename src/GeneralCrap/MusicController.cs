using UnityEngine;

public class MusicController : MonoBehaviour {

	public AudioSource menuMusic;

	void Start () {
		if(!Global.isMusic){
			menuMusic.volume = 0;
		}
	}

	void Update () {
		if(!Global.isMusic){
			menuMusic.volume = 0;
		}

		if(Global.GAMESTATE == "PLAY"){
			menuMusic.volume = Mathf.Lerp(menuMusic.volume, 0, Time.deltaTime*3);
		}
	}
}

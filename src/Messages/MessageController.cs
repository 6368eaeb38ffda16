/*
 * Shows the end-of-run panel. While the state is DEAD, HOME or WIN it fills in the distance, bones
 * and score, slides in over the camera, and grows the highscore and continue buttons once the XP
 * tween has caught up. In other states it clears its text and slides back off to the left. Clicks
 * on the buttons switch to the highscore screen, or start a transition and remove the ad; Start
 * needs an object named AdObject in the scene.
 */
using UnityEngine;

public class MessageController : MonoBehaviour {

	public TextMesh text;
	public TextMesh distanceText;
	public GameObject distanceObject;
	public GameObject shadowBox;
	public GameObject finalScoreObject;
	public GameObject highscoreScreen;
	public GameObject transition;
	public GameObject highScoreButton;
	public GameObject continueButton;
	public GameObject xpBar;
	private TextMesh finalScoreText;
	public bool IN = false;
	public string message = string.Empty;
	private GameObject _highscoreScreen;
	private GameObject adObject;

	public bool leveling = true;

	Vector2 buttonScale;



	// Use this for initialization
	void Start () {
		text = this.gameObject.GetComponent<TextMesh>();
		distanceText = distanceObject.GetComponent<TextMesh>();
		finalScoreText = finalScoreObject.GetComponent<TextMesh>();
		text.text = message;
		// The panel starts 40 units left of the camera, the same resting spot Update returns it to
		// when IN is false.
		transform.SetX(-40 + Camera.main.transform.position.x);
		adObject = GameObject.Find("AdObject");
		adObject.GetComponent<AdCrap>().showAd();
		
	}
	
	public void reset(){
		Instantiate(transition, transform.position - new Vector3(0,35,-9.55f), Quaternion.Euler(0,90,270));
		adObject.GetComponent<AdCrap>().Destroy();
	}


	void FixedUpdate () {

		if(Global.GAMESTATE == "DEAD" || Global.GAMESTATE == "HOME" || Global.GAMESTATE == "WIN"){
			// The highscore screen is created once and kept in _highscoreScreen.
			if(_highscoreScreen == null){
				_highscoreScreen = Instantiate(highscoreScreen) as GameObject;
			}
			shadowBox.GetComponent<MeshRenderer>().enabled = true;
			// An empty message is replaced by the state name, so the text shows DEAD, HOME or WIN.
			if(message == string.Empty) message = Global.GAMESTATE;
			distanceText.text = "DISTANCE: " + Mathf.Round(Global.DISTANCE).ToString() + "\nBONES: " + Global.XP.ToString();
			finalScoreText.text = "SCORE: " + Global.SCORE.ToString();
			IN = true;

			// The buttons stay at zero scale until PlayerXP equals PlayerXPTween. After that they
			// grow by .6 per fixed step and reach 22 after about 37 steps, while the XP bar moves
			// to 1.7 above the screen's bottom edge.
			if(leveling){
				buttonScale = new Vector2(0,0);
				if(Global.PlayerXP == Global.PlayerXPTween){
					leveling = false;
				}
			}else{
				buttonScale.x = MoreMath.lerp(buttonScale.x, 22 ,0.6f);
				buttonScale.y = MoreMath.lerp(buttonScale.y, 22, 0.6f);


				xpBar.transform.SetY(MoreMath.lerp(xpBar.transform.position.y, Camera.main.transform.position.y - Camera.main.orthographicSize + 1.7f, 0.6f));
			}
			highScoreButton.transform.localScale = buttonScale;
			continueButton.transform.localScale = buttonScale;






		}else{
			message = string.Empty;
			distanceText.text = string.Empty;
			shadowBox.GetComponent<MeshRenderer>().enabled = false;
			IN = false;
		}
		text.text = message;

	}
	void Update () {
		if(IN){
			transform.position = Vector3.Lerp(transform.position, new Vector3(Camera.main.transform.position.x,transform.position.y,transform.position.z), 8.2f * Time.deltaTime);
			// Clicks count only once the panel is within 1 unit left of the camera's x.
			if(  transform.position.x - Camera.main.transform.position.x> -1){
				if(Input.GetButtonUp("Fire1")){
					RaycastHit hit = new RaycastHit(); 
					Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					if(Physics.Raycast(ray,out hit)){
						if(hit.transform.name.EndsWith("Highscores")){
							Global.PREVIOUSGAMESTATE = Global.GAMESTATE;
							Global.GAMESTATE = "HIGHSCORES";
							Debug.Log("highscores");
							GameObject.Find("AdObject").GetComponent<AdCrap>().hideAd();

						}
						if(hit.transform.name.EndsWith("Continue")){
							reset();
						}
					}
				}
			}

		}else{
			transform.position = Vector3.Lerp(transform.position, new Vector3(-40 + Camera.main.transform.position.x,transform.position.y,transform.position.z), 8.2f * Time.deltaTime);
		}

	}
}

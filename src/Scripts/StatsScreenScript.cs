/*
 * Shows a stats panel that slides in from the right while the global state is "STATS", and slides
 * out and removes itself once any other state is set. Start fills the text with eight saved
 * totals, one per line, and records the prior state. FixedUpdate moves and resizes the panels on
 * each physics step according to the state. Update watches for a released click on the exit button
 * and restores the recorded state, which sends FixedUpdate down the exit path.
 */
using UnityEngine;

public class StatsScreenScript : MonoBehaviour {

  public GameObject inputField, exitButton, textObject, rankObject;
  UnityEngine.UI.Text text, nametext;
	// Use this for initialization
	void Start () {
    transform.SetX(20);
    text = textObject.GetComponent<UnityEngine.UI.Text>();
    nametext = rankObject.GetComponent<UnityEngine.UI.Text>();

    // Saved before switching so that the exit click can return to whichever screen opened the
    // stats.
    Global.PREVIOUSGAMESTATE = Global.GAMESTATE;
    Global.GAMESTATE = "STATS";
    text.text = Global.numberOfRuns.ToString() + "\n" + Global.numberOfTimesHome.ToString() + "\n"+ 
    Global.bestDistance.ToString() + "\n"+ 
    Global.bestScore.ToString() + "\n"+ 
    Global.totalKills.ToString() + "\n"+ 
    Global.totalGoldKills.ToString() + "\n"+ 
    Global.totalBones.ToString() + "\n"+ 
    Global.totalDistance.ToString() ;
	}
	
	void FixedUpdate () {

    if(Global.GAMESTATE == "STATS"){
      // Panels grow only once the screen is within one unit of the camera x. Each step closes 20%
      // of the gap, so an inputField height of 80 becomes 80 + 0.2 × (360 − 80) = 136.
      if(transform.position.x < 1f + Camera.main.transform.position.x){
        inputField.GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(inputField.GetComponent<RectTransform>().sizeDelta, new Vector2(300, 360), 0.2f);
        RectTransform t = textObject.GetComponent<RectTransform>();
        Vector2 new_size = Vector2.Lerp(textObject.GetComponent<RectTransform>().sizeDelta, new Vector2(800, 1200), 0.2f);
        rankObject.GetComponent<RectTransform>().sizeDelta = new_size;
        t.sizeDelta = new_size;

      }
      if(transform.position.x > 0 + Camera.main.transform.position.x){
        transform.SetX(transform.position.x - 1.2f);

      }
            // Clamps the 1.2-per-step slide so it stops at the camera x instead of overshooting.
            if(transform.position.x < 0 + Camera.main.transform.position.x){
        transform.SetX(0 + Camera.main.transform.position.x);
      }

      transform.SetY(Camera.main.transform.GetY());
    }
    else{
        inputField.GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(inputField.GetComponent<RectTransform>().sizeDelta, new Vector2(340, 80), 0.2f);
        RectTransform t = textObject.GetComponent<RectTransform>();
        Vector2 new_size = Vector2.Lerp(textObject.GetComponent<RectTransform>().sizeDelta, new Vector2(800, 80), 0.2f);
        rankObject.GetComponent<RectTransform>().sizeDelta = new_size;
        t.sizeDelta = new_size;

        // Slides right 0.8 per step, and the panel is destroyed once it is 14 units right of the
        // camera.
        if(transform.position.x < 14 + Camera.main.transform.position.x){
          transform.SetX(transform.position.x + 0.8f);
        }
        else{
          Destroy(this.gameObject);
        }
    }

	}

  void Update(){
    if(Global.GAMESTATE == "STATS"){
        if(Input.GetButtonUp("Fire1")){
          RaycastHit hit;
          Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
          if (Physics.Raycast(ray, out hit)) {
            if(hit.transform.gameObject == exitButton){
              Global.GAMESTATE = Global.PREVIOUSGAMESTATE;
            }
          }
      }
    }
  }
}

/*
 * Shows a floating text label that pops in, rises 0.02 units each physics step, blinks, shrinks
 * and removes itself after 140 steps. The text must be set before Start copies it into the
 * TextMesh.
 */
using UnityEngine;

public class TextPopupScript : MonoBehaviour {
  public string text = string.Empty;
  private TextMesh textMesh;
  int counter = 0;

	// Use this for initialization
	void Start () {
    textMesh = GetComponent<TextMesh>();
    textMesh.text = text;
    transform.SetZ(-8);
    transform.localScale = Vector3.zero;
	}
	
	void FixedUpdate () {
    counter++;
    transform.Translate(0, 0.02f, 0);
    if(counter > 140){
      Destroy(gameObject);
    }
    else if(counter > 90){
      // From step 91 the renderer toggles on every 7th step, and shrinking starts after step 125.
      if(counter % 7 == 0){
        textMesh.GetComponent<Renderer>().enabled = textMesh.GetComponent<Renderer>().enabled ? false : true;
      }
      if(counter > 125)
      transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero, 0.08f);
    }else{
      transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(0.03f, 0.03f, 0.03f), 0.08f);
    }

	}

  void Update(){

  }
}

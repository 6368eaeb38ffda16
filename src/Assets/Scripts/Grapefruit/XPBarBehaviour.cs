/*
 * Draws the XP bar each fixed step from the global XP values. It first levels up if XP has passed
 * the next threshold, refreshing the level label. It then sizes the bar and its end cap to
 * progress within the current level, and moves displayed XP toward the tweened target.
 */
using UnityEngine;
using UnityEngine.UI;

public class XPBarBehaviour : MonoBehaviour {

	public GameObject bar;
	public GameObject barEnd;
	public GameObject levelText;
	
	float barLength = 1;

	void Start () {
		Global.calculateNextLevelXP();
		levelText.GetComponent<TextMesh>().text = "LEVEL: " + Global.PlayerLevel;
	}

	void FixedUpdate (){
		
		// Strictly greater, so reaching the threshold exactly does not level up.
		if(Global.PlayerXP > Global.PlayerNextLevelXP){
			Global.levelUp();
			levelText.GetComponent<TextMesh>().text = "LEVEL: " + Global.PlayerLevel;
		}
		
		// The lerp amount grows with level and triples while Fire1 is held.
		int lerpAmount = Global.PlayerLevel * 2;
		
		if(Input.GetButton("Fire1")){
			lerpAmount *= 3;
		}
		
		// Fill is progress within the current level: previous 100, next 200 and XP 150 give a
		// scale of 0.5.
		bar.transform.localScale = new Vector3((float)(Global.PlayerXP - Global.previousLevelXP()) / (float)(Global.PlayerNextLevelXP - Global.previousLevelXP()), 1);
		Global.PlayerXP = (int) MoreMath.lerp(Global.PlayerXP, Global.PlayerXPTween, lerpAmount);
		// 11.1 is the bar's world length at full scale, so the end cap sits at the fill's edge.
		barEnd.transform.SetX(bar.transform.position.x + (11.1f * bar.transform.localScale.x));
	}

	void Update () {

	}
}

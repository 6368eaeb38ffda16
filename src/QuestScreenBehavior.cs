/*
 * Builds and animates the quest log panel. At start, one text gets numbered quests, shown as
 * question marks until unlocked. A parallel text gets a scribble on the line of each completed
 * quest, keeping the two line-aligned. In QUESTLOG state the panel slides in to x 0 and its parts
 * grow; in any other state it slides out to x 14, shrinks, and deactivates its parts once there.
 * Releasing a click on the exit button returns to INVENTORY.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestScreenBehavior : MonoBehaviour
{

	public GameObject inputField;
	public GameObject textField;
	public GameObject exitButton;
	
	public GameObject details;
	
	private  string previousGamestate;
	
	public GameObject textQuestsComplete;
	
	/// <summary>
	/// Scribbles are looked up by quest index, so there must be one for every quest that can be
	/// marked complete.
	/// </summary>
	private string[] scribbles = new string[]{"[][]^][]^","&  :;;::<","</=;::<</","    \' \' \' \' \'"," ~~~~~~~","X XXXXXXXXX"," =;;::;;>","* ://<</=>","\\]]\\]\\]\\ _","|  >;://","* * * * * *","done done done"};
	
	public GameObject hand;
	
	void Start ()
	{
		textField.GetComponent<Text>().text = "\n";
		textQuestsComplete.GetComponent<Text>().text = "\n";
		for (int q = 0; q < Global.quests.Length; q++)
		{
			// Empty quest slots add no line to either text. The numbering keeps the array index,
			// so a skipped slot leaves a gap in the numbers, and both texts gain lines together.
			if (Global.quests[q] != string.Empty)
			{
				if(Global.questUnlocks[q])
				{
					textField.GetComponent<Text>().text += (q+1) + ". " + Global.quests[q] + "\n";
				}
				else
				{
					textField.GetComponent<Text>().text += (q+1) + ". ?????????? \n";
				}
				
				if(Global.questComplete[q])
				{
					textQuestsComplete.GetComponent<Text>().text += scribbles[q] + "\n";
				}
				else
				{
					textQuestsComplete.GetComponent<Text>().text += "\n";
				}
			}
		}
	}
	
	void FixedUpdate ()
	{
	if(Global.GAMESTATE == "QUESTLOG")
	{
		hand.SetActive(true);
		inputField.SetActive(true);
		textField.SetActive(true);
		textQuestsComplete.SetActive(true);
			// Each part moves 10% of the way to its open size per fixed step, but only once the
			// panel is within 1 unit of its resting x. The panel slides 1.2 per step and snaps to
			// 0.
			if(transform.position.x < 1 )
			{
				inputField.GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(inputField.GetComponent<RectTransform>().sizeDelta, new Vector2 (320 ,420), 0.1f);
				textField.GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(textField.GetComponent<RectTransform>().sizeDelta, new Vector2 (890 ,1700), 0.1f);
				textQuestsComplete.GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(textQuestsComplete.GetComponent<RectTransform>().sizeDelta, new Vector2 (890 ,1700), 0.1f);
				
				details.transform.localScale = Vector2.Lerp(details.transform.localScale, new Vector2(25,25), 0.1f);
			}
			if(transform.position.x > 0)
			{
				transform.SetX( transform.position.x - 1.2f);
			}
			if(transform.position.x < 0)
			{
				transform.SetX( 0);
			}
	}
	else
	{
		
		inputField.GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(inputField.GetComponent<RectTransform>().sizeDelta, new Vector2 (340 ,80), 0.2f);
		textField.GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(textField.GetComponent<RectTransform>().sizeDelta, new Vector2 (890 ,80), 0.2f);
		textQuestsComplete.GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(textQuestsComplete.GetComponent<RectTransform>().sizeDelta, new Vector2 (890 ,80), 0.2f);
		
				details.transform.localScale = Vector2.Lerp(details.transform.localScale, new Vector2(25,1), 0.1f);
		
		// The panel slides out at 0.6 per step. Its parts stay active until x reaches 14, which
		// takes 24 steps from 0 (23 steps reach only 13.8).
		if(transform.position.x <14)
		{
			transform.SetX(transform.position.x + 0.6f);
		}
		else
		{
		hand.SetActive(false);
		inputField.SetActive(false);
		textField.SetActive(false);
		textQuestsComplete.SetActive(false);
		}
	}
	}
	
	void Update ()
	{
		if(Global.GAMESTATE == "QUESTLOG")
		{
			if(Input.GetButtonUp("Fire1"))
			{
				// The click ray only counts on the frame Fire1 is released, and only while the
				// quest log is open.
				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(ray,out hit))
				{
					
					if(hit.transform.gameObject == exitButton)
					{
						Global.GAMESTATE = "INVENTORY";
					}
				}
			}
		}
	}
}

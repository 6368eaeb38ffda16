/*
 * Drives the highscore panel, with quest progress shared through Global's questUnlocks,
 * questComplete and questsAlreadyComplete arrays. Start fills the score and name columns and
 * evaluates quests against stats held in Global. While GAMESTATE is HIGHSCORES, each physics step
 * slides the panel in beside the camera and grows its text areas; otherwise it shrinks them and
 * slides the panel off to the right. Releasing Fire1 over the exit button restores the previous
 * game state and calls showAd on the AdCrap component of the object named AdObject.
 */
using UnityEngine;
using UnityEngine.UI;
public class HighscoreScreenBehavior : MonoBehaviour {
    public GameObject inputField;
    public GameObject exitButton;
    public GameObject textObject;
    public GameObject rankObject;
    public GameObject namesObject;
    public GameObject highlighter;
    private Text text;
    private Text nametext;
	// Use this for initialization
	void Start () {
        text = textObject.GetComponent<Text>();
        nametext = namesObject.GetComponent<Text>();
        updateScores();
        checkQuests();
        Debug.Log("bombs: " + Global.mostBombs);
	}

    /// <summary>
    /// Unlocks the first quest that is still locked, so flags [true, true, false, ...] become
    /// [true, true, true, ...]. If every quest is already unlocked, nothing changes.
    /// </summary>
    void questUnlock() {
        int index = 0;
        while (index < Global.questUnlocks.Length && Global.questUnlocks[index])
        {
            index++;
        }
        if (index < Global.questUnlocks.Length) Global.questUnlocks[index] = true;
    }
    /// <summary>
    /// In the first pass, each unlocked quest i whose threshold is met is marked complete and
    /// unlocks weapon i + 2; quest 9 also unlocks hard mode. In the second pass, each completion
    /// not yet recorded is recorded once and unlocks the next quest in order, so a quest unlocked
    /// here is only evaluated on a later call.
    /// </summary>
    void checkQuests() {
        for (int i = 0; i < Global.questUnlocks.Length; i++)
        {
            if (Global.questUnlocks[i])
            {
                switch (i)
                {
                    case 0:
                        if (Global.mostBones >= 200)
                        {
                            Global.questComplete[i] = true;
                            Global.weaponUnlocks[2] = true;
                        }
                        break;
                    case 1:
                        if (Global.mostHearts >= 6)
                        {
                            Global.questComplete[i] = true;
                            Global.weaponUnlocks[3] = true;
                        }
                        break;
                    case 2:
                        if (Global.kills >= 40)
                        {
                            Global.questComplete[i] = true;
                            Global.weaponUnlocks[4] = true;
                        }
                        break;
                    case 3:
                        if (Global.chestsOpened >= 5)
                        {
                            Global.questComplete[i] = true;
                            Global.weaponUnlocks[5] = true;
                        }
                        break;
                    case 4:
                        if (Global.mostBombs >= 3)
                        {
                            Global.questComplete[i] = true;
                            Global.weaponUnlocks[6] = true;
                        }
                        break;
                    case 5:
                        if (Global.mostBones >= 500)
                        {
                            Global.questComplete[i] = true;
                            Global.weaponUnlocks[7] = true;
                        }
                        break;
                    case 6:
                        if (Global.mostHearts >= 10)
                        {
                            Global.questComplete[i] = true;
                            Global.weaponUnlocks[8] = true;
                        }
                        break;
                    case 7:
                        if (Global.goldKills >= 4)
                        {
                            Global.questComplete[i] = true;
                            Global.weaponUnlocks[9] = true;
                        }
                        break;
                    case 8:
                        if (Global.DISTANCE >= 1000)
                        {
                            Global.questComplete[i] = true;
                            Global.weaponUnlocks[10] = true;
                        }
                        break;
                    case 9:
                        if (Global.gotHome)
                        {
                            Global.questComplete[i] = true;
                            Global.hardModeUnlocked = true;
                            Global.weaponUnlocks[11] = true;
                            Debug.Log(Global.isHard + " "+Global.questUnlocks[11] +" "+Global.questComplete[11]);
                            // Completing quest 9 on hard also completes quest 11, provided quest
                            // 11 has been unlocked.
                            if (Global.isHard && Global.questUnlocks[11])
                            {
                                Debug.Log("HARD DID");
                                Global.questComplete[11] = true;
                            }

                        }
                        break;
                }
            }
        }

        for (int i = 0; i < Global.questComplete.Length; i++)
        {
            // questsAlreadyComplete stops a finished quest from unlocking another quest every time
            // this runs.
            if (Global.questComplete[i] && !Global.questsAlreadyComplete[i])
            {
                Global.questsAlreadyComplete[i] = true;
                questUnlock();
            }
        }
    }
    public void updateScores() {
        // Rows are 35 units apart starting at y 140 for position 1, so position 3 gives 70.
        // Position 0 removes the highlighter instead.
        highlighter.transform.localPosition = new Vector3(0, 140 - 35 * (Global.HighscorePosition - 1), -0.1f);
        if (Global.HighscorePosition == 0) {
            Destroy(highlighter);
        }
        text.text = string.Empty;
        nametext.text = string.Empty;
        // Exactly nine entries are read, so highscores and highscoreNames each need at least nine
        // items.
        for (int i = 0; i < 9; i++) {
            
            text.text += Global.highscores[i] + "\n";
            nametext.text += Global.highscoreNames[i] + "\n";
        }
    }
	
    void FixedUpdate()
    {
        if (Global.GAMESTATE == "HIGHSCORES")
        {
            // Text areas only grow once the panel is within one unit of the camera's x. Lerp with
            // 0.2 closes a fifth of the gap each step, so a height of 80 heading for 1000 becomes
            // 264 after one step.
            if (transform.position.x < 1 + Camera.main.transform.position.x)
            {
                if (highlighter != null)
                {
                    highlighter.transform.localScale = new Vector3(Mathf.Lerp(highlighter.transform.localScale.x, 284, 0.1f), 34, 0);
                }
                inputField.GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(inputField.GetComponent<RectTransform>().sizeDelta, new Vector2(300, 360), 0.2f);
                RectTransform textRect = textObject.GetComponent<RectTransform>();
                // The size is lerped from the text column alone and copied to the name and rank
                // columns, so all three stay equal.
                Vector2 size = Vector2.Lerp(textObject.GetComponent<RectTransform>().sizeDelta, new Vector2(850, 1000), 0.2f);
                namesObject.GetComponent<RectTransform>().sizeDelta = size;
                rankObject.GetComponent<RectTransform>().sizeDelta = size;
                textRect.sizeDelta = size;

            }
            // Slides left 1.2 per step, then snaps to the camera's x so it does not end up past
            // it.
            if (transform.position.x > 0 + Camera.main.transform.position.x)
            {
                transform.SetX(transform.position.x - 1.2f);
            }
            if (transform.position.x < 0 + Camera.main.transform.position.x)
            {
                transform.SetX(0 + Camera.main.transform.position.x);
            }
            // Following the camera's y keeps the panel in view while the camera scrolls.
            transform.SetY(Camera.main.transform.GetY());
        }
        else
        {
            if (highlighter != null)
            {
                // Outside the highscore state the highlighter's y scale is set to 0, flattening it
                // while its width eases toward 270.
                highlighter.transform.localScale = new Vector3(Mathf.Lerp(highlighter.transform.localScale.x, 270, 0.1f), 0, 0);
            }
            inputField.GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(inputField.GetComponent<RectTransform>().sizeDelta, new Vector2(340, 80), 0.2f);
            RectTransform textRect = textObject.GetComponent<RectTransform>();
            Vector2 size = Vector2.Lerp(textObject.GetComponent<RectTransform>().sizeDelta, new Vector2(850, 80), 0.2f);
            namesObject.GetComponent<RectTransform>().sizeDelta = size;
            rankObject.GetComponent<RectTransform>().sizeDelta = size;
            textRect.sizeDelta = size;
            // Slides right 0.6 per step, half the entry speed, until it is 14 units right of the
            // camera.
            if (transform.position.x < 14 + Camera.main.transform.position.x)
            {
                transform.SetX(transform.position.x + 0.6f);
            }
        }

    }
    void Update () {
        if (Global.GAMESTATE == "HIGHSCORES")
        {
            if (Input.GetButtonUp("Fire1"))
            {
                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                // This is a 3D physics raycast, so the exit button needs a 3D collider to be hit.
                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.transform.gameObject == exitButton)
                    {

                        // Returns to whatever state PREVIOUSGAMESTATE holds.
                        Global.GAMESTATE = Global.PREVIOUSGAMESTATE;
                        GameObject.Find("AdObject").GetComponent<AdCrap>().showAd();
                    }
                }
            }
        }
	}
}

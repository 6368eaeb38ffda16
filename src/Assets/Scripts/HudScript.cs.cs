/*
 * Builds and updates the on-screen HUD. updateHearts and updateInventory destroy their old GUI
 * children by name prefix and rebuild them from the hearts list and Global.inventory, recording
 * the highest heart and bomb counts in Global. Each physics step shows pending bones
 * (Global.XPTween) as a separate +N label below the XP display and folds them into the totals
 * after a countdown. In PLAY, tapping a bomb slot sets off an explosion at the player and rebuilds
 * the inventory. In DEAD, HOME or WIN, the HUD spawns the end screen and destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class HudScript : MonoBehaviour
{
    public GameObject heart;
    public GameObject inventorySlot;
    public GameObject XPdisplay;
    public GameObject XPTweenDisplay;
    public GameObject player;
    public GameObject inventoryBomb;
    public GameObject explosion;
    public LayerMask _layerMask;
    public List< int> hearts = new List<int> ();
    public List<GameObject> slots = new List<GameObject>();
    public GameObject brokenHeart;
    public GameObject newHeart;
    private int tweenXPTimer = 0;
    private int previousXPtween = 0;
    private float XPTweenOffset = 0;
    private Vector3 XPTweenStartPos;
    public GameObject endScreen;
    private GameObject _endScreen;
    public AudioClip explosionSFX;
    /// <summary>
    /// With isHurt, a broken heart is added just past the last heart; otherwise a new-heart marker
    /// is placed over the last heart. Both use the row offsets left from the final loop pass and
    /// sit at local z 4.
    /// </summary>
    public void updateHearts(bool isHurt = false)
    {
        
        Transform[] allChildren = gameObject.GetComponentsInChildren<Transform>();

        if (Global.mostHearts < hearts.Count) {
            Global.mostHearts = hearts.Count;
        }
        for (int i = 0; i < allChildren.Length; i++)
        {
            // Matching is by name prefix, so anything under the HUD whose name starts with Heart
            // is removed, including the markers from the previous call.
            if (allChildren[i].name.StartsWith("Heart"))
            {
                Destroy(allChildren[i].gameObject);
            }
        }

        int iteration = 0;
        float totalOffsetWidth = 0;
        float totalOffsetHeight = 0;

        for (int i = 0; i < hearts.Count; i++)
        {
            iteration = i;
            totalOffsetWidth = 0;
            totalOffsetHeight = 0;
            // Hearts wrap every ten. Heart 12 gets x 0.09 times 12 plus 0.1 minus 0.9, which is
            // 0.28, the same as heart 2 but one row (0.06) higher.
            while (iteration > 9)
            {
                iteration = iteration - 10;
                totalOffsetWidth -= 0.09f*10;
                totalOffsetHeight += 0.06f;
            }
            GameObject heartObject = Instantiate(heart);
            heartObject.GetComponent<GUIElement>().x = 0.09f * i + 0.1f + totalOffsetWidth;
            heartObject.GetComponent<GUIElement>().y = 0.06f + totalOffsetHeight;
         
            heartObject.transform.parent = transform;
        }
        if (isHurt) {
            GameObject heartObject = Instantiate(brokenHeart);
            heartObject.GetComponent<GUIElement>().x = 0.09f * hearts.Count + 0.1f + totalOffsetWidth;
            heartObject.GetComponent<GUIElement>().y = 0.06f + totalOffsetHeight;
         
            heartObject.transform.parent = transform;
            heartObject.transform.localPosition = new Vector3(heartObject.transform.localPosition.x, heartObject.transform.localPosition.y, 4.0f);
        }
        else
        {
            GameObject heartObject = Instantiate(newHeart);
            heartObject.GetComponent<GUIElement>().x = 0.09f * (hearts.Count-1) + 0.1f + totalOffsetWidth;
            heartObject.GetComponent<GUIElement>().y = 0.06f + totalOffsetHeight;

            heartObject.transform.parent = transform;
            heartObject.transform.localPosition = new Vector3(heartObject.transform.localPosition.x, heartObject.transform.localPosition.y, 4.0f);
        }
    }

    public void updateInventory()
    {
        // slots is replaced with a fresh list, so it only holds the slots built in this call.
        slots = new List<GameObject>();
        Transform[] allChildren = gameObject.GetComponentsInChildren<Transform>();
        for (int i = 0; i < allChildren.Length; i++)
        {
            if (allChildren[i].name.StartsWith("Inventory"))
            {
                Destroy(allChildren[i].gameObject);
            }
        }
        int iteration = 0;
        int bombs = 0;
        for (int i = 0; i < Global.inventory.Count; i++)
        {
            iteration = i;
            float totalOffsetWidth = 0;
            float totalOffsetHeight = 0;
            while (iteration > 19)
            {
                iteration = iteration - 20;
                totalOffsetWidth -= 0.098f * 10;
                totalOffsetHeight += 0.049f;
            }
            GameObject slot = Instantiate(inventorySlot);
            slots.Add(slot);
            slot.GetComponent<GUIElement>().x = 0.12f + totalOffsetWidth;
            // Slots stack downward 0.1 apart starting at 0.92, so slot 3 sits at y 0.62.
            slot.GetComponent<GUIElement>().y = -0.1f * i + 0.92f + totalOffsetHeight;
            slot.transform.parent = transform;
            slot.gameObject.layer = LayerMask.NameToLayer("UI");
            // In Global.inventory, 0 is an empty slot and 1 is a bomb. The name suffix is what the
            // raycast check in Update reads.
            if (Global.inventory[i] == 0)
            {
                slot.name += "EMPTY";
            }
            if (Global.inventory[i] == 1)
            {
                bombs += 1;
                slot.name += "BOMB";
                Transform newChild = null;
                foreach (Transform child in inventoryBomb.transform)
                {
                    newChild = Instantiate(child, Vector3.zero, Quaternion.identity) as Transform;

                    if (newChild != null)
                    {
                        newChild.gameObject.transform.parent = slot.transform;
                        newChild.transform.Rotate(0, 0, 45);
                        newChild.transform.localPosition = Vector3.zero;
                    }
                }
                // This assumes the slot has at least two children by now; the child at index 1
                // gets the squash-and-stretch bounce.
                SquashAndStretch s = slot.transform.GetChild(1).gameObject.AddComponent<SquashAndStretch>();
                s.amplitude = 0.3f;
                s.frequency = 1;
                s.rate = 0.1f;
                s.fallOff = 0.9f;
            }

            // bombs counts the bombs seen so far, so after the loop mostBombs is at least the
            // number of bombs in the inventory.
            if (Global.mostBombs < bombs) {
                Global.mostBombs = bombs;
            }
        }

    }

    public void clearHud()
    {

    }

    void useBomb()
    {
        SoundManager.play(explosionSFX, 0.5f, 1);
        Instantiate(explosion, player.transform.position, Quaternion.identity);
    }
    // Use this for initialization
    void Start()
    {
        updateHearts();
        updateInventory();
        Input.simulateMouseWithTouches = true;
        player = GameObject.Find("Player");
        XPTweenStartPos = XPTweenDisplay.transform.position;
        Debug.Log(Camera.main.orthographicSize);
    }

    void FixedUpdate()
    {
        // A change in pending bones since the last step restarts the 100-step countdown and gives
        // the label a small bounce.
        if (previousXPtween != Global.XPTween)
        {
            tweenXPTimer = 100;
            XPTweenDisplay.GetComponent<SquashAndStretch>().amplitude = 0.0125f;
        }
        // When the countdown reaches 0, the pending bones are added to totalBones and cleared.
        // previousXPtween becomes 0 at the end of this same step, so the clearing does not restart
        // the countdown.
        if (tweenXPTimer == 0)
        {
            Global.totalBones += Global.XPTween;
            Global.XPTween = 0;
            XPdisplay.GetComponent<SquashAndStretch>().amplitude = 0.025f;
            if (Global.mostBones < Global.XP)
            {
                Global.mostBones = Global.XP;
            }
        }
        // The label sits half the XP display's width plus 1.5 below it. Over the last ten steps
        // the gap shrinks by 0.1 per step (timer 4 gives 0.6 less), drawing the label up into the
        // display. At the resting timer of -1 the gap is 1.1 less.
        XPTweenOffset = XPdisplay.GetComponent<Renderer>().bounds.size.x/2;
        if (tweenXPTimer < 10) {
            XPTweenOffset -= (10-tweenXPTimer)*0.1f;
        }

        // The timer stops at -1, so the fold-in at 0 happens once per countdown.
        if (tweenXPTimer > -1)
        {
            tweenXPTimer--;
        }

        XPTweenDisplay.transform.SetX(XPdisplay.transform.GetX());
        XPTweenDisplay.transform.SetY(XPdisplay.transform.GetY() - XPTweenOffset - 1.5f);
        // The shown number is XP minus the pending amount, which appears separately as +N.
        XPdisplay.GetComponent<SpriteFont>().SetText((Global.XP - Global.XPTween).ToString());
        if (Global.GAMESTATE != "INVENTORY")
        {
            if (Global.XPTween > 0)
            {
                XPTweenDisplay.GetComponent<TextMesh>().text = "+" + Global.XPTween.ToString();
            }
            else
            {
                XPTweenDisplay.GetComponent<TextMesh>().text = string.Empty;
            }
        }
        else
        {
            XPTweenDisplay.GetComponent<TextMesh>().text = string.Empty;
        }
        if (Global.GAMESTATE == "DEAD") {
            XPTweenDisplay.GetComponent<TextMesh>().text = string.Empty;
        }
        previousXPtween = Global.XPTween;
    }

    void Update()
    {
        if (Global.GAMESTATE == "PLAY")
        {
            if (Input.GetButtonUp("Fire1"))
            {

                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                // A hit only counts within 10 units on _layerMask, and a bomb slot is recognised
                // by its Inventory prefix and BOMB suffix.
                if (Physics.Raycast(ray, out hit, 10, _layerMask))
                {
                    if (hit.transform.name.EndsWith("BOMB") && hit.transform.name.StartsWith("Inventory"))
                    {                        
                        useBomb();
                        // Removes the first bomb entry in the list, not necessarily the tapped
                        // slot's, and appends an empty one so the inventory keeps its length.
                        Global.inventory.Remove(1);
                        Global.inventory.Add(0);
                        updateInventory();
                    }
                }
            }
        }
        else if ((Global.GAMESTATE == "DEAD" || Global.GAMESTATE == "HOME" || Global.GAMESTATE == "WIN"))
        {
            // _endScreen keeps this from spawning a second end screen, placed 0.3 in front of and
            // 2.5 above the camera.
            if (_endScreen == null)
            {
                _endScreen = Instantiate(endScreen, Camera.main.transform.position + Vector3.forward * 0.3f + Vector3.up * 2.5f, Quaternion.identity) as GameObject;
            }
            Destroy(gameObject);
        }
    }
}

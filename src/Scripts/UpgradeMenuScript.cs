/*
 * Runs an upgrade menu that slides in beside the camera while the global state matches its own tag
 * in upper case, and slides out and destroys itself otherwise. Each frame it is open, costs
 * recomputes prices from the weapon or player level and tints the ones the player can't afford. A
 * released click on a named button spends XP and raises the level and a stat. It then sets the
 * state to "PLAY", which moves the menu onto its exit path on the next frame.
 */
using UnityEngine;

public class UpgradeMenuScript : MonoBehaviour {
  public GameObject button_Length, button_Width, button_Spin, button_Exit;
  public int costLength;
  int costWidth;
  int costSpin;
  int costHearts;
  int costSpeed;
  int costDefense;
  public GameObject costText1, costText2, costText3;
  public Color ColorCantAfford;
  public GameObject shadowBox;
  public PlayerScript player;

	// Use this for initialization
	void Start () {
    Input.simulateMouseWithTouches = true;
    player = GameObject.Find("Player").GetComponent<PlayerScript>();

    // Moves the exit button up by orthographicSize − 10; for example, a size of 12 raises it 2
    // units.
    button_Exit.transform.localPosition = button_Exit.transform.localPosition + new Vector3(0, Camera.main.orthographicSize - 10f);
	}

  void OnMouseDown(){
    Debug.Log("ASDFADSFASD");
  }

  void costs(){
    // Prices grow linearly with level plus a flat hard-mode extra. WeaponLVL 3 on hard gives
    // length 28, width 18 and spin 35.
    costLength = (Global.WeaponLVL * 8) + (Global.isHard ? 4 : 0);
    costWidth = (Global.WeaponLVL * 5) + (Global.isHard ? 3 : 0);
    costSpin = (Global.WeaponLVL * 10) + (Global.isHard ? 5 : 0);

    costHearts = (Global.PlayerLVL * 10) + (Global.isHard ? 5 : 0);
    costSpeed = (Global.PlayerLVL * 12) + (Global.isHard ? 6 : 0);
    costDefense = (Global.PlayerLVL * 18) + (Global.isHard ? 9 : 0);

    // The name of costText1 picks which group this menu shows. Tints reset to white on each call,
    // so an item turns normal again once it becomes affordable.
    if(costText1.name.StartsWith("Length")){
      costText1.GetComponent<SpriteFont>().SetText(costLength.ToString());
      costText2.GetComponent<SpriteFont>().SetText(costWidth.ToString());
      costText3.GetComponent<SpriteFont>().SetText(costSpin.ToString());

      costText1.GetComponent<SpriteFont>().SetColorTint(Color.white);
      costText2.GetComponent<SpriteFont>().SetColorTint(Color.white);
      costText3.GetComponent<SpriteFont>().SetColorTint(Color.white);
      if(costLength > Global.XP)costText1.GetComponent<SpriteFont>().SetColorTint(ColorCantAfford);
      if(costWidth > Global.XP)costText2.GetComponent<SpriteFont>().SetColorTint(ColorCantAfford);
      if(costSpin > Global.XP)costText3.GetComponent<SpriteFont>().SetColorTint(ColorCantAfford);
    }
    if(costText1.name.StartsWith("Hearts")){
      costText1.GetComponent<SpriteFont>().SetText(costHearts.ToString());
      costText2.GetComponent<SpriteFont>().SetText(costSpeed.ToString());
      costText3.GetComponent<SpriteFont>().SetText(costDefense.ToString());


      costText1.GetComponent<SpriteFont>().SetColorTint(Color.white);
      costText2.GetComponent<SpriteFont>().SetColorTint(Color.white);
      costText3.GetComponent<SpriteFont>().SetColorTint(Color.white);
      if(costHearts > Global.XP)costText1.GetComponent<SpriteFont>().SetColorTint(ColorCantAfford);
      if(costSpeed > Global.XP)costText2.GetComponent<SpriteFont>().SetColorTint(ColorCantAfford);
      if(costDefense > Global.XP)costText3.GetComponent<SpriteFont>().SetColorTint(ColorCantAfford);
    }
  }

	// Update is called once per frame
	void Update () {

    // For example, a tag of "Upgrade" matches the "UPGRADE" state.
    if(Global.GAMESTATE == this.transform.tag.ToUpper()){
      shadowBox.GetComponent<MeshRenderer>().enabled = true;
      // A lerp factor of 6.6 × deltaTime, about 0.11 at 60 frames per second, closes that share of
      // the gap to 2 units left of the camera each frame.
      transform.SetX(Mathf.Lerp(transform.position.x, -2 + Camera.main.transform.position.x, 2.2f * 3 * Time.deltaTime));
      costs();

      if(Input.GetButtonUp("Fire1")){
        // Clicks count only once the menu is within 2.2 units of the camera x, so buttons are not
        // pressed while it is still sliding in.
        if(Mathf.Abs(transform.position.x - Camera.main.transform.position.x) < 2.2f){
          RaycastHit hit;
          Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
          if (Physics.Raycast(ray, out hit)) {
            bool shouldClose = false;
            // Each purchase uses the cost computed earlier this frame and raises the level, so
            // every price in that group goes up on the next costs call.
            if(hit.transform.name.EndsWith("Length") && Global.XP >= costLength){
              Global.WeaponLVL += 1;
              Global.XP -= costLength;
              Global.LengthLevel+=1.2f;
              shouldClose = true;
              player.textPop("LENGTH UP");
            }
            if(hit.transform.name.EndsWith("Width") && Global.XP >= costWidth){
              Global.WeaponLVL += 1;
              Global.XP -= costWidth;
              Global.WidthLevel+=2.2f;
              shouldClose = true;
              player.textPop("WIDTH UP");
            }
            if(hit.transform.name.EndsWith("Spin") && Global.XP >= costSpin){
              Global.WeaponLVL += 1;
              Global.XP -= costSpin;
              Global.SpinLevel+=15;
              shouldClose = true;
              player.textPop("SPIN UP");
            }
            if(hit.transform.name.EndsWith("Speed") && Global.XP >= costSpeed){
              Global.PlayerLVL += 1;
              Global.XP -= costSpeed;
              Global.SpeedLevel+=0.07f;
              shouldClose = true;
              player.textPop("SPEED UP");
            }
            if(hit.transform.name.EndsWith("Hearts") && Global.XP >= costHearts){
              Global.PlayerLVL += 1;
              Global.XP -= costHearts;
              GameObject.Find("Player").GetComponent<PlayerScript>().addHearts(1,1);
              shouldClose = true;
              player.textPop("HEALTH UP");
            }
            if(hit.transform.name.EndsWith("Defense" ) && Global.XP >= costDefense){
              Global.PlayerLVL += 1;
              Global.XP -= costDefense;
              // Appends a 0 entry to Global.inventory and has the HUD refresh.
              Global.inventory.Add(0);
              GameObject.Find("Hud").GetComponent<HudScript>().updateInventory();
              shouldClose = true;
              player.textPop("BAG UP");
            }
            if(hit.transform.name.EndsWith("Exit")){
              shouldClose = true;
            }
            // Closing moves the state away from this menu's tag, so from the next frame the else
            // branch slides the menu out.
            if(shouldClose){
              Global.GAMESTATE = "PLAY";
              transform.SetX(Mathf.Lerp(transform.position.x, -25 + Camera.main.transform.position.x, 2.05f * 3 * Time.deltaTime));
            }
          }
        }
      }
    }else{
      // Eases toward 20 units left of the camera and destroys the menu once it is past 15 units
      // left, which the easing reaches before its target.
      transform.SetX(Mathf.Lerp(transform.position.x, -20 + Camera.main.transform.position.x, 2.05f * 3 * Time.deltaTime));
      if(transform.position.x < -15+ Camera.main.transform.position.x)
        Destroy(this.gameObject);
    }

	}
}

/*
 * Presents newly unlocked weapons, hats, quests and hard mode one at a time over the inventory
 * screen. While the state is "INVENTORY", each physics step scans the unlock flags in that order.
 * The first unlock not yet marked as shown gets marked and its preview is built. The state then
 * becomes "UNLOCKED", which skips the remaining checks. If nothing new is found, the popup
 * destroys itself. Clicking the exit button returns to "INVENTORY" and saves, so the next step
 * shows the next pending unlock.
 */
using UnityEngine;

public class UnlockedPopupScript : MonoBehaviour {
  public string unlockType = "THING";
  public GameObject newSomething, itemPreviewContainer, inventoryObject, exitButton,
  questImage, settingsImage, newFlasher;
  private InventoryBehaviour inventory;
  private TextMesh newSomethingText;
  public bool IN = false;
  private bool init = false;

	// Use this for initialization
	void Start () {
    newSomethingText = newSomething.GetComponent<TextMesh>();
    inventory = inventoryObject.GetComponent<InventoryBehaviour>();
	}
	
	void FixedUpdate () {
    
    /// WEAPON CHECK
    if(Global.GAMESTATE == "INVENTORY"){
      // The same i indexes weaponsAlreadyUnlocked and the inventory's model, handle, scale and
      // offset arrays, so these must be at least as long as weaponUnlocks.
      for(int i = 0; i < Global.weaponUnlocks.Length; i++){
        if(Global.weaponUnlocks[i] == true && Global.weaponsAlreadyUnlocked[i] == false){
          Global.weaponsAlreadyUnlocked[i] = true;
          unlockType =  "WEAPON";
          newSomethingText.text = "NEW " + unlockType;
          Global.GAMESTATE = "UNLOCKED";

          // Clears any earlier preview before adding the new model.
          foreach(Transform t in itemPreviewContainer.transform){
            Destroy(t.gameObject);
          }
          GameObject c = Instantiate(inventory.inventoryModels[i]) as GameObject;
          c.transform.Rotate(0,0,45);
          c.transform.parent = itemPreviewContainer.transform;
          c.transform.localPosition = Vector3.zero;
          // The preview is 80% of the inventory scale on x and y, with z fixed at 0.8. For
          // example, a scale of 2 gives 1.6.
          c.transform.localScale = new Vector3(inventory.scales[i]*0.8f, inventory.scales[i]*0.8f, 0.8f);
          c.transform.GetComponent<Renderer>().material = inventory.whiteMaterial;

          GameObject t2 = Instantiate(inventory.modelsHandles[i]) as GameObject;
          t2.transform.parent = c.transform;
          t2.transform.localPosition = Vector3.zero;
          t2.transform.localRotation = Quaternion.identity;
          t2.transform.localScale = new Vector3(1,1,1);
          t2.transform.GetComponent<Renderer>().material = inventory.brownMaterial;

          // Set after the handle is parented, replacing the zero position above with the inventory
          // offset shrunk to 8%.
          c.transform.localPosition = new Vector3(inventory.offsets[i].x * 0.08f, inventory.offsets[i].y * 0.08f, 0);

          break;
        }
      }
    }
    ///END OF WEAPON CHECK

    ///HAT CHECK
    if(Global.GAMESTATE == "INVENTORY"){
      for(int i = 0; i < Global.hatUnlocks.Length; i++){
        if(Global.hatUnlocks[i] == true && Global.hatsAlreadyUnlocked[i] == false){
          Global.hatsAlreadyUnlocked[i] = true;
          unlockType =  "HEAD";
          newSomethingText.text = "NEW " + unlockType;
          Global.GAMESTATE = "UNLOCKED";

          foreach(Transform t in itemPreviewContainer.transform){
            Destroy(t.gameObject);
          }
          GameObject c = Instantiate(inventory.headModels[i]) as GameObject;
          c.transform.parent = itemPreviewContainer.transform;
          c.transform.Rotate(0,180,0);
          c.transform.localScale = new Vector3(inventory.headScales[i]*0.8f, inventory.headScales[i]*0.8f, 0.8f);
          // Hats sit at local z −1, whereas weapon previews stay at z 0.
          c.transform.localPosition = new Vector3(inventory.headOffsets[i].x * 0.08f, inventory.headOffsets[i].y * 0.08f, -1);

          break;
        }
      }
    }
    //END OF HAT CHECK
    //QUEST CHECK
    if(Global.GAMESTATE == "INVENTORY"){
      for(int i = 0; i < Global.questUnlocks.Length; i++){
        if(Global.questUnlocks[i] == true && Global.questsAlreadyUnlocked[i] == false){
          Global.questsAlreadyUnlocked[i] = true;
          unlockType =  "QUEST";
          newSomethingText.text = "NEW " + unlockType;
          Global.GAMESTATE = "UNLOCKED";

          GameObject flasher = Instantiate(newFlasher) as GameObject;
          flasher.transform.parent = GameObject.Find("InventoryScreen").GetComponent<InventoryBehaviour>().QuestsButton.transform;
          flasher.transform.localPosition =  new Vector3(0f, -0.15f, 0f);
          // The child count includes the new flasher, so it is removed when the quests button
          // already had a child, and a second flasher is not added.
          if(flasher.transform.parent.childCount > 1){
            Destroy(flasher);
          }

          // Quest and mode unlocks show an image instead of a model, so the preview is only
          // emptied.
          foreach(Transform t in itemPreviewContainer.transform){ Destroy(t.gameObject); }
          break;
        }
      }
    }
    //END OF QUEST CHECK
    //HARD MODE CHECK
    if(Global.GAMESTATE == "INVENTORY"){
      Debug.Log("hardmode? " + Global.hardModeUnlocked.ToString() + "  " + Global.hardModeAlreadyUnlocked.ToString());

      if(Global.hardModeUnlocked == true && Global.hardModeAlreadyUnlocked == false){
        Debug.Log("hardmode");
        Global.hardModeAlreadyUnlocked = true;
        unlockType =  "MODE";
        newSomethingText.text = "NEW " + unlockType;
        Global.GAMESTATE = "UNLOCKED";


        foreach(Transform t in itemPreviewContainer.transform){ Destroy(t.gameObject); }
      }
    }
    //END OF HARD MODE CHECK

    if(Global.GAMESTATE == "INVENTORY"){
      // Reached only when no check found a new unlock.
      Destroy(this.gameObject);
    }
    //end of check

    if(Global.GAMESTATE == "UNLOCKED"){
      if(unlockType == "QUEST"){
        questImage.SetActive(true);
      }else{
        questImage.SetActive(false);
      }

      if(unlockType == "MODE"){
        settingsImage.SetActive(true);
      }else{
        settingsImage.SetActive(false);
      }
      // Slides in to x 0 while the camera is above y −2, and otherwise out to x 20, closing 20% of
      // the gap each step.
      if(Camera.main.transform.position.y > -2f){
          IN = true;
      }else{
          IN = false;
      }

      if(IN == false){
        transform.position = Vector3.Lerp(transform.position, (new Vector3(20f, transform.position.y, transform.position.z)), 0.2f);
      }else{
        transform.position = Vector3.Lerp(transform.position, (new Vector3(0, transform.position.y, transform.position.z)), 0.2f);
      }
    }

	}

  void Update(){
    if(Global.GAMESTATE == "UNLOCKED"){
      if(Input.GetButtonUp("Fire1")){
          RaycastHit hit;
          Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
          if (Physics.Raycast(ray, out hit)) {
            if(hit.transform.gameObject == exitButton){
              // Returning to "INVENTORY" lets the next physics step look for further unlocks, and
              // save persists the already-shown flags just set.
              Global.GAMESTATE = "INVENTORY";
              Debug.Log(hit.transform.name);
              exitButton.GetComponent<SquashAndStretch>().amplitude = 17f;
              Global.save();
            }
          }
      }
    }
  }
}

using UnityEngine;

public class UpgradeStationBehaviour : Hitable {
  public GameObject menu;
  public bool upgradeStation2 = false;
	// Use this for initialization
	void Start () {
	}
  /// <summary>
  /// A menu is spawned only if hit is still false here. base.launch() runs after this check.
  /// </summary>
  public override void launch(){
  if(hit == false){
    Instantiate(menu, Camera.main.transform.position + new Vector3(-10f, 0f, 4f), Quaternion.identity);

	}
  base.launch();
  // These state names must match the menu's tag in upper case for the menu to activate.
  if(upgradeStation2){
    Global.GAMESTATE = "UPGRADE2";
  }
  else{
    Global.GAMESTATE = "UPGRADE";
  }
  
  }
	// Update is called once per frame
	void Update () {
	
	}
}

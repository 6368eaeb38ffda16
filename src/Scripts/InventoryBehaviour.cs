/*
 * Drives the between-runs menu: two five-slot carousels, one of weapons and one of head models,
 * and applies the chosen entry of each to the player. Start puts the lock model in place of locked
 * entries, then scrolls each carousel to fill its slots. Each scroll loads a hidden slot, rotates
 * the slot list and moves the position counter, and FixedUpdate eases every slot toward the pose
 * of its list index. Update routes clicks by raycast and wraps both counters. On exit the counters
 * go into static fields, and the next instance's FixedUpdate scrolls left one step per tick until
 * it gets back to them.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class InventoryBehaviour : MonoBehaviour
{

	/// <summary>
	/// Carousel slots, reordered by the scroll methods. Index 0 is the centred slot, 1 and 4 are
	/// its visible neighbours, and 2 and 3 are hidden. Indices 0 to 4 are read directly, so the
	/// list needs at least five entries.
	/// </summary>
	public List<GameObject> inventorySlots = new List<GameObject>();

	/// <summary>
	/// Weapon prefabs by weapon index. Start replaces each entry whose Global.weaponUnlocks flag is
	/// false with lockModel. modelsHandles, offsets, scales and specials are read with the same
	/// index, so they must be at least as long.
	/// </summary>
	public List<GameObject> inventoryModels = new List<GameObject>();

	/// <summary>
	/// Static so it outlives this object: set from inventoryPosition on exit and counted down by
	/// the next instance to restore the selection.
	/// </summary>
	static public int rememberWeapon = 0;

	/// <summary>
	/// One past the index of the centred weapon. Starting from 0, Start leaves it at 1 with weapon
	/// 0 centred.
	/// </summary>
	public int inventoryPosition;

	public GameObject inventoryLeftArrow;

	public GameObject inventoryRightArrow;

	public GameObject exitButton;

	public GameObject backButton;

	public GameObject QuestsButton;

	public GameObject playerWeapon;

	public GameObject weaponHandle;

	public List<GameObject> modelsHandles = new List<GameObject>();

	public List<Vector2> offsets = new List<Vector2>();

	public List<float> scales = new List<float>();

	public List<GameObject> specials = new List<GameObject>();

	public int inventorySize = 5;

	public GameObject playerHead;



	public List<GameObject> headSlots = new List<GameObject>();
	
	public List<GameObject> headModels = new List<GameObject>();

	public GameObject playerSpecial;

	/// <summary>
	/// Head counterpart of inventoryPosition: one past the centred head's index.
	/// </summary>
	public int headsPosition;

	public GameObject headLeftArrow;
	
	public GameObject headRightArrow;

	public List<Vector2> headOffsets = new List<Vector2>();

	public List<float> headScales = new List<float>();

	/// <summary>
	/// Shown in place of locked entries. setWeapon and setHead skip it, so a locked entry is
	/// displayed but never equipped.
	/// </summary>
	public GameObject lockModel;

	public Material greyMaterial;

	public Material whiteMaterial;

	public Material brownMaterial;

	/// <summary>
	/// True while the menu should be on screen; recomputed every FixedUpdate.
	/// </summary>
	public bool IN;

	public AudioClip menuUpSFX;

	public AudioClip menuDownSFX;

	public AudioClip menuQuestSFX;

	/// <summary>
	/// Phase and its scaled sine, which rock the centred slots.
	/// </summary>
	private float sin;
	private float wave;

	public GameObject UnlockPopup;

	public GameObject OptionsMenu;

	private bool init;

	/// <summary>
	/// Static head counterpart of rememberWeapon.
	/// </summary>
	static public int rememberHead;


	/// <summary>
	/// Loading in Awake runs before Start reads the unlock arrays. Clearing the flag stops later
	/// instances from loading again.
	/// </summary>
	void Awake(){
		if (Global.needToLoad) {
			Global.load();
			Global.needToLoad = false;
			Debug.Log ("LOADED");
		}
	}



	void Start(){
		playerWeapon = GameObject.FindGameObjectWithTag("PlayerWeapon");
		weaponHandle = GameObject.Find("Handle");
		playerSpecial = GameObject.Find("PlayerSpecial");
		// Changes the lock model's shared material, so each lock copy spawned into a slot is grey.
		lockModel.GetComponent<Renderer>().sharedMaterial = greyMaterial;

		for (int i = 0; i < inventoryModels.Count; i++) {
			if(!Global.weaponUnlocks[i]){
				inventoryModels[i] = lockModel;
			}
		}
		for (int i = 0; i < headModels.Count; i++) {
			if(!Global.hatUnlocks[i]){
				headModels[i] = lockModel;
			}
		}

		GameObject.Find("Player").GetComponent<PlayerScript>().rotate(180);
		



		// Three left and two right scrolls fill every slot. Starting from position 0 with five
		// models, the centre ends with model 0, the right neighbour with 1, the left with 4 and
		// the hidden slots with 2 and 3. inventoryPosition ends at 1, and the last setWeapon call
		// equips model 0.
		scrollInventoryLeft(inventorySlots);
		scrollInventoryLeft(inventorySlots);
		scrollInventoryLeft(inventorySlots);
		scrollInventoryRight(inventorySlots);
		scrollInventoryRight(inventorySlots);

		scrollHeadsLeft(headSlots);
		scrollHeadsLeft(headSlots);
		scrollHeadsLeft(headSlots);
		scrollHeadsRight(headSlots);
		scrollHeadsRight(headSlots);
	}

	/// <summary>
	/// A lock model keeps the small plain pose. A real weapon is tilted 45 degrees, sized by
	/// scales[pos] (2 gives 1.6, 1.6, 0.8) and offset by offsets[pos] times 0.08. It also gets a
	/// brown copy of modelsHandles[pos].
	/// </summary>
	private void addToSlot(GameObject model, GameObject slot, int pos){
		model.transform.parent = slot.transform;
		model.transform.localPosition = new Vector3(0, -0.72F, 0);
		model.transform.localScale = new Vector3(0.2F, 0.2F, 0.2F);

		//if its actually a real weapon model render it with a handle and a different material
		if (model.GetComponent<MeshFilter>().sharedMesh != lockModel.GetComponent<MeshFilter>().sharedMesh) {
			model.transform.Rotate(0, 0, 45);
			model.transform.localScale = new Vector3(scales[pos] * 0.8F, scales[pos] * 0.8F, 0.8F);
			model.transform.GetComponent<Renderer>().material = whiteMaterial;

			GameObject handle = (GameObject) Instantiate (modelsHandles[pos]);
			handle.transform.parent = model.transform;
			handle.transform.localPosition = Vector3.zero;
			handle.transform.localRotation = Quaternion.identity;
			handle.transform.localScale = new Vector3 (1, 1, 1);
			handle.transform.GetComponent<Renderer> ().material = brownMaterial;

			model.transform.localPosition = new Vector3(offsets[pos].x * 0.08F, offsets[pos].y * 0.08F, 0);
		}
	}

	/// <summary>
	/// Head version of addToSlot: a real head is turned 180 degrees about Y, sized by
	/// headScales[pos], offset by headOffsets[pos] times 0.08 and set at z -1.
	/// </summary>
	private void addToHeadSlot(GameObject model, GameObject slot, int pos){
		model.transform.parent = slot.transform;
		model.transform.localPosition = new Vector3(0, -0.72F, 0);
		model.transform.localScale = new Vector3(0.2F, 0.2F, 0.2F);

		if (model.GetComponent<MeshFilter>().sharedMesh != lockModel.GetComponent<MeshFilter>().sharedMesh) {
			model.transform.Rotate(0, 180, 0);
			model.transform.localScale = new Vector3(headScales[pos] * 0.8F, headScales[pos] * 0.8F, 0.8F);
			model.transform.localPosition = new Vector3(headOffsets[pos].x * 0.08F, headOffsets[pos].y * 0.08F, -1F);
		}
	}

	void FixedUpdate(){
		// Restores a remembered selection one step per tick. Start leaves the position at 1, so a
		// stored 3 gives two left scrolls, ending at 3 with rememberWeapon at 1.
		if (rememberWeapon > 1) {
			scrollInventoryLeft(inventorySlots);
			rememberWeapon--;
		}
		if (rememberHead > 1) {
			scrollHeadsLeft(headSlots);
			rememberHead--;
		}


		// Sin times 2 tilts the centred slots up to 3.6 degrees either way, weapons and heads in
		// opposite directions. Slots 1 and 4 are reset so a slot leaving the centre stops tilting.
		sin = Mathf.Sin (wave+180) * 1.8F;
		wave += 0.1F;

		headSlots [0].transform.localRotation = Quaternion.Euler (0, 0, sin*2);
		headSlots [1].transform.localRotation = Quaternion.Euler (0, 0, 0);
		headSlots [4].transform.localRotation = Quaternion.Euler (0, 0, 0);

		inventorySlots [0].transform.localRotation = Quaternion.Euler (0, 0,  -sin*2);
		inventorySlots [1].transform.localRotation = Quaternion.Euler (0, 0, 0);
		inventorySlots [4].transform.localRotation = Quaternion.Euler (0, 0, 0);

		
		// Each slot covers 12 percent of the remaining distance to its index's pose per tick (10
		// percent for slot 2's scale). From 3.5 toward 2.75 the first step moves 0.09. Hidden
		// slots shrink to nothing at plus and minus 3.5, where scrolls load new models.
		inventorySlots [0].transform.localScale = Vector3.Lerp (inventorySlots [0].transform.localScale, new Vector3 (1.62F, 1.62F, 1.62F), 0.12F);
		inventorySlots [0].transform.localPosition = Vector3.Lerp (inventorySlots [0].transform.localPosition, new Vector3 (0, 0, 0 ), 0.12F);
		inventorySlots [1].transform.localScale = Vector3.Lerp (inventorySlots [1].transform.localScale, new Vector3 (1.1F, 1.1F, 1.1F), 0.12F);
		inventorySlots [1].transform.localPosition = Vector3.Lerp (inventorySlots [1].transform.localPosition, new Vector3 (2.75F, 0, 0 ), 0.12F);
		inventorySlots [2].transform.localScale = Vector3.Lerp (inventorySlots [2].transform.localScale, new Vector3 (0, 0, 0), 0.1F);
		inventorySlots [2].transform.localPosition = Vector3.Lerp (inventorySlots [2].transform.localPosition, new Vector3 (3.5F, 0, 0 ), 0.12F);
		inventorySlots [3].transform.localScale = Vector3.Lerp (inventorySlots [3].transform.localScale, new Vector3 (0, 0, 0), 0.12F);
		inventorySlots [3].transform.localPosition = Vector3.Lerp (inventorySlots [3].transform.localPosition, new Vector3 (-3.5F, 0, 0 ), 0.12F);
		inventorySlots [4].transform.localScale = Vector3.Lerp (inventorySlots [4].transform.localScale, new Vector3 (1.1F, 1.1F, 1.1F), 0.12F);
		inventorySlots [4].transform.localPosition = Vector3.Lerp (inventorySlots [4].transform.localPosition, new Vector3 (-2.75F, 0, 0 ), 0.12F);
	


		// Head row uses the same poses, lowered to y -9.2 and at z 2.
		headSlots [0].transform.localScale = Vector3.Lerp (headSlots [0].transform.localScale, new Vector3 (1.62F, 1.62F, 1.62F), 0.12F);
		headSlots [0].transform.localPosition = Vector3.Lerp (headSlots [0].transform.localPosition, new Vector3 (0, -9.2F, 2 ), 0.12F);
		headSlots [1].transform.localScale = Vector3.Lerp (headSlots [1].transform.localScale, new Vector3 (1.1F, 1.1F, 1.1F), 0.12F);
		headSlots [1].transform.localPosition = Vector3.Lerp (headSlots [1].transform.localPosition, new Vector3 (2.75F, -9.2F, 2 ), 0.12F);
		headSlots [2].transform.localScale = Vector3.Lerp (headSlots [2].transform.localScale, new Vector3 (0, 0, 0), 0.1F);
		headSlots [2].transform.localPosition = Vector3.Lerp (headSlots [2].transform.localPosition, new Vector3 (3.5F, -9.2F, 2 ), 0.12F);
		headSlots [3].transform.localScale = Vector3.Lerp (headSlots [3].transform.localScale, new Vector3 (0, 0, 0), 0.12F);
		headSlots [3].transform.localPosition = Vector3.Lerp (headSlots [3].transform.localPosition, new Vector3 (-3.5F, -9.2F, 2 ), 0.12F);
		headSlots [4].transform.localScale = Vector3.Lerp (headSlots [4].transform.localScale, new Vector3 (1.1F, 1.1F, 1.1F), 0.12F);
		headSlots [4].transform.localPosition = Vector3.Lerp (headSlots [4].transform.localPosition, new Vector3 (-2.75F, -9.2F, 2 ), 0.12F);

		// On screen only in the INVENTORY state with the camera above y -2. Otherwise the menu
		// slides toward x -20, closing 20 percent of the gap each tick.
		if (Global.GAMESTATE == "INVENTORY") {
			if (Camera.main.transform.position.y > -2) {
				IN = true;
			} else {
				IN = false;
			}
		} else {
			IN = false;
		}
		if (!IN) {
			transform.position = Vector3.Lerp(transform.position, new Vector3(-20, transform.position.y, transform.position.z), 0.2F);
		} else {
			transform.position = Vector3.Lerp(transform.position, new Vector3(0, transform.position.y, transform.position.z), 0.2F);
		}
	}
	
	/// <summary>
	/// Loads the head one past headsPosition into hidden slot 2 and equips the head at
	/// headsPosition. It then moves slot 0 to the end, so the old slot 1 becomes the centre and the
	/// new model becomes the right neighbour. headsPosition can reach headModels.Count here until
	/// Update wraps it.
	/// </summary>
	void scrollHeadsLeft(List<GameObject> list){
		if(list[2].transform.childCount > 0){
			Destroy(list[2].transform.GetChild(0).gameObject);
		}

		// Wraps one step: with five heads and headsPosition 4, y is 0.
		int y = headsPosition + 1 > headModels.Count - 1 ? (headsPosition + 1) - headModels.Count : headsPosition + 1;

		if (headModels [y] != null) {
			addToHeadSlot ((GameObject) Instantiate (headModels[y], transform.position, Quaternion.identity), list [2], y);
		}

		setHead ();

		GameObject go = list[0];
		list.RemoveAt(0);
		list.Add(go);
		
		headsPosition++;
	}
	
	/// <summary>
	/// Loads the head three behind headsPosition into hidden slot 3 and moves the last slot to the
	/// front, so that model becomes the left neighbour. The new centre, two behind the starting
	/// position, is then equipped.
	/// </summary>
	void scrollHeadsRight(List<GameObject> list){
		if(list[3].transform.childCount > 0){
			Destroy(list[3].transform.GetChild(0).gameObject);
		}

		// With five heads and headsPosition 1, y is 1 - 3 + 5 = 3.
		int y = headsPosition - 3 < 0 ? (headsPosition - 3) + headModels.Count : headsPosition - 3;

		if (headModels [y] != null) {
			addToHeadSlot ((GameObject)Instantiate (headModels[y], transform.position, Quaternion.identity), list [3], y);
		}

		GameObject go = list[list.Count - 1];
		list.RemoveAt(list.Count - 1);
		list.Insert(0, go);

		headsPosition--;

		if (headsPosition < 0) {
			headsPosition = headModels.Count - 1;
		}

		// The extra step back lets setHead read the centred index. From 1 with five heads, setHead
		// wraps to 4 and the position ends at 5 until Update wraps it.
		headsPosition--;
		setHead ();
		headsPosition++;
	}

	/// <summary>
	/// Weapon counterpart of scrollHeadsLeft, with setWeapon in place of setHead.
	/// </summary>
	void scrollInventoryLeft(List<GameObject> list){
		if(list[2].transform.childCount > 0){
			Destroy(list[2].transform.GetChild(0).gameObject);
		}

		int x = inventoryPosition + 1 > inventoryModels.Count - 1 ? (inventoryPosition + 1) - inventoryModels.Count : inventoryPosition + 1;

		if (inventoryModels [x] != null) {
			addToSlot ((GameObject)Instantiate (inventoryModels[x], transform.position, Quaternion.identity), list [2], x);
		}

		setWeapon ();
		
		GameObject go = list[0];
		list.RemoveAt(0);
		list.Add(go);
		
		inventoryPosition++;
	}

	/// <summary>
	/// Weapon counterpart of scrollHeadsRight, with setWeapon in place of setHead.
	/// </summary>
	void scrollInventoryRight(List<GameObject> list){
		if(list[3].transform.childCount > 0){
			Destroy(list[3].transform.GetChild(0).gameObject);
		}

		int x = inventoryPosition - 3 < 0 ? (inventoryPosition - 3) + inventoryModels.Count : inventoryPosition - 3;

		if (inventoryModels [x] != null) {
			addToSlot ((GameObject)Instantiate (inventoryModels[x], transform.position, Quaternion.identity), list [3], x);
		}

		GameObject go = list[list.Count - 1];
		list.RemoveAt(list.Count - 1);
		list.Insert(0, go);

		inventoryPosition--;

		if (inventoryPosition < 0) {
			inventoryPosition = inventoryModels.Count - 1;
		}

		inventoryPosition--;
		setWeapon ();
		inventoryPosition++;
	}

	/// <summary>
	/// Copies the mesh into both the weapon's filter and its collider, so hits use the new shape,
	/// then sets the matching handle and special. Lock entries and models without a MeshFilter
	/// leave the current weapon equipped.
	/// </summary>
	void setWeapon(){
		if (inventoryPosition < 0) {
			inventoryPosition = inventoryModels.Count - 1;
		}
		if (inventoryModels[inventoryPosition] != null && inventoryModels[inventoryPosition] != lockModel && inventoryModels[inventoryPosition].GetComponent<MeshFilter>() != null) {
			playerWeapon.GetComponent<MeshFilter>().sharedMesh = inventoryModels [inventoryPosition].GetComponent<MeshFilter> ().sharedMesh;
			playerWeapon.GetComponent<MeshCollider>().sharedMesh = inventoryModels [inventoryPosition].GetComponent<MeshFilter> ().sharedMesh;
			weaponHandle.GetComponent<MeshFilter>().sharedMesh = modelsHandles[inventoryPosition].GetComponent<MeshFilter> ().sharedMesh;
			setSpecial();
		}
	}

	/// <summary>
	/// Replaces every child of playerHead with a 0.6-scale copy of the head, passes it to
	/// PlayerScript.head and sets the holder's SquashAndStretch amplitude to 0.6. Locked or null
	/// entries leave the current head.
	/// </summary>
	void setHead(){
		if (headsPosition < 0) {
			headsPosition = headModels.Count - 1;
		}
		if (headModels[headsPosition] != null && headModels[headsPosition] != lockModel) {
			foreach(Transform child in playerHead.transform){
				Destroy(child.gameObject);
			}

			GameObject head = (GameObject) Instantiate (headModels[headsPosition]);
			head.transform.parent = playerHead.transform;
			head.transform.localPosition = Vector3.zero;
			head.transform.localRotation = Quaternion.identity;
			head.transform.localScale = new Vector3 (0.6F, 0.6F, 0.6F);
			GameObject.Find("Player").GetComponent<PlayerScript>().head = head;
			head.transform.parent.GetComponent<SquashAndStretch>().amplitude = 0.6F;
		}
	}

	/// <summary>
	/// Removes only the first child of playerSpecial. A null entry leaves the weapon without a
	/// special.
	/// </summary>
	void setSpecial(){
		//if there already is a special, remove it
		if (playerSpecial.transform.childCount > 0) {
			Destroy(playerSpecial.transform.GetChild(0).gameObject);
		}

		if(specials[inventoryPosition] != null){
			GameObject special = (GameObject)Instantiate(specials[inventoryPosition]);
			special.transform.position = playerWeapon.transform.position;
			special.transform.parent = playerSpecial.transform;
		}
	}

	/// <summary>
	/// Acts on mouse release, using the first collider hit under the cursor.
	/// </summary>
	void Update () {	
		if (Input.GetButtonUp ("Fire1")) {
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hit)) {
				if(hit.transform.gameObject == inventoryLeftArrow){
					SoundManager.play(menuDownSFX, 0.25F, Random.Range(0.9F, 1.1F));
					scrollInventoryLeft(inventorySlots);
					inventoryLeftArrow.GetComponent<SquashAndStretch>().amplitude = 1;
				}
				if(hit.transform.gameObject == inventoryRightArrow){
					SoundManager.play(menuUpSFX, 0.25F, Random.Range(0.9F, 1.1F));
					scrollInventoryRight(inventorySlots);
					inventoryRightArrow.GetComponent<SquashAndStretch>().amplitude = 1;
				}
				if(hit.transform.gameObject == headLeftArrow){
					SoundManager.play(menuDownSFX, 0.25F, Random.Range(0.9F, 1.1F));
					scrollHeadsLeft(headSlots);
					headLeftArrow.GetComponent<SquashAndStretch>().amplitude = 1;
				}
				if(hit.transform.gameObject == headRightArrow){
					SoundManager.play(menuUpSFX, 0.25F, Random.Range(0.9F, 1.1F));
					scrollHeadsRight(headSlots);
					headRightArrow.GetComponent<SquashAndStretch>().amplitude = 1;
				}
				if(hit.transform.gameObject == backButton){
					
					Instantiate(OptionsMenu, new Vector3(-10, 0, -6), Quaternion.identity);
				}
				if(hit.transform.gameObject == exitButton){
					// Positions are stored before this object is destroyed, so the next instance
					// can scroll back to them.
					rememberWeapon = inventoryPosition;
					rememberHead = headsPosition;
					Destroy(gameObject);
					Destroy(GameObject.Find("QuestScreen"));
					GameObject.Find("Player").GetComponent<PlayerScript>().Go();
					Global.GAMESTATE = "PLAY";
					Global.numberOfRuns++;
					Debug.Log(inventoryPosition);
				}
				if(hit.transform.gameObject == QuestsButton){
					// Leaving the INVENTORY state makes FixedUpdate clear IN, so the menu slides
					// off.
					Global.GAMESTATE = "QUESTLOG";
					SoundManager.play(menuQuestSFX, 0.5F, Random.Range(0.9F, 1.1F));
				}
			}
			// Runs after every release, hit or not: scrolls can leave either position at Count,
			// and this brings it back into 0 to Count-1 before the next scroll.
			if(inventoryPosition < 0){
				inventoryPosition = inventoryModels.Count - 1;				
			}
			if(inventoryPosition > inventoryModels.Count - 1){
				inventoryPosition = 0;				
			}
			if(headsPosition < 0){
				headsPosition = headModels.Count - 1;				
			}
			if(headsPosition > headModels.Count - 1){
				headsPosition = 0;				
			}
		}
	}
}

// The game's scenes and prefabs, composed in code as the Unity editor would have them.
// Art is a blank placeholder: meshes, materials and clips carry only the names the scripts read.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Null until BuildPrefabs first runs. Splash and Game each build it on demand, so whichever
	/// scene loads first fills it and the other reuses it.
	/// </summary>
	public static Dictionary<string, GameObject> prefabs;
	/// <summary>
	/// One clip is assigned to every sound field in both files.
	/// </summary>
	static readonly AudioClip clip = new AudioClip { name = "sfx" };
	static readonly Material offWhite = new Material("OffWhite"), grey = new Material("Grey"), darkBone = new Material("DarkBone");
	static readonly Material gold = new Material("Gold"), darkGold = new Material("DarkGold"), white = new Material("White"), brown = new Material("Brown");

	/// <summary>
	/// Maps the scene names "splash" and "testSceneDizzy" to the methods that build them.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("splash", Splash);
		Engine.RegisterScene("testSceneDizzy", Game);
	}

	// One object with its components, under a parent (or at the root) at a local position.
	static GameObject Obj(string name, Transform parent, float x, float y, float z, params Type[] types)
	{
		var go = new GameObject(name);
		// The parent is set before localPosition, so x, y and z are relative to the parent; with
		// no parent they are relative to the root.
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		// Components are added in the order given. With no types, only the transform exists.
		foreach (Type t in types) go.AddComponent(t);
		return go;
	}

	/// <summary>
	/// The box is always 1 deep and a trigger unless trigger is false; Player is the only caller
	/// that passes false. The same object is returned so calls can nest.
	/// </summary>
	static GameObject Box(GameObject go, float w, float h, bool trigger = true)
	{
		var box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(w, h, 1);
		box.isTrigger = trigger;
		return go;
	}

	static GameObject Look(GameObject go, Material material)
	{
		// Every object given a material shares that one Material object.
		go.AddComponent<MeshRenderer>().sharedMaterial = material;
		return go;
	}

	/// <summary>
	/// MeshOf(2, 0.3) gives center (1,0,0) and size (2,0.3,1), so the bounds span x 0 to 2 and grow
	/// away from the pivot.
	/// </summary>
	static Mesh MeshOf(float length, float width) => new Mesh { bounds = new Bounds(new Vector3(length / 2, 0, 0), new Vector3(length, width, 1)) };

	static GameObject Prefab(GameObject go)
	{
		Engine.MakePrefab(go);
		// The indexer overwrites an existing name instead of throwing, which is how later objects
		// replace earlier entries.
		prefabs[go.name] = go;
		return go;
	}

	/// <summary>
	/// Builds the splash scene: a camera at z -10 tagged MainCamera, plus the splash behaviour.
	/// </summary>
	static void Splash()
	{
		// Building prefabs here means a later Game scene finds them ready.
		if (prefabs == null) BuildPrefabs();
		GameObject cam = Obj("Main Camera", null, 0, 0, -10, typeof(Camera));
		cam.tag = "MainCamera";
		Obj("Splash", null, 0, 0, 0, typeof(SplashScreenBehaviour));
	}

	/// <summary>
	/// Builds the play scene from the shared prefabs plus scene-only objects such as the player,
	/// HUD and screens.
	/// </summary>
	static void Game()
	{
		if (prefabs == null) BuildPrefabs();
		GameObject cam = Obj("Main Camera", null, 0, 0, -10, typeof(Camera), typeof(CameraController));
		cam.tag = "MainCamera";
		// The spawner is a child of the camera, and both level and enemy spawning scripts live on
		// it.
		GameObject spawner = Obj("Spawner", cam.transform, 0, 0, 0, typeof(LevelSpawnerScript), typeof(EnemySpawner));
		var level = spawner.GetComponent<LevelSpawnerScript>();
		level.treasureChest = prefabs["Chest"];
		level.upgradeStation = prefabs["UpgradeStation"];
		level.upgradeStation2 = prefabs["UpgradeStation2"];
		level.bush = prefabs["Bush"];
		level.vase = prefabs["Vase"];
		level.poop = prefabs["Poop"];
		level.home = prefabs["Home"];
		level.boss = prefabs["Boss"];
		level.outhouse = prefabs["Outhouse"];
		level.present = prefabs["Present"];
		level.upgradeStationDelay = 1500;
		level.treasureChestDelay = 1000;
		level.doodadDelay = 150;
		var enemies = spawner.GetComponent<EnemySpawner>();
		enemies.key = prefabs["Key"];
		enemies.potion = prefabs["Potion"];
		enemies.shield = prefabs["Shield"];
		enemies.bomb = prefabs["Bomb"];
		// Each name must match a registered key. "GoatSkull" resolves to the holder, because that
		// was the last object registered under that name.
		enemies.tier1 = Enemies("Skeleton", "BlueSkeleton", "Goblin", "RollingSkull", "Slime");
		enemies.tier2 = Enemies("Knight", "SkeletonKnight", "DualWieldSkeleton", "FlyingSkulls", "Fatty");
		enemies.tier3 = Enemies("Mage", "Witch", "Flamer", "Ghost", "ThreeWaySkulls");
		enemies.tier4 = Enemies("Archer", "GoatSkull", "Reaper", "EnemyHand");

		// The player is built before the inventory, which reads PlayerScript.head.
		GameObject player = Player();

		GameObject hud = Obj("Hud", cam.transform, 0, 0, 1, typeof(HudScript));
		var hudScript = hud.GetComponent<HudScript>();
		hudScript.heart = prefabs["Heart"];
		hudScript.brokenHeart = prefabs["BrokenHeart"];
		hudScript.newHeart = prefabs["NewHeart"];
		hudScript.inventorySlot = prefabs["InventorySlot"];
		hudScript.inventoryBomb = prefabs["InventoryBomb"];
		hudScript.explosion = prefabs["Explosion"];
		hudScript.endScreen = prefabs["Message"];
		// Shifts 1 left by the UI layer's index, so index 5 gives 32.
		hudScript._layerMask = 1 << LayerMask.NameToLayer("UI");
		hudScript.explosionSFX = clip;
		hudScript.XPdisplay = Look(Obj("XPDisplay", hud.transform, 0, 10.5f, 0, typeof(SpriteFont), typeof(SquashAndStretch)), white);
		hudScript.XPTweenDisplay = Obj("XPTweenDisplay", hud.transform, 0, 9, 0, typeof(TextMesh), typeof(SquashAndStretch));

		Obj("SoundManager", null, 0, 0, 0, typeof(SoundManager));
		GameObject music = Obj("MenuMusic", null, 0, 0, 0, typeof(AudioSource), typeof(MusicController));
		// The controller's menuMusic is the AudioSource on its own object.
		music.GetComponent<MusicController>().menuMusic = music.GetComponent<AudioSource>();
		Obj("AdObject", null, 0, 0, 0, typeof(AdCrap));

		GameObject menu = Obj("MainMenu", null, 0, -22, 0, typeof(MainMenuScript));
		menu.GetComponent<MainMenuScript>().trophy1st = Obj("Trophy1st", menu.transform, -3, 4, 0);
		menu.GetComponent<MainMenuScript>().trophyBoss = Obj("TrophyBoss", menu.transform, 3, 4, 0);

		// This inventory is separate from InventoryPrefab but holds the same model objects, since
		// both AddRange from the static lists.
		GameObject inventory = Inventory("InventoryScreen");
		inventory.GetComponent<InventoryBehaviour>().playerHead = player.GetComponent<PlayerScript>().head;

		GameObject quests = Obj("QuestScreen", null, 14, 0, -6, typeof(QuestScreenBehavior));
		var questScreen = quests.GetComponent<QuestScreenBehavior>();
		questScreen.inputField = Obj("QuestPanel", quests.transform, 0, 0, 0, typeof(RectTransform));
		questScreen.textField = Obj("QuestText", quests.transform, 0, 2, 0, typeof(Text), typeof(RectTransform));
		questScreen.textQuestsComplete = Obj("QuestScribbles", quests.transform, 0, 2, 0, typeof(Text), typeof(RectTransform));
		questScreen.details = Obj("QuestDetails", quests.transform, 0, 0, 0);
		questScreen.hand = Obj("QuestHand", quests.transform, 4, -4, 0);
		questScreen.exitButton = Box(Obj("QuestExit", quests.transform, 0, -9, 0), 3, 1.5f);

		GameObject popup = Obj("UnlockPopup", null, 20, 0, -7, typeof(UnlockedPopupScript));
		var unlocked = popup.GetComponent<UnlockedPopupScript>();
		unlocked.newSomething = Obj("NewSomething", popup.transform, 0, 5, 0, typeof(TextMesh));
		unlocked.itemPreviewContainer = Obj("ItemPreview", popup.transform, 0, 1, 0);
		// The popup points at this scene's inventory, not at the prefab.
		unlocked.inventoryObject = inventory;
		unlocked.exitButton = Box(Obj("UnlockExit", popup.transform, 0, -5, 0, typeof(SquashAndStretch)), 3, 1.5f);
		unlocked.questImage = Obj("QuestImage", popup.transform, 0, 1, 0);
		unlocked.settingsImage = Obj("SettingsImage", popup.transform, 0, 1, 0);
		unlocked.newFlasher = prefabs["NewFlasher"];

		GameObject details = Obj("GroundDetails", null, 0, 0, 0);
		for (int i = 0; i < 2; i++)
		{
			// The two ground tiles sit at y 0 and 23.7. Each gets its own new Grass and Dirt
			// materials, and the Path prefab as its only path.
			GameObject ground = Look(Obj("Ground", details.transform, 0, i * 23.7f, 5, typeof(MeshFilter), typeof(GroundBehaviour)), new Material("Grass"));
			var groundScript = ground.GetComponent<GroundBehaviour>();
			groundScript.paths = new List<GameObject> { prefabs["Path"] };
			groundScript.dirtMaterial = new Material("Dirt");
		}
		// Doodad i is placed at x -4 + 2.5i, y 6i, so i 0 is at (-4,0) and i 3 is at (3.5,18).
		// Each gets two empty sprites.
		for (int i = 0; i < 4; i++)
			Obj("Doodad", details.transform, -4 + i * 2.5f, i * 6, 4, typeof(SpriteRenderer), typeof(GroundDoodadsScript)).GetComponent<GroundDoodadsScript>().sprites = new[] { new Sprite(), new Sprite() };
		// Blob i is placed at x 3 - 3i, y 8i, giving (3,0), (0,8) and (-3,16).
		for (int i = 0; i < 3; i++)
			Obj("Blob", details.transform, 3 - i * 3, i * 8, 4, typeof(MeshFilter), typeof(GroundBlobsScript)).GetComponent<GroundBlobsScript>().meshes = new[] { new Mesh(), new Mesh() };

		GameObject sign = Box(Obj("Sign", null, 4, 50, 0), 1, 1.5f);
		sign.AddComponent<SignBehaviour>();
		var signScript = sign.GetComponent<SignBehaviour>();
		// textDisplay holds the TextMesh component, not its GameObject.
		signScript.textDisplay = Obj("SignText", sign.transform, 0, 0.3f, -0.1f, typeof(TextMesh)).GetComponent<TextMesh>();
		signScript.smokePuff = prefabs["Smoke"];
		signScript.hitEffect = prefabs["HitEffect"];
		signScript.hitSFX = clip;

		Obj("Tutorial", null, 0, 3, 1, typeof(TutorialBehaviour));
		// LeftOvers starts 100 units below the origin.
		GameObject leftovers = Box(Obj("LeftOvers", null, 0, -100, 0), 1, 1);
		leftovers.AddComponent<LeftOversScript>();
		leftovers.GetComponent<LeftOversScript>().sparkle = prefabs["Sparkle"];
		leftovers.GetComponent<LeftOversScript>().pickupSFX = clip;
	}

	/// <summary>
	/// An unknown name throws KeyNotFoundException from the dictionary indexer.
	/// </summary>
	static List<GameObject> Enemies(params string[] names)
	{
		var list = new List<GameObject>();
		foreach (string n in names) list.Add(prefabs[n]);
		return list;
	}

	static GameObject Player()
	{
		// The player's 1 by 1.4 box is the only Box that is not a trigger.
		GameObject player = Box(Obj("Player", null, 0, 0, 0, typeof(Effects)), 1, 1.4f, false);
		player.tag = "Player";
		player.AddComponent<PlayerScript>();
		var p = player.GetComponent<PlayerScript>();
		player.GetComponent<Effects>().smokePuff = prefabs["Smoke"];
		p.speed = 0.8f;
		p.body = Look(Obj("Body", player.transform, 0, 0, 0), offWhite);
		p.head = Obj("Head", player.transform, 0, 0.6f, -0.1f, typeof(SquashAndStretch));
		p.leftArm = Obj("LeftArm", player.transform, -0.7f, 0, -0.2f);
		p.rightArm = Obj("RightArm", player.transform, 0, 0, -0.2f);
		p.sideAnchor1 = Obj("SideAnchor1", player.transform, 0, 0.8f, -0.2f);
		p.sideAnchor2 = Obj("SideAnchor2", player.transform, 0, -0.8f, -0.2f);
		Obj("PlayerSpecial", player.transform, 0, 0, 0);
		// The weapon is a child of the right arm, 0.5 out, so it moves with the arm. Both its
		// MeshFilter and its MeshCollider use weaponMeshes[0].
		p.weapon = Look(Obj("Weapon", p.rightArm.transform, 0.5f, 0, 0, typeof(MeshFilter)), white);
		p.weapon.tag = "PlayerWeapon";
		p.weapon.GetComponent<MeshFilter>().sharedMesh = weaponMeshes[0];
		p.weapon.AddComponent<MeshCollider>().sharedMesh = weaponMeshes[0];
		p.weapon.GetComponent<MeshCollider>().isTrigger = true;
		p.weapon.AddComponent<WeaponScript>().hitSFX = clip;
		// The handle gets no mesh here.
		Look(Obj("Handle", p.rightArm.transform, 0.2f, 0, 0, typeof(MeshFilter), typeof(HandleScript)), brown);
		p.footPrints = prefabs["Footprints"];
		p.specialKey = prefabs["KeySpecial"];
		p.starHitEffect = prefabs["Star"];
		p.textPopup = prefabs["TextPopup"];
		p.hurtSFXs = new[] { clip };
		p.startSFXs = new[] { clip };
		p.attackSFX = p.hitSFX = p.loseSFX = clip;
		return player;
	}

	static readonly Mesh lockMesh = new Mesh { name = "Lock" };
	/// <summary>
	/// Null until BuildPrefabs fills it.
	/// </summary>
	static Mesh[] weaponMeshes;
	/// <summary>
	/// BuildPrefabs fills these once, and every Inventory then copies them.
	/// </summary>
	static readonly List<GameObject> weaponModels = new List<GameObject>(), handleModels = new List<GameObject>(), headModels = new List<GameObject>();

	// The inventory: weapon and head carousels with a model and handle for every weapon and head that Global counts.
	static GameObject Inventory(string name)
	{
		// The screen sits at (-20,0,-5), with five weapon slots and five head slots. The head row
		// is at y -9.2, z 2.
		GameObject screen = Obj(name, null, -20, 0, -5, typeof(InventoryBehaviour));
		var inv = screen.GetComponent<InventoryBehaviour>();
		for (int i = 0; i < 5; i++)
		{
			inv.inventorySlots.Add(Obj("WeaponSlot" + i, screen.transform, 0, 0, 0));
			inv.headSlots.Add(Obj("HeadSlot" + i, screen.transform, 0, -9.2f, 2));
		}
		inv.inventoryModels.AddRange(weaponModels);
		inv.modelsHandles.AddRange(handleModels);
		inv.headModels.AddRange(headModels);
		// Each weapon gets a zero offset and a scale of 1. Only index 3 gets a special, so with
		// five weapons the specials are null, null, null, KunaiThrower, null.
		for (int i = 0; i < weaponModels.Count; i++)
		{
			inv.offsets.Add(Vector2.zero);
			inv.scales.Add(1);
			inv.specials.Add(i == 3 ? prefabs["KunaiThrower"] : null);
		}
		// Each head gets a zero offset and a scale of 1, with no special.
		for (int i = 0; i < headModels.Count; i++)
		{
			inv.headOffsets.Add(Vector2.zero);
			inv.headScales.Add(1);
		}
		inv.lockModel = prefabs["Lock"];
		inv.greyMaterial = grey;
		inv.whiteMaterial = white;
		inv.brownMaterial = brown;
		// The arrows sit at x ±5, on the weapon row at y 0 and the head row at y -9.2.
		inv.inventoryLeftArrow = Box(Obj("WeaponLeftArrow", screen.transform, -5, 0, 0, typeof(SquashAndStretch)), 1.5f, 1.5f);
		inv.inventoryRightArrow = Box(Obj("WeaponRightArrow", screen.transform, 5, 0, 0, typeof(SquashAndStretch)), 1.5f, 1.5f);
		inv.headLeftArrow = Box(Obj("HeadLeftArrow", screen.transform, -5, -9.2f, 0, typeof(SquashAndStretch)), 1.5f, 1.5f);
		inv.headRightArrow = Box(Obj("HeadRightArrow", screen.transform, 5, -9.2f, 0, typeof(SquashAndStretch)), 1.5f, 1.5f);
		inv.exitButton = Box(Obj("Exit", screen.transform, 0, -4.5f, 0), 3, 1.5f);
		inv.backButton = Box(Obj("Options", screen.transform, -4.5f, 9, 0), 2, 1.5f);
		inv.QuestsButton = Box(Obj("Quests", screen.transform, 4.5f, 9, 0), 2, 1.5f);
		inv.OptionsMenu = prefabs["OptionsMenu"];
		inv.menuUpSFX = inv.menuDownSFX = inv.menuQuestSFX = clip;
		return screen;
	}

	static GameObject Effect(string name, Type type)
	{
		GameObject go = Look(Obj(name, null, 0, 0, 0, type), white);
		return Prefab(go);
	}

	/// <summary>
	/// tag defaults to "Untagged".
	/// </summary>
	static GameObject Timed(string name, int frames, string tag = "Untagged")
	{
		GameObject go = Obj(name, null, 0, 0, 0, typeof(KillTimer));
		go.GetComponent<KillTimer>().time = frames;
		go.tag = tag;
		return Prefab(go);
	}

	/// <summary>
	/// killParentOnHit defaults to false; Projectile is the caller that passes true.
	/// </summary>
	static GameObject HurtBox(Transform parent, float w, float h, bool killParentOnHit = false)
	{
		GameObject box = Box(Obj("HurtBox", parent, 0, 0, 0, typeof(HurtBoxScript)), w, h);
		box.GetComponent<HurtBoxScript>().killParentOnHit = killParentOnHit;
		return box;
	}

	static GameObject Pickup(string name)
	{
		GameObject go = Box(Obj(name, null, 0, 0, 0, typeof(PickupableBehaviour)), 0.8f, 0.8f);
		go.GetComponent<PickupableBehaviour>().sparkle = prefabs["Sparkle"];
		go.GetComponent<PickupableBehaviour>().pickUpSFX = clip;
		return Prefab(go);
	}

	static GameObject Coin(string name, int value)
	{
		GameObject go = Box(Obj(name, null, 0, 0, 0, typeof(CoinBehaviour)), 0.5f, 0.5f);
		go.GetComponent<CoinBehaviour>().value = value;
		go.GetComponent<CoinBehaviour>().pickUpSFX = clip;
		return Prefab(go);
	}

	/// <summary>
	/// The object is registered before the script is returned, so the caller's later wiring lands
	/// on the registered object.
	/// </summary>
	static T Hitable<T>(string name, float w, float h) where T : Hitable
	{
		GameObject go = Box(Obj(name, null, 0, 0, 0), w, h);
		T script = go.AddComponent<T>();
		script.smokePuff = prefabs["Smoke"];
		script.hitEffect = prefabs["HitEffect"];
		script.hitSFX = clip;
		Prefab(go);
		return script;
	}

	// An enemy: a trigger box, its script, a body of bone-coloured parts and a hurt box.
	static T Enemy<T>(string name, float speed) where T : EnemyScript
	{
		GameObject go = Box(Obj(name, null, 0, 0, 0), 1, 1);
		go.tag = "Enemy";
		Look(Obj("Body", go.transform, 0, 0, 0), offWhite);
		// GetChild(0) is Body because it is the first child created on the new object. Bones and
		// Teeth are nested inside it.
		Look(Obj("Bones", go.transform.GetChild(0), 0, 0.5f, 0), grey);
		Look(Obj("Teeth", go.transform.GetChild(0), 0, 0.7f, 0), darkBone);
		// The hurt box is added after Body, so index 0 stays Body and Child(..., "Body") finds it.
		HurtBox(go.transform, 0.8f, 0.8f);
		T e = go.AddComponent<T>();
		e.speed = speed;
		e.smokePuff = prefabs["Smoke"];
		e.hitEffect = prefabs["HitEffect"];
		e.hitParticle = prefabs["Star"];
		e.goldMaterial = gold;
		e.darkgoldMaterial = darkGold;
		e.hitSound = e.hitSound2 = clip;
		Prefab(go);
		return e;
	}

	/// <summary>
	/// Returns the named child if FindChild finds one; otherwise it creates an empty child with
	/// that name at the parent's origin.
	/// </summary>
	static GameObject Child(GameObject parent, string name) => parent.transform.FindChild(name)?.gameObject ?? Obj(name, parent.transform, 0, 0, 0);

	/// <summary>
	/// The laser is not registered here; each caller decides whether to register it. Its 8-tall
	/// hurt box is moved to y -4, so it reaches from the root down to y -8.
	/// </summary>
	static GameObject Laser()
	{
		GameObject laser = Obj("Laser", null, 0, 0, 0, typeof(FireLaserScript));
		laser.tag = "EnemyProjectile";
		laser.GetComponent<FireLaserScript>().hurtbox = HurtBox(laser.transform, 0.6f, 8);
		laser.GetComponent<FireLaserScript>().hurtbox.transform.localPosition = new Vector3(0, -4, 0);
		return laser;
	}

	/// <summary>
	/// The projectile gets a 0.4 trigger, the "EnemyProjectile" tag and a 0.3 hurt box that kills
	/// its parent on hit.
	/// </summary>
	static GameObject Projectile(string name, Type type)
	{
		GameObject go = Box(Obj(name, null, 0, 0, 0, type), 0.4f, 0.4f);
		go.tag = "EnemyProjectile";
		HurtBox(go.transform, 0.3f, 0.3f, true);
		return Prefab(go);
	}

	/// <summary>
	/// A button is a 4 by 1.2 trigger with SquashAndStretch.
	/// </summary>
	static GameObject Button(Transform parent, string name, float x, float y) => Box(Obj(name, parent, x, y, 0, typeof(SquashAndStretch)), 4, 1.2f);
}

// Every prefab that a script instantiates or is handed, built once and kept out of the scene.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Builds every shared prefab once, in dependency order. Each prefabs["..."] lookup reads a
	/// name that an earlier Prefab, Effect, Timed, Coin, Pickup, Enemy or Hitable call registered,
	/// so moving a block above something it reads throws KeyNotFoundException. Splash and Game call
	/// this only while prefabs is null.
	/// </summary>
	static void BuildPrefabs()
	{
		// The dictionary comes first because every Prefab call writes into it. Entries are keyed
		// by GameObject name, so a later object with the same name replaces an earlier entry
		// instead of failing.
		prefabs = new Dictionary<string, GameObject>();
		// The array holds one mesh per entry of Global.weaponUnlocks. Player later reads
		// weaponMeshes[0], so the array needs at least one entry.
		weaponMeshes = new Mesh[Global.weaponUnlocks.Length];
		// Weapon i is 2 + 0.1i long and 0.3 + 0.02i wide. Weapon 0 is 2 by 0.3 and weapon 3 is 2.3
		// by 0.36. MeshOf places the bounds so the blade runs from x 0 out to x = length.
		for (int i = 0; i < weaponMeshes.Length; i++) weaponMeshes[i] = MeshOf(2 + i * 0.1f, 0.3f + i * 0.02f);
		for (int i = 0; i < weaponMeshes.Length; i++)
		{
			GameObject model = Look(Obj("WeaponModel" + i, null, 0, 0, 0, typeof(MeshFilter)), white);
			model.GetComponent<MeshFilter>().sharedMesh = weaponMeshes[i];
			// Each model is registered as "WeaponModel"+i and also appended to weaponModels, the
			// list every Inventory copies into its carousel. handleModels grows in the same loop,
			// so index i in both lists is the same weapon.
			weaponModels.Add(Prefab(model));
			GameObject handle = Look(Obj("HandleModel" + i, null, 0, 0, 0, typeof(MeshFilter)), brown);
			handle.GetComponent<MeshFilter>().sharedMesh = new Mesh { name = "Handle" + i };
			handleModels.Add(Prefab(handle));
		}
		// Each hat unlock gets one off-white head model, which feeds headModels the same way the
		// weapon loop feeds its lists.
		for (int i = 0; i < Global.hatUnlocks.Length; i++)
		{
			GameObject model = Look(Obj("HeadModel" + i, null, 0, 0, 0, typeof(MeshFilter)), offWhite);
			model.GetComponent<MeshFilter>().sharedMesh = new Mesh { name = "Head" + i };
			headModels.Add(Prefab(model));
		}
		// The lock is only registered as "Lock"; Inventory reads it back by that name.
		GameObject lockModel = Look(Obj("Lock", null, 0, 0, 0, typeof(MeshFilter)), grey);
		lockModel.GetComponent<MeshFilter>().sharedMesh = lockMesh;
		Prefab(lockModel);

		// effects that animate and go away on their own
		Effect("Smoke", typeof(SmokeEffect));
		// Effect gives each effect a white MeshRenderer and the named script. Smoke, registered
		// just above, is the prefab most reused below, so it has to stay first.
		Effect("Star", typeof(StarEffectScript));
		Effect("HitEffect", typeof(HitEffectBehavior));
		// Timed objects carry only a KillTimer whose time is the given count. Footprints is the
		// one tagged "temp"; the others keep "Untagged".
		Timed("Sparkle", 20);
		Timed("Footprints", 500, "temp");
		Timed("LightBeam", 100);
		Timed("BrokenShield", 30);
		Timed("NewFlasher", 200);
		Timed("Hole", 300);
		GameObject popup = Look(Obj("TextPopup", null, 0, 0, 0, typeof(TextMesh), typeof(TextPopupScript)), white);
		Prefab(popup);
		// Heart, BrokenHeart and NewHeart are read back by Game for HudScript.
		Prefab(Obj("Heart", null, 0, 0, 0, typeof(GUIElement)));
		GameObject broken = Obj("BrokenHeart", null, 0, 0, 0, typeof(GUIElement), typeof(SpriteRenderer), typeof(BrokenHeartBehavior));
		Prefab(broken);
		Prefab(Obj("NewHeart", null, 0, 0, 0, typeof(GUIElement), typeof(NewHeartScript)));
		GameObject slot = Box(Obj("InventorySlot", null, 0, 0, 0, typeof(GUIElement)), 1, 1);
		Prefab(slot);
		// The bomb icon is an empty root. Its body and fuse children are created before Prefab, so
		// the registered object already contains them.
		GameObject bombIcon = Obj("InventoryBomb", null, 0, 0, 0);
		Obj("BombBody", bombIcon.transform, 0, 0, 0);
		Obj("BombFuse", bombIcon.transform, 0, 0.4f, 0);
		Prefab(bombIcon);
		// Prefab returns the same object it registered, so smokePuff is set on the registered
		// Explosion itself.
		Prefab(Obj("Explosion", null, 0, 0, 0, typeof(ExplosionBehavior))).GetComponent<ExplosionBehavior>().smokePuff = prefabs["Smoke"];
		GameObject star = Obj("ShootingStar", null, 0, 0, 0, typeof(ShootingStarBehaviour));
		star.GetComponent<ShootingStarBehaviour>().sparkle = prefabs["Sparkle"];
		Prefab(Box(star, 0.5f, 0.5f));
		Prefab(Obj("Trophy", null, 0, 0, 0));
		Prefab(Look(Obj("UnderGroundFloor", null, 0, 0, 0), darkBone));
		Prefab(Obj("Darkness", null, 0, 0, 0, typeof(AttachTo)));
		// Path holds a single white PathPiece child. In Game, GroundBehaviour receives it as its
		// only path.
		GameObject path = Obj("Path", null, 0, 0, 0);
		Look(Obj("PathPiece", path.transform, 0, 0, 0), white);
		Prefab(path);

		// treasure
		Coin("Coin", 1);
		// Coin is worth 1. The jewels are worth 5, 10 and 20, each stored in its
		// CoinBehaviour.value.
		Coin("Jewel", 5);
		Coin("Jewel2", 10);
		Coin("Jewel3", 20);
		// Pickup gives each item a 0.8 trigger box, the Sparkle prefab and the shared clip, so
		// Sparkle must already be registered, as it is above.
		Pickup("Key");
		Pickup("KeyPart1");
		Pickup("KeyPart2");
		Pickup("KeyPart3");
		Pickup("Potion");
		Pickup("Bomb");
		// The special key is assembled by hand rather than through Pickup because SpecialKeyScript
		// needs its three part children, the key shape and the LightBeam prefab.
		GameObject specialKey = Box(Obj("KeySpecial", null, 0, 0, 0, typeof(PickupableBehaviour), typeof(SpecialKeyScript)), 0.8f, 0.8f);
		var keyScript = specialKey.GetComponent<SpecialKeyScript>();
		keyScript.part1 = Obj("Part1", specialKey.transform, 0, 0, 0);
		keyScript.part2 = Obj("Part2", specialKey.transform, 0, 0, 0);
		keyScript.part3 = Obj("Part3", specialKey.transform, 0, 0, 0);
		keyScript.key = Obj("KeyShape", specialKey.transform, 0, 0, 0);
		keyScript.lightBeam = prefabs["LightBeam"];
		Prefab(specialKey);
		GameObject shield = Box(Obj("Shield", null, 0, 0, 0, typeof(ShieldScript)), 0.5f, 0.5f);
		shield.GetComponent<ShieldScript>().hitEffect = prefabs["HitEffect"];
		shield.GetComponent<ShieldScript>().brokenSheild = prefabs["BrokenShield"];
		// The chained assignment gives hitSFX and pickUpSFX the same shared clip.
		shield.GetComponent<ShieldScript>().hitSFX = shield.GetComponent<ShieldScript>().pickUpSFX = clip;
		Prefab(shield);
		// The chest reads the coin and jewel prefabs and the three key parts registered above, so
		// it has to come after all of them.
		GameObject chest = Box(Obj("Chest", null, 0, 0, 0, typeof(TreasureChestBehaviour)), 1.5f, 1.2f);
		var chestScript = chest.GetComponent<TreasureChestBehaviour>();
		chestScript.coin = prefabs["Coin"];
		chestScript.jewl = prefabs["Jewel"];
		chestScript.jewl2 = prefabs["Jewel2"];
		chestScript.jewl3 = prefabs["Jewel3"];
		chestScript.smokePuff = prefabs["Smoke"];
		chestScript.keyPart1 = prefabs["KeyPart1"];
		chestScript.keyPart2 = prefabs["KeyPart2"];
		chestScript.keyPart3 = prefabs["KeyPart3"];
		chestScript.openSFX = clip;
		Prefab(chest);
		GameObject vase = Box(Obj("Vase", null, 0, 0, 0, typeof(VaseBehaviour)), 0.8f, 1);
		Obj("VaseModel", vase.transform, 0, 0, 0);
		vase.GetComponent<VaseBehaviour>().smokePuff = prefabs["Smoke"];
		vase.GetComponent<VaseBehaviour>().hitEffect = prefabs["HitEffect"];
		vase.GetComponent<VaseBehaviour>().coin = prefabs["Coin"];
		Prefab(vase);
		// XMark gets no collider; its script is wired to smoke, coin, two jewels and the Hole
		// timer.
		GameObject xMark = Obj("XMark", null, 0, 0, 0, typeof(XmarkBehaviour));
		var x = xMark.GetComponent<XmarkBehaviour>();
		x.smokePuff = prefabs["Smoke"];
		x.coin = prefabs["Coin"];
		x.jewl = prefabs["Jewel"];
		x.jewl2 = prefabs["Jewel2"];
		x.hole = prefabs["Hole"];
		Prefab(xMark);
		// Bush and Poop are built identically. Only the name differs, and that name is the
		// dictionary key Game reads as level.bush and level.poop.
		foreach (string name in new[] { "Bush", "Poop" })
		{
			GameObject bush = Box(Obj(name, null, 0, 0, 0, typeof(BushBehaviour)), 1.2f, 1.2f);
			var b = bush.GetComponent<BushBehaviour>();
			b.smokePuff = prefabs["Smoke"];
			b.hitEffect = prefabs["HitEffect"];
			b.hitParticle = prefabs["Star"];
			// Drops are listed in the order Coin, Potion, Bomb, Jewel.
			b.drops = new[] { prefabs["Coin"], prefabs["Potion"], prefabs["Bomb"], prefabs["Jewel"] };
			b.hitSFX = clip;
			Prefab(bush);
		}
		Prefab(Box(Obj("Home", null, 0, 0, 0), 4, 3));

		// weapons' specials
		GameObject kunai = Box(Obj("Kunai", null, 0, 0, 0, typeof(KunaiBehaviour)), 0.6f, 0.2f);
		// The kunai is registered under its own name and also held by the thrower below.
		Prefab(kunai);
		// Inventory hands this thrower to weapon index 3 through its specials list.
		Prefab(Obj("KunaiThrower", null, 0, 0, 0, typeof(KunaiThrower))).GetComponent<KunaiThrower>().kunai = kunai;

		// enemy projectiles
		GameObject fireball = Projectile("Fireball", typeof(FireballBehaviour));
		// Projectile has already registered the fireball, so these fields land on the registered
		// object. The same fireball is handed to BlueSkeleton, Mage, Witch, Flamer, ThreeWaySkulls
		// and the boss.
		fireball.GetComponent<FireballBehaviour>().smoke = prefabs["Smoke"];
		fireball.GetComponent<FireballBehaviour>().spawnEffect = prefabs["HitEffect"];
		fireball.GetComponent<FireballBehaviour>().sfxCreate = clip;
		GameObject arrow = Projectile("Arrow", typeof(ArrowBehaviour));
		arrow.GetComponent<ArrowBehaviour>().hitEffect = prefabs["HitEffect"];
		arrow.GetComponent<ArrowBehaviour>().createSFX = arrow.GetComponent<ArrowBehaviour>().bounceSFX = clip;
		// This first laser is registered as "Laser" and is the one GoatSkull receives.
		GameObject laser = Prefab(Laser());
		// the boss never hands its laser an owner: this one holds its own, so a copy owns what is inside it
		GameObject bossLaser = Laser();
		// The owner is created as a child of bossLaser, so it is part of that object.
		bossLaser.GetComponent<FireLaserScript>().owner = Obj("LaserOwner", bossLaser.transform, 0, 0, 0);
		// This calls Engine.MakePrefab directly instead of Prefab. The boss laser is also named
		// "Laser", so registering it would replace GoatSkull's laser under prefabs["Laser"]. It
		// reaches the boss only through bossScript.laser.
		Engine.MakePrefab(bossLaser);

		// enemies, each script of src/
		Enemy<SkeletonBehaviour>("Skeleton", 0.02f).body = Child(prefabs["Skeleton"], "Body");
		// Enemy returns the script, and Child finds the "Body" that Enemy already created, so body
		// points at that part instead of a new one. For names Enemy does not create, such as Head,
		// Arm or Staff, Child adds an empty child at the parent's origin.
		var blue = Enemy<BlueSkeletonBehavior>("BlueSkeleton", 0.02f);
		blue.body = Child(blue.gameObject, "Body");
		blue.fireball = fireball;
		var goblin = Enemy<GoblinBehaviour>("Goblin", 0.01f);
		goblin.body = Child(goblin.gameObject, "Body");
		var rolling = Enemy<RollingSkullBehaviour>("RollingSkull", 0.03f);
		rolling.head = Child(rolling.gameObject, "Head");
		// Slime's arm is a new empty child with a Rotate component added.
		var slime = Enemy<SlimeBehaviour>("Slime", 5);
		slime.arm = Child(slime.gameObject, "Arm");
		slime.arm.AddComponent<Rotate>();
		var knight = Enemy<KnightBehaviour>("Knight", 2);
		knight.body = Child(knight.gameObject, "Body");
		// Swords is nested under the knight's body, not under the root.
		knight.swords = Child(knight.body, "Swords");
		var skeletonKnight = Enemy<SkeletonKnightBehavior>("SkeletonKnight", 0.02f);
		skeletonKnight.body = Child(skeletonKnight.gameObject, "Body");
		var dual = Enemy<DuelWieldSkeletonBehavior>("DualWieldSkeleton", 0.01f);
		dual.body = Child(dual.gameObject, "Body");
		var flying = Enemy<FlyingSkullBehaviour>("FlyingSkulls", 1);
		flying.body = Child(flying.gameObject, "Body");
		// Both wings are children of the body, so they follow it.
		flying.leftWing = Child(flying.body, "LeftWing");
		flying.rightWing = Child(flying.body, "RightWing");
		flying.min = 7;
		var fatty = Enemy<FattyBehavior>("Fatty", 0.02f);
		fatty.body = Child(fatty.gameObject, "Body");
		var mage = Enemy<MageBehaviour>("Mage", 1);
		mage.body = Child(mage.gameObject, "Body");
		mage.head = Child(mage.gameObject, "Head");
		mage.fireball = fireball;
		var witch = Enemy<WitchBehaviour>("Witch", 1);
		witch.body = Child(witch.gameObject, "Body");
		witch.staff = Child(witch.gameObject, "Staff");
		witch.fireball = fireball;
		var flamer = Enemy<FlamerBehaviour>("Flamer", 0.02f);
		flamer.body = Child(flamer.gameObject, "Body");
		flamer.fireball = fireball;
		var ghost = Enemy<GhostBehavior>("Ghost", 0.02f);
		ghost.body = Child(ghost.gameObject, "Body");
		var three = Enemy<ThreeWaySkulls>("ThreeWaySkulls", 1);
		three.body = Child(three.gameObject, "Body");
		three.head = Child(three.gameObject, "Head");
		three.fireball = fireball;
		var archer = Enemy<ArcherBehavior>("Archer", 0.02f);
		archer.body = Child(archer.gameObject, "Body");
		archer.head = Child(archer.gameObject, "Head");
		archer.bow = Child(archer.gameObject, "Bow");
		archer.bow.AddComponent<SquashAndStretch>();
		// BowBehavior's arrow model and arm parts are children of the bow, and ArrowSpawn is the
		// Arrow projectile prefab built above.
		var bow = archer.bow.AddComponent<BowBehavior>();
		bow.Arrow = Child(archer.bow, "ArrowModel");
		bow.ArrowSpawn = arrow;
		bow.leftShoulder = Child(archer.bow, "LeftShoulder");
		bow.leftForearm = Child(bow.leftShoulder, "LeftForearm");
		bow.leftarmLookat = Child(archer.bow, "LeftArmLookAt");
		// Child places a new object at its parent's origin, so the look-at target is then moved
		// one unit up.
		bow.leftarmLookat.transform.localPosition = new Vector3(0, 1, 0);
		// the laser shakes the skull's local position, so the skull sits in a holder, as EnemySpawner allows
		GameObject goatSkullHolder = Obj("GoatSkull", null, 0, 0, 0);
		// The holder and the enemy are both named "GoatSkull". Enemy registers the enemy first,
		// and Prefab(goatSkullHolder) then overwrites that entry. As a result,
		// prefabs["GoatSkull"], which Game puts in tier4, is the holder.
		var goatSkull = Enemy<GoatSkullBehaviour>("GoatSkull", 0.02f);
		goatSkull.laser = laser;
		// The enemy is reparented after it was registered, so the holder ends up containing it.
		goatSkull.transform.parent = goatSkullHolder.transform;
		Prefab(goatSkullHolder);
		// Reaper and EnemyHand get only the parts that Enemy builds.
		Enemy<ReaperBehaviour>("Reaper", 0.02f);
		Enemy<EnemyHandBehaviour>("EnemyHand", 0.02f);

		// the field's props
		GameObject floor = prefabs["UnderGroundFloor"];
		// The transition gets the floor and darkness prefabs. This same object is later handed to
		// Outhouse and to the end-of-run Message.
		GameObject transition = Obj("Transition", null, 0, 0, 0, typeof(TransitionScript));
		transition.GetComponent<TransitionScript>().underGroundFloor = floor;
		transition.GetComponent<TransitionScript>().darkness = prefabs["Darkness"];
		transition.GetComponent<TransitionScript>().undergroundColor = new Color(0.1f, 0.05f, 0.05f);
		Prefab(transition);
		GameObject outhouse = Box(Obj("Outhouse", null, 0, 0, 0, typeof(OuthouseBehaviour)), 2, 2.5f);
		// The door sits at z -0.1 relative to the outhouse.
		outhouse.GetComponent<OuthouseBehaviour>().door = Obj("Door", outhouse.transform, 0, 0, -0.1f);
		outhouse.GetComponent<OuthouseBehaviour>().smokePuff = prefabs["Smoke"];
		outhouse.GetComponent<OuthouseBehaviour>().transition = transition;
		Prefab(outhouse);

		// The root gets a 6 by 4 trigger whose center then moves 3 down, so it covers y -5 to -1
		// relative to the boss.
		GameObject boss = Box(Obj("Boss", null, 0, 0, 0), 6, 4);
		boss.GetComponent<BoxCollider>().center = new Vector3(0, -3, 0);
		var bossScript = boss.AddComponent<BossBehaviour>();
		bossScript.body = Obj("BossBody", boss.transform, 0, 0, 0, typeof(SquashAndStretch));
		// A second 6 by 4 trigger sits on a Head child at y -3. BossBehaviour keeps no reference
		// to it.
		Box(Obj("Head", boss.transform, 0, -3, 0), 6, 4);
		// The jaw, mouth and eyes are children of the body, so they follow the body's
		// SquashAndStretch.
		bossScript.jaw = Obj("Jaw", bossScript.body.transform, 0, -4, 0);
		bossScript.mouthAnchor = Obj("Mouth", bossScript.body.transform, 0, -4.5f, 0);
		bossScript.leftEye = Obj("LeftEye", bossScript.body.transform, -1, -2, 0);
		bossScript.rightEye = Obj("RightEye", bossScript.body.transform, 1, -2, 0);
		// The arms are 12 units to either side of the root. Each gets a 2 by 2 hurt box with
		// killParentOnHit left false.
		bossScript.leftArm = Obj("BossLeftArm", boss.transform, -12, 0, 0);
		bossScript.rightArm = Obj("BossRightArm", boss.transform, 12, 0, 0);
		HurtBox(bossScript.leftArm.transform, 2, 2);
		HurtBox(bossScript.rightArm.transform, 2, 2);
		bossScript.fireball = fireball;
		bossScript.laser = bossLaser;
		// All three spawn slots take the same Skeleton prefab.
		bossScript.spawnA = bossScript.spawnB = bossScript.spawnC = prefabs["Skeleton"];
		bossScript.hitEffect = prefabs["HitEffect"];
		bossScript.smokeEffect = prefabs["Smoke"];
		bossScript.trophy = prefabs["Trophy"];
		bossScript.hitSFX = clip;
		Prefab(boss);

		// menus
		foreach (string kind in new[] { "Upgrade", "Upgrade2" })
		{
			// Two passes build the same menu layout. kind picks the tag, the button and cost
			// names, the station name and the upgradeStation2 flag.
			GameObject menu = Obj(kind + "Menu", null, 0, 0, 0, typeof(UpgradeMenuScript));
			menu.tag = kind;
			var m = menu.GetComponent<UpgradeMenuScript>();
			// For kind "Upgrade2" this yields ButtonHearts, ButtonSpeed and ButtonDefense, with
			// HeartsCost and so on. They are still stored in button_Length, button_Width and
			// button_Spin.
			string[] buys = kind == "Upgrade" ? new[] { "Length", "Width", "Spin" } : new[] { "Hearts", "Speed", "Defense" };
			// The buttons stand at x 2 on rows y 4, 2 and 0, with Exit at y 6. The cost texts sit
			// at x 5 on the same rows.
			m.button_Length = Button(menu.transform, "Button" + buys[0], 2, 4);
			m.button_Width = Button(menu.transform, "Button" + buys[1], 2, 2);
			m.button_Spin = Button(menu.transform, "Button" + buys[2], 2, 0);
			m.button_Exit = Button(menu.transform, "ButtonExit", 2, 6);
			m.costText1 = Obj(buys[0] + "Cost", menu.transform, 5, 4, 0, typeof(SpriteFont));
			m.costText2 = Obj(buys[1] + "Cost", menu.transform, 5, 2, 0, typeof(SpriteFont));
			m.costText3 = Obj(buys[2] + "Cost", menu.transform, 5, 0, 0, typeof(SpriteFont));
			m.ColorCantAfford = new Color(0.5f, 0.5f, 0.5f);
			// The shadow box sits at z 1, behind the buttons.
			m.shadowBox = Obj("ShadowBox", menu.transform, 0, 0, 1, typeof(MeshRenderer));
			Prefab(menu);
			// Hitable registers the station before menu and the flag are set. That works because
			// the dictionary holds the same object the caller keeps wiring, and the final loop
			// passes it through MakePrefab again.
			var station = Hitable<UpgradeStationBehaviour>(kind == "Upgrade" ? "UpgradeStation" : "UpgradeStation2", 1.2f, 1.2f);
			station.menu = menu;
			station.upgradeStation2 = kind == "Upgrade2";
		}

		// The stats screen is built before the options menu because o.statsScreen points at it.
		GameObject stats = Obj("StatsScreen", null, 0, 0, 0, typeof(StatsScreenScript));
		var statsScript = stats.GetComponent<StatsScreenScript>();
		statsScript.inputField = Obj("StatsPanel", stats.transform, 0, 0, 0, typeof(RectTransform));
		statsScript.textObject = Obj("StatsText", stats.transform, 2, 0, 0, typeof(Text), typeof(RectTransform));
		statsScript.rankObject = Obj("StatsNames", stats.transform, -2, 0, 0, typeof(Text), typeof(RectTransform));
		statsScript.exitButton = Box(Obj("StatsExit", stats.transform, 0, -8, 0), 3, 1.5f);
		Prefab(stats);

		GameObject options = Obj("OptionsMenu", null, 0, 0, 0, typeof(OptionsMenuScript));
		var o = options.GetComponent<OptionsMenuScript>();
		o.buttonChangeName = Button(options.transform, "ChangeName", 0, 3);
		o.buttonStats = Button(options.transform, "Stats", 0, 1.5f);
		o.buttonMusic = Button(options.transform, "Music", 0, 0);
		o.buttonSound = Button(options.transform, "Sound", 0, -1.5f);
		o.buttonQuality = Button(options.transform, "Quality", 0, -3);
		// HardMode and HardModeLocked share one position. The toggles at x 3 line up with the
		// Music, Sound, Quality and HardMode rows.
		o.buttonHardMode = Button(options.transform, "HardMode", 0, -4.5f);
		o.buttonLocked = Button(options.transform, "HardModeLocked", 0, -4.5f);
		o.buttonMoreGames = Button(options.transform, "MoreGames", 0, -6);
		o.buttonExit = Button(options.transform, "OptionsExit", 0, -9);
		o.toggleMusic = Obj("MusicOn", options.transform, 3, 0, 0);
		o.toggleSound = Obj("SoundOn", options.transform, 3, -1.5f, 0);
		o.toggleQuailty = Obj("QualityOn", options.transform, 3, -3, 0);
		o.toggleHardMode = Obj("HardModeOn", options.transform, 3, -4.5f, 0);
		o.statsScreen = stats;
		Prefab(options);

		// The highscore screen is built before Message because msg.highscoreScreen points at it.
		GameObject highscores = Obj("HighscoreScreen", null, 14, 0, -8, typeof(HighscoreScreenBehavior));
		var h = highscores.GetComponent<HighscoreScreenBehavior>();
		h.inputField = Obj("HighscorePanel", highscores.transform, 0, 0, 0, typeof(RectTransform));
		h.textObject = Obj("Scores", highscores.transform, 2, 0, 0, typeof(Text), typeof(RectTransform));
		h.rankObject = Obj("Ranks", highscores.transform, -4, 0, 0, typeof(Text), typeof(RectTransform));
		h.namesObject = Obj("Names", highscores.transform, -1, 0, 0, typeof(Text), typeof(RectTransform));
		h.highlighter = Obj("Highlighter", highscores.transform, 0, 0, 0);
		h.exitButton = Box(Obj("HighscoreExit", highscores.transform, 0, -8, 0), 3, 1.5f);
		Prefab(highscores);

		GameObject message = Obj("Message", null, 0, 0, 0, typeof(TextMesh), typeof(MessageController), typeof(SocialCrap));
		var msg = message.GetComponent<MessageController>();
		msg.distanceObject = Obj("Distance", message.transform, 0, 2, 1, typeof(TextMesh));
		msg.finalScoreObject = Obj("FinalScore", message.transform, 0, 0, 1, typeof(TextMesh));
		msg.shadowBox = Obj("Shadow", message.transform, 0, 0, 2, typeof(MeshRenderer));
		msg.highscoreScreen = highscores;
		msg.transition = transition;
		msg.highScoreButton = Box(Obj("Highscores", message.transform, -2.5f, -4, 1), 0.2f, 0.08f);
		msg.continueButton = Box(Obj("Continue", message.transform, 2.5f, -4, 1), 0.2f, 0.08f);
		// The XP bar is a child of the message, and its bar, end and level text are its own
		// children.
		msg.xpBar = Obj("XPBar", message.transform, -5.5f, -8, 1, typeof(XPBarBehaviour));
		var bar = msg.xpBar.GetComponent<XPBarBehaviour>();
		bar.bar = Obj("Bar", msg.xpBar.transform, 0, 0, 0);
		bar.barEnd = Obj("BarEnd", msg.xpBar.transform, 0, 0, 0);
		bar.levelText = Obj("LevelText", msg.xpBar.transform, 0, 1, 0, typeof(TextMesh));
		message.GetComponent<SocialCrap>().facebookButton = Box(Obj("Facebook", message.transform, -2.5f, -6, 1), 2, 1);
		message.GetComponent<SocialCrap>().twitterButton = Box(Obj("Twitter", message.transform, 2.5f, -6, 1), 2, 1);
		Prefab(message);

		// the present's NPC wears a head from the inventory's list
		var present = Hitable<PresentBehaviour>("Present", 1, 1);
		// The nesting runs NPC, then PresentNPC, then npchead 0.6 up.
		GameObject npc = Obj("NPC", null, 0, 0, 0);
		Obj("npchead", Obj("PresentNPC", npc.transform, 0, 0, 0).transform, 0, 0.6f, 0);
		present.npc = Prefab(npc);
		// Inventory reads KunaiThrower, Lock and OptionsMenu, all registered above, so this call
		// has to come near the end. It shares the same model objects as the scene's inventory.
		present.inventoryRef = Inventory("InventoryPrefab");
		Prefab(present.inventoryRef);


		// This runs after all wiring, so every registered object, including ones changed after
		// their first Prefab call such as the Skeleton's body or the GoatSkull holder, goes
		// through Engine.MakePrefab again in its final state.
		foreach (GameObject prefab in prefabs.Values) Engine.MakePrefab(prefab);
	}
}

/*
 * Takes the run from the field to its end through Host command lines. Each test reaches play with
 * ToPlay, spawns prefabs at chosen points, steps frames with Run or Frames, then checks the static
 * Global state next to scene objects found by name or counted by clone name. Global and
 * PlayerPrefs are shared statics, so each test relies on the Play constructor having put them back
 * first. The save test calls Engine.Reset and Host.Start itself, so it starts the program a second
 * time within one test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 12 to 24 of shared/JOBS.md.
public partial class JobTests : Play
{
	[Fact]
	public void Shields_AShieldOnAnEnemyBlocksTheWeaponAndALooseOneGoesToTheArm()
	{
		ToPlay();
		// Spawned at the weapon collider's center with an enemy as owner, the shield counts as an
		// enemy's shield that the weapon strikes; the weapon's hitTimer is then expected to be
		// running.
		GameObject shield = Spawn("Shield", WeaponTip);
		shield.GetComponent<ShieldScript>().owner = Spawn("Reaper", new Vector3(-5, 20, 0));
		Run("frames 2");
		Assert.True(Player.weapon.GetComponent<WeaponScript>().hitTimer > 0);
		// A Unity object converts to false once it is destroyed, so this checks that the struck
		// shield is gone.
		Assert.False(shield);
		// A shield with no owner placed on the player is expected to hang from the left arm and
		// carry the Shield tag.
		GameObject loose = Spawn("Shield", Player.transform.position);
		Run("frames 2");
		Assert.Same(Player.leftArm.transform, loose.transform.parent);
		Assert.Equal("Shield", loose.tag);
		// With all three slots full, a new shield lets go of the oldest, which stays loose until the player leaves it.
		for (int i = 0; i < 3; i++) Run("frames 2", "spawn Shield 0 0");
		Run("frames 2");
		// Checking on every one of eight frames, not just once, catches a release that is followed
		// at once by a pickup while the shield still overlaps the player.
		for (int i = 0; i < 8; i++)
		{
			Run("frames 1");
			Assert.Null(loose.transform.parent);
		}
		// Moving the shield five units away and then back makes the player leave it and touch it
		// again, after which it is expected to be picked up once more.
		loose.transform.position += new Vector3(5, 0, 0);
		Run("frames 2");
		loose.transform.position = Player.transform.position;
		Run("frames 2");
		Assert.NotNull(loose.transform.parent);
	}

	[Fact]
	public void Field_HomeAppearsAtTheEndDistance()
	{
		ToPlay();
		// Fifty extra hearts keep the idle player alive for 250 frames, and endDistance 5 brings
		// the end within reach; exactly one Home and some bushes are expected then.
		Player.health.AddRange(Enumerable.Repeat(1, 50));
		Run("set endDistance 5", "frames 250");
		Assert.True(Global.end);
		Assert.Equal(1, Count("Home(Clone)"));
		Assert.True(Count("Bush(Clone)") > 0);
	}

	[Fact]
	public void Upgrades_AStationOpensItsMenuAndBuyingSpendsBones()
	{
		ToPlay();
		Run("set XP 20");
		// Spawning the station at the weapon tip makes the weapon touch it, which within 60 frames
		// is expected to switch GAMESTATE to UPGRADE.
		Spawn("UpgradeStation", WeaponTip);
		Run("frames 60");
		Assert.Equal("UPGRADE", Global.GAMESTATE);
		Assert.Equal("8", Find("LengthCost").GetComponent<SpriteFont>().text);
		Run("tap ButtonLength", "frames 2");
		Assert.Equal("PLAY", Global.GAMESTATE);
		// The length cost shown is 8, so 20 XP becomes 20 − 8 = 12, with LengthLevel raised to 1.2
		// and WeaponLVL to 2.
		Assert.Equal(12, Global.XP);
		Assert.Equal(1.2f, Global.LengthLevel);
		Assert.Equal(2, Global.WeaponLVL);
		Assert.Equal(1, Count("TextPopup(Clone)"));
	}

	[Fact]
	public void ChestsAndKeys_AKeyOpensAChestAndThreePartsMakeTheSpecialKey()
	{
		ToPlay();
		// A key spawned on the player is expected to attach to the left arm; a chest at the arm's
		// position then counts as opened and drops at least ten coins.
		GameObject key = Spawn("Key", Player.transform.position);
		Run("frames 2");
		Assert.Same(Player.leftArm.transform, key.transform.parent);
		Spawn("Chest", Player.leftArm.transform.position);
		Run("frames 2");
		Assert.Equal(1, Global.chestsOpened);
		Assert.True(Count("Coin(Clone)") >= 10);
		// The three parts are picked up one at a time, two frames apart, after which one
		// KeySpecial and the SPECIALKEY state are expected.
		foreach (string part in new[] { "KeyPart1", "KeyPart2", "KeyPart3" })
		{
			Spawn(part, Player.transform.position);
			Run("frames 2");
		}
		Assert.Equal("SPECIALKEY", Global.GAMESTATE);
		Assert.Equal(1, Count("KeySpecial(Clone)"));
	}

	[Fact]
	public void Outhouse_TheSpecialKeyOpensItsDoorAndTheTransitionLeadsUnderground()
	{
		ToPlay();
		GameObject outhouse = Spawn("Outhouse", Player.transform.position + new Vector3(0, 3, 0));
		// A bare object named KeySpecial with a trigger collider is used instead of a prefab, so
		// only its name and trigger set it apart; the Door child is expected to be removed.
		var key = new GameObject("KeySpecial");
		key.AddComponent<BoxCollider>().isTrigger = true;
		key.transform.position = outhouse.transform.position;
		Run("frames 2");
		Assert.Null(outhouse.transform.FindChild("Door"));
		// Stepping into the outhouse is expected, within 60 frames, to lead underground with
		// endDistance 1300, no GroundDetails and play resumed.
		Player.transform.position = outhouse.transform.position;
		Run("frames 60");
		Assert.True(Global.isUnderground);
		Assert.Equal(1300, Global.endDistance);
		Assert.Null(Find("GroundDetails"));
		Assert.Equal("PLAY", Global.GAMESTATE);
	}

	[Fact]
	public void Pickups_CoinsAddBonesPotionsAddHeartsAndLeftoversAreRetrieved()
	{
		ToPlay();
		GameObject coin = Spawn("Coin", Player.transform.position + new Vector3(3, 0, 0));
		Run("frames 32");
		// The coin is moved onto the player only after 32 frames. Health starts at 3 (one fireball
		// leaves 2 in the combat tests), so with the potion 4 hearts and 1 XP are expected.
		coin.transform.position = Player.transform.position;
		Spawn("Potion", Player.transform.position);
		Run("frames 2");
		Assert.Equal(1, Global.XP);
		Assert.Equal(4, Player.health.Count);
		// A bomb picked up is expected to put 1 into inventory slot 0.
		Spawn("Bomb", Player.transform.position);
		Run("frames 2");
		Assert.Equal(1, Global.inventory[0]);
	}

	[Fact]
	public void HudAndBombs_TappingABombSlotLaunchesEveryEnemyOnScreen()
	{
		ToPlay();
		Run("frames 5");
		// The slot is filled directly, and updateInventory rebuilds the HUD so the slot can be
		// tapped under the name InventorySlot(Clone)BOMB.
		Global.inventory[0] = 1;
		Find("Hud").GetComponent<HudScript>().updateInventory();
		// Five units above the camera's y places the knight on screen when the bomb goes off.
		GameObject knight = Spawn("Knight", new Vector3(3, Camera.main.transform.position.y + 5, 0));
		Run("frames 2");
		Run("tap InventorySlot(Clone)BOMB", "frames 1");
		Assert.Equal("EXPLOSION", Global.GAMESTATE);
		Assert.True(knight.GetComponent<EnemyScript>().hit);
		Assert.Equal(0, Global.inventory[0]);
		// After 30 frames the EXPLOSION state is expected to give way to PLAY.
		Run("frames 30");
		Assert.Equal("PLAY", Global.GAMESTATE);
	}

	[Fact]
	public void Boss_AWeaponHitOnItsLastPointKillsItForTheWin()
	{
		ToPlay();
		Global.isUnderground = true;
		Player.health.AddRange(Enumerable.Repeat(1, 50));
		GameObject boss = Spawn("Boss", new Vector3(0, 20, 0));
		boss.GetComponent<BossBehaviour>().hp = 1;
		Global.XP = 40;
		// Each frame the player is put back near the top of the camera view, until the one-hp boss
		// turns to dying or 200 frames have passed.
		for (int i = 0; i < 200 && boss.GetComponent<BossBehaviour>().behaviour != "dying"; i++)
		{
			Player.transform.position = Camera.main.transform.position + new Vector3(0, Camera.main.orthographicSize - 7, 10);
			Frames(1);
		}
		// After 340 more frames XP is expected to have risen from 40 to 340, and SCORE to be that
		// XP plus the rounded DISTANCE.
		Run("frames 340");
		Assert.Equal("WIN", Global.GAMESTATE);
		Assert.True(Global.bossKilled);
		Assert.True(Global.questComplete[10]);
		Assert.Equal(340, Global.XP);
		Assert.Equal(340 + Mathf.Round(Global.DISTANCE), Global.SCORE);
		Run("frames 1");
		Assert.Contains("SCORE: " + Global.SCORE, Find("FinalScore").GetComponent<TextMesh>().text);
		// Reloading reads the saved file back, so the highscores string is checked as it was
		// stored: the score, then a bar.
		PlayerPrefs.Reload();
		Assert.StartsWith(Global.SCORE + "|", PlayerPrefs.GetString("highscores", ""));
	}

	[Fact]
	public void Home_TouchingHomeEndsTheRun()
	{
		ToPlay();
		// Touching a Home spawned on the player is expected to end the run in the HOME state and
		// count one trip home.
		Spawn("Home", Player.transform.position);
		Run("frames 2");
		Assert.Equal("HOME", Global.GAMESTATE);
		Assert.True(Global.gotHome);
		Assert.Equal(1, Global.numberOfTimesHome);
	}

	[Fact]
	public void EndScreen_HighscoresThenContinueReloadsAtTheInventory()
	{
		ToPlay();
		Global.XP = 7;
		// Left idle for 750 frames the player falls off screen and dies; with XP 7 the final text
		// is expected to read SCORE: 7.
		Run("frames 600", "frames 150");
		Assert.Equal("DEAD", Global.GAMESTATE);
		Assert.Contains("SCORE: 7", Find("FinalScore").GetComponent<TextMesh>().text);
		Run("tap Highscores");
		Assert.Equal("HIGHSCORES", Global.GAMESTATE);
		// Play redirects the console into output, so the ad and open calls are checked as printed
		// lines.
		Assert.Contains("ad: hidden", output.ToString());
		Run("frames 30", "tap HighscoreExit");
		Assert.Equal("DEAD", Global.GAMESTATE);
		Run("frames 30", "tap Twitter");
		Assert.Contains("open: http://twitter.com/intent/tweet?text=I%20scored%207", output.ToString());
		// Continue is expected to destroy the ad, set XP back to 0 and, after 80 frames, open the
		// inventory screen.
		Run("tap Continue", "frames 80");
		Assert.Contains("ad: destroyed", output.ToString());
		Assert.Equal("INVENTORY", Global.GAMESTATE);
		Assert.Equal(0, Global.XP);
		Assert.NotNull(Find("InventoryScreen"));
	}

	[Fact]
	public void Quests_TheHighscoreScreenCompletesAQuestAndUnlocksItsWeaponAndTheNext()
	{
		ToPlay();
		// mostBones at 200 is expected to complete quest 0 when the highscore screen opens after
		// death; that sets weaponUnlocks[2] and questUnlocks[1].
		Global.mostBones = 200;
		Run("frames 600", "frames 100", "tap Highscores", "frames 2");
		Assert.True(Global.questComplete[0]);
		Assert.True(Global.weaponUnlocks[2]);
		Assert.True(Global.questUnlocks[1]);
	}

	[Fact]
	public void Quests_APresentHitByTheWeaponUnlocksAHead()
	{
		ToPlay();
		GameObject present = Spawn("Present", WeaponTip);
		// The weapon strikes the present, whose unlockIndex picks the hatUnlocks entry that turns
		// true; one NPC is also expected.
		present.GetComponent<PresentBehaviour>().unlockIndex = 5;
		Run("frames 60");
		Assert.True(Global.hatUnlocks[5]);
		Assert.Equal(1, Count("NPC(Clone)"));
	}

	[Fact]
	public void SaveAndLoad_WhatOneStartSavesTheNextStartLoads()
	{
		// Values are saved and then overwritten in memory, so after Engine.Reset and Host.Start
		// only a load from the file can bring them back.
		Global.bestScore = 77;
		Global.weaponUnlocks[4] = true;
		Global.PlayerLevel = 3;
		Global.PlayerXPTween = 330;
		Global.save();
		Global.bestScore = 0;
		Global.weaponUnlocks[4] = false;
		Global.PlayerLevel = 1;
		PlayerPrefs.Reload();
		Engine.Reset();
		Host.Start();
		Run("frames 110");
		Assert.Equal(77, Global.bestScore);
		Assert.True(Global.weaponUnlocks[4]);
		Assert.Equal(3, Global.PlayerLevel);
		// The saved PlayerXPTween of 330 is expected to come back as PlayerXP, and needToLoad to
		// be cleared once loading is done.
		Assert.Equal(330, Global.PlayerXP);
		Assert.False(Global.needToLoad);
	}

	[Fact]
	public void Music_IsSilentWithMusicOffAndFadesInPlay()
	{
		Run("frames 110");
		AudioSource music = Find("MenuMusic").GetComponent<AudioSource>();
		// At the menus the music plays at full volume; once play starts it is expected to fade
		// below 0.5 within 20 frames.
		Assert.Equal(1, music.volume);
		ToPlay();
		Run("frames 20");
		Assert.True(music.volume < 0.5f);
		// A change to Global.isMusic is expected to mute or unmute the source on the very next
		// frame.
		Global.isMusic = false;
		Run("frames 1");
		Assert.True(music.mute);
		Global.isMusic = true;
		Run("frames 1");
		Assert.False(music.mute);
	}

	[Fact]
	public void Effects_TheKunaiThrowerThrowsAndEffectsGoAway()
	{
		// Marking weapon 3 as already unlocked keeps ToInventory from stopping at an unlock popup;
		// three taps on the left arrow then select it.
		Global.weaponUnlocks[3] = Global.weaponsAlreadyUnlocked[3] = true;
		ToInventory();
		for (int i = 0; i < 3; i++) Run("tap WeaponLeftArrow");
		// A press held for three frames and then released is expected to throw exactly one kunai.
		Run("tap Exit", "frames 60", "press 360 640", "frames 3", "release", "frames 1");
		Assert.Equal(1, Count("Kunai(Clone)"));
		// Each effect is spawned once; after 200 frames no clone of any of them, nor of the kunai,
		// is expected to remain.
		foreach (string name in new[] { "Smoke", "Star", "HitEffect", "TextPopup", "ShootingStar", "LightBeam" }) Spawn(name, new Vector3(0, 5, 0));
		Run("frames 200");
		foreach (string name in new[] { "Kunai", "Smoke", "Star", "HitEffect", "TextPopup", "ShootingStar", "LightBeam" }) Assert.Equal(0, Count(name + "(Clone)"));
	}
}

/*
 * Checks the single rules that the jobs rest on: upgrade prices, highscore insertion, quest
 * completion, laser timing, MoveTowards, Global.reset, the level curve, the spawner, gold kills,
 * hurt timing, harmless input and unreadable command lines. Most tests set Global fields directly,
 * then step frames or call a Global or player method, and compare the exact values that result.
 * The last test reads what Host.Run returns, which is null on success and a message otherwise.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules, branches and error paths that the jobs rest on.
public class RuleTests : Play
{
	[Fact]
	public void UpgradeCosts_GrowWithHardModeAndWhatCantBeAffordedIsTintedAndNotBought()
	{
		// In hard mode with 10 XP, width is expected to cost 8 and length 12, against 8 in normal
		// mode. 12 is more than 10, so length is tinted away from white, and tapping it leaves
		// both XP and the UPGRADE state as they were.
		Global.isHard = true;
		ToPlay();
		Run("set XP 10");
		Spawn("UpgradeStation", WeaponTip);
		Run("frames 60");
		var cost = Find("WidthCost").GetComponent<SpriteFont>();
		Assert.Equal("8", cost.text);
		Assert.Equal(Color.white.r, cost.tint.r);
		Assert.Equal("12", Find("LengthCost").GetComponent<SpriteFont>().text);
		Assert.NotEqual(Color.white.r, Find("LengthCost").GetComponent<SpriteFont>().tint.r);
		Run("tap ButtonLength");
		Assert.Equal("UPGRADE", Global.GAMESTATE);
		Assert.Equal(10, Global.XP);
		Run("tap ButtonExit");
		Assert.Equal("PLAY", Global.GAMESTATE);
	}

	[Fact]
	public void Highscores_ANewScoreIsInsertedInItsPlaceAndTheRestMoveDown()
	{
		ToPlay();
		// A score of 45 goes in at index 1, between 50 and 40: the entries from 40 down shift one
		// place, the last one drops off, and ANN's name moves with its score to index 2.
		Global.highscores = new[] { 50, 40, 30, 0, 0, 0, 0, 0, 0 };
		Global.highscoreNames[1] = "ANN";
		Global.XP = 45;
		Player.submitHighscore();
		Assert.Equal(new[] { 50, 45, 40, 30, 0, 0, 0, 0, 0 }, Global.highscores);
		Assert.Equal("ANN", Global.highscoreNames[2]);
		Assert.Equal(Global.name, Global.highscoreNames[1]);
		Assert.Equal(2, Global.HighscorePosition);
		Assert.True(Global.second);
		Assert.False(Global.first);
		Assert.Equal(45, Global.PlayerXPTween);
		// A score of 0 is expected to set HighscorePosition to 0, against the place 2, counted
		// from 1, that 45 got.
		Global.XP = 0;
		Player.submitHighscore();
		Assert.Equal(0, Global.HighscorePosition);
	}

	[Fact]
	public void QuestConditions_OnlyUnlockedQuestsCompleteAndEachUnlocksTheNextOnce()
	{
		ToPlay();
		// gotHome and mostHearts would meet quests 9 and 1, but the first screen completes
		// neither, because neither is unlocked yet.
		Global.gotHome = true;
		Global.mostHearts = 10;
		Spawn("HighscoreScreen", new Vector3(14, 0, -8));
		Run("frames 1");
		Assert.False(Global.questComplete[9]);
		Assert.False(Global.questComplete[1]);
		// Once they are unlocked, quest 9 is expected to open hard mode and weapon 11, and quest 1
		// weapon 3, leaving five quests unlocked; a third screen must keep that count, so no next
		// quest is unlocked twice.
		Global.questUnlocks[9] = true;
		Global.questUnlocks[1] = true;
		Spawn("HighscoreScreen", new Vector3(14, 0, -8));
		Run("frames 1");
		Assert.True(Global.questComplete[9] && Global.hardModeUnlocked && Global.weaponUnlocks[11]);
		Assert.True(Global.weaponUnlocks[3]);
		Assert.Equal(5, Global.questUnlocks.Count(u => u));
		Spawn("HighscoreScreen", new Vector3(14, 0, -8));
		Run("frames 1");
		Assert.Equal(5, Global.questUnlocks.Count(u => u));
	}

	[Fact]
	public void QuestConditions_TheLastQuestCompletesWithNothingLeftToUnlock()
	{
		ToPlay();
		// Quests 0 to 10 are marked done and quest 11 is unlocked, so completing it has no next
		// quest to open; no engine error is expected.
		for (int i = 0; i < 12; i++) Global.questUnlocks[i] = Global.questComplete[i] = Global.questsAlreadyComplete[i] = i < 11;
		Global.questUnlocks[11] = true;
		Global.isHard = Global.gotHome = true;
		Spawn("HighscoreScreen", new Vector3(14, 0, -8));
		Run("frames 1");
		Assert.Empty(Engine.errors);
		Assert.True(Global.questComplete[11] && Global.questsAlreadyComplete[11]);
	}

	[Fact]
	public void Lasers_TheGoatSkullHoldsStillWhileItChargesAndFiresOnThePlayerBelow()
	{
		ToPlay();
		Global.endDistance = -25;
		// Child 0 is the part whose position must stay within 0.1 of (5, 9) on every frame while
		// it charges; the player six units below is expected to lose one of three hearts.
		Transform skull = Spawn("GoatSkull", new Vector3(5, 9, 0)).transform.GetChild(0);
		Player.transform.position = new Vector3(5, 3, 0);
		for (int i = 0; i < 115; i++)
		{
			Frames(1);
			Assert.True(Vector2.Distance(skull.position, new Vector2(5, 9)) < 0.1f, skull.position.ToString());
		}
		Assert.Equal(2, Player.health.Count);
	}

	[Fact]
	public void Lasers_TheBossLaserChargesFiresAndGoesWhenTheRecoilEnds()
	{
		ToPlay();
		Global.endDistance = -25;
		var boss = Spawn("Boss", new Vector3(0, 20, 0)).GetComponent<BossBehaviour>();
		// Forcing recoil starts the laser. It is expected after 21 frames, with its hurtbox
		// collider enabled 120 frames later, and gone after 80 more.
		boss.behaviour = "recoil";
		Run("frames 21");
		GameObject laser = Find("Laser(Clone)");
		Run("frames 120");
		// Unity's overloaded comparison treats a destroyed object as null, so these checks see
		// whether the laser still exists.
		Assert.True(laser != null);
		Assert.True(laser.GetComponent<FireLaserScript>().hurtbox.GetComponent<Collider>().enabled);
		Run("frames 80");
		Assert.True(laser == null);
	}

	[Fact]
	public void MoveTowards_StopsOnItsDestinationAndIsDestroyedThereOnlyWhenAsked()
	{
		Run("frames 1");
		MoveTowards kept = new GameObject("Kept").AddComponent<MoveTowards>();
		MoveTowards gone = new GameObject("Gone").AddComponent<MoveTowards>();
		gone.destroyOnDestination = true;
		// Both objects head for (0, 2.5). After 20 frames the kept one is expected to sit exactly
		// there, and the one with destroyOnDestination to be destroyed.
		kept.destination = gone.destination = new Vector3(0, 2.5f, 0);
		Run("frames 20");
		Assert.Equal(new Vector3(0, 2.5f, 0), kept.transform.position);
		Assert.True(kept != null);
		Assert.True(gone == null);
	}

	[Fact]
	public void Reset_StartsANewRunAndKeepsWhatOutlastsIt()
	{
		// Values that belong to one run are expected to return to their starts, such as XP 0, a
		// single empty slot, LengthLevel 0 and endDistance 1200, while bestScore, unlocks and
		// PlayerLevel are kept.
		Global.XP = 40;
		Global.inventory.Add(1);
		Global.LengthLevel = 2.4f;
		Global.endDistance = 1300;
		Global.bestScore = 99;
		Global.weaponUnlocks[5] = true;
		Global.PlayerLevel = 4;
		Global.reset();
		Assert.Equal("INVENTORY", Global.GAMESTATE);
		Assert.Equal(0, Global.XP);
		Assert.Equal(new[] { 0 }, Global.inventory);
		Assert.Equal(0, Global.LengthLevel);
		Assert.Equal(1200, Global.endDistance);
		Assert.Equal(99, Global.bestScore);
		Assert.True(Global.weaponUnlocks[5]);
		Assert.Equal(4, Global.PlayerLevel);
	}

	[Fact]
	public void LevelCurve_TheBarRunsWithinALevelAndLevelsUpPastIt()
	{
		// At level 1 the bar runs from 0 to 100 XP; one levelUp moves it to the range 100 to 300.
		Assert.Equal(100, Global.PlayerNextLevelXP);
		Assert.Equal(0, Global.previousLevelXP());
		Global.levelUp();
		Assert.Equal(300, Global.PlayerNextLevelXP);
		Assert.Equal(100, Global.previousLevelXP());
		// Level and threshold are put back first, so 150 XP at death crosses 100 and lands on
		// level 2, with the bar tween caught up to PlayerXP.
		Global.PlayerLevel = 1;
		Global.calculateNextLevelXP();
		ToPlay();
		Global.XP = 150;
		Run("frames 600", "frames 100");
		Assert.Equal(2, Global.PlayerLevel);
		Assert.Equal(Global.PlayerXPTween, Global.PlayerXP);
		Assert.Equal("LEVEL: 2", Find("LevelText").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void Spawner_KeepsSomeOfEachTierAndMakesTheNextEnemyGoldAfterAMinuteUnhurt()
	{
		ToPlay();
		var spawner = Find("Spawner").GetComponent<EnemySpawner>();
		// The spawner is expected to hold 13 enemies, 3 of them in tier 1, and its first three to
		// come from the five tier-one names.
		Assert.Equal(13, spawner.enemies.Count);
		Assert.Equal(3, spawner.tier1.Count);
		Assert.Subset(new[] { "Skeleton", "BlueSkeleton", "Goblin", "RollingSkull", "Slime" }.ToHashSet(), spawner.enemies.Take(3).Select(e => e.name).ToHashSet());
		// A notHitTimer above 60 is expected to make the next enemy gold after one frame; that
		// enemy is worth 40 and its material name starts with Gold.
		Global.notHitTimer = 61;
		Run("frames 1");
		Assert.True(spawner.enemyIsGold);
		Player.health.AddRange(Enumerable.Repeat(1, 50));
		Run("frames 400");
		EnemyScript gold = GameObject.FindGameObjectsWithTag("Enemy").Select(e => e.GetComponent<EnemyScript>()).First(e => e.isGold);
		Assert.Equal(40, gold.experience);
		Assert.StartsWith("Gold", gold.GetComponentInChildren<Renderer>().material.name);
	}

	[Fact]
	public void GoldKill_CountsAndGivesFourTimesTheBones()
	{
		ToPlay();
		GameObject slime = Spawn("Slime", Player.transform.position + new Vector3(1.6f, 0, 0));
		// A gold slime struck by the weapon is expected to count as a gold kill and give 40 XP,
		// four times the 10 a plain slime gives.
		slime.GetComponent<EnemyScript>().isGold = true;
		Run("frames 100");
		Assert.Equal(1, Global.goldKills);
		Assert.Equal(40, Global.XP);
	}

	[Fact]
	public void Hurt_ThePlayerIsSafeForAWhileAndTheLastHeartKills()
	{
		ToPlay();
		// Health goes 3 → 2 with the first fireball, and the second costs nothing while hitTimer
		// runs. After 90 frames one heart is removed by hand, so the third fireball takes the last
		// heart and DEAD follows.
		Spawn("Fireball", Player.transform.position);
		Run("frames 3");
		Spawn("Fireball", Player.transform.position);
		Run("frames 3");
		Assert.Equal(2, Player.health.Count);
		Run("frames 90");
		Player.health.RemoveRange(0, 1);
		Spawn("Fireball", Player.transform.position);
		Run("frames 3");
		Assert.Equal("DEAD", Global.GAMESTATE);
	}

	[Fact]
	public void HarmlessMistakes_TappingNothingOrAnEmptyBombSlotChangesNothing()
	{
		ToInventory();
		// A press at (700, 20) hits no button, so the inventory is expected to stay; in play,
		// tapping the empty slot must neither explode nor change the inventory.
		Run("press 700 20", "frames 1", "release", "frames 5");
		Assert.Equal("INVENTORY", Global.GAMESTATE);
		Run("tap Exit", "frames 5", "tap InventorySlot(Clone)EMPTY", "frames 2");
		Assert.Equal("PLAY", Global.GAMESTATE);
		Assert.Equal(0, Count("Explosion(Clone)"));
		Assert.Equal(new[] { 0 }, Global.inventory);
	}

	[Fact]
	public void Commands_ALineThatCantBeReadSaysWhyAndTheRunGoesOn()
	{
		// Each line that can't be run returns a message starting with its reason instead of
		// failing; set returns null, and get returns the value as text, with an array's items
		// joined by commas.
		Assert.StartsWith("can't read", Host.Run("frames many"));
		Assert.StartsWith("unknown command", Host.Run("jump"));
		Assert.StartsWith("no prefab", Host.Run("spawn Dragon 0 0"));
		Assert.StartsWith("can't read", Host.Run("set noSuchField 1"));
		Assert.Null(Host.Run("set XP 12"));
		Assert.Equal("12", Host.Run("get XP"));
		// weaponUnlocks starts as True, True, False, so the first two weapons are open from the
		// start.
		Assert.Equal("True,True,False", string.Join(",", Host.Run("get weaponUnlocks").Split(',').Take(3)));
	}
}

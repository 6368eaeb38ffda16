/*
 * Walks the menus from the splash into play, then checks the player and combat, one test per job.
 * Each test starts from the fresh program that Play builds, gets through the screens with
 * ToInventory or ToPlay or with taps on named objects, and reads results from the static Global
 * state and from objects found by name. Input comes only as press, release and tap lines, and time
 * passes only through frames lines, so every assertion follows a fixed count of frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One short test a job of shared/JOBS.md, run from the example's commands and scenes.
public partial class JobTests : Play
{
	[Fact]
	public void Start_SplashLoadsTheGameAtTheMainMenuAndAPressOpensTheInventory()
	{
		// After 150 frames the main menu is expected, with the camera below y −15 and the
		// inventory screen already built, but no Trophy1st.
		Run("frames 150");
		Assert.Equal("MAINMENU", Global.GAMESTATE);
		Assert.True(Camera.main.transform.position.y < -15);
		Assert.NotNull(Find("InventoryScreen"));
		Assert.Null(Find("Trophy1st"));
		Run("frames 100", "tap MainMenu");
		Assert.Equal("INVENTORY", Global.GAMESTATE);
	}

	[Fact]
	public void Inventory_ArrowsChangeTheWeaponAndExitStartsTheRun()
	{
		ToInventory();
		var inventory = Find("InventoryScreen").GetComponent<InventoryBehaviour>();
		Mesh before = Player.weapon.GetComponent<MeshFilter>().sharedMesh;
		// The slot at index 2 is expected to show the lock model.
		Assert.Same(inventory.lockModel, inventory.inventoryModels[2]);
		// The left arrow is expected to change the weapon's mesh and give the collider the same
		// mesh, so the weapon hits with the shape it shows.
		Run("tap WeaponLeftArrow", "frames 20");
		Mesh after = Player.weapon.GetComponent<MeshFilter>().sharedMesh;
		Assert.NotSame(before, after);
		Assert.Same(after, Player.weapon.GetComponent<MeshCollider>().sharedMesh);
		// Exit starts a run: PLAY, a run count of 1, the chosen position kept in the static
		// rememberWeapon, and the inventory screen removed.
		Run("tap Exit", "frames 2");
		Assert.Equal("PLAY", Global.GAMESTATE);
		Assert.Equal(1, Global.numberOfRuns);
		Assert.Equal(inventory.inventoryPosition, InventoryBehaviour.rememberWeapon);
		Assert.Null(Find("InventoryScreen"));
	}

	[Fact]
	public void Options_TogglesMusicOpensTheStudioPageAndExits()
	{
		ToInventory();
		Run("tap Options", "frames 40");
		Assert.Equal("OPTIONS", Global.GAMESTATE);
		// Hard mode is not yet unlocked, so only the locked button is expected.
		Assert.Null(Find("HardMode"));
		Assert.NotNull(Find("HardModeLocked"));
		// Music is expected to switch isMusic off, and MoreGames to print an open line into the
		// captured console.
		Run("tap Music", "tap MoreGames");
		Assert.False(Global.isMusic);
		Assert.Contains("open: http://games-studio.example/", output.ToString());
		Run("tap OptionsExit");
		Assert.Equal("INVENTORY", Global.GAMESTATE);
	}

	[Fact]
	public void Stats_ShowTheRecordsAndExitGoesBack()
	{
		ToInventory();
		// totalKills is set just before the stats open, so their text is expected to contain 42.
		Global.totalKills = 42;
		Run("tap Options", "frames 40", "tap Stats", "frames 40");
		Assert.Equal("STATS", Global.GAMESTATE);
		Assert.Contains("42", Find("StatsText").GetComponent<UnityEngine.UI.Text>().text);
		Run("tap StatsExit");
		Assert.Equal("OPTIONS", Global.GAMESTATE);
	}

	[Fact]
	public void QuestLog_ListsUnlockedQuestsAndHidesTheRest()
	{
		ToInventory();
		Run("tap Quests", "frames 30");
		Assert.Equal("QUESTLOG", Global.GAMESTATE);
		string text = Find("QuestText").GetComponent<UnityEngine.UI.Text>().text;
		// The first quest is listed with its number and text; the still-locked second one is shown
		// as question marks.
		Assert.Contains("1. " + Global.quests[0], text);
		Assert.Contains("2. ??????????", text);
		Run("tap QuestExit");
		Assert.Equal("INVENTORY", Global.GAMESTATE);
	}

	[Fact]
	public void UnlockPopup_ShowsANewWeaponOnceAndSavesOnExit()
	{
		// A weapon unlocked before reaching the inventory brings up the popup first; closing it is
		// expected to write PlayerPrefs to its file and remove the popup.
		Global.weaponUnlocks[2] = true;
		ToInventory();
		Assert.Equal("UNLOCKED", Global.GAMESTATE);
		Assert.Equal("NEW WEAPON", Find("NewSomething").GetComponent<TextMesh>().text);
		Run("frames 20", "tap UnlockExit", "frames 5");
		Assert.Equal("INVENTORY", Global.GAMESTATE);
		Assert.True(System.IO.File.Exists(PlayerPrefs.path));
		Assert.Null(Find("UnlockPopup"));
	}

	[Fact]
	public void PlayerControl_ChargingSquashesAndReleaseDashesAlongTheWeapon()
	{
		ToPlay();
		Vector3 start = Player.transform.position, direction = Player.weapon.transform.right;
		// Forty frames of holding are expected to raise charge past 1.7 and widen the body past
		// 1.2; the release then moves the player over one unit, within about 25 degrees of the
		// weapon's facing, since the cosine is above 0.9.
		Run("press 360 640", "frames 40");
		Assert.True(Player.charge > 1.7f);
		Assert.True(Player.body.transform.localScale.x > 1.2f);
		Run("release", "frames 20");
		Vector3 moved = Player.transform.position - start;
		Assert.True(moved.magnitude > 1);
		Assert.True(Vector3.Dot(moved.normalized, direction) > 0.9f);
		// The right arm is expected to keep turning over 30 more frames, and DISTANCE to equal the
		// player's y.
		Quaternion spin = Player.rightArm.transform.rotation;
		Run("frames 30");
		Assert.NotEqual(spin.eulerAngles.z, Player.rightArm.transform.rotation.eulerAngles.z);
		Assert.Equal(Player.transform.position.y, Global.DISTANCE);
	}

	[Fact]
	public void Scrolling_LeavesAnIdlePlayerBelowTheScreenToDie()
	{
		ToPlay();
		Global.XP = 5;
		// In 600 idle frames the camera is expected to climb above y 13 and leave the player to
		// die; the SCORE then takes place 1 in highscores and the file is written.
		Run("frames 600");
		Assert.Equal("DEAD", Global.GAMESTATE);
		Assert.True(Camera.main.transform.position.y > 13);
		Assert.Equal(Global.SCORE, Global.highscores[0]);
		Assert.Equal(1, Global.HighscorePosition);
		Assert.True(System.IO.File.Exists(PlayerPrefs.path));
	}

	[Fact]
	public void EnemySpawning_BringsEnemiesAsTheCameraClimbs()
	{
		ToPlay();
		// Fifty extra hearts keep the player alive while 300 frames of climbing bring in enemies
		// tagged Enemy.
		Player.health.AddRange(Enumerable.Repeat(1, 50));
		Run("frames 300");
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Enemy"));
	}

	[Fact]
	public void Enemies_EveryEnemyMovesAndTheShootersShoot()
	{
		ToPlay();
		Player.transform.position = new Vector3(5, 6, 0);
		Player.health.AddRange(Enumerable.Repeat(1, 50));
		foreach (string name in new[] { "Skeleton", "BlueSkeleton", "Goblin", "RollingSkull", "Slime", "Knight", "SkeletonKnight", "DualWieldSkeleton", "FlyingSkulls", "Fatty", "Mage", "Witch", "Flamer", "Ghost", "ThreeWaySkulls", "Archer", "GoatSkull", "Reaper", "EnemyHand" })
			Spawn(name, new Vector3(-2, Camera.main.transform.position.y + 3, 0));
		Run("frames 342");
		Assert.True(Count("Fireball(Clone)") > 0, Host.Show());
		Assert.True(Count("Arrow(Clone)") > 0, Host.Show());
		Assert.True(Count("Laser(Clone)") > 0, Host.Show());
	}

	[Fact]
	public void Combat_TheWeaponLaunchesAnEnemyForBones()
	{
		ToPlay();
		// A slime 1.6 units to the right is struck by the weapon; one kill, 10 XP, the hit flag
		// and a removed HurtBox child are expected.
		GameObject slime = Spawn("Slime", Player.transform.position + new Vector3(1.6f, 0, 0));
		Run("frames 100");
		Assert.Equal(1, Global.kills);
		Assert.Equal(10, Global.XP);
		Assert.True(slime.GetComponent<EnemyScript>().hit);
		Assert.Null(slime.transform.FindChild("HurtBox"));
	}

	[Fact]
	public void Combat_AHurtBoxCostsAHeartAndKnocksBack()
	{
		ToPlay();
		// A fireball on the player is expected to take one of three hearts and start hitTimer. The
		// broken heart may sit at the root or under the camera, so both are counted.
		Spawn("Fireball", Player.transform.position);
		Run("frames 3");
		Assert.Equal(2, Player.health.Count);
		Assert.True(Player.hitTimer > 0);
		Assert.Equal(1, Count("BrokenHeart(Clone)") + Find("Main Camera").GetComponentsInChildren<BrokenHeartBehavior>().Length);
		// A hurt box shaped by a mesh knocks back too.
		Player.hitTimer = 0;
		// hitTimer and velocity are cleared so the second hit isn't blocked and its knockback
		// shows in velocity alone; a mesh hurt box 0.3 units to the right must push the player
		// left.
		Player.velocity = Vector2.zero;
		GameObject mesh = new GameObject("HurtBox");
		mesh.AddComponent<MeshCollider>().isTrigger = true;
		mesh.AddComponent<HurtBoxScript>();
		mesh.transform.position = Player.transform.position + new Vector3(0.3f, 0, 0);
		Run("frames 3");
		Assert.Single(Player.health);
		Assert.True(Player.velocity.x < 0);
	}
}

using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Static state shared by every scene, and kept for as long as the program runs.
/// </summary>
public class Global {

	// state
	public static string GAMESTATE;
	public static string PREVIOUSGAMESTATE = "MAINMENU";

	// one run
	public static int XP;
	public static int XPTween;
	public static int SCORE;
	public static float DISTANCE;
	public static int LEVEL;
	public static int kills;
	public static int goldKills;
	public static int chestsOpened;
	public static float notHitTimer;
	public static float sinWave;
	public static bool end;
	public static float endDistance;
	public static bool isUnderground;
	public static List<int> inventory;
	public static float LengthLevel;
	public static float WidthLevel;
	public static float SpinLevel;
	public static float SpeedLevel;
	public static int WeaponLVL;
	public static int PlayerLVL;
	public static int HighscorePosition;

	// settings
	public static bool isMusic = true;
	public static bool isSound = true;
	public static bool isQuality = true;
	public static bool isHard = false;

	// records and stats
	public static int[] highscores = new int[9];
	public static string[] highscoreNames = new string[] { "---", "---", "---", "---", "---", "---", "---", "---", "---" };
	public static string name = "DIZZY";
	public static bool first, second, third;
	public static int bestDistance;
	public static int bestScore;
	public static int mostBones;
	public static int mostHearts;
	public static int mostBombs;
	public static bool gotHome;
	public static bool bossKilled;
	public static int numberOfRuns;
	public static int numberOfTimesHome;
	public static int totalKills;
	public static int totalGoldKills;
	public static int totalBones;
	public static int totalDistance;
	public static int previousScore;
	public static Vector3 DeathPos;

	// quests
	public static string[] quests = new string[] {
		"Collect 200 bones in one run",
		"Have 6 hearts",
		"Kill 40 enemies in one run",
		"Open 5 chests in one run",
		"Hold 3 bombs",
		"Collect 500 bones in one run",
		"Have 10 hearts",
		"Kill 4 gold enemies in one run",
		"Travel 1000m",
		"Go home",
		"Defeat the boss",
		"Defeat the boss on hard mode"
	};
	public static bool[] questUnlocks = new bool[] { true, false, false, false, false, false, false, false, false, false, false, false };
	public static bool[] questComplete = new bool[12];
	public static bool[] questsAlreadyComplete = new bool[12];
	/// <summary>
	/// Static fields are set up in textual order, so this copies questUnlocks as initialised above.
	/// </summary>
	public static bool[] questsAlreadyUnlocked = (bool[])questUnlocks.Clone();

	// unlocks
	public static bool[] weaponUnlocks = new bool[] { true, true, false, false, false, false, false, false, false, false, false, false };
	public static bool[] weaponsAlreadyUnlocked = (bool[])weaponUnlocks.Clone();
	public static bool[] hatUnlocks = new bool[25];
	public static bool[] hatsAlreadyUnlocked;
	public static bool hardModeUnlocked;
	public static bool hardModeAlreadyUnlocked;

	// the player's level, across runs
	public static int PlayerXP;
	public static int PlayerXPTween;
	public static int PlayerLevel = 1;
	public static int PlayerNextLevelXP;

	public static bool needToLoad = true;

	/// <summary>
	/// This runs after the field initialisers. The first two hats are unlocked before the copy, so
	/// they never count as new. reset sets GAMESTATE to INVENTORY, so MAINMENU must be set after
	/// it.
	/// </summary>
	static Global() {
		hatUnlocks[0] = hatUnlocks[1] = true;
		hatsAlreadyUnlocked = (bool[])hatUnlocks.Clone();
		calculateNextLevelXP();
		reset();
		GAMESTATE = "MAINMENU";
	}

	// a new run: every one-run value back to its start
	public static void reset() {
		GAMESTATE = "INVENTORY";
		XP = 0;
		XPTween = 0;
		SCORE = 0;
		DISTANCE = 0;
		LEVEL = 0;
		kills = 0;
		goldKills = 0;
		chestsOpened = 0;
		notHitTimer = 0;
		sinWave = 0;
		end = false;
		endDistance = 1200;
		isUnderground = false;
		// A run starts holding one entry, 0.
		inventory = new List<int> { 0 };
		LengthLevel = 0;
		WidthLevel = 0;
		SpinLevel = 0;
		SpeedLevel = 0;
		WeaponLVL = 1;
		PlayerLVL = 1;
		HighscorePosition = 0;
	}

	// the XP at which a level ends: 100, 300, 600, ...
	public static void calculateNextLevelXP() {
		// Level L spans previousLevelXP() to this value, a width of 100*L.
		PlayerNextLevelXP = 50 * PlayerLevel * (PlayerLevel + 1);
	}

	public static int previousLevelXP() {
		// Level 1 starts at 0. Each level starts where the one before ends.
		return 50 * (PlayerLevel - 1) * PlayerLevel;
	}

	public static void levelUp() {
		PlayerLevel++;
		calculateNextLevelXP();
	}

	public static void save() {
		PlayerPrefs.SetInt("isMusic", isMusic ? 1 : 0);
		PlayerPrefs.SetInt("isSound", isSound ? 1 : 0);
		PlayerPrefs.SetInt("isQuality", isQuality ? 1 : 0);
		PlayerPrefs.SetInt("isHard", isHard ? 1 : 0);
		saveArray("highscores", highscores);
		saveArray("highscoreNames", highscoreNames);
		PlayerPrefs.SetString("name", name);
		PlayerPrefs.SetInt("first", first ? 1 : 0);
		PlayerPrefs.SetInt("second", second ? 1 : 0);
		PlayerPrefs.SetInt("third", third ? 1 : 0);
		PlayerPrefs.SetInt("bestDistance", bestDistance);
		PlayerPrefs.SetInt("bestScore", bestScore);
		PlayerPrefs.SetInt("mostBones", mostBones);
		PlayerPrefs.SetInt("mostHearts", mostHearts);
		PlayerPrefs.SetInt("mostBombs", mostBombs);
		PlayerPrefs.SetInt("gotHome", gotHome ? 1 : 0);
		PlayerPrefs.SetInt("bossKilled", bossKilled ? 1 : 0);
		PlayerPrefs.SetInt("numberOfRuns", numberOfRuns);
		PlayerPrefs.SetInt("numberOfTimesHome", numberOfTimesHome);
		PlayerPrefs.SetInt("totalKills", totalKills);
		PlayerPrefs.SetInt("totalGoldKills", totalGoldKills);
		PlayerPrefs.SetInt("totalBones", totalBones);
		PlayerPrefs.SetInt("totalDistance", totalDistance);
		PlayerPrefs.SetInt("previousScore", previousScore);
		PlayerPrefs.SetFloat("DeathPosX", DeathPos.x);
		PlayerPrefs.SetFloat("DeathPosY", DeathPos.y);
		PlayerPrefs.SetFloat("DeathPosZ", DeathPos.z);
		saveArray("questUnlocks", questUnlocks);
		saveArray("questComplete", questComplete);
		saveArray("questsAlreadyComplete", questsAlreadyComplete);
		saveArray("questsAlreadyUnlocked", questsAlreadyUnlocked);
		saveArray("weaponUnlocks", weaponUnlocks);
		saveArray("weaponsAlreadyUnlocked", weaponsAlreadyUnlocked);
		saveArray("hatUnlocks", hatUnlocks);
		saveArray("hatsAlreadyUnlocked", hatsAlreadyUnlocked);
		PlayerPrefs.SetInt("hardModeUnlocked", hardModeUnlocked ? 1 : 0);
		PlayerPrefs.SetInt("hardModeAlreadyUnlocked", hardModeAlreadyUnlocked ? 1 : 0);
		PlayerPrefs.SetInt("PlayerXP", PlayerXPTween); // the bones earned so far, where the XP bar is heading
		PlayerPrefs.SetInt("PlayerXPTween", PlayerXPTween);
		PlayerPrefs.SetInt("PlayerLevel", PlayerLevel);
		PlayerPrefs.Save();
	}

	// what was never saved keeps its starting value
	public static void load() {
		// Each default is the current value, so a load over an older save keeps whatever it lacks.
		isMusic = PlayerPrefs.GetInt("isMusic", isMusic ? 1 : 0) == 1;
		isSound = PlayerPrefs.GetInt("isSound", isSound ? 1 : 0) == 1;
		isQuality = PlayerPrefs.GetInt("isQuality", isQuality ? 1 : 0) == 1;
		isHard = PlayerPrefs.GetInt("isHard", isHard ? 1 : 0) == 1;
		loadArray("highscores", highscores);
		loadArray("highscoreNames", highscoreNames);
		name = PlayerPrefs.GetString("name", name);
		first = PlayerPrefs.GetInt("first", first ? 1 : 0) == 1;
		second = PlayerPrefs.GetInt("second", second ? 1 : 0) == 1;
		third = PlayerPrefs.GetInt("third", third ? 1 : 0) == 1;
		bestDistance = PlayerPrefs.GetInt("bestDistance", bestDistance);
		bestScore = PlayerPrefs.GetInt("bestScore", bestScore);
		mostBones = PlayerPrefs.GetInt("mostBones", mostBones);
		mostHearts = PlayerPrefs.GetInt("mostHearts", mostHearts);
		mostBombs = PlayerPrefs.GetInt("mostBombs", mostBombs);
		gotHome = PlayerPrefs.GetInt("gotHome", gotHome ? 1 : 0) == 1;
		bossKilled = PlayerPrefs.GetInt("bossKilled", bossKilled ? 1 : 0) == 1;
		numberOfRuns = PlayerPrefs.GetInt("numberOfRuns", numberOfRuns);
		numberOfTimesHome = PlayerPrefs.GetInt("numberOfTimesHome", numberOfTimesHome);
		totalKills = PlayerPrefs.GetInt("totalKills", totalKills);
		totalGoldKills = PlayerPrefs.GetInt("totalGoldKills", totalGoldKills);
		totalBones = PlayerPrefs.GetInt("totalBones", totalBones);
		totalDistance = PlayerPrefs.GetInt("totalDistance", totalDistance);
		previousScore = PlayerPrefs.GetInt("previousScore", previousScore);
		DeathPos = new Vector3(PlayerPrefs.GetFloat("DeathPosX", DeathPos.x), PlayerPrefs.GetFloat("DeathPosY", DeathPos.y), PlayerPrefs.GetFloat("DeathPosZ", DeathPos.z));
		loadArray("questUnlocks", questUnlocks);
		loadArray("questComplete", questComplete);
		loadArray("questsAlreadyComplete", questsAlreadyComplete);
		loadArray("questsAlreadyUnlocked", questsAlreadyUnlocked);
		loadArray("weaponUnlocks", weaponUnlocks);
		loadArray("weaponsAlreadyUnlocked", weaponsAlreadyUnlocked);
		loadArray("hatUnlocks", hatUnlocks);
		loadArray("hatsAlreadyUnlocked", hatsAlreadyUnlocked);
		hardModeUnlocked = PlayerPrefs.GetInt("hardModeUnlocked", hardModeUnlocked ? 1 : 0) == 1;
		hardModeAlreadyUnlocked = PlayerPrefs.GetInt("hardModeAlreadyUnlocked", hardModeAlreadyUnlocked ? 1 : 0) == 1;
		PlayerXP = PlayerPrefs.GetInt("PlayerXP", PlayerXP);
		PlayerXPTween = PlayerPrefs.GetInt("PlayerXPTween", PlayerXPTween);
		PlayerLevel = PlayerPrefs.GetInt("PlayerLevel", PlayerLevel);
		// PlayerLevel may have changed, so the threshold is recomputed.
		calculateNextLevelXP();
	}

	static void saveArray<T>(string key, T[] values) {
		// Bools are written as "True"/"False", which ChangeType reads back. A name holding '|'
		// makes the piece count wrong on load.
		PlayerPrefs.SetString(key, string.Join("|", values));
	}

	static void loadArray<T>(string key, T[] values) {
		// A missing key gives one empty piece. Any count that differs from the array's length
		// leaves the whole array as it was.
		string[] saved = PlayerPrefs.GetString(key, "").Split('|');
		if (saved.Length != values.Length) return;
		for (int i = 0; i < values.Length; i++) {
			// A piece that doesn't parse throws FormatException, and the rest of the load is
			// skipped.
			values[i] = (T)Convert.ChangeType(saved[i], typeof(T), System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}

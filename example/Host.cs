// The host's commands: frames, touches, spawns and a look at the game's state, one line each.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Parsing and printing use the invariant culture, so "1.5" reads and prints the same whatever
	/// the machine's locale.
	/// </summary>
	static readonly CultureInfo inv = CultureInfo.InvariantCulture;

	// Starts the program as the phone does: the first scene.
	public static void Start()
	{
		Scenes.Register();
		Engine.LoadScene("splash");
	}

	public static void Frames(int n)
	{
		// A zero or negative count runs no frame.
		for (int i = 0; i < n; i++) Engine.Frame();
	}

	// Press and release, a frame each, on the screen point over the active object of that name.
	public static bool Tap(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) return false;
		Collider col = go.GetComponent<Collider>();
		// The collider's centre is used where there is one, since the transform's position may lie
		// off the object's shape.
		Vector3 screen = Camera.main.WorldToScreenPoint(col != null ? col.bounds.center : go.transform.position);
		Input.Press(screen.x, screen.y);
		// The press gets a frame of its own before the release, so it is seen for one frame.
		Engine.Frame();
		Input.Release();
		Engine.Frame();
		return true;
	}

	/// <summary>
	/// An unknown prefab name throws KeyNotFoundException, which Run does not catch, so Run checks
	/// the name first.
	/// </summary>
	public static GameObject Spawn(string name, float x, float y) => (GameObject)UnityEngine.Object.Instantiate(Scenes.prefabs[name], new Vector3(x, y, 0), Quaternion.identity);

	public static string Show()
	{
		Camera cam = Camera.main;
		GameObject player = GameObject.Find("Player");
		PlayerScript p = player != null ? player.GetComponent<PlayerScript>() : null;
		// Duplicate names fold into one entry with a count, e.g. three "Bat" roots give "Bat x3".
		// Ordinal sorting keeps the line the same on any culture.
		string objects = string.Join(", ", Roots().GroupBy(n => n).OrderBy(g => g.Key, StringComparer.Ordinal).Select(g => g.Count() > 1 ? $"{g.Key} x{g.Count()}" : g.Key));
		// A missing camera or player prints 0 rather than failing.
		return string.Format(inv, "{0} camera {1:F2} player {2:F2} {3:F2} hearts {4} XP {5} XPTween {6} SCORE {7} DISTANCE {8:F2} kills {9} | {10}",
			Global.GAMESTATE, cam != null ? cam.transform.position.y : 0, p != null ? p.transform.position.x : 0, p != null ? p.transform.position.y : 0,
			p != null ? p.health.Count : 0, Global.XP, Global.XPTween, Global.SCORE, Global.DISTANCE, Global.kills, objects);
	}

	// The names of the active root objects in the scene.
	public static string[] Roots() => Engine.Roots().Select(g => g.name).ToArray();

	/// <summary>
	/// Only public static fields of Global can be reached. An unknown name throws
	/// ArgumentException, which Run reports.
	/// </summary>
	static FieldInfo Field(string name) => typeof(Global).GetField(name, BindingFlags.Public | BindingFlags.Static) ?? throw new ArgumentException("Global has no field " + name);

	public static void Set(string name, string value)
	{
		FieldInfo f = Field(name);
		// Array and list fields can't be set this way: ChangeType throws InvalidCastException,
		// which Run reports.
		f.SetValue(null, Convert.ChangeType(value, f.FieldType, inv));
	}

	public static string Get(string name)
	{
		object v = Field(name).GetValue(null);
		// A string is itself IEnumerable, so it is excluded to keep it from printing as
		// comma-separated characters.
		return v is IEnumerable e && !(v is string) ? string.Join(",", e.Cast<object>()) : Convert.ToString(v, inv);
	}

	// Runs one typed command and gives what it prints.
	public static string Run(string line)
	{
		// Runs of spaces or tabs count as one separator. A blank line gives null.
		string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return null;
		try
		{
			switch (w[0])
			{
				case "frames": Frames(int.Parse(w[1], inv)); return null;
				case "press": Input.Press(float.Parse(w[1], inv), float.Parse(w[2], inv)); return null;
				case "release": Input.Release(); return null;
				case "tap": return Tap(w[1]) ? null : "no active object named " + w[1];
				case "spawn":
					if (!Scenes.prefabs.ContainsKey(w[1])) return "no prefab named " + w[1];
					Spawn(w[1], float.Parse(w[2], inv), float.Parse(w[3], inv));
					return null;
				// The rest of the words are rejoined with single spaces, so a value may hold
				// spaces but runs of them shrink to one.
				case "set": Set(w[1], string.Join(" ", w.Skip(2))); return null;
				case "get": return Get(w[1]);
				case "show": return Show();
				default: return "unknown command: " + w[0];
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is OverflowException || e is ArgumentException || e is InvalidCastException)
		{
			// A missing word shows up here as IndexOutOfRangeException. Exceptions of other kinds
			// pass through to the caller.
			return "can't read \"" + line + "\": " + e.Message;
		}
	}
}

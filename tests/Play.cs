using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh start of the program for each test, through the example's scenes and commands; no file is left behind.
public abstract class Play : IDisposable
{
	// The statics as the program starts with them, put back before each test.
	static readonly Dictionary<FieldInfo, object> start = new[] { typeof(Global), typeof(CameraController) }
		.SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static)).ToDictionary(f => f, f => Copy(f.GetValue(null)));
	static object Copy(object v) => v is Array a ? a.Clone() : v is List<int> l ? new List<int>(l) : v;

	protected readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected Play()
	{
		Engine.Reset();
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "dizzy-" + Guid.NewGuid() + ".txt");
		PlayerPrefs.Reload();
		foreach (var field in start) field.Key.SetValue(null, Copy(field.Value));
		InventoryBehaviour.rememberWeapon = InventoryBehaviour.rememberHead = 0;
		UnityEngine.Random.InitState(1);
		Console.SetOut(output);
		Host.Start();
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(PlayerPrefs.path);
		Assert.Empty(Engine.errors);
	}

	protected static void Run(params string[] lines)
	{
		foreach (string line in lines) Assert.Null(Host.Run(line));
	}

	protected static void ToInventory() => Run("frames 250", "tap MainMenu", "frames 100");
	protected static void ToPlay() { ToInventory(); Run("tap Exit", "frames 2"); }

	protected static GameObject Find(string name) => GameObject.Find(name);
	protected static PlayerScript Player => Find("Player").GetComponent<PlayerScript>();
	protected static int Count(string name) => Host.Roots().Count(n => n == name);
	protected static Vector3 WeaponTip => Player.weapon.GetComponent<Collider>().bounds.center;

	// A prefab's copy at a world point.
	protected static GameObject Spawn(string name, Vector3 at) => Host.Spawn(name, at.x, at.y);

	protected static void Frames(int n) => Host.Frames(n);
}

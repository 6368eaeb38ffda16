// Stand-in for Unity's application services: scenes, time, screen, camera, input, logging and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
		public static void OpenURL(string url) => Console.WriteLine("open: " + url);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine("log: " + message);
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default) { }
	}

	public static class Gizmos
	{
		public static Color color;
	}

	public class WWW
	{
		public static string EscapeURL(string s) => Uri.EscapeDataString(s);
	}

	public static class Time
	{
		public static float deltaTime => 0.02f;
		public static float fixedDeltaTime => 0.02f;
	}

	public static class Screen
	{
		public static int width => 720;
		public static int height => 1280;
		public static bool autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
	}

	// An orthographic camera looking along +z.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5, nearClipPlane = 0.3f;
		public Color backgroundColor;
		public static Camera main => Engine.Live().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
		public float aspect => (float)Screen.width / Screen.height;
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, p.y + (v.y - 0.5f) * 2 * orthographicSize, p.z + v.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 p = transform.position;
			return new Vector3(((w.x - p.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width, ((w.y - p.y) / (2 * orthographicSize) + 0.5f) * Screen.height, w.z - p.z);
		}
		public Ray ScreenPointToRay(Vector3 s) => new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane)), Vector3.forward);
	}

	public static class Input
	{
		public static bool simulateMouseWithTouches;
		public static Vector3 mousePosition;
		static bool held, down, up;
		public static bool GetButton(string name) => held;
		public static bool GetButtonDown(string name) => down;
		public static bool GetButtonUp(string name) => up;
		// Host calls: the pointer goes to a screen point and Fire1 goes down or up; Down and Up last one frame.
		public static void Press(float x, float y) { mousePosition = new Vector3(x, y, 0); held = down = true; }
		public static void Release() { held = false; up = true; }
		internal static void EndFrame() { down = up = false; }
	}

	// Kept in a file in the working folder, so that what one run saves the next run loads.
	public static class PlayerPrefs
	{
		public static string path = "PlayerPrefs.txt";
		static Dictionary<string, string> values;
		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(path))
						foreach (string line in File.ReadAllLines(path))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
				}
				return values;
			}
		}
		public static void SetInt(string key, int value) => Values[key] = value.ToString();
		public static void SetFloat(string key, float value) => Values[key] = value.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
		public static void SetString(string key, string value) => Values[key] = value;
		public static int GetInt(string key, int fallback = 0) => Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : fallback;
		public static float GetFloat(string key, float fallback = 0) => Values.TryGetValue(key, out string v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : fallback;
		public static string GetString(string key, string fallback = "") => Values.TryGetValue(key, out string v) ? v : fallback;
		public static void Save() => File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + p.Value));
		// Forgets what was read, so that the file is read again (a new start of the program).
		public static void Reload() { values = null; }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// The scene is built at the end of the frame, through the builder that the host registered for its name.
		public static void LoadScene(string name) => Engine.pendingScene = name;
	}
}

// Stand-in for the Unity player loop: the scene's objects, scene loading, cloning and one frame at a time.
// This is the host's side of the stand-in: the example program registers scene builders and ticks frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static string pendingScene;
		static bool loading;
		public static int frameCount;
		// What the scripts threw: Unity logs an exception and goes on with the next script.
		public static readonly List<Exception> errors = new List<Exception>();

		internal static void Register(GameObject go) => objects.Add(go);
		internal static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed && g.activeInHierarchy).ToArray();
		internal static IEnumerable<Collider> Colliders() => Live().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToArray();
		static MonoBehaviour[] Behaviours() => Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();

		// The active objects at the root of the scene, for the host to show.
		public static GameObject[] Roots() => Live().Where(g => g.transform.parent == null).ToArray();

		public static void RegisterScene(string name, Action build) => scenes[name] = build;

		// Keeps a host-built object and its children out of the scene: no messages, not found, until instantiated.
		public static void MakePrefab(GameObject go)
		{
			foreach (Transform t in go.transform.SelfAndDescendants())
			{
				t.gameObject.prefab = true;
				objects.Remove(t.gameObject);
			}
		}

		// Destroys what is not kept, builds the scene, wakes it, then tells what was kept.
		public static void LoadScene(string name)
		{
			pendingScene = null;
			foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keep).ToArray()) Remove(go);
			GameObject[] kept = objects.ToArray();
			loading = true;
			// A name with no registered builder throws KeyNotFoundException here, after the old
			// scene is already gone; Unity logs an error and loads nothing.
			try { scenes[name](); }
			finally { loading = false; }
			foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToArray()) AwakeAll(go);
			foreach (GameObject go in kept)
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray()) Send(mb, "OnLevelWasLoaded");
		}

		internal static void Added(Component c)
		{
			if (c is MonoBehaviour mb && !loading && !c.gameObject.prefab && c.gameObject.activeInHierarchy) Wake(mb);
		}

		internal static void AwakeAll(GameObject go)
		{
			if (loading || go.prefab || go.destroyed) return;
			foreach (Transform t in go.transform.SelfAndDescendants())
				if (t.gameObject.activeInHierarchy)
					foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToArray()) Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (mb.awoken) return;
			mb.awoken = true;
			// No OnEnable follows Awake in this stub, unlike Unity, which sends it to an enabled
			// script right after Awake.
			Send(mb, "Awake");
		}

		static void Send(MonoBehaviour mb, string message, object arg = null)
		{
			try { mb.Send(message, arg); }
			catch (Exception e)
			{
				errors.Add(e);
				Console.Error.WriteLine($"exception: {mb.GetType().Name}.{message}: {e}");
			}
		}

		static void Tick(string message)
		{
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb.destroyed || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
				if (!mb.started)
				{
					if (message == "LateUpdate") continue;
					mb.started = true;
					Send(mb, "Start");
				}
				Send(mb, message);
			}
		}

		// One frame: FixedUpdate, triggers, Update, LateUpdate, then the destroys (and a scene load, if asked for).
		public static void Frame()
		{
			// FixedUpdate runs exactly once per frame here; Unity runs it zero or more times a
			// frame, as fixed steps fall due.
			Tick("FixedUpdate");
			Triggers();
			Tick("Update");
			Tick("LateUpdate");
			Input.EndFrame();
			FlushDestroys();
			if (pendingScene != null) LoadScene(pendingScene);
			frameCount++;
		}

		static void FlushDestroys()
		{
			while (toDestroy.Count > 0)
			{
				Object[] batch = toDestroy.ToArray();
				toDestroy.Clear();
				foreach (Object o in batch)
				{
					if (o.destroyed) continue;
					if (o is GameObject go) Remove(go);
					else if (o is Component c)
					{
						c.gameObject.components.Remove(c);
						c.destroyed = true;
						// Only OnDestroy is sent here; Unity first sends OnDisable to an enabled
						// script on an active object.
						if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy");
					}
					else o.destroyed = true;
				}
			}
		}

		static void Remove(GameObject go)
		{
			if (go.destroyed) return;
			Transform[] all = go.transform.SelfAndDescendants().ToArray();
			go.transform.parent?.children.Remove(go.transform);
			foreach (Transform t in all)
			{
				t.gameObject.destroyed = true;
				objects.Remove(t.gameObject);
				foreach (Component c in t.gameObject.components)
				{
					c.destroyed = true;
					if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy");
				}
			}
		}

		// Two enabled colliders whose boxes overlap (seen from the camera, in x and y), one of them a trigger.
		static void Triggers()
		{
			Collider[] cs = Colliders().ToArray();
			Bounds[] bs = cs.Select(c => c.bounds).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cs.Length; i++)
				for (int j = i + 1; j < cs.Length; j++)
				{
					// No Rigidbody is needed here, unlike Unity, which sends trigger messages only
					// when at least one of the two objects has one.
					if (!cs[i].isTrigger && !cs[j].isTrigger) continue;
					if (cs[i].transform.root == cs[j].transform.root) continue;
					Bounds a = bs[i], b = bs[j];
					if (a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y) now.Add((cs[i], cs[j]));
				}
			foreach (var p in now) Touch(p, touching.Contains(p) || touching.Contains((p.Item2, p.Item1)) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var p in touching)
				if (!now.Contains(p) && !now.Contains((p.Item2, p.Item1)) && p.Item1 && p.Item2 && p.Item1.enabled && p.Item2.enabled) Touch(p, "OnTriggerExit");
			touching = now;
		}

		static void Touch((Collider, Collider) p, string message)
		{
			if (!p.Item1.gameObject.activeInHierarchy || !p.Item2.gameObject.activeInHierarchy) return;
			foreach (MonoBehaviour mb in p.Item1.gameObject.components.OfType<MonoBehaviour>().ToArray()) Send(mb, message, p.Item2);
			foreach (MonoBehaviour mb in p.Item2.gameObject.components.OfType<MonoBehaviour>().ToArray()) Send(mb, message, p.Item1);
		}

		internal static Bounds WorldBox(Transform t, Bounds b)
		{
			N.Matrix4x4 m = t.localToWorld;
			Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 c = b.center + Vector3.Scale(b.extents, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				Vector3 w = Vector3.From(N.Vector3.Transform(c.Sys, m));
				min = Vector3.Min(min, w);
				max = Vector3.Max(max, w);
			}
			return new Bounds((min + max) * 0.5f, max - min);
		}

		// A copy of the object's whole hierarchy with every field copied; references inside it point to the copy's own.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(src, null, map);
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = position ?? src.transform.position;
			copy.transform.localRotation = rotation ?? src.transform.rotation;
			foreach (Object o in map.Values.ToArray())
				if (o is Component c && !(c is Transform)) Remap(c, map);
			AwakeAll(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			go.activeSelf_ = src.activeSelf_;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			if (parent != null) go.transform.Attach(parent);
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				// Every field is copied, private ones too, unlike Unity's Instantiate, which
				// copies only serialized fields.
				var cc = (Component)c.CloneShallow();
				cc.gameObject = go;
				if (cc is MonoBehaviour mb) mb.awoken = mb.started = false;
				go.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in src.transform.children.ToArray()) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			if (!fields.TryGetValue(c.GetType(), out FieldInfo[] fs))
			{
				var list = new List<FieldInfo>();
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
				fields[c.GetType()] = fs = list.Where(f => !f.FieldType.IsValueType && f.FieldType != typeof(string)).ToArray();
			}
			foreach (FieldInfo f in fs)
			{
				object v = f.GetValue(c);
				if (v is Object o) { if (map.TryGetValue(o, out Object m)) f.SetValue(c, m); }
				else if (v is Array a)
				{
					var copy = (Array)a.Clone();
					for (int i = 0; i < copy.Length; i++)
						if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
					f.SetValue(c, copy);
				}
				else if (v is IList l && v.GetType().IsGenericType)
				{
					var copy = (IList)Activator.CreateInstance(v.GetType(), v);
					for (int i = 0; i < copy.Count; i++)
						if (copy[i] is Object e && map.TryGetValue(e, out Object m)) copy[i] = m;
					f.SetValue(c, copy);
				}
			}
		}

		public static void Quit()
		{
			foreach (MonoBehaviour mb in Behaviours()) Send(mb, "OnApplicationQuit");
		}

		// Forgets every object and scene (a fresh start of the player, for tests).
		public static void Reset()
		{
			objects.Clear();
			toDestroy.Clear();
			touching.Clear();
			pendingScene = null;
			frameCount = 0;
			errors.Clear();
		}
	}
}

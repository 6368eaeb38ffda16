// Stand-in for Unity's rendering, text and sound components: they keep their values and draw or play nothing.
namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		public Material(string name) { this.name = name; }
		public Material(Material source) { name = source.name; color = source.color; }
		/// <summary>
		/// Does nothing in this stub; Unity shifts the texture of that property.
		/// </summary>
		public void SetTextureOffset(string property, Vector2 offset) { }
	}

	public class Mesh : Object
	{
		public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
	}

	public class Sprite : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared, instance;
		public Material sharedMaterial { get => shared; set { shared = value; instance = null; } }
		// As in Unity, reading material gives this renderer its own copy, named "NAME (Instance)".
		public Material material
		{
			get
			{
				if (instance == null && shared != null) instance = shared = new Material(shared) { name = shared.name + " (Instance)" };
				return shared;
			}
			set => sharedMaterial = value;
		}
		public Bounds bounds
		{
			get
			{
				MeshFilter f = GetComponent<MeshFilter>();
				return Engine.WorldBox(transform, f != null && f.sharedMesh != null ? f.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one));
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class RectTransform : Component
	{
		public Vector2 sizeDelta;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1, pitch = 1;
		public bool mute;
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class AnimationClip : Object { }
	public class AnimationState { public float speed = 1; }

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		readonly System.Collections.Generic.Dictionary<string, AnimationState> states = new System.Collections.Generic.Dictionary<string, AnimationState>();
		/// <summary>
		/// A missing name creates and keeps a new state here; Unity returns null for a clip the
		/// component does not have.
		/// </summary>
		public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState();
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}
}

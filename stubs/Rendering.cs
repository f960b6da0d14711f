// Plain stand-in for the Unity engine (not Unity's code): materials, meshes, lights, cameras,
// animation and sound components. Nothing is drawn or played; the values are kept.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Material : Object
	{
		Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>(), scales = new Dictionary<string, Vector2>();

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string name, Color c) { vectors[name] = new Vector4(c.r, c.g, c.b, c.a); }
		public Color GetColor(string name) { Vector4 v = GetVector(name); return new Color(v.x, v.y, v.z, v.w); }
		public void SetVector(string name, Vector4 v) { vectors[name] = v; }
		public Vector4 GetVector(string name) { return vectors.TryGetValue(name, out Vector4 v) ? v : Vector4.zero; }
		public void SetFloat(string name, float f) { floats[name] = f; }
		public float GetFloat(string name) { return floats.TryGetValue(name, out float f) ? f : 0f; }
		public void SetTextureOffset(string name, Vector2 v) { offsets[name] = v; }
		public Vector2 GetTextureOffset(string name) { return offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero; }
		public void SetTextureScale(string name, Vector2 v) { scales[name] = v; }
		public Vector2 GetTextureScale(string name) { return scales.TryGetValue(name, out Vector2 v) ? v : new Vector2(1f, 1f); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		/// <summary>
		/// Hands back the shared mesh itself, while Unity's mesh getter gives the object its own
		/// copy of the shared mesh on first use.
		/// </summary>
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class Mesh : Object
	{
		Vector3[] vertices_ = new Vector3[0];
		public Bounds bounds;
		public Vector3[] vertices
		{
			get { return (Vector3[])vertices_.Clone(); }
			set { vertices_ = (Vector3[])value.Clone(); RecalculateBounds(); }
		}
		public void RecalculateNormals() { }
		public void RecalculateBounds() { bounds = vertices_.Length == 0 ? new Bounds() : Bounds.Around(vertices_); }
	}

	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour
	{
		public float intensity = 1f;
		public Color color = Color.white;
		public LightShadows shadows;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public static Camera main
		{
			get
			{
				return GameObject.all.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}
	}

	public class ReflectionProbe : Behaviour
	{
		// How many renders were asked for.
		public int renderCount;
		public int RenderProbe() { return ++renderCount; }
	}

	public class AnimationState
	{
		public float normalizedTime, speed = 1f, weight;
	}

	// Named states, created when first used; Blend sets a state's weight.
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState();
				return s;
			}
		}
		/// <summary>
		/// The weight is set at once and fadeLength is ignored, while Unity fades the weight over
		/// fadeLength seconds.
		/// </summary>
		public void Blend(string animation, float targetWeight = 1f, float fadeLength = 0.3f) { this[animation].weight = targetWeight; }
	}

	// Records the triggers set, by name.
	public class Animator : Behaviour
	{
		static Dictionary<int, string> names = new Dictionary<int, string>();
		public List<string> triggers = new List<string>();
		public static int StringToHash(string name) { int h = name.GetHashCode(); names[h] = name; return h; }
		/// <summary>
		/// An id that StringToHash never produced throws here, where Unity only logs a warning.
		/// </summary>
		public void SetTrigger(int id) { triggers.Add(names[id]); }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		// Leaves a "One shot audio" object holding the clip where it plays.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			// Unity destroys this object once the clip has played; here it stays in the scene.
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			go.AddComponent<AudioSource>().clip = clip;
		}
	}

	public class Texture : Object
	{
		public int width, height;
	}
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class TextMesh : Component { public string text; }
	public class Terrain : Behaviour { }
	public class Rigidbody : Component { public bool freezeRotation; }
}

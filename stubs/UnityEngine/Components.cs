// Stand-in for Unity's built-in components and assets (UnityEngine): renderers, light, audio, 2D physics,
// layers, and the blank placeholders for sprites, clips, materials and fonts. Nothing is drawn or played.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public void SetFloat(string name, float value) => floats[name] = value;
		public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
		public void SetColor(string name, Color value) => colors[name] = value;
		public Color GetColor(string name) => colors.TryGetValue(name, out var v) ? v : Color.clear;
	}
	public class Font : Object { }
	public class Texture2D : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		[System.NonSerialized] Material own;
		// Unity's Renderer.material: this renderer's own copy of its shared material, made on first use.
		public Material material { get => own ??= new Material { name = (sharedMaterial ? sharedMaterial.name : "Default") + " (Instance)" }; set => own = sharedMaterial = value; }
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
	}

	public sealed class LineRenderer : Renderer
	{
		public Color startColor = Color.white, endColor = Color.white;
		public float startWidth = 1f, endWidth = 1f;
		public int positionCount = 2;
		public Vector3[] positions = new Vector3[2];
		/// <summary>
		/// Writes straight into the array, which setting positionCount does not resize, so index 2
		/// throws here after positionCount = 3, while Unity accepts any index below positionCount.
		/// </summary>
		public void SetPosition(int index, Vector3 position) => positions[index] = position;
		public void SetPositions(Vector3[] p) { positions = p.ToArray(); positionCount = p.Length; }
	}

	public sealed class Light : Behaviour
	{
		public float intensity = 1f, range = 10f;
		public Color color = Color.white;
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute, loop, playOnAwake = true;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void Pause() => isPlaying = false;
		public void UnPause() => isPlaying = true;
		public void PlayOneShot(AudioClip c, float volumeScale = 1f) { }
	}

	public sealed class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f, angularVelocity;
		/// <summary>
		/// Stored only: nothing in this stub applies velocity or gravity, whereas Unity's physics
		/// step moves the body.
		/// </summary>
		public bool isKinematic, simulated = true;
	}

	// Bounds are world axis-aligned boxes: box and capsule by their size, circle by its radius.
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		internal virtual Vector2 Extents => Vector2.zero;
		public Bounds bounds
		{
			get
			{
				var e = Extents; var t = transform;
				var corners = new[] { new Vector3(-e.x, -e.y), new Vector3(e.x, -e.y), new Vector3(-e.x, e.y), new Vector3(e.x, e.y) }
					.Select(c => t.TransformPoint(new Vector3(offset.x + c.x, offset.y + c.y))).ToArray();
				float minX = corners.Min(c => c.x), maxX = corners.Max(c => c.x), minY = corners.Min(c => c.y), maxY = corners.Max(c => c.y);
				return new Bounds(new Vector3((minX + maxX) / 2, (minY + maxY) / 2), new Vector3(maxX - minX, maxY - minY));
			}
		}
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		internal override Vector2 Extents => size / 2f;
	}

	public sealed class CapsuleCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		internal override Vector2 Extents => size / 2f;
	}

	public sealed class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		/// <summary>
		/// A rotated circle gets the box of its rotated square, so radius 1 at 45 degrees gives
		/// width about 2.83, where Unity's bounds stay 2 wide.
		/// </summary>
		internal override Vector2 Extents => new Vector2(radius, radius);
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point, normal;
		public float distance;
		public Transform transform => collider?.transform;
		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	public static class Physics2D
	{
		// The nearest collider on the layer mask that the ray meets within distance.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -1)
		{
			var best = new RaycastHit2D { distance = float.PositiveInfinity };
			direction = direction.normalized;
			// The default mask -1 includes layer 2, Ignore Raycast, which Unity's default
			// DefaultRaycastLayers leaves out.
			foreach (var c in Engine.LiveColliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
			{
				var b = c.bounds;
				float tMin = 0f, tMax = distance; Vector2 normal = Vector2.zero;
				bool hit = true;
				for (int axis = 0; axis < 2 && hit; axis++)
				{
					float o = axis == 0 ? origin.x : origin.y, d = axis == 0 ? direction.x : direction.y;
					float lo = axis == 0 ? b.min.x : b.min.y, hi = axis == 0 ? b.max.x : b.max.y;
					if (Mathf.Abs(d) < 1e-8f) { hit = o >= lo && o <= hi; continue; }
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					if (t1 > t2) (t1, t2) = (t2, t1);
					if (t1 > tMin) { tMin = t1; normal = axis == 0 ? new Vector2(-Mathf.Sign(d), 0) : new Vector2(0, -Mathf.Sign(d)); }
					tMax = Mathf.Min(tMax, t2);
					hit = tMin <= tMax;
				}
				if (hit && tMin < best.distance)
					best = new RaycastHit2D { collider = c, distance = tMin, point = origin + direction * tMin, normal = normal };
			}
			return best.collider == null ? default : best;
		}
	}

	public struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
		// Named layers are kept; a new name takes the next free user layer (8 and up).
		public static int NameToLayer(string layerName)
		{
			// Unity returns -1 for a name not defined in the project instead of adding a layer.
			int i = names.IndexOf(layerName);
			if (i >= 0) return i;
			while (names.Count < 8) names.Add("");
			names.Add(layerName);
			return names.Count - 1;
		}
		public static int GetMask(params string[] layerNames) => layerNames.Aggregate(0, (m, n) => m | 1 << NameToLayer(n));
	}
}

// Stand-in for the Unity engine: Camera, colliders and Physics.Raycast, renderers, sprites,
// Animation, ParticleSystem and audio.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 9.6f;

		// The first enabled Camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.objects)
					if (go.tag == "MainCamera" && go.activeInHierarchy)
						foreach (Camera c in go.GetComponents<Camera>()) if (c.enabled) return c;
				return null;
			}
		}
		float UnitsPerPixel => 2 * orthographicSize / Screen.height;
		public Vector3 ScreenToWorldPoint(Vector3 v)
		{
			Vector3 c = transform.position;
			float k = UnitsPerPixel;
			return new Vector3(c.x + (v.x - Screen.width / 2f) * k, c.y + (v.y - Screen.height / 2f) * k, c.z + v.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			float k = UnitsPerPixel;
			return new Vector3((w.x - c.x) / k + Screen.width / 2f, (w.y - c.y) / k + Screen.height / 2f, w.z - c.z);
		}
		public Ray ScreenPointToRay(Vector3 v) => new Ray(ScreenToWorldPoint(new Vector3(v.x, v.y, 0)), Vector3.forward);
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public Bounds bounds => new Bounds(transform.position + center, size);
	}

	public class Collider2D : Behaviour { }

	public static class Physics
	{
		// Hits the enabled Collider on an active object whose bounds hold the ray's x and y; the
		// nearest (smallest front z) wins, a later-made one on a tie.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, Mathf.Infinity);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			Collider best = null;
			float bestZ = 0;
			foreach (GameObject go in Host.objects)
			{
				if (!go.activeInHierarchy) continue;
				foreach (Collider c in go.GetComponents<Collider>())
				{
					Bounds b = c.bounds;
					Vector3 lo = b.min, hi = b.max;
					if (!c.enabled || ray.origin.x < lo.x || ray.origin.x > hi.x || ray.origin.y < lo.y || ray.origin.y > hi.y) continue;
					if (best == null || lo.z <= bestZ) { best = c; bestZ = lo.z; }
				}
			}
			if (best == null || bestZ - ray.origin.z > maxDistance) return false;
			hitInfo = new RaycastHit { collider = best };
			return true;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public Vector3 size = Vector3.one;
		public Bounds bounds => new Bounds(transform.position, size);
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Sprite : Object
	{
		public Sprite(string name = "") { this.name = name; }
	}

	public class Animation : Behaviour
	{
		public string played;	// the last clip asked for
		public bool isPlaying { get; private set; }
		public bool Play(string animation) { played = animation; return isPlaying = true; }
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public float startLifetime = 1;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name = "", float length = 1) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		bool playing;
		float startTime;
		public bool isPlaying => playing && clip != null && (loop || Time.time < startTime + clip.length);
		public void Play() { playing = true; startTime = Time.time; }
		public void Stop() => playing = false;
		public void Pause() => playing = false;
	}
}

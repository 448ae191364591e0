// Stand-in for Unity's built-in components (UnityEngine): bodies that move by their velocity,
// colliders that rays and spheres can meet, a camera whose screen and world points agree, and
// renderers, animations and sounds that only keep what they were told.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
		public float mass = 1;
		public float drag;

		/// <summary>
		/// Here the velocity changes at once. Unity instead applies a force at its next physics
		/// step. Both add force divided by mass times the fixed step, and both ignore kinematic
		/// bodies.
		/// </summary>
		public void AddForce(Vector3 force) { if (!isKinematic) velocity += force / mass * Time.fixedDeltaTime; }
		public void AddRelativeForce(Vector3 force) => AddForce(transform.rotation * force);
		public void AddTorque(Vector3 torque) { if (!isKinematic) angularVelocity += torque / mass * Time.fixedDeltaTime; }
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 away = transform.position - explosionPosition;
			if (away.magnitude <= explosionRadius) AddForce(away.normalized * explosionForce * (1 - away.magnitude / explosionRadius));
		}

		internal void Step(float dt)
		{
			if (isKinematic) return;
			if (useGravity) velocity += Physics.gravity * dt;
			velocity = velocity * Math.Max(0, 1 - drag * dt);
			transform.position += velocity * dt;
		}
	}

	public abstract class Collider : Component
	{
		public bool isTrigger;
		public Vector3 center;
		internal Vector3 worldCenter => transform.position + Vector3.Scale(center, transform.lossyScale);
		internal abstract Vector3 Closest(Vector3 point);
		internal abstract float Hit(Ray ray);
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		float worldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }

		internal override Vector3 Closest(Vector3 point)
		{
			Vector3 d = point - worldCenter;
			return worldCenter + d.normalized * Math.Min(d.magnitude, worldRadius);
		}

		internal override float Hit(Ray ray)
		{
			Vector3 oc = ray.origin - worldCenter;
			float b = Vector3.Dot(oc, ray.direction), c = Vector3.Dot(oc, oc) - worldRadius * worldRadius, disc = b * b - c;
			if (disc < 0) return -1;
			float t = -b - (float)Math.Sqrt(disc);
			return t >= 0 ? t : -1;
		}
	}

	// An axis-aligned box: position plus center, size times the lossy scale.
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		/// <summary>
		/// Rotation is ignored here, unlike Unity, whose box collider turns with its object.
		/// </summary>
		Vector3 half { get { Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); } }

		internal override Vector3 Closest(Vector3 point)
		{
			Vector3 lo = worldCenter - half, hi = worldCenter + half;
			return new Vector3(Math.Clamp(point.x, lo.x, hi.x), Math.Clamp(point.y, lo.y, hi.y), Math.Clamp(point.z, lo.z, hi.z));
		}

		internal override float Hit(Ray ray)
		{
			Vector3 lo = worldCenter - half, hi = worldCenter + half;
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i], a = lo[i], b = hi[i];
				if (Math.Abs(d) < 1e-7f) { if (o < a || o > b) return -1; continue; }
				float t1 = (a - o) / d, t2 = (b - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : -1;
		}
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collision(GameObject other) { gameObject = other; }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		static IEnumerable<Collider> Colliders()
		{
			foreach (GameObject g in Engine.Scene())
				foreach (Component c in g.components)
					if (c is Collider k) yield return k;
		}

		// The nearest active collider that the ray meets; one that holds the origin is not met.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			float best = float.MaxValue;
			foreach (Collider c in Colliders())
			{
				float t = (c.Closest(ray.origin) - ray.origin).magnitude < 1e-6f ? -1 : c.Hit(ray);
				if (t >= 0 && t < best)
				{
					best = t;
					hitInfo = new RaycastHit { collider = c };
				}
			}
			return hitInfo.collider != null;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Raycast(new Ray(origin, direction), out hitInfo);

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			var found = new List<Collider>();
			foreach (Collider c in Colliders())
				if ((c.Closest(position) - position).magnitude <= radius) found.Add(c);
			return found.ToArray();
		}
	}

	// The camera looks down +z from its position; its rotation is left out.
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5;
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;

		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.Scene())
					if (g.tag == "MainCamera" && g.camera != null) return g.camera;
				return null;
			}
		}

		// World units for one pixel at that depth.
		float Unit(float depth) => (orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2)) / (Screen.height / 2f);

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			float k = Unit(position.z);
			return new Vector3(p.x + (position.x - Screen.width / 2f) * k, p.y + (position.y - Screen.height / 2f) * k, p.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			float depth = position.z - p.z, k = Unit(depth);
			return new Vector3((position.x - p.x) / k + Screen.width / 2f, (position.y - p.y) / k + Screen.height / 2f, depth);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 start = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(start, orthographic ? Vector3.forward : start - transform.position);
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

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		public Vector2 mainTextureOffset;
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public void SetColor(string propertyName, Color color) => colors[propertyName] = color;
		public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out Color c) ? c : default(Color);
		internal Material Copy()
		{
			var m = (Material)MemberwiseClone();
			m.colors = new Dictionary<string, Color>(colors);
			return m;
		}
	}

	// Each renderer holds a material of its own, as Unity's renderer.material gives.
	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Mesh : Object { }

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;
		public string clip = "";
		[NonSerialized] Dictionary<string, AnimationState> states;

		public bool Play() => Play("");
		public bool Play(string animation)
		{
			// This stub plays any name and returns true. Unity returns false when there is no clip
			// to play.
			isPlaying = true;
			clip = animation;
			return true;
		}
		public void Stop() => isPlaying = false;
		public bool IsPlaying(string name) => isPlaying && clip == name;

		public AnimationState this[string name]
		{
			get
			{
				// An unknown name here gets a fresh state with a speed of 1. Unity gives null for
				// a state it does not hold.
				states = states ?? new Dictionary<string, AnimationState>();
				if (!states.ContainsKey(name)) states[name] = new AnimationState();
				return states[name];
			}
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		public float volume = 1;
		public bool isPlaying;
		/// <summary>
		/// Only the flag changes and no sound is made. isPlaying is also writable here, whereas
		/// Unity only lets it be read.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Pause() => isPlaying = false;
	}

	public class GUITexture : Behaviour { }
}

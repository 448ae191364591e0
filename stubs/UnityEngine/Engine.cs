// Stand-in for the Unity engine's player loop (UnityEngine.Engine is not a Unity type: it is the
// host's handle). A host builds scenes with new GameObject(...) and Engine.Prefab(...), gives
// Engine.levelBuilder for Application.LoadLevel, sets Input, runs Engine.Frame(dt) and reports
// contacts with Engine.Contact(a, b). No physics solver runs: a contact only mirrors the
// velocity of a body that moves into the other. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double until;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> dying = new List<Object>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		internal static int levelToLoad = -1;
		internal static double clock;
		static int frameCount;

		/// <summary>Builds level n when Application.LoadLevel(n) takes effect.</summary>
		public static Action<int> levelBuilder;
		/// <summary>Set by Application.Quit.</summary>
		public static bool quit;

		/// <summary>An asset: outside the scene until it is instantiated.</summary>
		public static GameObject Prefab(string name) => new GameObject(name) { isPrefab = true };

		internal static List<GameObject> Scene() => objects.FindAll(g => g.isActive && g.live);

		/// <summary>The first scene object of that name, active or not.</summary>
		public static GameObject Lookup(string name) => objects.Find(g => g.live && g.name == name);

		/// <summary>One frame: Start, Update, FixedUpdate, bodies, coroutines, Destroy, LoadLevel.</summary>
		public static void Frame(float dt = 1 / 30f)
		{
			frameCount++;
			Time.realtimeSinceStartup += dt;
			Time.deltaTime = Time.fixedDeltaTime = dt * Time.timeScale;
			clock += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && Running(b)) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in Behaviours()) if (Running(b)) Call(b, "Update");
			foreach (MonoBehaviour b in Behaviours()) if (Running(b)) Call(b, "FixedUpdate");
			foreach (GameObject g in Scene()) g.rigidbody?.Step(Time.fixedDeltaTime);
			foreach (Routine r in routines.ToArray())
				if (r.owner.destroyed) routines.Remove(r);
				else if (r.frame < frameCount && Ready(r) && !Advance(r)) routines.Remove(r);
			while (dying.Count > 0)
			{
				Object o = dying[0];
				dying.RemoveAt(0);
				Remove(o);
			}
			if (levelToLoad >= 0)
			{
				int level = levelToLoad;
				levelToLoad = -1;
				// The old level's objects go, and its prefabs with them: the builder makes its own.
				foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) Remove(g);
				Application.loadedLevel = level;
				levelBuilder?.Invoke(level);
			}
			Input.keys.Clear();
		}

		/// <summary>Removes every object and coroutine: a new, empty world.</summary>
		public static void Clear()
		{
			foreach (GameObject g in objects.ToArray()) Remove(g);
			routines.Clear();
			dying.Clear();
			levelToLoad = -1;
			quit = false;
			clock = 0;
			Time.timeScale = 1;
			Input.Clear();
		}

		/// <summary>A contact: OnTriggerEnter (or Stay) to both when either is a trigger, else OnCollisionEnter.</summary>
		public static void Contact(GameObject a, GameObject b, bool stay = false)
		{
			if ((a.collider != null && a.collider.isTrigger) || (b.collider != null && b.collider.isTrigger))
			{
				string message = stay ? "OnTriggerStay" : "OnTriggerEnter";
				Send(a, message, b.collider, true, false);
				Send(b, message, a.collider, true, false);
			}
			else
			{
				Bounce(a, b);
				Bounce(b, a);
				Send(a, "OnCollisionEnter", new Collision(b), true, false);
				Send(b, "OnCollisionEnter", new Collision(a), true, false);
			}
		}

		// In place of a solver: a body that moves into the other leaves it mirrored off the contact.
		static void Bounce(GameObject mover, GameObject other)
		{
			Rigidbody body = mover.rigidbody;
			if (body == null || body.isKinematic) return;
			Vector3 p = mover.transform.position;
			Vector3 n = (p - (other.collider != null ? other.collider.Closest(p) : other.transform.position)).normalized;
			float into = Vector3.Dot(body.velocity, n);
			if (into < 0) body.velocity -= n * (2 * into);
		}

		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject g in Scene())
				foreach (Component c in g.components) if (c is MonoBehaviour b) list.Add(b);
			return list;
		}

		static bool Running(MonoBehaviour b) => b.enabled && !b.destroyed && b.gameObject.isActive && b.gameObject.live;

		static MethodInfo[] Methods(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo[] found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsAbstract) list.Add(m);
			return methods[(type, name)] = list.ToArray();
		}

		// Calls the method of that name, with the value where it takes one; an IEnumerator result
		// runs as a coroutine. False when the behaviour has no such method.
		internal static bool Call(Component c, string name, object value = null, bool hasValue = false)
		{
			if (!(c is MonoBehaviour b)) return false;
			MethodInfo[] found = Methods(b.GetType(), name);
			if (found.Length == 0) return false;
			MethodInfo m = Array.Find(found, f => f.GetParameters().Length == (hasValue ? 1 : 0)) ?? found[0];
			try
			{
				object result = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null);
				if (result is IEnumerator routine) StartCoroutine(b, routine);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			return true;
		}

		// Logged, as Unity logs a script's exception, and the frame goes on.
		static void LogException(Exception e) => Debug.LogError(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());

		internal static void Send(GameObject g, string name, object value, bool hasValue, bool needReceiver)
		{
			bool received = false;
			foreach (Component c in g.components.ToArray()) received |= Call(c, name, value, hasValue);
			if (!received && needReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void Awake(Component c)
		{
			Call(c, "Awake");
			if (c.gameObject.isActive) Enabled(c, true);
		}

		internal static void Enabled(Component c, bool on)
		{
			if (!(c is Behaviour b) || b.enabled) Call(c, on ? "OnEnable" : "OnDisable");
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			if (!owner.destroyed && Advance(r)) routines.Add(r);
			return new Coroutine();
		}

		// Runs the coroutine up to its next yield; false once it has ended.
		static bool Advance(Routine r)
		{
			try
			{
				if (!r.body.MoveNext()) return false;
			}
			catch (Exception e)
			{
				LogException(e);
				return false;
			}
			r.frame = frameCount;
			if (r.body.Current is WaitForSeconds w) r.until = clock + w.seconds;
			return true;
		}

		static bool Ready(Routine r)
		{
			object wait = r.body.Current;
			if (wait is WaitForSeconds) return clock >= r.until - 1e-6;
			if (wait is WWW www) return www.isDone;
			return true;
		}

		static void Remove(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToArray()) Remove(child.gameObject);
				if (g.live && g.isActive) foreach (Component c in g.components.ToArray()) { Enabled(c, false); Call(c, "OnDestroy"); }
				foreach (Component c in g.components) c.destroyed = true;
				g.transform.parent?.children.Remove(g.transform);
				objects.Remove(g);
			}
			else if (o is Component c)
			{
				if (c.gameObject.live && c.gameObject.isActive) { Enabled(c, false); Call(c, "OnDestroy"); }
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}

		// Clones the object with its children and components, field by field; references into the
		// original's own hierarchy point at the clone's counterparts.
		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			GameObject clone = CopyTree(original, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			clone.isPrefab = false;
			foreach (Object o in map.Values)
				if (o is Component c && c.gameObject.live) Awake(c);
			return clone;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(original.name) { isPrefab = parent == null, tag = original.tag, isActive = original.isActive };
			Transform from = original.transform, to = copy.transform;
			to.parentTransform = parent;
			parent?.children.Add(to);
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			map[original] = copy;
			map[from] = to;
			foreach (Component c in original.components)
			{
				if (c is Transform) continue;
				var k = (Component)Activator.CreateInstance(c.GetType());
				k.gameObject = copy;
				copy.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in from.children) CopyTree(child.gameObject, to, map);
			return copy;
		}

		// Copies what Unity would serialize: the scripts' public fields and the engine's own state.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly && (f.IsPublic || t.Assembly == typeof(Engine).Assembly))
						f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
			if (value is Material m) return m.Copy();
			if (value is Array a)
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}
	}
}

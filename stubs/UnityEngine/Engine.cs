// A plain stand-in for the Unity engine, written for this game: frames, a plain 2D physics step,
// scene loading, resources and input. The host (the example) registers the scenes and prefabs
// that Unity keeps as editor assets, sets the input axes and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public static class Application {
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static string pendingLevel;
		static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();
		internal static List<GameObject> destroyed = new List<GameObject>(), kept = new List<GameObject>();
		internal static List<Tuple<MonoBehaviour, IEnumerator>> routines = new List<Tuple<MonoBehaviour, IEnumerator>>();

		public static string loadedLevelName { get; private set; }

		/// <summary>
		/// The scene is built at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name) {
			pendingLevel = name;
		}

		/// <summary>
		/// Not in Unity: the host registers the code that builds a scene's objects.
		/// </summary>
		public static void AddScene(string name, Action build) {
			scenes[name] = build;
		}

		/// <summary>
		/// Not in Unity: runs one frame of one physics step.
		/// </summary>
		public static void RunFrame() {
			for (bool again = true; again; ) {
				again = false;
				foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>()) {
					if (behaviour.started) continue;
					behaviour.started = again = true;
					behaviour.Call("Start");
				}
			}
			foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>()) behaviour.Call("FixedUpdate");
			Step();
			foreach (var routine in routines.ToArray()) {
				if (routines.Contains(routine) && !routine.Item2.MoveNext()) routines.Remove(routine);
			}
			foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>()) behaviour.Call("Update");
			destroyed.ForEach(Remove);
			destroyed.Clear();
			if (pendingLevel == null) return;
			foreach (GameObject o in GameObject.scene.ToArray()) {
				if (o.transform.parent == null && !kept.Contains(o)) Remove(o);
			}
			loadedLevelName = pendingLevel;
			pendingLevel = null;
			Action build;
			if (scenes.TryGetValue(loadedLevelName, out build)) build();
		}

		internal static void Remove(GameObject o) {
			GameObject.scene.Remove(o);
			routines.RemoveAll(r => r.Item1.gameObject == o);
			foreach (Transform child in o.transform) Remove(child.gameObject);
		}

		/// <summary>
		/// Moves the bodies, then tells both sides of each touching pair with a trigger. z is ignored.
		/// </summary>
		static void Step() {
			float dt = Time.fixedDeltaTime;
			foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>()) {
				body.transform.position += new Vector3(body.velocity.x * dt, body.velocity.y * dt, 0);
				body.transform.eulerAngles += new Vector3(0, 0, body.angularVelocity * dt);
			}
			Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
			var now = new HashSet<Tuple<Collider2D, Collider2D>>();
			for (int i = 0; i < colliders.Length; i++) {
				for (int j = i + 1; j < colliders.Length; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject || !Touch(a, b)) continue;
					var pair = Tuple.Create(a, b);
					now.Add(pair);
					if (!touching.Contains(pair)) {
						a.SendMessage("OnTriggerEnter2D", b);
						b.SendMessage("OnTriggerEnter2D", a);
					}
					a.SendMessage("OnTriggerStay2D", b);
					b.SendMessage("OnTriggerStay2D", a);
				}
			}
			touching = now;
		}

		static bool Touch(Collider2D a, Collider2D b) {
			CircleCollider2D circle = (a as CircleCollider2D) ?? (b as CircleCollider2D);
			if (circle == null) return false;
			Collider2D other = (circle == a) ? b : a;
			Vector3 p = circle.transform.position, o = other.transform.position;
			CircleCollider2D round = other as CircleCollider2D;
			if (round != null) return Within(p.x - o.x, p.y - o.y, circle.radius + round.radius);
			Vector2[] points = ((EdgeCollider2D)other).points;
			for (int i = 1; i < points.Length; i++) {
				float ax = o.x + points[i - 1].x, ay = o.y + points[i - 1].y;
				float dx = points[i].x - points[i - 1].x, dy = points[i].y - points[i - 1].y;
				float t = Math.Clamp(((p.x - ax) * dx + (p.y - ay) * dy) / (dx * dx + dy * dy), 0, 1);
				if (Within(p.x - ax - t * dx, p.y - ay - t * dy, circle.radius)) return true;
			}
			return false;
		}

		static bool Within(float dx, float dy, float r) {
			return dx * dx + dy * dy <= r * r;
		}
	}

	public static class Resources {
		static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		/// <summary>
		/// Not in Unity: the host registers a prefab under its path; it leaves the scene.
		/// </summary>
		public static void AddPrefab(string path, GameObject prefab) {
			prefabs[path] = prefab;
			Application.Remove(prefab);
		}

		/// <summary>
		/// A registered prefab, or a TextAsset from Resources/&lt;path&gt;.txt beside the program, or null.
		/// </summary>
		public static T Load<T>(string path) where T : Object {
			GameObject prefab;
			if (prefabs.TryGetValue(path, out prefab)) return prefab as T;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (!typeof(T).IsAssignableFrom(typeof(TextAsset)) || !File.Exists(file)) return null;
			return new TextAsset { text = File.ReadAllText(file) } as T;
		}

		public static Object Load(string path) {
			return Load<Object>(path);
		}
	}

	public static class Input {
		static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static float GetAxis(string axisName) {
			float value;
			axes.TryGetValue(axisName, out value);
			return value;
		}

		/// <summary>
		/// Not in Unity: the host sets an axis as the player's keys would.
		/// </summary>
		public static void SetAxis(string axisName, float value) {
			axes[axisName] = value;
		}
	}
}

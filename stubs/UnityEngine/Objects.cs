// A plain stand-in for the Unity engine, written for this game: objects, components and the
// messages sent to behaviours, with only the members that its scripts and the example call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static Object Instantiate(Object original) {
			return ((GameObject)original).Copy(null);
		}

		/// <summary>
		/// This stub ignores the rotation argument; Unity gives the copy that rotation.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = (GameObject)Instantiate(original);
			copy.transform.position = position;
			return copy;
		}

		/// <summary>
		/// The object leaves the scene at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) {
			// Only a GameObject is accepted here, as the cast shows; Unity's Destroy also removes
			// a single component passed to it.
			Application.destroyed.Add((GameObject)obj);
		}

		public static void DontDestroyOnLoad(Object target) {
			Application.kept.Add((GameObject)target);
		}

		public static T[] FindObjectsOfType<T>() where T : Component {
			return GameObject.scene.SelectMany(o => o.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public int layer;
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public bool CompareTag(string tag) {
			return this.tag == tag;
		}

		/// <summary>
		/// In this stub a message with no method to receive it is dropped silently, whereas Unity's
		/// SendMessage logs an error by default.
		/// </summary>
		public void SendMessage(string methodName) {
			Send(methodName);
		}

		public void SendMessage(string methodName, object value) {
			Send(methodName, value);
		}

		void Send(string methodName, params object[] args) {
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray()) behaviour.Call(methodName, args);
		}

		internal GameObject Copy(Transform parent) {
			GameObject copy = new GameObject(name) { tag = tag, layer = layer };
			copy.transform.position = transform.position;
			copy.transform.eulerAngles = transform.eulerAngles;
			copy.transform.parent = parent;
			foreach (Component component in components.Where(c => c != transform)) {
				Component clone = (Component)component.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach (Transform child in transform) child.gameObject.Copy(copy.transform);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName) {
			gameObject.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value) {
			gameObject.SendMessage(methodName, value);
		}

		internal object Clone() {
			return MemberwiseClone();
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		/// <summary>
		/// Calls the named method, private ones too, that takes these arguments; one that returns an
		/// IEnumerator runs as a coroutine.
		/// </summary>
		internal void Call(string methodName, params object[] args) {
			foreach (MethodInfo method in GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (method.Name == methodName && method.GetParameters().Length == args.Length) {
					IEnumerator routine = method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null) as IEnumerator;
					if (routine != null) StartCoroutine(routine);
					return;
				}
			}
		}

		/// <summary>
		/// Runs at once up to the first yield; then one step after each physics step.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext()) Application.routines.Add(System.Tuple.Create(this, routine));
		}

		public void StopAllCoroutines() {
			Application.routines.RemoveAll(r => r.Item1 == this);
		}
	}

	public class Transform : Component, IEnumerable {
		public Vector3 position, eulerAngles;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public void Rotate(Vector3 axis, float angle) {
			eulerAngles += axis * angle;
		}

		/// <summary>
		/// This stub matches direct children by name only; Unity's Transform.Find also accepts a
		/// slash-separated path.
		/// </summary>
		public Transform FindChild(string childName) {
			return children.FirstOrDefault(c => c.name == childName);
		}

		public IEnumerator GetEnumerator() {
			return children.ToList().GetEnumerator();
		}
	}

	public class Camera : Component {
		public float orthographicSize, depth, fieldOfView = 60;
		public RenderTexture targetTexture;

		/// <summary>
		/// The first camera in the scene tagged "MainCamera".
		/// </summary>
		public static Camera main {
			get {
				GameObject tagged = GameObject.scene.FirstOrDefault(o => o.CompareTag("MainCamera"));
				return (tagged == null) ? null : tagged.GetComponent<Camera>();
			}
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float angularVelocity;
	}

	public class Collider2D : Component {
		public bool isTrigger;
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
	}

	public class EdgeCollider2D : Collider2D {
		public Vector2[] points;
	}

	public class SpriteRenderer : Component {
		public Color color = Color.white;
		public int sortingOrder;
	}

	public class TrailRenderer : Component {
		public float startWidth, endWidth, time;
		public Material material;
	}

	public class Material : Object {
	}

	public class Texture : Object {
	}

	public class RenderTexture : Texture {
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	public class WaitForFixedUpdate {
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
	}

	public class RawImage : Component {
		public Texture texture;
		public Color color = Color.white;
	}
}

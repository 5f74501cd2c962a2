// Stand-in for the Unity engine: objects, components, their lifecycle, scenes and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine {
	public class Object {
		public string name;
		/// <summary>
		/// This only tests for null, whereas Unity also treats destroyed objects as false.
		/// </summary>
		public static implicit operator bool(Object o) => o != null;
		public static GameObject Instantiate(GameObject original) => Instantiate(original, original.transform.position, original.transform.rotation);
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);
		public static T FindObjectOfType<T>() where T : Component => Engine.components.OfType<T>().FirstOrDefault(c => c.gameObject.activeInHierarchy);
		internal Object Copy() => (Object)MemberwiseClone();
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name, Transform parent = null) {
			this.name = name;
			components.Add(transform = new Transform { gameObject = this });
			transform.parent = parent;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			foreach (var f in typeof(T).GetFields())
				if (typeof(UnityEventBase).IsAssignableFrom(f.FieldType) && f.GetValue(c) == null) f.SetValue(c, Activator.CreateInstance(f.FieldType));
			components.Add(c);
			Engine.components.Add(c);
			if (!Engine.loading && activeInHierarchy) Engine.Wake(c);
			return c;
		}

		public void SetActive(bool value) {
			if (activeSelf == value) return;
			var was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy && !Engine.loading) Engine.Toggle(this, value);
		}

		public void SendMessage(string methodName, object value) {
			foreach (var c in components.ToArray()) c.Call(methodName, value);
		}
	}

	public class Component : Object {
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : Component =>
			GetComponent<T>() ?? transform.children.Select(t => t.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		internal bool On => !(this is Behaviour b) || b.enabled;
		internal object Call(string method, params object[] args) =>
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(string methodName) => Engine.Run((IEnumerator)Call(methodName));
	}

	public class Transform : Component {
		/// <summary>
		/// This is only a world position with no local position, so a child stays put when its
		/// parent moves, unlike Unity.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Quaternion localRotation { get => rotation; set => rotation = value; }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		/// <summary>
		/// This matches only a direct child's name, whereas Unity also accepts a slash-separated
		/// path.
		/// </summary>
		public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);
		public Transform parent {
			get => parentTransform;
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}
	}

	public static class Engine {
		internal static bool loading;
		public static readonly List<Component> components = new List<Component>();
		static readonly List<IEnumerator> routines = new List<IEnumerator>();

		internal static void Wake(Component c) {
			if (!c.awoken) { c.awoken = true; c.Call("Awake"); }
			if (c.On) c.Call("OnEnable");
		}

		internal static void Toggle(GameObject g, bool on) {
			foreach (var c in g.components.ToArray())
				if (on) Wake(c);
				else if (c.awoken && c.On) c.Call("OnDisable");
			foreach (var t in g.transform.children.ToArray())
				if (t.gameObject.activeSelf) Toggle(t.gameObject, on);
		}

		internal static void Load(Action build) {
			foreach (var c in components.ToArray())
				if (c.awoken) {
					if (c.On && c.gameObject.activeInHierarchy) c.Call("OnDisable");
					c.Call("OnDestroy");
				}
			components.Clear();
			routines.Clear();
			loading = true;
			build();
			loading = false;
			foreach (var c in components.ToArray())
				if (!c.awoken && c.gameObject.activeInHierarchy) Wake(c);
		}

		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<object, object>();
			var copy = Copy(original, null, map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in map.Values)
				foreach (var f in c.GetType().GetFields())
					if (f.GetValue(c) is UnityEventBase e) f.SetValue(c, e.Copy(map));
			if (!loading)
				foreach (Component c in map.Values)
					if (c.gameObject.activeInHierarchy) Wake(c);
			return copy;
		}

		static GameObject Copy(GameObject g, Transform parent, Dictionary<object, object> map) {
			var copy = new GameObject(g.name, parent) { tag = g.tag, activeSelf = g.activeSelf };
			copy.transform.position = g.transform.position;
			copy.transform.rotation = g.transform.rotation;
			foreach (var c in g.components.Skip(1)) {
				var k = (Component)c.Copy();
				k.gameObject = copy;
				k.awoken = k.started = false;
				copy.components.Add(k);
				components.Add(k);
				map[c] = k;
			}
			foreach (var t in g.transform.children) Copy(t.gameObject, copy.transform, map);
			return copy;
		}

		internal static void Run(IEnumerator routine) {
			var r = Drive(routine);
			if (r.MoveNext()) routines.Add(r);
		}

		static IEnumerator Drive(IEnumerator routine) {
			while (routine.MoveNext())
				if (routine.Current is WaitForSeconds w)
					for (var t = w.seconds; t > 0; t -= Time.deltaTime) yield return null;
				else yield return null;
		}

		/// <summary>
		/// Only Start, Update and coroutines run each frame; FixedUpdate and LateUpdate are never
		/// called, unlike Unity.
		/// </summary>
		public static void Frame(float dt) {
			Time.deltaTime = dt * Time.timeScale;
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour b && b.enabled && b.awoken && b.gameObject.activeInHierarchy) {
					if (!b.started) { b.started = true; b.Call("Start"); }
					b.Call("Update");
				}
			foreach (var r in routines.ToArray())
				if (!r.MoveNext()) routines.Remove(r);
			Time.renderedFrameCount++;
			Input.wasHeld = Input.mouseHeld;
		}
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public int buildIndex;
	}

	public static class SceneManager {
		public static readonly List<Action> scenes = new List<Action>();
		static int active;
		public static int sceneCountInBuildSettings => scenes.Count;
		public static Scene GetActiveScene() => new Scene { buildIndex = active };
		/// <summary>
		/// The scene loads at once, inside this call, unlike Unity, which completes a LoadScene on
		/// the next frame.
		/// </summary>
		public static void LoadScene(int sceneBuildIndex) => Engine.Load(scenes[active = sceneBuildIndex]);
	}
}

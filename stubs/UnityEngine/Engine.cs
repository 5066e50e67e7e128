// Stand-in for the Unity engine, not the engine itself: only what the game's scripts call, written
// from those calls. Engine is the stand-in's own API for the engine's part (frames, scene loads)
// and the device's last opened keyboard.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		// Simulated seconds that one frame takes.
		public const float FrameStep = 0.02f;
		public static int frameCount { get; private set; }
		public static float time { get { return frameCount * FrameStep; } }
		public static TouchScreenKeyboard keyboard { get; internal set; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> added = new List<MonoBehaviour>();
		internal static string levelToLoad;

		/// <summary>
		/// Awake, then Start on the components added since the last frame, Update on the active
		/// ones, coroutines; a LoadLevel is carried out at the end.
		/// </summary>
		public static void Frame() {
			frameCount++;
			List<MonoBehaviour> fresh = new List<MonoBehaviour>(added);
			added.Clear();
			// Awake runs only at this next frame, and Awake and Start run even on inactive
			// objects. Unity calls Awake as soon as a component is added to an active object, and
			// holds both back while the object is inactive.
			foreach (MonoBehaviour mb in fresh) Send(mb, "Awake");
			foreach (MonoBehaviour mb in fresh) Send(mb, "Start");
			// Coroutines started during Update wait for the next frame, so one list serves both.
			List<MonoBehaviour> behaviours = Behaviours();
			foreach (MonoBehaviour mb in behaviours) {
				if (mb.gameObject.activeInHierarchy) Send(mb, "Update");
			}
			foreach (MonoBehaviour mb in behaviours) mb.Resume();
			Input.touches = new Touch[0];
			if (levelToLoad != null) {
				// Objects are dropped without any OnDestroy message, unlike Unity, which sends one
				// to each destroyed behaviour.
				objects.RemoveAll(go => !go.Root().kept);
				added.RemoveAll(mb => !objects.Contains(mb.gameObject));
				Application.loadedLevelName = levelToLoad;
				levelToLoad = null;
			}
		}

		public static void Frames(int count) {
			for (int i = 0; i < count; i++) Frame();
		}

		/// <summary>
		/// An empty scene on a new device: no objects, no stored prefs, no touches.
		/// </summary>
		public static void Reset() {
			objects.Clear();
			added.Clear();
			levelToLoad = null;
			frameCount = 0;
			keyboard = null;
			Input.touches = new Touch[0];
			PlayerPrefs.DeleteAll();
			Application.loadedLevelName = string.Empty;
			Application.platform = RuntimePlatform.LinuxPlayer;
			Screen.width = 800;
			Screen.height = 480;
		}

		private static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray()) {
				foreach (Component c in go.components) {
					if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
				}
			}
			return list;
		}

		private static void Send(MonoBehaviour mb, string message) {
			MethodInfo m = mb.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new System.Type[0], null);
			if (m != null) m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public class Object {
		public string name { get; set; }

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject;
			if (go == null) go = ((Component)target).gameObject;
			go.kept = true;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool kept;

		public GameObject(string name) {
			this.name = name;
			activeSelf = true;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get; private set; }
		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour) Engine.added.Add(c as MonoBehaviour);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(System.Type type) {
			return components.Find(c => type.IsInstanceOfType(c));
		}

		public Component GetComponent(string type) {
			return components.Find(c => c.GetType().Name == type);
		}

		public void SetActiveRecursively(bool state) {
			activeSelf = state;
			foreach (Transform child in transform.children) child.gameObject.SetActiveRecursively(state);
		}

		/// <summary>
		/// The first active object of that name, or null.
		/// </summary>
		public static GameObject Find(string name) {
			return Engine.objects.Find(go => go.name == name && go.activeInHierarchy);
		}

		internal GameObject Root() {
			return transform.parent == null ? this : transform.parent.gameObject.Root();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(System.Type type) {
			return gameObject.GetComponent(type);
		}

		public Component GetComponent(string type) {
			return gameObject.GetComponent(type);
		}
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		private Transform _parent;

		public Transform() {
			localScale = new Vector3(1f, 1f, 1f);
		}

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; }

		public Transform parent {
			get { return _parent; }
			set {
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (_parent != null) _parent.children.Add(this);
			}
		}

		public Vector3 position {
			// Parents' positions are only added up, so a parent's scale does not move its
			// children, unlike Unity, where a parent's rotation and scale also set where its
			// children sit.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
	}

	public class MonoBehaviour : Component {
		private class Routine {
			public IEnumerator body;
			public object wait;
			public int frame;
			public float until;
		}
		private List<Routine> routines = new List<Routine>();

		/// <summary>
		/// Runs to the first yield at once; the frames resume it.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			Step(routine);
		}

		public void StopAllCoroutines() {
			routines.Clear();
		}

		internal void Resume() {
			foreach (Routine r in routines.ToArray()) {
				if (!routines.Contains(r) || r.frame == Engine.frameCount) continue;
				if (r.wait is WaitForSeconds && Engine.time < r.until - 0.0001f) continue;
				if (r.wait is WWW && !((WWW)r.wait).isDone) continue;
				routines.Remove(r);
				Step(r.body);
			}
		}

		private void Step(IEnumerator body) {
			if (!body.MoveNext()) return;
			Routine r = new Routine();
			r.body = body;
			r.wait = body.Current;
			r.frame = Engine.frameCount;
			if (r.wait is WaitForSeconds) r.until = Engine.time + ((WaitForSeconds)r.wait).seconds;
			routines.Add(r);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}

// Stand-in for the Unity engine, not the engine itself: values, camera, physics, device, prefs and
// audio, only as far as the game's scripts call them. The device's settings (screen size,
// platform, the next frame's touches) are plain setters here.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0f);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float this[int i] {
			get { return i == 0 ? x : (i == 1 ? y : z); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf {
		public static float Abs(float f) {
			return Math.Abs(f);
		}

		// Halves go to the even number, as in Unity.
		public static int RoundToInt(float f) {
			return (int)Math.Round(f);
		}
	}

	public static class Random {
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
	}

	/// <summary>
	/// Orthographic, looking down the world Y axis: screen right is +X, screen up is +Z.
	/// </summary>
	public class Camera : Component {
		public float orthographicSize = 5f;

		public Ray ScreenPointToRay(Vector3 position) {
			float ppu = Screen.height / (2f * orthographicSize);
			Vector3 offset = new Vector3((position.x - Screen.width / 2f) / ppu, 0f, (position.y - Screen.height / 2f) / ppu);
			return new Ray(transform.position + offset, new Vector3(0f, -1f, 0f));
		}
	}

	public class Collider : Component {
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);

		// Distance along the ray to the box, when the ray meets it.
		internal bool Intersect(Ray ray, out float distance) {
			Vector3 c = transform.position + center;
			float near = 0f, far = float.MaxValue;
			distance = 0f;
			for (int i = 0; i < 3; i++) {
				float lo = c[i] - size[i] / 2f, hi = c[i] + size[i] / 2f;
				if (ray.direction[i] == 0f) {
					if (ray.origin[i] < lo || ray.origin[i] > hi) return false;
					continue;
				}
				float t1 = (lo - ray.origin[i]) / ray.direction[i], t2 = (hi - ray.origin[i]) / ray.direction[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near <= far;
		}
	}

	public static class Physics {
		/// <summary>
		/// The nearest active box collider within the distance.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit();
			foreach (GameObject go in Engine.objects) {
				BoxCollider box = go.GetComponent<BoxCollider>();
				float d;
				if (box == null || !go.activeInHierarchy || !box.Intersect(ray, out d) || d > distance) continue;
				if (hitInfo.collider == null || d < hitInfo.distance) {
					hitInfo.collider = box;
					hitInfo.distance = d;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public static class Screen {
		public static int width { get; set; } = 800;
		public static int height { get; set; } = 480;
	}

	public enum TouchPhase {
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch {
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input {
		// The touches of the next frame; the frame clears them.
		public static Touch[] touches { get; set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index) {
			return touches[index];
		}
	}

	public enum TouchScreenKeyboardType {
		Default
	}

	/// <summary>
	/// The device types into the last opened keyboard (Engine.keyboard) and closes it by setting
	/// active to false.
	/// </summary>
	public class TouchScreenKeyboard {
		public string text { get; set; }
		public bool active { get; set; }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType) {
			TouchScreenKeyboard keyboard = new TouchScreenKeyboard();
			keyboard.text = text;
			keyboard.active = true;
			Engine.keyboard = keyboard;
			return keyboard;
		}
	}

	/// <summary>
	/// Kept in memory.
	/// </summary>
	public static class PlayerPrefs {
		private static Dictionary<string, string> prefs = new Dictionary<string, string>();

		public static bool HasKey(string key) {
			return prefs.ContainsKey(key);
		}

		public static string GetString(string key) {
			string value;
			return prefs.TryGetValue(key, out value) ? value : string.Empty;
		}

		public static void SetString(string key, string value) {
			prefs[key] = value;
		}

		public static void DeleteKey(string key) {
			prefs.Remove(key);
		}

		public static void DeleteAll() {
			prefs.Clear();
		}
	}

	public enum RuntimePlatform {
		OSXPlayer,
		WindowsPlayer,
		IPhonePlayer,
		Android,
		LinuxPlayer
	}

	/// <summary>
	/// LoadLevel, OpenURL and Quit write a line to the console, as a player log would.
	/// </summary>
	public static class Application {
		public static string loadedLevelName { get; internal set; } = string.Empty;
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

		// Carried out at the end of the frame.
		public static void LoadLevel(string name) {
			Console.WriteLine("LoadLevel " + name);
			Engine.levelToLoad = name;
		}

		public static void OpenURL(string url) {
			Console.WriteLine("OpenURL " + url);
		}

		public static void Quit() {
			Console.WriteLine("Quit");
		}
	}

	public enum AudioVelocityUpdateMode {
		Auto,
		Fixed,
		Dynamic
	}

	public class AudioClip : Object {
	}

	public class Texture : Object {
	}

	public class AudioSource : Component {
		public float volume = 1f;
		public AudioClip clip;
		public AudioVelocityUpdateMode velocityUpdateMode;
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}
	}
}

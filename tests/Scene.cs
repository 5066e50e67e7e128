using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// Global and the stand-in engine are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Lays out a scene's objects as the editor would, and taps on them through the stand-in's touches.
/// </summary>
static class Scene {
	private static StringWriter log;
	private static Dictionary<FieldInfo, object> launch;

	/// <summary>
	/// A new device and a fresh launch: nothing in the stand-in, Global's statics as at start.
	/// </summary>
	public static void New() {
		Engine.Reset();
		if (launch == null) {
			launch = new Dictionary<FieldInfo, object>();
			foreach (FieldInfo f in typeof(Global).GetFields(BindingFlags.Public | BindingFlags.Static)) launch[f] = f.GetValue(null);
		}
		foreach (KeyValuePair<FieldInfo, object> f in launch) {
			f.Key.SetValue(null, f.Value is IList ? Activator.CreateInstance(f.Key.FieldType) : f.Value);
		}
		log = new StringWriter();
		Console.SetOut(log);
	}

	// What the player log got: LoadLevel, OpenURL and Quit lines.
	public static string Log { get { return log.ToString(); } }

	/// <summary>
	/// Enters a scene as LoadLevel does: what was not kept is gone.
	/// </summary>
	public static void Load(string level) {
		Application.LoadLevel(level);
		Engine.Frame();
	}

	public static GameObject Make(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static GameObject Button(string name, GameObject parent, float x, float z) {
		GameObject go = Make(name, parent, x, 0f, z);
		go.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
		return go;
	}

	public static Camera Camera(string name, float height = 2f) {
		Camera cam = Make(name, null, 0f, height, 0f).AddComponent<Camera>();
		cam.orthographicSize = 1f;
		return cam;
	}

	public static ButtonClickSound ClickSound() {
		GameObject go = Make("ButtonClickSound");
		go.AddComponent<AudioSource>();
		return go.AddComponent<ButtonClickSound>();
	}

	/// <summary>
	/// The music player that came along from an earlier scene, or a new one.
	/// </summary>
	public static MusicPlayer Music() {
		GameObject go = GameObject.Find("MusicPlayer");
		if (go != null) return go.GetComponent<MusicPlayer>();
		go = Make("MusicPlayer");
		go.AddComponent<AudioSource>();
		MusicPlayer mp = go.AddComponent<MusicPlayer>();
		mp.StartMusic = new AudioClip();
		mp.GameMusic = new AudioClip();
		return mp;
	}

	/// <summary>
	/// One finger lifted (or in another phase) over the object where cam shows it, and the frame
	/// that reads it.
	/// </summary>
	public static void Tap(Camera cam, GameObject target, TouchPhase phase = TouchPhase.Ended) {
		float ppu = Screen.height / (2f * cam.orthographicSize);
		Vector3 d = target.transform.position - cam.transform.position;
		Touch touch = new Touch();
		touch.position = new Vector2(d.x * ppu + Screen.width / 2f, d.z * ppu + Screen.height / 2f);
		touch.phase = phase;
		Input.touches = new Touch[] { touch };
		Engine.Frame();
	}

	public static void Tap(Camera cam, string name, TouchPhase phase = TouchPhase.Ended) {
		Tap(cam, GameObject.Find(name), phase);
	}
}

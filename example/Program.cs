using System;
using UnityEngine;

/// <summary>
/// The start: Unity's part for the first scene on the stand-in engine, no more. The scene holds
/// GlobalStartupSettingsReader; one frame runs it, and it loads the login scene.
/// </summary>
public static class Program {
	public static void Main() {
		new GameObject("GlobalStartupSettingsReader").AddComponent<GlobalStartupSettingsReader>();
		Engine.Frame();
		Console.WriteLine("Loaded level: " + Application.loadedLevelName);
	}
}

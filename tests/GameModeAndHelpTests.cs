/*
 * xUnit tests that build the game-mode screen and the help dialog from code, tap their buttons
 * through a camera, and check the loaded scene, the Global values and which objects are shown. The
 * constructor runs Scene.New, and xUnit makes a new instance for each test. Global values set in a
 * test stay set for the rest of that test, across every screen it rebuilds. So the resolution,
 * sound and mode settings carry over from one rebuilt screen to the next.
 */
using UnityEngine;
using Xunit;

public class GameModeAndHelpTests {
	private Camera cam;

	public GameModeAndHelpTests() {
		Scene.New();
	}

	/// <summary>
	/// Rebuilds the whole screen on each call and ends with one frame, so the added components have
	/// had Awake and Start before any tap.
	/// </summary>
	private GameModesWindowTouchLestener GameModeScreen() {
		Scene.Load("GameMode");
		cam = Scene.Camera("Camera");
		cam.gameObject.AddComponent<GameModeScaleByResolutionController>();
		GameObject window = Scene.Make("GameModesWindow");
		Scene.Button("Back", window, -1f, -0.5f);
		Scene.Button("GoSimple", window, 0f, 0f);
		Scene.Button("GoHard", window, 0.5f, 0f);
		GameObject loading = Scene.Make("LoadingMessage");
		loading.SetActiveRecursively(false);

		GameObject go = Scene.Make("GameModes");
		ArrowsController arrows = go.AddComponent<ArrowsController>();
		arrows.ArrowsHorizontal = Scene.Make("ArrowsHorizontal", go);
		arrows.ArrowsVertical = Scene.Make("ArrowsVertical", go);
		GameModesWindowTouchLestener listener = go.AddComponent<GameModesWindowTouchLestener>();
		listener.evntListener = Scene.Make("EventListener").AddComponent<EventListener>();
		listener.cam = cam;
		listener.GameModesWindow = window;
		listener.LoadingMessage = loading;
		listener.bcs = Scene.ClickSound();
		Engine.Frame();
		return listener;
	}

	[Fact]
	public void GameModeScreenSetsTheModeAndLeaves() {
		Global.CenterLevelPlateIndex = 2;
		GameModesWindowTouchLestener listener = GameModeScreen();
		// Before the 4:3 resolution is set, the screen leaves the camera at size 1.
		Assert.Equal(1f, cam.orthographicSize);
		// A finger still on the screen is not a tap.
		Scene.Tap(cam, "GoHard", TouchPhase.Began);
		Assert.Equal("GameMode", Application.loadedLevelName);
		Scene.Tap(cam, "GoHard");
		Assert.Equal("Levels", Application.loadedLevelName);
		Assert.Equal(GameMode.Hard, Global.gType);
		// Choosing a mode resets the centre plate index set to 2 above.
		Assert.Equal(0, Global.CenterLevelPlateIndex);
		Assert.True(listener.LoadingMessage.activeSelf);
		Assert.False(listener.GameModesWindow.activeSelf);
		Assert.False(listener.GetComponent<ArrowsController>().ArrowsHorizontal.activeSelf);
		Assert.False(listener.GetComponent<ArrowsController>().ArrowsVertical.activeSelf);
		Assert.True(listener.bcs.GetComponent<AudioSource>().isPlaying);

		// From here on, the rebuilt screens run with a 4:3 resolution, which gives the camera size
		// 1.1.
		Global.DeviceResolution = Resolutions.r_4x3;
		GameModeScreen();
		Assert.Equal(1.1f, cam.orthographicSize);
		Scene.Tap(cam, "GoSimple");
		Assert.Equal(GameMode.Simple, Global.gType);
		// No click while sound is off.
		Global.SoundOn = false;
		// The listener is taken anew so that bcs is this screen's click sound; the earlier one
		// still reports playing from its own tap.
		listener = GameModeScreen();
		Scene.Tap(cam, "Back");
		Assert.Equal("LoginScreen2D3D", Application.loadedLevelName);
		Assert.False(listener.bcs.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void HelpShowsTheModeAndClosesToLevels() {
		// Mode and resolution are set before the frame, after which the title, the shown content
		// and the camera size are checked.
		Global.gType = GameMode.Hard;
		Global.DeviceResolution = Resolutions.r_4x3;
		cam = Scene.Camera("HelpCamera");
		GameObject dialog = Scene.Make("HelpDialog");
		Scene.Button("CloseHelpButton", dialog, 0.5f, 0.5f);
		HelpDialogContentController content = dialog.AddComponent<HelpDialogContentController>();
		content.ContentSimple = Scene.Make("ContentSimple", dialog);
		content.ContentHard = Scene.Make("ContentHard", dialog);
		content.Content3D = Scene.Make("Content3D", dialog);
		content.TitleText = Scene.Make("Title", dialog).AddComponent<exSpriteFont>();
		HelpButtonsController help = cam.gameObject.AddComponent<HelpButtonsController>();
		help.evntListener = Scene.Make("EventListener").AddComponent<EventListener>();
		help.HelpDialog = dialog;
		help.LoadingMessage = Scene.Make("LoadingMessage");
		help.bcs = Scene.ClickSound();
		Engine.Frame();

		Assert.Equal("2D Hard Game", content.TitleText.text);
		Assert.True(content.ContentHard.activeSelf);
		Assert.False(content.ContentSimple.activeSelf);
		Assert.False(content.Content3D.activeSelf);
		Assert.Equal(1.1f, cam.orthographicSize);

		// Closing the help always leads to the Levels scene here.
		Scene.Tap(cam, "CloseHelpButton");
		Assert.Equal("Levels", Application.loadedLevelName);
	}
}

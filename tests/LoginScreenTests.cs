/*
 * Builds the login scene by hand around a LoginScreenTouchListener, taps its buttons through the
 * camera, and checks the loaded level, Global's statics, which objects are active and the player
 * log. Scene.New in the constructor resets the engine and Global before each test. Global values
 * that a case depends on are set before Build, because the listener reads them in the frame that
 * ends Build. Calling Build again reloads the scene, keeping only the music player, as a later
 * visit would.
 */
using UnityEngine;
using Xunit;

public class LoginScreenTests {
	private Camera cam;
	private LoginScreenTouchListener listener;

	public LoginScreenTests() {
		Scene.New();
	}

	/// <summary>
	/// The login scene: a camera, the EventListener, the label with the listener, its panels and
	/// buttons, the name text and the music player carried over from the start.
	/// </summary>
	private void Build() {
		Scene.Load("LoginScreen");
		Scene.Music();
		cam = Scene.Camera("Camera");
		GameObject panel = Scene.Make("ControlPanel");
		string[] buttons = { "PlayBtn", "PlayBtn2D", "PlayBtn3D", "ExitBtn", "EnterNameBtn" };
		// Buttons sit 0.4 apart from x -1.2 at z 0.5. With the camera's size 1 on the default
		// 480-high screen, there are 240 pixels per unit, so PlayBtn lands at screen (112, 360).
		for (int i = 0; i < buttons.Length; i++) Scene.Button(buttons[i], panel, -1.2f + 0.4f * i, 0.5f);
		GameObject removeAdds = Scene.Make("RemoveAdds", panel, 0.8f, 0f, -0.5f);
		Scene.Button("RemoveAddsBtn", removeAdds, 0f, 0f);
		GameObject confirm = Scene.Make("ConfirmExit");
		Scene.Button("YesExitGame", confirm, -0.4f, -0.5f);
		Scene.Button("NoExitGame", confirm, 0f, -0.5f);
		Scene.Button("CancelExitGame", confirm, 0.4f, -0.5f);
		// The exit confirmation starts hidden; ExitBtn shows it, as the exit test checks.
		confirm.SetActiveRecursively(false);
		GameObject loading = Scene.Make("LoadingMessage");
		loading.SetActiveRecursively(false);
		GameObject nameText = Scene.Make("NameText");
		// With no stored nickname, the listener replaces this text with its SignYourNameText
		// prompt.
		nameText.AddComponent<exSpriteFont>().text = "scene text";
		nameText.AddComponent<LoginScreenNameText>();

		GameObject label = Scene.Make("Label");
		label.AddComponent<exSprite>().width = 4f;
		listener = label.AddComponent<LoginScreenTouchListener>();
		listener.evntListener = Scene.Make("EventListener").AddComponent<EventListener>();
		listener.cam = cam;
		listener.NameText = nameText;
		listener.RemoveAdds = removeAdds;
		listener.ControlPanel = panel;
		listener.ConfirmExit = confirm;
		listener.LoadingMessage = loading;
		listener.LablesAtlas = new exAtlas();
		// These are the label frames: the sprite takes index 7 under the default game type and 4
		// under Hexagon, as the last test checks.
		listener.LableIndexH = 4;
		listener.LableIndexQ = 7;
		listener.bcs = Scene.ClickSound();
		// Runs the frame in which the new components start, after every field above is set.
		Engine.Frame();
	}

	private string Tap(string button) {
		Scene.Tap(cam, button);
		// Returns the level loaded after the tap, so a case can assert which scene a button
		// opened.
		return Application.loadedLevelName;
	}

	[Fact]
	public void PlayButtonsSetTheModeAndLoadTheirScene() {
		// A nonzero index shows that each play button resets it to 0.
		Global.CenterLevelPlateIndex = 3;
		Build();
		Assert.Equal("GameMode", Tap("PlayBtn2D"));
		Assert.Equal(GameMode.Simple, Global.gType);
		Assert.Equal(0, Global.CenterLevelPlateIndex);

		Global.CenterLevelPlateIndex = 3;
		Build();
		Assert.Equal("Levels", Tap("PlayBtn3D"));
		Assert.Equal(GameMode.Quadrogon3D, Global.gType);
		Assert.Equal(0, Global.CenterLevelPlateIndex);

		// Global is not reset here. PlayBtn with the default game type opens GameMode, while after
		// type is set to Hexagon it opens Levels with the 3D mode.
		Build();
		Assert.Equal("GameMode", Tap("PlayBtn"));
		Global.type = GameType.Hexagon;
		Build();
		Assert.Equal("Levels", Tap("PlayBtn"));
		Assert.Equal(GameMode.Quadrogon3D, Global.gType);
	}

	[Fact]
	public void ExitIsConfirmedOrTakenBack() {
		// With the ad-free flag set, the remove-ads link stays hidden, even after the panel is
		// shown again.
		Global.GameWithoutAds = true;
		Build();
		Assert.False(listener.RemoveAdds.activeSelf);
		foreach (string answer in new string[] { "NoExitGame", "CancelExitGame" }) {
			Tap("ExitBtn");
			Assert.True(listener.ConfirmExit.activeSelf);
			Assert.False(listener.ControlPanel.activeSelf);
			Tap(answer);
			Assert.False(listener.ConfirmExit.activeSelf);
			Assert.True(listener.ControlPanel.activeSelf);
			Assert.False(listener.RemoveAdds.activeSelf);
		}
		Assert.DoesNotContain("Quit", Scene.Log);

		// The confirm step leaves sounds playing. Only YesExitGame stops this audio player and the
		// music, sets the player's state to Stoped and logs Quit.
		GameObject audioPlayer = Scene.Make("AudioPlayer");
		audioPlayer.AddComponent<AudioSource>().Play();
		Tap("ExitBtn");
		Assert.True(Scene.Music().ads.isPlaying);
		Tap("YesExitGame");
		Assert.False(audioPlayer.GetComponent<AudioSource>().isPlaying);
		Assert.False(Scene.Music().ads.isPlaying);
		Assert.Equal(Global.MusicPlayerState.Stoped, Scene.Music().state);
		Assert.Contains("Quit", Scene.Log);
	}

	[Fact]
	public void TypedNicknameIsFilteredCutAndSaved() {
		Build();
		exSpriteFont text = listener.NameText.GetComponent<exSpriteFont>();
		Assert.Equal(listener.SignYourNameText, text.text);

		Tap("EnterNameBtn");
		// While the keyboard stays open the label keeps the prompt; closing it applies the name.
		// The expected value matches dropping the hyphen and the Cyrillic letters and keeping the
		// first 13 characters.
		Engine.keyboard.text = "Ann-Marie_2.0 Ли Smith";
		Engine.Frame();
		Assert.Equal(listener.SignYourNameText, text.text);
		Engine.keyboard.active = false;
		Engine.Frame();
		Assert.Equal("AnnMarie_2.0 ", text.text);
		Assert.Equal("AnnMarie_2.0 ", Global.NickName);
		Global.NickName = string.Empty;
		// Clearing the static and reading back shows the name was stored, not only kept in memory.
		Global.Read__NickName_WasRated_AdsSate_3DMode();
		Assert.Equal("AnnMarie_2.0 ", Global.NickName);

		// The next visit shows the stored name.
		Build();
		Assert.Equal("AnnMarie_2.0 ", listener.NameText.GetComponent<exSpriteFont>().text);

		Tap("EnterNameBtn");
		Assert.Equal("AnnMarie_2.0 ", Engine.keyboard.text);
		// Input that filters to nothing brings back the prompt and stores an empty nickname.
		Engine.keyboard.text = "Ли-!";
		Engine.keyboard.active = false;
		Engine.Frame();
		Assert.Equal(listener.SignYourNameText, listener.NameText.GetComponent<exSpriteFont>().text);
		Assert.Equal(string.Empty, Global.NickName);
		Global.Read__NickName_WasRated_AdsSate_3DMode();
		Assert.Equal(string.Empty, Global.NickName);
	}

	[Fact]
	public void AdFreeLinkAndLookFollowPlatformAndGameType() {
		Build();
		Assert.True(listener.RemoveAdds.activeSelf);
		// Index 7 is LableIndexQ, chosen under the default game type.
		Assert.Equal(7, listener.sprite.index);
		// Half the label is wider than half the 800x480 screen at size 1.
		Assert.Equal(-(2f - 800f / 480f), listener.transform.localPosition.x, 4);
		Assert.Equal(-0.65f, listener.RemoveAdds.transform.localPosition.x);

		// Off Android the button opens no link. The platform set here stays Android for the
		// Hexagon tap below.
		Tap("RemoveAddsBtn");
		Assert.DoesNotContain("OpenURL", Scene.Log);
		Application.platform = RuntimePlatform.Android;
		Tap("RemoveAddsBtn");
		Assert.Contains("OpenURL " + Global.ANDROID_GameRateHttp_Quadrogon_Unlim, Scene.Log);

		Global.type = GameType.Hexagon;
		// Hexagon at 4x3 changes both the label frame and where the remove-ads link is placed.
		Global.DeviceResolution = Resolutions.r_4x3;
		Build();
		Assert.Equal(4, listener.sprite.index);
		Assert.Equal(-0.812934f, listener.RemoveAdds.transform.localPosition.x);
		Tap("RemoveAddsBtn");
		Assert.Contains("OpenURL " + Global.ANDROID_GameRateHttp_Hexagon_Unlim, Scene.Log);

		GameObject logo = Scene.Make("Logo");
		exSprite logoSprite = logo.AddComponent<exSprite>();
		// On the next frame, LogoGameTypeController picks its Hexagon index and hands its atlas to
		// the sprite.
		LogoGameTypeController logoType = logo.AddComponent<LogoGameTypeController>();
		logoType.LogoAtlas = new exAtlas();
		logoType.HexagonLogoAtlasIndex = 1;
		logoType.QuadrogonLogoAtlasIndex = 2;
		Engine.Frame();
		Assert.Equal(1, logoSprite.index);
		Assert.Same(logoType.LogoAtlas, logoSprite.atlas);

		Global.GameIsUnlim = true;
		Build();
		Assert.False(listener.RemoveAdds.activeSelf);
	}
}

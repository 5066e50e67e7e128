/*
 * Tests of the Levels screen: the plate carousel centres and starts levels, picks atlases and
 * shows saved results, and the corner menu items are placed and act. The constructor seeds one
 * simple result for dimension 3 (time 65, best 62, 4 clicks, best 3) that the plates and the Top
 * screen read. Levels() rebuilds the whole scene and runs one frame. Global values set in a test
 * stay for its later visits.
 */
using UnityEngine;
using Xunit;

public class LevelsScreenTests {
	private Camera levelsCam, menuCam;
	private ELTouchControl carousel;
	private LevelPlate[] plates;
	private exAtlas atlasQ_2x2_13x13 = new exAtlas(), atlasQ_14x14_25x25 = new exAtlas();

	public LevelsScreenTests() {
		Scene.New();
		LevelResults lr = new LevelResults();
		lr.dimention = 3;
		lr.time = 65;
		lr.bestTime = 62;
		lr.extraClicksCount = 4;
		lr.bestExtraClicksCount = 3;
		Global.simpleResults.Add(lr);
	}

	private exSpriteFont Text(string name, GameObject plate) {
		GameObject go = Scene.Make(name, plate);
		go.AddComponent<exSpriteFont>();
		// SetCenter calls this poser with the plate's scale and alpha; it is tied to the plate's
		// own sprite.
		go.AddComponent<LevelPlateTextPoser>().parentLevelPlate = plate.GetComponent<exSprite>();
		return go.GetComponent<exSpriteFont>();
	}

	private GameObject MenuItem(string name, MenuButtonPosition position, GameObject menu) {
		GameObject go = Scene.Make(name, menu);
		exSprite sprite = go.AddComponent<exSprite>();
		sprite.width = 0.3f;
		sprite.height = 0.3f;
		// The collider matches the 0.3 sprite so that taps through the menu camera hit the item.
		go.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
		GameMenuItem gmi = go.AddComponent<GameMenuItem>();
		gmi.Name = name;
		gmi.position = position;
		gmi.Y = 9f;
		gmi.mc = menuCam;
		gmi.atlas = new exAtlas();
		gmi.normalAtlasIndex = 0;
		gmi.pressedAtlasIndex = 1;
		return go;
	}

	/// <summary>
	/// The "Levels" scene: the carousel of plates 2x2, 3x3 and 14x14 under the levels camera, the
	/// menu under its own camera above, and the music player carried over.
	/// </summary>
	private void Levels() {
		Scene.Load("Levels");
		Scene.Music();
		EventListener events = Scene.Make("EventListener").AddComponent<EventListener>();
		levelsCam = Scene.Camera("LevelsCamera");
		GameObject container = Scene.Make("LevelsPlatesContainer");
		carousel = Scene.Make("ELTouchControl").AddComponent<ELTouchControl>();
		carousel.evntListener = events;
		carousel.LevelsCamera = levelsCam;
		// With the Quadrogon type, dimension 3 gives atlas index 3 - 2 = 1 in the 2x2–13x13 atlas,
		// and 14 gives 14 - 14 = 0 in the 14x14–25x25 one.
		int[] dimentions = { 2, 3, 14 };
		plates = new LevelPlate[dimentions.Length];
		for (int i = 0; i < plates.Length; i++) {
			GameObject go = Scene.Make("LevelPlate" + i, container);
			go.AddComponent<exSprite>();
			go.AddComponent<BoxCollider>();
			plates[i] = go.AddComponent<LevelPlate>();
			// The list index equals the array position, so Global.CenterLevelPlateIndex 1 centres
			// plates[1].
			plates[i].initLevelsPlatesListIndex = i;
			plates[i].dimention = dimentions[i];
			plates[i].levelsPlatesAtlasH = new exAtlas();
			plates[i].levelsPlatesAtlasQ_2x2_13x13 = atlasQ_2x2_13x13;
			plates[i].levelsPlatesAtlasQ_14x14_25x25 = atlasQ_14x14_25x25;
			plates[i].Title = Text("Title", go);
			plates[i].TimeTextYourResult = Text("TimeTextYourResult", go);
			plates[i].TimeTextBestResult = Text("TimeTextBestResult", go);
			plates[i].ClicksTextYourResult = Text("ClicksTextYourResult", go);
			plates[i].ClicksTextBestResult = Text("ClicksTextBestResult", go);
		}
		carousel.LevelPlates = plates;

		menuCam = Scene.Camera("MenuCamera", 10f);
		MenuButtonsController mbc = menuCam.gameObject.AddComponent<MenuButtonsController>();
		mbc.evntListener = events;
		GameObject menu = Scene.Make("Menu", menuCam.gameObject);
		MenuItem("Back", MenuButtonPosition.LeftTop, menu);
		MenuItem("Top", MenuButtonPosition.RightTop, menu);
		MenuItem("Sound", MenuButtonPosition.RightButtom, menu).AddComponent<MusicButton>();
		MenuItem("Info", MenuButtonPosition.LeftButtom, menu);

		LevelsSceneTouchListener listener = Scene.Make("LevelsScene").AddComponent<LevelsSceneTouchListener>();
		listener.elTouchControl = carousel;
		listener.mbc = mbc;
		listener.LevelsPlatesContainer = container;
		listener.LoadingMessage = Scene.Make("LoadingMessage");
		listener.Menu = menu;
		listener.bcs = Scene.ClickSound();
		listener.GameCamera = levelsCam;
		listener.MenuCamera = menuCam;
		// This frame runs Start of ELTouchControl, which registers the plates, fills their texts
		// and centres one.
		Engine.Frame();
	}

	private void Tap(LevelPlate plate) {
		Scene.Tap(levelsCam, plate.gameObject);
	}

	[Fact]
	public void CarouselShowsPlatesAndStartsTheCentreOne() {
		Global.CenterLevelPlateIndex = 1;
		Levels();
		// Plate 0 sits (0 - 1) × PlatesSpacing from the centre plate.
		Assert.Same(plates[1].gameObject, carousel.CenterLevelPlate);
		Assert.Equal(-carousel.PlatesSpacing, plates[0].transform.localPosition.x);
		Assert.Equal(carousel.SidePlatesScale, plates[0].GetComponent<exSprite>().scale.x);
		// Side plates get alpha 0 for their texts, the centre plate alpha 1.
		Assert.Equal(0f, plates[0].Title.topColor.a);
		Assert.Equal(1f, plates[1].Title.topColor.a);
		Assert.Equal(1f, plates[1].ClicksTextBestResult.botColor.a);
		// The seeded 65 shows as 00:01:05; plate 0 has dimension 2 and no result, so its texts
		// stay empty.
		Assert.Equal("00:01:05", plates[1].TimeTextYourResult.text);
		Assert.Equal("00:01:02", plates[1].TimeTextBestResult.text);
		Assert.Equal("4", plates[1].ClicksTextYourResult.text);
		Assert.Equal("3", plates[1].ClicksTextBestResult.text);
		Assert.Equal(string.Empty, plates[0].TimeTextYourResult.text);

		exSprite[] sprites = { plates[0].GetComponent<exSprite>(), plates[1].GetComponent<exSprite>(), plates[2].GetComponent<exSprite>() };
		Assert.Same(atlasQ_2x2_13x13, sprites[1].atlas);
		Assert.Equal(1, sprites[1].index);
		Assert.Same(atlasQ_14x14_25x25, sprites[2].atlas);
		Assert.Equal(0, sprites[2].index);
		Assert.Equal(3, Global.LevelPlatesCount);
		// After index 1 comes the 14x14 plate; after the last plate there is none.
		Assert.Equal(14, Global.GetNextLevelPlateInfo(1).dimention);
		Assert.Null(Global.GetNextLevelPlateInfo(2));

		// The first tap on a side plate only centres it; the second tap, now on the centre plate,
		// starts its level.
		Tap(plates[2]);
		Assert.Same(plates[2].gameObject, carousel.CenterLevelPlate);
		Assert.Equal(0f, plates[2].transform.localPosition.x);
		Assert.Equal(1f, plates[2].Title.topColor.a);
		Assert.Equal(0f, plates[1].Title.topColor.a);
		Assert.Equal("Levels", Application.loadedLevelName);
		Tap(plates[2]);
		Assert.Equal("Game", Application.loadedLevelName);
		// LevelToStart is the plate's dimension, and the centre index is kept for the next visit.
		Assert.Equal(14, Global.LevelToStart);
		Assert.Equal(2, Global.CenterLevelPlateIndex);

		// Back again in the 3D mode, on a 4:3 screen; the registered plates are not doubled.
		Global.gType = GameMode.Quadrogon3D;
		Global.DeviceResolution = Resolutions.r_4x3;
		Levels();
		Assert.Equal(Global.IPadLevelsSceneLevelsCameraSize_4x3, levelsCam.orthographicSize);
		Assert.Null(Global.GetNextLevelPlateInfo(2));
		// plates[2] is centred again because CenterLevelPlateIndex is still 2.
		Assert.Same(plates[2].gameObject, carousel.CenterLevelPlate);
		Tap(plates[2]);
		Assert.Equal("Game3D", Application.loadedLevelName);
	}

	[Fact]
	public void MenuItemsInTheirCornersDoTheirJobs() {
		Global.CenterLevelPlateIndex = 1;
		Levels();
		MusicPlayer mp = Scene.Music();
		// 100 frames are 2 s of simulated time.
		Engine.Frames(100);
		Assert.True(mp.ads.isPlaying);
		Assert.Same(mp.StartMusic, mp.ads.clip);

		// Half the screen width in world units with a half height of 1, as the item positions
		// below use it.
		float halfWidth = Screen.width / (Screen.height / 2f) / 2f;
		GameObject back = GameObject.Find("Back"), sound = GameObject.Find("Sound");
		// Corner items sit half their 0.3 size in from the side edge and a further 0.2 in from the
		// top or bottom.
		Assert.Equal(-halfWidth + 0.15f, back.transform.position.x, 4);
		Assert.Equal(1f - 0.15f - 0.2f, back.transform.position.z, 4);
		Assert.Equal(halfWidth - 0.15f, sound.transform.position.x, 4);
		Assert.Equal(-1f + 0.15f + 0.2f, sound.transform.position.z, 4);
		// On a 4:3 screen an item shrinks by IPadMenuItemsScaleCoef_4x3 and keeps its own scales.
		Global.DeviceResolution = Resolutions.r_4x3;
		GameObject big = MenuItem("Big", MenuButtonPosition.RightTop, GameObject.Find("Menu"));
		big.GetComponent<exSprite>().scale = new Vector2(1f, 2f);
		big.transform.localScale = new Vector3(2f, 3f, 1f);
		Engine.Frame();
		// The width is 0.3 × 0.8 × (sprite scale 1 × transform scale 2) / 2 = 0.24 in from the
		// right edge. The height uses 2 × 3 = 6, giving 0.72 down.
		Assert.Equal(halfWidth - 0.3f * 0.8f * 2f / 2f, big.transform.position.x, 4);
		Assert.Equal(1f - 0.3f * 0.8f * 6f / 2f - 0.2f, big.transform.position.z, 4);

		// With music on, the sound item shows pressed. Each tap toggles that state,
		// Global.MusicOn, the "music" pref and the player.
		Assert.True(sound.GetComponent<GameMenuItem>().IsPressed());
		Scene.Tap(menuCam, sound);
		Assert.False(sound.GetComponent<GameMenuItem>().IsPressed());
		Assert.False(Global.MusicOn);
		Assert.Equal("False", PlayerPrefs.GetString("music"));
		Assert.False(mp.ads.isPlaying);
		Scene.Tap(menuCam, sound);
		Assert.True(Global.MusicOn);
		Assert.Equal("True", PlayerPrefs.GetString("music"));
		Assert.True(mp.ads.isPlaying);

		Scene.Tap(menuCam, "Top");
		Assert.Equal("Top", Application.loadedLevelName);
		// The Top screen gets the seeded result: level 3, 4 clicks and time 65.
		Assert.Equal(3, Global.Top99_Level);
		Assert.Equal(4, Global.Top99_HodsCount);
		Assert.Equal(65, Global.Top99_TimeMilliseconds);
		Global.simpleResults.Clear();
		Levels();
		Scene.Tap(menuCam, "Top");
		// With no results the level is still 3, and the clicks and time are 0.
		Assert.Equal(3, Global.Top99_Level);
		Assert.Equal(0, Global.Top99_HodsCount);
		Assert.Equal(0, Global.Top99_TimeMilliseconds);

		Levels();
		Scene.Tap(menuCam, "Info");
		Assert.Equal("About", Application.loadedLevelName);

		Levels();
		Scene.Tap(menuCam, "Back");
		// Back leads to GameMode in the 2D modes, to LoginScreen2D3D in Quadrogon3D, and to
		// LoginScreen once the type is Hexagon.
		Assert.Equal("GameMode", Application.loadedLevelName);
		Global.gType = GameMode.Quadrogon3D;
		Levels();
		Scene.Tap(menuCam, "Back");
		Assert.Equal("LoginScreen2D3D", Application.loadedLevelName);
		Global.type = GameType.Hexagon;
		Levels();
		Scene.Tap(menuCam, "Back");
		Assert.Equal("LoginScreen", Application.loadedLevelName);
	}
}

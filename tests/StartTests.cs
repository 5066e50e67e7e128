/*
 * Launches the first scene's GlobalStartupSettingsReader and checks what its first frame does. It
 * reads stored results, preferences and the saved score into Global, deletes the ads-shown and
 * just-rated keys, sets the device resolution from the screen, and loads a login scene chosen by
 * game type.
 */
using UnityEngine;
using Xunit;

public class StartTests {

	public StartTests() {
		Scene.New();
	}

	// The first scene: its one object, and the frame in which Unity starts it.
	private void Launch() {
		Scene.Make("GlobalStartupSettingsReader").AddComponent<GlobalStartupSettingsReader>();
		Engine.Frame();
	}

	[Fact]
	public void StartReadsStoredStateAndLoadsTheLoginScene() {
		PlayerPrefs.SetString("results", "<results><simple><level dimention=\"5\" time=\"30\" clicks_count=\"3\" best_time=\"20\" best_clicks_count=\"2\" /></simple>"
			+ "<hard /><q3D><level dimention=\"4\" time=\"9\" clicks_count=\"1\" best_time=\"9\" best_clicks_count=\"1\" /></q3D></results>");
		// Only sound is stored, so music keeps its default of on.
		PlayerPrefs.SetString("sound", "False");
		// The asserts below tie FullVersion to GameWithoutAds, GetMark to GameWasRated and Mode3D
		// to GameWith3DMode.
		PlayerPrefs.SetString("SavedScore", "<GameScore><FullVersion IsBay=\"True\" /><GetMark Mark=\"True\" /><NickName Name=\"Ann\" /><Mode3D Mode=\"False\" /></GameScore>");
		PlayerPrefs.SetString(Global.GameAdsShown, "True");
		PlayerPrefs.SetString(Global.JustRated, "True");
		// 1024 by 768 is 4:3; the second launch, after Scene.New, expects r_Other.
		Screen.width = 1024;
		Screen.height = 768;
		Launch();

		Assert.Equal(20, Global.GetLevelResults(5, GameMode.Simple).bestTime);
		Assert.Equal(1, Global.GetLevelResults(4, GameMode.Quadrogon3D).extraClicksCount);
		Assert.Empty(Global.hardResults);
		Assert.False(Global.SoundOn);
		Assert.True(Global.MusicOn);
		Assert.Equal("Ann", Global.NickName);
		Assert.True(Global.GameWasRated);
		Assert.True(Global.GameWithoutAds);
		Assert.False(Global.GameWith3DMode);
		Assert.False(Global.KeyExists(Global.GameAdsShown));
		Assert.False(Global.KeyExists(Global.JustRated));
		Assert.Equal(Resolutions.r_4x3, Global.DeviceResolution);
		Assert.Equal("LoginScreen", Application.loadedLevelName);

		Scene.New();
		Global.type = GameType.Hexagon;
		Launch();
		Assert.Equal(Resolutions.r_Other, Global.DeviceResolution);
		Assert.Equal("LoginScreen2D3D", Application.loadedLevelName);
	}

	[Fact]
	public void UnlimitedBuildForcesAndSavesAdFreeAnd3D() {
		// An unlimited build turns on ad-free and 3D mode and stores both, so they read back true.
		Global.GameIsUnlim = true;
		Launch();
		Assert.True(Global.GameWithoutAds);
		Assert.True(Global.GameWith3DMode);
		Global.GameWithoutAds = false;
		Global.GameWith3DMode = false;
		Global.Read__NickName_WasRated_AdsSate_3DMode();
		Assert.True(Global.GameWithoutAds);
		Assert.True(Global.GameWith3DMode);
	}
}

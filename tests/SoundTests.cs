/*
 * Drives MusicPlayer's fades frame by frame, checks that it stays silent while music is off and
 * that it survives scene loads. It also checks that the audio player is kept across loads and
 * follows the sound setting.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests {

	public SoundTests() {
		Scene.New();
	}

	[Fact]
	public void MusicFadesStopsKeepsSilentWhenOffAndOutlivesSceneLoads() {
		MusicPlayer mp = Scene.Music();
		Engine.Frame();
		AudioClip next = new AudioClip();
		mp.Play(mp.StartMusic);
		// PlaySlightly fades the current clip out, switches to the next clip and fades it in. Each
		// frame's volume is filed by which clip is set.
		mp.StartCoroutine(mp.PlaySlightly(next));
		List<float> fadeOut = new List<float>(), fadeIn = new List<float>();
		for (int i = 0; i < 200; i++) {
			Engine.Frame();
			if (mp.ads.clip == next) fadeIn.Add(mp.ads.volume);
			else fadeOut.Add(mp.ads.volume);
		}
		Assert.True(fadeOut.Count(v => v > 0f && v < 1f) >= 8);
		// Fade-out volumes must never rise and fade-in volumes must never fall.
		Assert.Equal(fadeOut.OrderByDescending(v => v), fadeOut);
		Assert.True(fadeIn.Distinct().Count(v => v > 0f && v < 1f) >= 8);
		Assert.Equal(fadeIn.OrderBy(v => v), fadeIn);
		Assert.Equal(1f, fadeIn.Last());
		Assert.True(mp.ads.isPlaying);
		mp.StartCoroutine(mp.PlaySlightlyWithoutStop(next));
		Engine.Frames(5);
		Assert.True(mp.ads.isPlaying && mp.ads.volume > 0f && mp.ads.volume < 1f);
		Engine.Frames(100);
		Assert.Equal(1f, mp.ads.volume);

		// StopSlightly lowers the volume from the first frame while the clip still plays, then
		// stops it and marks the player Stoped.
		mp.StartCoroutine(mp.StopSlightly());
		Engine.Frame();
		Assert.True(mp.ads.volume < 1f && mp.ads.isPlaying);
		Engine.Frames(100);
		Assert.True(mp.ads.volume < 0.1f);
		Assert.False(mp.ads.isPlaying);
		Assert.Equal(Global.MusicPlayerState.Stoped, mp.state);

		Global.MusicOn = false;
		mp.Play(next);
		mp.StartCoroutine(mp.PlaySlightlyWithoutStop(next));
		Engine.Frames(100);
		Assert.False(mp.ads.isPlaying);

		// The sound button of a scene shows music as off, and the player turns silent.
		GameObject button = Scene.Make("Sound");
		button.AddComponent<exSprite>();
		// The button starts pressed; on its first frame MusicButton shows music as off and mutes
		// the player.
		button.AddComponent<GameMenuItem>().PressButton();
		button.AddComponent<MusicButton>();
		Engine.Frame();
		Assert.False(button.GetComponent<GameMenuItem>().IsPressed());
		Assert.Equal(0f, mp.ads.volume);

		Scene.Load("Game");
		Assert.Same(mp.gameObject, GameObject.Find("MusicPlayer"));
		Assert.Null(GameObject.Find("Sound"));
	}

	[Fact]
	public void AudioPlayerIsKeptAndFollowsTheSoundSetting() {
		GameObject player = Scene.Make("AudioPlayer");
		AudioSource ads = player.AddComponent<AudioSource>();
		// Starts playback and keeps the object through the next load.
		Global.SetDontDestroyOnLoadAudioPlayerAndStartPlay(true);
		Assert.True(ads.isPlaying);
		Scene.Load("Game");
		Assert.Same(player, GameObject.Find("AudioPlayer"));

		Global.SoundOn = false;
		Global.ControlAudioPlayerSound();
		Assert.False(ads.isPlaying);
		Global.SoundOn = true;
		Global.ControlAudioPlayerSound();
		Assert.True(ads.isPlaying);
		Global.StopAudioPlayerSound();
		Assert.False(ads.isPlaying);
	}
}

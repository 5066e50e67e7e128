/*
 * Tests Global's result keeping, time formatting and settings storage, with the score server
 * replaced by an HttpListener on a free loopback port. A background task takes each request,
 * queues its body and answers. Posted waits up to ten seconds for the next body, so posts are
 * checked in the order they arrived. Dispose closes the listener between tests.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class ResultsAndSettingsTests : IDisposable {
	private HttpListener scoreServer = new HttpListener();
	private BlockingCollection<string> posts = new BlockingCollection<string>();

	/// <summary>
	/// The score server's place is taken by a listener on this machine that keeps each posted form.
	/// </summary>
	public ResultsAndSettingsTests() {
		Scene.New();
		// Port 0 lets the system pick a free port. The TcpListener is stopped at once so the
		// HttpListener can take that port.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
		free.Stop();
		scoreServer.Prefixes.Add(url);
		scoreServer.Start();
		ServerWork.ScoreServerUrl = url + "score";
		Task.Run(() => {
			while (true) {
				HttpListenerContext context = scoreServer.GetContext();
				posts.Add(new StreamReader(context.Request.InputStream).ReadToEnd());
				context.Response.Close();
			}
		});
	}

	public void Dispose() {
		scoreServer.Close();
	}

	private string Posted() {
		string post;
		Assert.True(posts.TryTake(out post, 10000), "nothing was posted");
		return post;
	}

	[Fact]
	public void ResultsAreKeptSavedReadBackAndPostedWhenBetter() {
		MonoBehaviour game = Scene.Make("Game").AddComponent<MonoBehaviour>();
		Global.NickName = "Ann";
		// After dimension, mode and clicks come seconds and minutes: 2 min 30 s posts as 02:30,
		// with the colon URL-encoded, and as 150 seconds.
		Global.RememberGameResult(5, GameMode.Hard, 7, 30, 2, 0, 0, game);
		Assert.Equal("nickname=Ann&clicks_count=7&dimention=5&time=02%3A30&time_seconds=150", Posted());
		LevelResults lr = Global.GetLevelResults(5, GameMode.Hard);
		Assert.Equal(150, lr.bestTime);
		Assert.Equal(7, lr.bestExtraClicksCount);

		// A worse run of 160 s and 9 clicks updates only the current values and is not posted.
		Global.RememberGameResult(5, GameMode.Hard, 9, 40, 2, 0, 0, game);
		Assert.Equal(160, lr.time);
		Assert.Equal(9, lr.extraClicksCount);
		Assert.Equal(150, lr.bestTime);
		Assert.Equal(7, lr.bestExtraClicksCount);
		// 140 s beats the best time, but 8 clicks does not beat 7, so each best is kept on its
		// own.
		Global.RememberGameResult(5, GameMode.Hard, 8, 20, 2, 0, 0, game);
		Assert.Equal(140, lr.bestTime);
		Assert.Equal(7, lr.bestExtraClicksCount);
		// The next post is this one: the worse result was not posted.
		Assert.Contains("time_seconds=140", Posted());

		Global.RememberGameResult(8, GameMode.Simple, 2, 9, 0, 0, 0, game);
		Global.RememberGameResult(3, GameMode.Simple, 1, 5, 0, 0, 0, game);
		Global.RememberGameResult(3, GameMode.Quadrogon3D, 4, 1, 0, 0, 0, game);
		// Frames run before the lists are cleared, so ReadResults must restore what was stored.
		Engine.Frames(10);
		Global.simpleResults.Clear();
		Global.hardResults.Clear();
		Global._3DResults.Clear();
		Global.ReadResults();
		lr = Global.GetLevelResults(5, GameMode.Hard);
		Assert.Equal(new long[] { 140, 140, 8, 7 }, new long[] { lr.time, lr.bestTime, lr.extraClicksCount, lr.bestExtraClicksCount });
		Assert.Equal(4, Global.GetLevelResults(3, GameMode.Quadrogon3D).extraClicksCount);
		Assert.Null(Global.GetLevelResults(3, GameMode.Hard));
		Assert.Equal(2, Global.simpleResults.Count);
		// With Simple dimensions 8 and 3 stored, asking from 2 gives the 8 entry and asking from 9
		// gives null.
		Assert.Equal(8, Global.GetLevelResultsMoreEqualsThisDimention(2, GameMode.Simple).dimention);
		Assert.Null(Global.GetLevelResultsMoreEqualsThisDimention(9, GameMode.Simple));
	}

	[Fact]
	public void TimesAreWrittenWithAndWithoutHoursAndDays() {
		// Arguments are seconds, minutes, hours and days, and hours and days appear only when
		// nonzero. GetTimeAsString always shows hours: 187 s is 3 min 7 s.
		Assert.Equal("03:07", Global.GetTimeAsStr(7, 3, 0, 0));
		Assert.Equal("01:03:07", Global.GetTimeAsStr(7, 3, 1, 0));
		Assert.Equal("02:01:03:07", Global.GetTimeAsStr(7, 3, 1, 2));
		Assert.Equal("00:03:07", Global.GetTimeAsString(187));
		Assert.Equal("01:03:07", Global.GetTimeAsString(3787));
		Assert.Equal("02:01:03:07", Global.GetTimeAsString(2 * 86400 + 3787));
	}

	[Fact]
	public void SettingsMakeARoundTripThroughPlayerPrefs() {
		Global.GameWith3DMode = true;
		Global.SetNickName("Bob");
		Global.SetWasRated();
		Global.NickName = string.Empty;
		Global.GameWasRated = false;
		Global.GameWith3DMode = false;
		Global.Read__NickName_WasRated_AdsSate_3DMode();
		Assert.Equal("Bob", Global.NickName);
		Assert.True(Global.GameWasRated);
		Assert.True(Global.GameWith3DMode);
		// The ad-free flag was never set, so it reads back false.
		Assert.False(Global.GameWithoutAds);

		// ReadPreferences turns the stored "False" strings into false.
		Global.SetKey("sound", "False");
		Global.SetKey("music", "False");
		Global.ReadPreferences();
		Assert.False(Global.SoundOn);
		Assert.False(Global.MusicOn);
		Assert.True(Global.KeyExists("music"));
		Global.RemoveKey("music");
		Assert.False(Global.KeyExists("music"));
	}
}

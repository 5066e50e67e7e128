/*
 * Tests that InternetAvailability raises exactly one of its two events from a real ping's answer.
 * They also check that MenuHelp fades in and out over frames and sits at the left screen edge.
 */
using System.Threading;
using UnityEngine;
using Xunit;

public class InternetAndMenuHelpTests {

	public InternetAndMenuHelpTests() {
		Scene.New();
	}

	[Fact]
	public void InternetCheckRaisesOneEventByThePingsAnswer() {
		InternetAvailability check = Scene.Make("InternetAvailability").AddComponent<InternetAvailability>();
		string answer = null;
		check.OnInternetAvailable += () => answer = "available";
		check.OnInternetNotAvailable += () => answer = "not available";
		// The loopback address is expected to answer and the empty one not, as the assert below
		// shows.
		foreach (string address in new string[] { "127.0.0.1", string.Empty }) {
			answer = null;
			check.IpForPing = address;
			check.CheckInternetAvailability();
			// The ping runs on a background thread, so frames keep going with 10 ms sleeps; 1000
			// rounds wait about 10 s before the assert fails.
			for (int i = 0; i < 1000 && answer == null; i++) {
				Engine.Frame();
				Thread.Sleep(10);
			}
			Assert.Equal(address == string.Empty ? "not available" : "available", answer);
		}
	}

	[Fact]
	public void MenuHintFadesAndSitsAtTheLeftEdge() {
		Camera cam = Scene.Camera("MenuCamera");
		GameObject go = Scene.Make("MenuHelp", cam.gameObject);
		exSprite sprite = go.AddComponent<exSprite>();
		sprite.width = 0.4f;
		MenuHelp help = go.AddComponent<MenuHelp>();
		help.xOffset = 0.1f;
		Engine.Frame();
		Assert.Equal(0f, sprite.color.a);

		help.ShowSlowly();
		// 0.5 s is 25 frames of 0.02 s, and alpha stays at 0 through them.
		Engine.Frames((int)(0.5f / Engine.FrameStep));
		Assert.Equal(0f, sprite.color.a);
		// 0.1 s more is 5 frames, plus 6 to land partway into the fade.
		Engine.Frames((int)(0.1f / Engine.FrameStep) + 6);
		float alpha = sprite.color.a;
		Assert.InRange(alpha, 0.1f, 0.9f);
		help.HideSlowly();
		Engine.Frame();
		// One frame of hiding lowers alpha by 0.05.
		Assert.Equal(alpha - 0.05f, sprite.color.a, 4);
		Engine.Frames(30);
		Assert.Equal(0f, sprite.color.a);
		help.ShowSlowly(false);
		Engine.Frames(30);
		Assert.Equal(1f, sprite.color.a);

		help.SetPosition();
		// Half the screen width in world units when the half height is 1: 800 / 240 / 2, about
		// 1.667.
		float halfScreen = Screen.width / (Screen.height / 2f) / 2f;
		// The sprite's half width of 0.2 is taken off, leaving its left edge xOffset inside the
		// screen's left edge.
		Assert.Equal(-halfScreen + 0.1f, go.transform.localPosition.x - 0.2f, 4);

		// On a 4:3 screen the hint shrinks by IPadMenuItemsScaleCoef_4x3 and keeps its own scale.
		Global.DeviceResolution = Resolutions.r_4x3;
		GameObject big = Scene.Make("BigMenuHelp", cam.gameObject);
		big.AddComponent<exSprite>().width = 0.4f;
		big.transform.localScale = new Vector3(2f, 2f, 1f);
		MenuHelp bigHelp = big.AddComponent<MenuHelp>();
		Engine.Frame();
		bigHelp.SetPosition();
		// The half width is 0.4 × 0.8 × 2 / 2 = 0.32 from the edge; this hint's expected position
		// has no xOffset term.
		Assert.Equal(-halfScreen + 0.4f * 0.8f * 2f / 2f, big.transform.localPosition.x, 4);
	}
}

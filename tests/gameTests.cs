/*
 * Each fact loads a level through host, drives frames with text commands (wait, click, drag, key,
 * hit) and checks the game's shared statics, transforms, the entries GUI.drawn collected and the
 * ad and sound lines the stubs print. xUnit builds a new gameTests for each fact, so the
 * constructor resets screen size, the pause flag and both settings, while other statics such as
 * PlayerPrefs carry over.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time: the game keeps its state in statics.
public class gameTests {
	/// <summary>
	/// Standard output goes to this writer, so Count can find the lines written by the ad and audio
	/// stubs.
	/// </summary>
	StringWriter output = new StringWriter();

	public gameTests() {
		Console.SetOut(output);
		Screen.width = 1280;
		Screen.height = 800;
		cameraScript.gamePauseButton = false;
		PlayerPrefs.SetInt("music", 0);
		PlayerPrefs.SetInt("sound", 0);
	}

	/// <summary>
	/// A command that host.Run reports as failed fails the fact, with the command itself as the
	/// message.
	/// </summary>
	static void Run(params string[] commands) { foreach (string c in commands) Assert.True(host.Run(c), c); }
	static Transform Get(string name) => host.Find(name).transform;
	/// <summary>
	/// Lines are trimmed before the exact match, so a trailing carriage return from WriteLine on
	/// Windows still counts.
	/// </summary>
	int Count(string line) => output.ToString().Split('\n').Count(l => l.Trim() == line);
	static void Near(float x, float y, float z, Vector3 v) {
		Assert.Equal(x, v.x, 0.01f);
		Assert.Equal(y, v.y, 0.01f);
		Assert.Equal(z, v.z, 0.01f);
	}

	[Fact]
	public void cameraStandsBehindAboveAndFollowsTheBall() {
		host.Load(1);
		Run("wait 0.1");
		Near(0, 5, -12, Get("camera").position);
		Assert.Equal(8.27f, Get("camera").eulerAngles.x, 0.01f);
		Run("click 1200 750", "wait 5");
		Vector3 ball = Get("ball").position;
		Assert.True(ball.z > 5);
		Near(ball.x, ball.y + 5, ball.z - 12, Get("camera").position);
	}

	[Fact]
	public void timerCountsDownOnTheHudAndStopsWhilePaused() {
		host.Load(1);
		Run("wait 10.5");
		// At 10.5 s after the load, 109.5 s remain and the HUD shows 01:49; five paused seconds
		// later, GameTime has not changed.
		Assert.Equal(new[] { "HitsTexture", "timeTexture", "STROKES", "0", "TIME", "01:49", "pause" }, GUI.drawn);
		Run("key escape", "wait 5");
		Assert.Contains("01:49", GUI.drawn);
		Assert.Equal(109.5f, cameraScript.GameTime, 0.01f);
	}

	[Fact]
	public void shotAddsAStrokeAndHidesThePointerUntilTheBallRests() {
		host.Load(1);
		Run("wait 0.1", "drag 400 400 15", "click 1200 750");
		Assert.Equal(1, shooterScript.TotalStokes);
		Assert.False(host.Find("pointer").activeSelf);
		Vector3 velocity = host.Find("ball").GetComponent<Rigidbody>().velocity;
		// Each drag step turns the aim 2 degrees (10 steps give 20 in the next fact), so 15 steps
		// give 30 degrees and the flat direction (sin 30, 0, cos 30).
		Near(0.5f, 0, 0.866f, velocity.normalized);
		Run("wait 3");
		Assert.False(host.Find("pointer").activeSelf);
		Run("wait 2");
		Assert.True(host.Find("pointer").activeSelf);
		Assert.False(cameraScript.movment);
		Run("click 1200 750");
		Assert.Equal(2, shooterScript.TotalStokes);
	}

	[Fact]
	public void dragTurnsCameraAndPointerOnlyInTheLeftThreeQuartersWhileAiming() {
		host.Load(1);
		Run("wait 0.1", "drag 400 400 10", "wait 0.1");
		Assert.Equal(20, Get("camera").eulerAngles.y, 0.01f);
		Assert.Equal(20, Get("pointer").eulerAngles.y, 0.01f);
		// The pointer sits one unit from the origin along the new heading, at (sin 20, 0, cos 20).
		Near(0.342f, 0, 0.94f, Get("pointer").position);
		// A drag at x 1200 falls in the right quarter, and the drag after the shot comes while the
		// ball moves, so neither turns the camera or the pointer.
		Run("drag 1200 750 10", "click 1200 750", "drag 400 400 10");
		Assert.Equal(20, Get("camera").eulerAngles.y, 0.01f);
		Assert.Equal(20, Get("pointer").eulerAngles.y, 0.01f);
	}

	[Fact]
	public void pauseStopsTimeAndItsButtonsResumeRestartAndLeave() {
		host.Load(4);
		Run("click 60 700");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(new[] { "LevelPausedTexture", "resume", "restart", "menu" }, GUI.drawn.Skip(8));
		Assert.Equal(1, Count("ad: ShowStartApp"));
		Run("click 60 700");
		Assert.Equal(1, Time.timeScale);
		Assert.False(cameraScript.gamePauseButton);
		Run("click 60 700");
		Run("click 975 498");
		Assert.Equal(1, Time.timeScale);
		Assert.False(cameraScript.gamePauseButton);
		Run("key escape");
		Assert.Equal(0, Time.timeScale);
		GameObject camera = host.Find("camera");
		Run("click 650 500");
		Assert.Equal(4, Application.loadedLevel);
		Assert.NotSame(camera, host.Find("camera"));
		Assert.Equal(1, Time.timeScale);
		mainMenu.ScreenNo = 2;
		// The click at 330 500 goes to level 0, empties the scene and sets mainMenu.ScreenNo back
		// to 0.
		Run("key escape", "click 330 500");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Empty(host.scene);
		Assert.Equal(0, mainMenu.ScreenNo);
	}

	[Fact]
	public void gameOverFromColliderOrTimeoutShowsItsOverlayWithOneAdPerLoad() {
		host.Load(5);
		Run("hit gameover", "wait 1", "key escape");
		Assert.Equal(0, Time.timeScale);
		Assert.False(cameraScript.gamePauseButton);
		Assert.Equal(new[] { "blackPati", "gmeOverTexture", "menu", "retry" }, GUI.drawn.Skip(6));
		Assert.Equal(1, Count("ad: ShowHeyzappadd"));
		Assert.Equal(1, Count("sound: levelFailure"));
		Run("click 700 490");
		Assert.Equal(5, Application.loadedLevel);
		Run("wait 118.5");
		Assert.Equal(1, Time.timeScale);
		Run("wait 1");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(2, Count("ad: ShowHeyzappadd"));
		Run("click 400 490");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void holeShowsScoreKeepsTheBestAndEveryButtonUnlocks() {
		PlayerPrefs.SetFloat("Level3_high_score", 0);
		host.Load(3);
		Run("wait 10.5", "hit hole", "wait 1.5");
		Assert.Equal(new[] { "SCORE: 109", "HIGHSCORE: 109", "STROKES: 0" }, GUI.drawn.Skip(9).Take(3));
		Assert.Equal(0, Count("ad: ShowInterstitial"));
		Run("wait 2");
		Assert.Equal(1, Count("sound: levelCleared2"));
		Assert.Equal(1, Count("ad: ShowInterstitial"));
		foreach (string button in new[] { "click 250 480", "click 600 480", "click 950 470" }) {
			// The unlock key is cleared before each pass, so each button must set it to "on" by
			// itself; a score of 99 in these runs leaves the best at 109.
			PlayerPrefs.SetString("5", "");
			host.Load(3);
			Run("wait 20.5", "hit hole", "wait 0.1");
			Assert.Contains("SCORE: 99", GUI.drawn);
			Assert.Contains("HIGHSCORE: 109", GUI.drawn);
			Run(button);
			Assert.Equal("on", PlayerPrefs.GetString("5"));
		}
		Assert.Equal(109, PlayerPrefs.GetFloat("Level3_high_score"));
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void nextOnTheLastLevelGoesToTheMenu() {
		host.Load(20);
		Run("hit hole", "click 950 470");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(119, PlayerPrefs.GetFloat("Level20_high_score"));
	}

	[Fact]
	public void musicAndSoundSettingsSilenceTheirClips() {
		host.Load(1);
		Assert.Equal(1, Count("sound: bdSound (loop)"));
		PlayerPrefs.SetInt("music", 1);
		PlayerPrefs.SetInt("sound", 1);
		host.Load(1);
		Run("hit hole", "wait 3");
		host.Load(1);
		Run("hit gameover");
		// With music and sound at 1, only the first load's loop prints; the interstitial still
		// shows, but neither the cleared clip nor the failure clip plays.
		Assert.Equal(1, Count("sound: bdSound (loop)"));
		Assert.Equal(1, Count("ad: ShowInterstitial"));
		Assert.Equal(0, Count("sound: levelCleared2") + Count("sound: levelFailure"));
	}

	[Fact]
	public void buttonsAnswerAtTheirScaledPlaces() {
		Screen.width = 1920;
		Screen.height = 1080;
		host.Load(1);
		Run("click 60 700");
		Assert.Equal(1, Time.timeScale);
		// At 1920 x 1080, a click at 60 700 misses the pause button and one at 97 945 hits it,
		// because GUI.Button maps the pointer back through GUI.matrix.
		Run("click 97 945");
		Assert.Equal(0, Time.timeScale);
	}
}

/*
 * Drives the example game through Play's session with scripted commands (keys, frame counts, ball
 * placement, contacts and messages), then asserts on scene objects and Engine state. Each test
 * builds a fresh session, so the command order inside a test is the scenario itself.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Character select, the ball's speed cap, the eyes, the sky, and level navigation with quit.
/// </summary>
public class SceneTests {

	[Fact]
	public void CursorMovesStopsAtTheEndsWaitsAndLocksInYellow () {
		Session game = Play.Start ();
		game.Do ("key P1KBHorizontal 1", "frames 1");
		Assert.Equal (2, Play.At ("P1Cursor").x);	// starts on the last button and stays
		game.Do ("key P1KBHorizontal -1", "frames 1");
		Assert.Equal (-2, Play.At ("P1Cursor").x);
		// Holding right does nothing for 19 frames; the cursor jumps only on the next frame, so a
		// held key waits before repeating.
		game.Do ("key P1KBHorizontal 1", "frames 19");
		Assert.Equal (-2, Play.At ("P1Cursor").x);
		game.Do ("frames 1");
		Assert.Equal (2, Play.At ("P1Cursor").x);

		// Jump locks player 1, so the 40 held frames of left leave it at 2. Player 2 moves but
		// stays white because it never locked, and the scene doesn't change with one pick.
		game.Do ("key P1KBHorizontal 0", "key P2Horizontal -1", "key P1Jump 1", "frames 1", "key P1KBHorizontal -1", "frames 40");
		Assert.Equal (2, Play.At ("P1Cursor").x);
		Assert.Equal (Color.yellow, Play.Get<Image> ("P1Cursor").color);
		Assert.Equal (Color.yellow, Play.Get<Text> ("P1CursorLabel").color);
		Assert.Equal (-2, Play.At ("P2Cursor").x);
		Assert.Equal (Color.white, Play.Get<Image> ("P2Cursor").color);
		Assert.Equal (0, Engine.sceneIndex);
	}

	[Fact]
	public void BallSpeedIsCappedOnEachAxis () {
		Session game = Play.Court ();
		// A velocity of (30, -30) comes back as (10, -15), a separate limit per axis. One frame
		// then moves the ball by a sixtieth of that.
		game.Do ("place Ball 0 0 30 -30", "frames 1");
		Assert.Equal (new Vector2 (10, -15), Play.Get<Rigidbody2D> ("Ball").velocity);
		Assert.Equal (new Vector2 (10f / 60, -15f / 60), Play.At ("Ball"));
	}

	[Fact]
	public void PupilsSitATenthFromTheEyeTowardTheBall () {
		Session game = Play.Court ();
		foreach (string name in new[] { Play.Left, Play.Right }) {
			Transform eye = Play.Get<BasicSlime> (name).eye.transform;
			Vector2 slime = Play.At (name);
			// A ball 5 above, then 5 left of, the slime puts the pupil 0.1 up, then 0.1 left, of
			// the eye.
			game.Do ($"place Ball {slime.x} {slime.y + 5}", "frames 1");
			AssertNear (eye.position + new Vector3 (0, 0.1f, 0), eye.GetComponentInChildren<Pupil> ().transform.position);
			game.Do ($"place Ball {slime.x - 5} {slime.y}", "frames 1");
			AssertNear (eye.position + new Vector3 (-0.1f, 0, 0), eye.GetComponentInChildren<Pupil> ().transform.position);
		}
	}

	[Fact]
	public void SunOrbitsAndTheSkyEasesTowardItsColour () {
		Session game = Play.Court ();
		Sun sun = Play.Get<Sun> ("Sun");
		Camera camera = Play.Get<Camera> ("Camera");
		game.Do ("frames 1");
		AssertNear (new Vector3 (0.008f, 4 - 0.0068f, 0), sun.transform.position);

		// Only the direction of colour change is checked, not exact shades.
		sun.orbitPosition = 0.5f;
		game.Do ("frames 100");
		Color32 night = camera.backgroundColor;
		Assert.True (night.g < 80 && night.b < 255, "toward night");
		sun.orbitPosition = 0.25f;
		game.Do ("frames 100");
		Color32 sunset = camera.backgroundColor;
		Assert.True (sunset.r > night.r && sunset.b < night.b, "toward sunset");
		// Just short of 1, the 100 frames carry the orbit past the wrap, back near x 0.
		sun.orbitPosition = 0.99995f;
		game.Do ("frames 100");
		Color32 day = camera.backgroundColor;
		Assert.True (day.r < sunset.r && day.b > sunset.b, "toward day");
		Assert.InRange (sun.transform.position.x, 0, 0.5f);	// round the orbit and back at noon
	}

	[Fact]
	public void LevelManagerLoadsScenesAndQuits () {
		Session game = Play.Start ();
		game.Do ("send LevelManager LoadLevel 2", "frames 1");
		Assert.Equal (2, Engine.sceneIndex);
		Assert.Null (GameObject.Find ("CharacterSelectManager"));
		Assert.Equal ("Game over", Play.Get<Text> ("GameOverText").text);

		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		// Main reads these commands from standard input; the expected output holds only the quit
		// line, so "show" prints nothing.
		Console.SetIn (new StringReader ("send LevelManager QuitRequest\nshow\n"));
		Console.SetOut (output);
		Program.Main ();
		Console.SetOut (console);
		Assert.Equal ("application quit" + Environment.NewLine, output.ToString ());
	}

	/// <summary>
	/// Compares x and y within 0.001 and ignores z.
	/// </summary>
	static void AssertNear (Vector3 expected, Vector3 actual) {
		Assert.InRange (actual.x, expected.x - 0.001f, expected.x + 0.001f);
		Assert.InRange (actual.y, expected.y - 0.001f, expected.y + 0.001f);
	}
}

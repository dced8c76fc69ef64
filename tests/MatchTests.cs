/*
 * Plays whole matches through Session commands (keys, frame counts, placed positions and reported
 * contacts) and then checks components, positions and texts. Each test starts from Court, which
 * the first test shows leaves scene 1 loaded with one slime on each side. The stub detects no
 * collisions, so every touch between ball, slimes, floor and bullet is reported with a contact
 * command. Frame counts are picked against Time.deltaTime's 1/60 of a second.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// The match: its start, the slimes, stamina, hyper ball, scoring, stalling, winning and the special
/// ability, and the rules under them.
/// </summary>
public class MatchTests {

	[Fact]
	public void MatchStartSpawnsTheChosenSlimesOnTheirSides () {
		Court ();
		Assert.Equal (1, Engine.sceneIndex);
		Assert.True (Get<BasicSlime> (Left).isLeftSide);
		Assert.False (Get<BasicSlime> (Right).isLeftSide);
		Assert.Equal (new Vector2 (-6, -3), At (Left));
		Assert.Equal (new Vector2 (6, -3), At (Right));
		Assert.Null (GameObject.Find ("CharacterTransfers"));
	}

	[Fact]
	public void SlimesRunSprintJumpKeepToTheirSideAndLockBetweenPoints () {
		Session game = Court ();
		Rigidbody2D body = Get<Rigidbody2D> (Left);
		// Player 1 pushes right and player 2 pushes left, and one frame later the left slime runs
		// at 5.
		game.Do ("key P1KBHorizontal 1", "key P2Horizontal -1", "frames 1");
		Assert.Equal (5, body.velocity.x);
		game.Do ("key P1KBAbility 1", "frames 1");
		Assert.Equal (10, body.velocity.x);
		Assert.True (Get<BasicSlime> (Left).dustTrail.isPlaying);
		// After 80 more frames the sprint has ended, and both slimes, pushing toward each other,
		// have stopped at x 0.
		game.Do ("frames 80");
		Assert.Equal (5, body.velocity.x);	// stamina ran out
		Assert.Equal (0, At (Left).x);
		Assert.Equal (0, At (Right).x);

		// Each jump key goes to 0 for a frame and then back to 1, because Input.NextFrame reports
		// a press only for a key that was not held the frame before. Falling at -2 blocks the
		// jump, and standing still gives a vertical velocity of 8.
		game.Do ("key P1KBAbility 0", "key P1KBHorizontal 0", $"place {Left} -3 -3 0 -2", "frames 1", "key P1Jump 1", "frames 1");
		Assert.Equal (-2, body.velocity.y);
		game.Do ("key P1Jump 0", $"place {Left} -3 -3 0 0", "frames 1", "key P1Jump 1", "frames 1");
		Assert.Equal (8, body.velocity.y);

		// After the ball lands, ten frames of left input leave the slime at (-3, -3).
		game.Do ("key P1Jump 0", $"place {Left} -3 -3 0 0", "place Ball 3 0", "contact Ball Floor", "key P1KBHorizontal -1", "frames 10");
		Assert.Equal (new Vector2 (-3, -3), At (Left));
	}

	[Fact]
	public void SprintDrainsTheBarAndHitsAndPointsRefillIt () {
		Session game = Court ();
		// Twenty-five frames of sprinting leave the bar at 0.5. A hit by the other slime brings it
		// to 0.8, and the next hit stops it at 1.
		game.Do ("key P1KBAbility 1", "key P1KBHorizontal -1", "frames 25", "key P1KBAbility 0", "frames 1");
		Assert.Equal (0.5f, Bar (Left));
		Assert.Equal (Get<SpriteRenderer> (Left).color, Get<BasicSlime> (Left).staminaBar.color);
		game.Do ($"contact Ball {Right}", "frames 1");
		Assert.Equal (0.8f, Bar (Left), 3);
		game.Do ($"contact Ball {Right}", "frames 1");
		Assert.Equal (1, Bar (Left));	// capped at maxStamina

		game.Do ("key P1KBAbility 1", "frames 10", "key P1KBAbility 0");
		// After a point the bar is full again, even though the sprint before it drained some.
		game.Point (3);
		Assert.Equal (1, Bar (Left));
	}

	[Fact]
	public void SprintingSlimeMakesTheBallHyperForThirtyFrames () {
		Session game = Court ();
		Ball ball = Get<Ball> ("Ball");
		game.Do ($"contact Ball {Left}");
		Assert.Equal (new Vector2 (10, 15), ball.maxSpeed);
		// Touching the ball while sprinting makes it hyper. A placed velocity of (30, 30) is cut
		// to the raised cap (12.5, 18.75) one frame later.
		game.Do ("key P1KBAbility 1", "key P1KBHorizontal 1", "frames 1", $"contact Ball {Left}", "place Ball 0 0 30 30", "frames 1");
		Assert.Equal (new Vector2 (12.5f, 18.75f), Get<Rigidbody2D> ("Ball").velocity);
		Assert.Equal (Color.red, Get<TrailRenderer> ("Ball").colorGradient.colorKeys[0].color);
		// The 1 + 28 frames after the touch are still hyper, and the thirtieth brings back the
		// normal cap and a white trail.
		game.Do ("frames 28");
		Assert.Equal (new Vector2 (12.5f, 18.75f), ball.maxSpeed);
		game.Do ("frames 1");
		Assert.Equal (new Vector2 (10, 15), ball.maxSpeed);
		Assert.Equal (Color.white, Get<TrailRenderer> ("Ball").colorGradient.colorKeys[0].color);
		game.Do ($"contact Ball {Left}", "frames 10", $"contact Ball {Left}", "frames 30");
		Assert.Equal (new Vector2 (10, 15), ball.maxSpeed);	// a hit while hyper raises the cap no further
	}

	[Fact]
	public void BallOnTheLeftFloorScoresForTheRightAndPlayResetsAfterThePause () {
		Session game = Court ();
		// After 179 frames the message, the filled icon at x 8, the hidden ball and its playing
		// particles are all showing, but the slime has not been reset yet. Frame 180 resets it.
		game.Do ($"place {Left} -2 -3", "place Ball -3 0", "contact Ball Floor", "contact Ball Floor", "frames 179");
		Assert.Equal ("Right slime scores!!!", Message ());
		Assert.Equal (Get<SpriteRenderer> (Right).color, Icon (8).color);
		Assert.Equal (Color.white, Icon (7).color);	// one point for two contacts
		Assert.False (Get<SpriteRenderer> ("Ball").enabled);
		Assert.True (Get<ParticleSystem> ("Ball").isPlaying);
		Assert.Equal (-2, At (Left).x);
		game.Do ("frames 1");
		Assert.Equal (new Vector2 (-6, -3), At (Left));
		// The right side scored, so the ball is served from x 6. After a left point, below, it is
		// served from x -6.
		Assert.Equal (new Vector2 (6, 0), At ("Ball"));
		Assert.True (Get<SpriteRenderer> ("Ball").enabled);
		Assert.Equal (180, 3 * Application.targetFrameRate);	// the pause lasts three seconds

		game.Point (0);
		Assert.Equal ("Left slime scores!!!", Message ());
		Assert.Equal (Get<SpriteRenderer> (Left).color, Icon (-8).color);
		Assert.Equal (new Vector2 (-6, 0), At ("Ball"));
	}

	[Fact]
	public void TouchingAgainAfterTheStallTimerRunsOutIsPenalized () {
		Session game = Court ();
		game.Do ($"contact Ball {Left}", "frames 240");
		// Half the bar remains after 240 frames, so the stall timer runs 480 frames, eight
		// seconds.
		Assert.Equal (0.5f, Get<BasicSlime> (Left).stallTimerBar.transform.localScale.x);
		game.Do ("frames 240", $"contact Ball {Left}", "frames 1");
		Assert.Equal ("Left slime is penalized for stalling!", Message ());
		Assert.Equal (Get<SpriteRenderer> (Right).color, Icon (8).color);
	}

	[Fact]
	public void StallNeedsTheTimerRunOutAndNoTouchByTheOtherSlime () {
		Session game = Court ();
		// A touch after 479 frames is still in time, and a touch by the other slime resets the
		// count, so neither brings a penalty.
		game.Do ($"contact Ball {Right}", "frames 479", $"contact Ball {Right}", "frames 1");
		Assert.Null (Message ());
		game.Do ("frames 480", $"contact Ball {Left}", $"contact Ball {Right}", "frames 1");
		Assert.Null (Message ());
		game.Do ("frames 480", $"contact Ball {Right}", "frames 1");
		Assert.Equal ("Right slime is penalized for stalling", Message ());
		Assert.Equal (Get<SpriteRenderer> (Left).color, Icon (-8).color);
	}

	[Fact]
	public void SixPointsToNoneWinPerfectAndEndTheMatch () {
		Session game = Court ();
		for (int point = 0; point < 5; point++) {
			game.Point (3);
		}
		// During the 179 frames of the sixth point, the win message and PERFECT are set while
		// scene 1 is still loaded; the frame after that loads scene 2.
		game.Do ("place Ball 3 0", "contact Ball Floor", "frames 179");
		Assert.Equal ("Left slime wins!", Message ());
		Assert.Equal ("PERFECT!", Get<Text> ("PerfectText").text);
		Assert.Equal (1, Engine.sceneIndex);
		game.Do ("frames 1");
		Assert.Equal (2, Engine.sceneIndex);
	}

	[Fact]
	public void AWinWithTheLoserOnTheBoardIsNotPerfect () {
		Session game = Court ();
		game.Point (3);
		for (int point = 0; point < 5; point++) {
			game.Point (-3);
		}
		game.Do ("place Ball -3 0", "contact Ball Floor", "frames 1");
		Assert.Equal ("Right slime wins!", Message ());
		// PerfectText stays at the empty string the scene gave it.
		Assert.Equal ("", Get<Text> ("PerfectText").text);
	}

	[Fact]
	public void SuperFiresTheBulletTowardTheOpponentAndItMakesTheBallHyper () {
		Session game = Court ();
		// Both players press super in the same frame. The bullet starts at (6, -3), where the
		// right slime stands, and flies left and up at (-20, 10).
		game.Do ("key P1KBSuper 1", "key P2KBSuper 1", "frames 1", "key P1KBSuper 0", "key P2KBSuper 0");
		GameObject bullet = GameObject.Find ("BlackJackBullet(Clone)");
		Assert.Equal (new Vector2 (-20, 10), bullet.GetComponent<Rigidbody2D> ().velocity);
		Assert.Equal (new Vector2 (6, -3), (Vector2)bullet.transform.position);
		Assert.Single (Engine.Objects, go => go.name == "BlackJackBullet(Clone)");	// the basic slime has no ability

		// Touching a slime leaves the bullet visible. Touching the ball hides it, plays its
		// particles, turns its collider into a trigger and makes the ball hyper.
		game.Do ($"contact BlackJackBullet(Clone) {Left}");
		Assert.True (bullet.GetComponent<SpriteRenderer> ().enabled);
		game.Do ("contact BlackJackBullet(Clone) Ball");
		Assert.False (bullet.GetComponent<SpriteRenderer> ().enabled);
		Assert.True (bullet.GetComponent<ParticleSystem> ().isPlaying);
		Assert.True (bullet.GetComponent<CircleCollider2D> ().isTrigger);
		Assert.Equal (new Vector2 (12.5f, 18.75f), Get<Ball> ("Ball").maxSpeed);
	}
}

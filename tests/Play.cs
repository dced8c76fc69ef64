using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps one scene at a time, so the tests take turns.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts the example's session as a player would and reads back what the scene holds.
/// </summary>
static class Play {

	public const string Left = "BasicSlime(Clone)";
	public const string Right = "BlackJackSlime(Clone)";

	public static Session Start () {
		return new Session (TextWriter.Null);
	}

	/// <summary>
	/// Player 1 picks the basic slime, player 2 the BlackJack slime, and the court's first frame runs.
	/// </summary>
	public static Session Court () {
		Session game = Start ();
		game.Do ("key P1KBHorizontal -1", "frames 1", "key P1KBHorizontal 0", "key P1Jump 1", "key P2Jump 1", "frames 3", "key P1Jump 0", "key P2Jump 0");
		return game;
	}

	public static T Get<T> (string name) {
		return Session.Find (name).GetComponent<T> ();
	}

	public static Vector2 At (string name) {
		return Session.Find (name).transform.position;
	}

	public static float Bar (string slime) {
		return Get<BasicSlime> (slime).staminaBar.transform.localScale.x;
	}

	/// <summary>
	/// The score icon at that x: the left display's run from -8 rightward, the right's from 8 leftward.
	/// </summary>
	public static Image Icon (float x) {
		return Engine.Objects.Single (go => go.name == "ScoreIcon(Clone)" && go.transform.position.x == x).GetComponent<Image> ();
	}

	public static string Message () {
		return Get<Text> ("TimerText").text;
	}

	/// <summary>
	/// The ball lands at that x and the pause after the point runs out.
	/// </summary>
	public static void Point (this Session game, float x) {
		game.Do ($"place Ball {x} 0", "contact Ball Floor", "frames 180");
	}
}

using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene at a time, so the tests take turns.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts the example's session as a player would and reads back what the scene holds.
/// </summary>
static class Play {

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
}

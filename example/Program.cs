using System;
using UnityEngine;

/// <summary>
/// Starts the game on the engine stand-in and reads the host's commands from standard input until
/// it ends or the game quits.
/// </summary>
public static class Program {

	public static void Main () {
		Session session = new Session (Console.Out);
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			session.Do (line);
		}
		if (Engine.quit) {
			Console.WriteLine ("application quit");
		}
	}
}

/*
 * Acts as the engine's host for one run of the game. The constructor resets Engine's static state,
 * so a new Session throws away everything the previous one built. Do splits each line on spaces,
 * and Run picks a case from the first word plus the word count. An unknown command, a wrong word
 * count, an unparsable number or an unknown object ends in a FormatException. Do reports that as
 * "cannot read" and goes on with the remaining lines.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part for one run of the game: registers the scenes, loads scene 0 and carries
/// out the host's commands, one a line.
/// </summary>
public class Session {

	readonly TextWriter output;

	public Session (TextWriter output) {
		this.output = output;
		// Reset has to come before Register, because Reset clears the registered scenes.
		Engine.Reset ();
		Scenes.Register ();
		Engine.LoadScene (0);
	}

	public void Do (params string[] lines) {
		foreach (string line in lines) {
			try {
				Run (line.Split (' ', StringSplitOptions.RemoveEmptyEntries));
			} catch (FormatException) {
				output.WriteLine ("cannot read: " + line);
			}
		}
	}

	/// <summary>
	/// An object of the scene, by name or by its number.
	/// </summary>
	public static GameObject Find (string nameOrNumber) {
		// A name match wins over an id: "12" is looked up by instance id only when no object is
		// named "12". Prefabs are not in the list, so they are never found.
		return GameObject.Find (nameOrNumber)
			?? Engine.Objects.FirstOrDefault (go => go.GetInstanceID ().ToString () == nameOrNumber)
			?? throw new FormatException ();
	}

	void Run (string[] words) {
		// For example, "key P1Jump 1" gives "key 3", and a blank line gives " 0" and is ignored.
		switch (words.FirstOrDefault () + " " + words.Length) {
		case " 0":
			return;
		case "key 3":
			Engine.SetKey (words[1], Number (words[2]));
			return;
		case "frames 2":
			// The loop stops early once the game calls Application.Quit.
			for (int frame = Int (words[1]); frame > 0 && !Engine.quit; frame--) {
				Engine.Frame ();
			}
			return;
		case "contact 3":
			Engine.Contact (Find (words[1]), Find (words[2]));
			return;
		case "place 4":
		case "place 6":
			Transform transform = Find (words[1]).transform;
			transform.position = new Vector3 (Number (words[2]), Number (words[3]), transform.position.z);
			if (words.Length == 6) {
				// The six-word form needs a Rigidbody2D on the object. Without one the access
				// throws NullReferenceException, which Do does not catch.
				transform.GetComponent<Rigidbody2D> ().velocity = new Vector2 (Number (words[4]), Number (words[5]));
			}
			return;
		case "send 3":
		case "send 4":
			if (words.Length == 4) {
				// The fourth word is passed as an int, so only receivers that take one argument
				// are called.
				Find (words[1]).SendMessage (words[2], Int (words[3]));
			} else {
				Find (words[1]).SendMessage (words[2]);
			}
			return;
		case "show 1":
			Show ();
			return;
		}
		throw new FormatException ();
	}

	void Show () {
		output.WriteLine ("scene " + Engine.sceneIndex);
		foreach (GameObject go in Engine.Objects) {
			string shows = "";
			if (go.GetComponent<Text> () is Text text) {
				shows += " text \"" + text.text + "\"";
			}
			if (go.GetComponent<Image> () is Image image) {
				shows += " image " + image.color + " scale " + (Vector2)go.transform.localScale;
			}
			if (go.GetComponent<SpriteRenderer> () is SpriteRenderer sprite && !sprite.enabled) {
				shows += " hidden";
			}
			if (go.GetComponent<Camera> () is Camera camera) {
				shows += " background " + camera.backgroundColor;
			}
			output.WriteLine (go.name + " #" + go.GetInstanceID () + " " + (Vector2)go.transform.position + shows);
		}
	}

	static float Number (string word) {
		return float.Parse (word, CultureInfo.InvariantCulture);
	}

	static int Int (string word) {
		return int.Parse (word, CultureInfo.InvariantCulture);
	}
}

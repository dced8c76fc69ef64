/*
 * Builds in code the three scenes and the prefabs the game's scripts expect, and registers each
 * scene with Engine as an action that LoadScene runs. Register must run after Engine.Reset, which
 * clears the scene table, and before the first LoadScene, as Session does. The slime prefabs, the
 * bullet and the score icon are made once at register time and taken out of the scene with
 * MakePrefab. The scene actions capture those objects, so every load of scene 0 or 1 refers to the
 * same prefabs. All objects are created through Make, and Label, Button, Cursor and Slime build on
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's three scenes and its prefabs, built in code as the engine would load them from its
/// build list: 0 character select, 1 the court, 2 the end of the match. Art is left blank.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Resources.Load with this same path returns the bullet prefab registered below.
	/// </summary>
	public const string BulletPath = "CharacterAbilityPrefabs/Blackjack/BlackJackBullet";

	public static void Register () {
		GameObject basicSlime = Slime ("BasicSlime", new Color (0.2f, 0.8f, 0.2f));
		GameObject blackJackSlime = Slime ("BlackJackSlime", new Color (0.6f, 0.2f, 0.8f));
		// Only the BlackJack prefab gets a second component that its BasicSlime holds as
		// specialAbility; basicSlime leaves the field unset.
		blackJackSlime.GetComponent<BasicSlime> ().specialAbility = blackJackSlime.AddComponent<BlackJackAbility> ();

		GameObject bullet = Make ("BlackJackBullet", 0, 0);
		bullet.AddComponent<Rigidbody2D> ();
		bullet.AddComponent<CircleCollider2D> ();
		bullet.AddComponent<ParticleSystem> ();
		bullet.AddComponent<SpriteRenderer> ();
		bullet.AddComponent<BlackJackBullet> ();
		Engine.MakePrefab (bullet);
		Engine.AddResource (BulletPath, bullet);

		// The score icon is a prefab Image; each score display copies it six times. The single
		// blank iconFull sprite is shared by both displays.
		Image icon = Make ("ScoreIcon", 0, 0).AddComponent<Image> ();
		Engine.MakePrefab (icon.gameObject);
		Sprite iconFull = new Sprite ();

		// Scene 0 has two character buttons at x -2 and 2, y -1, each holding its slime prefab,
		// and one cursor per player that is given both buttons.
		Engine.AddScene (0, () => {
			GameObject[] buttons = { Button ("BasicSlimeButton", -2, basicSlime), Button ("BlackJackButton", 2, blackJackSlime) };
			CharacterSelectManager manager = Make ("CharacterSelectManager", 0, 0).AddComponent<CharacterSelectManager> ();
			manager.p1Selector = Cursor ("P1Cursor", 1, buttons);
			manager.p2Selector = Cursor ("P2Cursor", 2, buttons);
			manager.characterTransfer = Make ("CharacterTransfers", 0, 0);
			manager.characterTransfer.AddComponent<CharacterTransfers> ();
			manager.levelManager = Make ("LevelManager", 0, 0).AddComponent<LevelManager> ();
		});

		Engine.AddScene (1, () => {
			Judge judge = Make ("Judge", 0, 0).AddComponent<Judge> ();
			judge.timerText = Label ("TimerText", 0, 3, "");
			judge.perfectText = Label ("PerfectText", 0, 2, "");
			judge.leftScoreText = Label ("LeftScoreText", -6, 5, "");
			judge.rightScoreText = Label ("RightScoreText", 6, 5, "");

			GameObject ball = Make ("Ball", -6, 0);
			// The ball starts at (-6, 0), over the left half. The match tests expect it back at
			// (6, 0) or (-6, 0) after a point, depending on who scored.
			ball.tag = "Ball";
			ball.AddComponent<Rigidbody2D> ();
			ball.AddComponent<CircleCollider2D> ();
			ball.AddComponent<ParticleSystem> ();
			ball.AddComponent<SpriteRenderer> ();
			ball.AddComponent<TrailRenderer> ();
			// (10, 15) is the normal speed cap. The tests see it raised 1.25 times, to (12.5,
			// 18.75), while the ball is hyper.
			ball.AddComponent<Ball> ().maxSpeed = new Vector2 (10, 15);

			GameObject floor = Make ("Floor", 0, -4);
			floor.tag = "Floor";
			// The floor has only a plain Collider2D at y -4. Because the stub detects nothing,
			// touches with it come only from contact commands.
			floor.AddComponent<Collider2D> ();
			floor.AddComponent<CourtFloor> ();
			Make ("Court", 0, -4).AddComponent<Court> ();

			// The displays sit at x -8 and 8, y 4. The right one lays its icons leftward from x 8
			// (8, 7, ... 3), and the tests pick icons by those x values.
			LeftScoreDisplay left = Make ("LeftScoreDisplay", -8, 4).AddComponent<LeftScoreDisplay> ();
			left.displayIcon = icon;
			left.displayIconFull = iconFull;
			RightScoreDisplay right = Make ("RightScoreDisplay", 8, 4).AddComponent<RightScoreDisplay> ();
			right.displayIcon = icon;
			right.displayIconFull = iconFull;

			Make ("LevelManager", 0, 0).AddComponent<LevelManager> ();

			Sun sun = Make ("Sun", 0, 4).AddComponent<Sun> ();
			// The orbit points are passed as a plain array in this order: noon (0, 4), sunset (10,
			// -4.5), midnight (0, -12), sunrise (-10, -4.5).
			sun.orbit = new GameObject[] { Make ("Noon", 0, 4), Make ("Sunset", 10, -4.5f), Make ("Midnight", 0, -12), Make ("Sunrise", -10, -4.5f) };
			GameObject camera = Make ("Camera", 0, 0);
			// The sky starts as Color32 (40, 80, 255, 255), and SkyColor gets a reference to this
			// scene's sun.
			camera.AddComponent<Camera> ().backgroundColor = new Color32 (40, 80, 255, 255);
			camera.AddComponent<SkyColor> ().sun = sun;
		});

		// The end-of-match scene holds only a LevelManager and a label.
		Engine.AddScene (2, () => {
			Make ("LevelManager", 0, 0).AddComponent<LevelManager> ();
			Label ("GameOverText", 0, 0, "Game over");
		});
	}

	/// <summary>
	/// Every object enters Engine's scene list when it is constructed. The position is set before
	/// SetParent, and SetParent keeps the world position, so x and y are world coordinates even for
	/// children.
	/// </summary>
	static GameObject Make (string name, float x, float y, GameObject parent = null) {
		GameObject go = new GameObject (name);
		go.transform.position = new Vector3 (x, y, 0);
		go.transform.SetParent (parent?.transform);
		return go;
	}

	static Text Label (string name, float x, float y, string text) {
		Text label = Make (name, x, y).AddComponent<Text> ();
		label.text = text;
		return label;
	}

	static GameObject Button (string name, float x, GameObject slimePrefab) {
		GameObject button = Make (name, x, -1);
		button.AddComponent<CharacterButton> ().slimePrefab = slimePrefab;
		return button;
	}

	static GameObject Cursor (string name, int playerNumber, GameObject[] buttons) {
		GameObject cursor = Make (name, 0, 0);
		cursor.AddComponent<Image> ();
		// The label sits 0.5 above its cursor and moves with it, because the stub keeps a child's
		// offset from its parent.
		Make (name + "Label", 0, 0.5f, cursor).AddComponent<Text> ().text = "P" + playerNumber;
		CharacterSelector selector = cursor.AddComponent<CharacterSelector> ();
		selector.characters = buttons;
		selector.playerNumber = playerNumber;
		return cursor;
	}

	/// <summary>
	/// A slime prefab tagged "Slime", with its bars, dust trail and an eye whose pupil follows the ball.
	/// </summary>
	static GameObject Slime (string name, Color color) {
		GameObject slime = Make (name, 0, 0);
		slime.tag = "Slime";
		slime.AddComponent<Rigidbody2D> ();
		slime.AddComponent<CircleCollider2D> ();
		slime.AddComponent<SpriteRenderer> ().color = color;
		BasicSlime basic = slime.AddComponent<BasicSlime> ();
		// The tests see a running speed of 5, a sprinting speed of 10 and a jump velocity of 8
		// with these values.
		basic.runSpeed = 5;
		basic.sprintPower = 2;
		basic.jumpPower = 8;
		basic.meterGainOnHit = 30;
		basic.staminaBar = Make ("StaminaBar", 0, 1, slime).AddComponent<Image> ();
		basic.stallTimerBar = Make ("StallTimerBar", 0, 1.3f, slime).AddComponent<Image> ();
		basic.dustTrail = Make ("DustTrail", 0, -0.5f, slime).AddComponent<ParticleSystem> ();
		basic.dustTrail.gameObject.AddComponent<DustTrail> ();
		basic.eye = Make ("Eye", 0.4f, 0.4f, slime);
		// This field points at the prefab's own BasicSlime. Instantiate remaps references inside
		// the copied hierarchy, so each spawned slime's pupil follows its own copy.
		Make ("Pupil", 0.4f, 0.4f, basic.eye).AddComponent<Pupil> ().slime = basic;
		// This removes the slime and all its children from the scene list, so none of them gets
		// frames or is found by name.
		Engine.MakePrefab (slime);
		return slime;
	}
}

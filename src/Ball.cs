/*
 * Keeps the ball's speed within a per-axis cap, hides and stops it while a point is being scored,
 * and runs a short hyper mode. Judge freezes the ball when it scores and later calls
 * ResetPosition, which also unfreezes it. A hit from a sprinting slime, or from a bullet, calls
 * TurnHyper. TurnHyper raises the cap by 1.25 and tints the trail, and Update counts the hyper
 * frames down to EndHyper.
 */
using UnityEngine;

public class Ball : MonoBehaviour {
	public Vector2 maxSpeed;
	private bool frozen;
	private bool hyperBall;
	/// <summary>
	/// Counted in Update calls, so the 30 set by TurnHyper lasts 30 frames, about half a second at
	/// the 60 frames per second the judge requests.
	/// </summary>
	private int hyperTimer;

	void Start() {
	}

	void Update() {
		if (frozen) {
			GetComponent<Rigidbody2D>().velocity = new Vector3 (0, 0, 0);
			transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z);
		}

		if (hyperBall && hyperTimer > 0) {
			hyperTimer--;
			if (hyperTimer <= 0) {
				EndHyper ();
			}
		}
	}

	void FixedUpdate() {
		// Each axis is clamped separately and keeps its sign, so with maxSpeed (10, 8) a velocity
		// of (-14, 3) becomes (-10, 3); the combined diagonal speed can still exceed either cap.
		if (Mathf.Abs (this.GetComponent<Rigidbody2D>().velocity.x) > maxSpeed.x) {
			if (this.GetComponent<Rigidbody2D>().velocity.x < 0) {
				this.GetComponent<Rigidbody2D>().velocity = new Vector3 (-maxSpeed.x, this.GetComponent<Rigidbody2D>().velocity.y, 0);
			} else {
				this.GetComponent<Rigidbody2D>().velocity = new Vector3 (maxSpeed.x, this.GetComponent<Rigidbody2D>().velocity.y, 0);
			}
		}

		if (Mathf.Abs (this.GetComponent<Rigidbody2D>().velocity.y) > maxSpeed.y) {
			if (this.GetComponent<Rigidbody2D>().velocity.y < 0) {
				this.GetComponent<Rigidbody2D>().velocity = new Vector3 (this.GetComponent<Rigidbody2D>().velocity.x, -maxSpeed.y, 0);
			} else {
				this.GetComponent<Rigidbody2D>().velocity = new Vector3 (this.GetComponent<Rigidbody2D>().velocity.x, maxSpeed.y, 0);
			}
		}
	}

	/// <summary>
	/// A side other than "left" or "right" leaves the position unchanged, but velocity, rotation
	/// and the frozen state are still reset.
	/// </summary>
	public void ResetPosition(string side) {
		if (side == "left") {
			transform.position = new Vector3 (-6, 0, transform.position.z);
		}

		if (side == "right") {
			transform.position = new Vector3 (6, 0, transform.position.z);
		}

		this.GetComponent<Rigidbody2D>().velocity = new Vector3 (0,0,0);
		transform.rotation = Quaternion.identity; 
		UnFreeze();
	}

	public void Freeze() {
		// Checking the old state plays the burst only on the first freeze, since Judge calls
		// Freeze on every floor contact, including those during its score countdown.
		if (!frozen) {
			this.GetComponent<ParticleSystem> ().Play ();
		}	
		this.GetComponent<Rigidbody2D> ().velocity = new Vector3 (0, 0, 0);
		frozen = true;
		this.GetComponent<SpriteRenderer> ().enabled = false; 
	}

	public void UnFreeze() {
		frozen = false;
		this.GetComponent<SpriteRenderer> ().enabled = true; 
	}

	void OnCollisionEnter2D(Collision2D collision) {
		if (collision.collider.tag == "Slime" && collision.collider.GetComponent<BasicSlime>().isSprinting()) {
			TurnHyper ();
		}
	}

	public void TurnHyper() {
		// EndHyper divides by the same 1.25 to restore the cap, e.g. 8 becomes 10 and then 8
		// again, so a hit while already hyper only restarts the timer.
		if (!hyperBall) {
			this.maxSpeed = new Vector2 (maxSpeed.x * 1.25f, maxSpeed.y * 1.25f);
		}
		hyperBall = true;
		this.hyperTimer = 30;
		Debug.Log ("HYPER TIME");
		var gradient = new Gradient();
		gradient.SetKeys(
			new GradientColorKey[] 
			{ 
				new GradientColorKey(Color.red, 0.0f), 
				new GradientColorKey(Color.white, 1.0f)
			},
			new GradientAlphaKey[] 
			{ 
				new GradientAlphaKey(1.0f, 0.0f), 
				new GradientAlphaKey(1.0f, 1.0f) 
			}
		);

		TrailRenderer trail = GetComponent<TrailRenderer>();
		trail.colorGradient = gradient;
	}

	void EndHyper() {
		hyperBall = false;
		this.maxSpeed = new Vector2 (maxSpeed.x / 1.25f, maxSpeed.y / 1.25f);
		Debug.Log ("HYPER TIME ENDED");
		var gradient = new Gradient();
		gradient.SetKeys(
			new GradientColorKey[] 
			{ 
				new GradientColorKey(Color.white, 0.0f), 
				new GradientColorKey(Color.white, 1.0f)
			},
			new GradientAlphaKey[]
			{ 
				new GradientAlphaKey(1.0f, 0.0f), 
				new GradientAlphaKey(1.0f, 1.0f) 
			}
		);

		TrailRenderer trail = GetComponent<TrailRenderer>();
		trail.colorGradient = gradient;
	}
}

/*
 * Drives one player's slime from that player's input axes: running, sprinting that drains stamina,
 * jumping, an ability button and a stall timer. The stall timer penalises a slime that touches the
 * ball again after the countdown from its first touch has run out. Judge spawns the slime, sets
 * isLeftSide, and locks, resets and unlocks it around each point. Ball hits are reported to Judge,
 * which clears the opponent's stall state and adds to its stamina. The horizontal position is
 * clamped to the slime's half of the court every frame, even while controls are locked.
 */
using UnityEngine;
using UnityEngine.UI;

public class BasicSlime : MonoBehaviour {
	public float 				runSpeed;
	public float				sprintPower;
	public float				jumpPower;
	public bool 				isLeftSide;
	public Image 				staminaBar;
	public Image 				stallTimerBar;
	public Judge				judge;
	public RightScoreDisplay 	rightScoreDisplay;
	public LeftScoreDisplay		leftScoreDisplay;
	public ParticleSystem		dustTrail;
	public GameObject			eye;
	public int					meterGainOnHit;

	public MonoBehaviour		 specialAbility;

	protected KeyCode[]			controlKeys;
	protected Vector2			positionLimits;
	private Material			material;
	private bool 				jumping;
	private float 				stamina;
	private float 				maxStamina;
	private bool 				controlsLocked;
	private bool 				sprinting;
	private float 				stallTimer;
	private float 				stallTimerLimit;
	private bool				hitBallLast;

	void Start() {
		judge = FindObjectOfType<Judge> ();
		maxStamina = 100;
		stamina = maxStamina;
		// For example, 8 seconds times 60 gives 480 frames; Judge sets the 60 in its Awake, which
		// has already run because Judge's Start spawns the slimes.
		stallTimerLimit = judge.stallTimerSeconds * Application.targetFrameRate;	//counted in frames
		if (isLeftSide) {
			// The limits are x values as (min, max): the left slime stays within -8..0 and the
			// right one within 0..8.
			positionLimits = new Vector2 (-8, 0);
		} else {
			positionLimits = new Vector2 (0, 8);
		}
	}

	void Update() {

		if (!controlsLocked) {
			// handleControls reads the jumping flag left by the previous frame's handleJumping, so
			// a jump is allowed only after a frame with zero vertical velocity.
			handleControls ();
			if (hitBallLast) {
				HandleStallTimer ();
			}
			handleJumping ();
			handleStamina ();
		}
			
		transform.position = new Vector3 (Mathf.Clamp (transform.position.x, positionLimits.x, positionLimits.y), transform.position.y, 0);
	}

	void OnCollisionEnter2D(Collision2D collision) {
		if (collision.collider.tag == "Floor") {	//don't collide with the floor, just the slimeridge
			// Only this pair of colliders is ignored, so the ball still lands on the floor and
			// triggers scoring there.
			Physics2D.IgnoreCollision (collision.collider, this.GetComponent<CircleCollider2D> ());
			this.jumping = false;	//the slime cannot jump unless it's colliding with the ground
		}

		if (collision.collider.tag == "Ball") {
			HandleBallCollision ();
		}
	}

	private void HandleBallCollision () {

		// The first touch since the opponent's touch starts the countdown; a later touch after it
		// has reached zero gives the point to the other side through Judge.
		if (!hitBallLast) {
			stallTimer = stallTimerLimit;
			hitBallLast = true;
		} else if (hitBallLast && stallTimer <= 0) {
			stallTimerBar.color = Color.grey;
			if (isLeftSide == true) {
				judge.HandlePenaltyScoring("left");
			} else {
				judge.HandlePenaltyScoring("right");
			}
		}

		// Judge answers by clearing the opponent's hitBallLast and adding meterGainOnHit to its
		// stamina, so the opponent's next touch starts its own countdown afresh.
		if (isLeftSide == true) {
			judge.BallHitMessage ("left");
		} else {
			judge.BallHitMessage ("right");
		}
	}

	public void GainMeter() {
		
		// Adds the gain but never goes past maxStamina; for example, 90 plus 20 gives 100.
		if (stamina + meterGainOnHit < maxStamina) {
			stamina += meterGainOnHit;
		} else {
			stamina = maxStamina;
		}
	}

	private void handleControls() {
		handleSprinting ();
		var keyboardHorizontalAxis = 0;
		var keyboardVerticalAxis = 0;
		var horizontalAxis = 0;
		var verticalAxis = 0;
		var abilityButton = 0;
		var jumpButton = false;


		if (isLeftSide) {
			// Casting truncates toward zero, so a stick reading of 0.7 counts as 0 and only a full
			// ±1 moves the slime.
			horizontalAxis = (int)Input.GetAxisRaw ("P1Horizontal");
			verticalAxis = (int)Input.GetAxisRaw ("P1Vertical");
			jumpButton = Input.GetButtonDown ("P1Jump");
			keyboardHorizontalAxis = (int)Input.GetAxisRaw ("P1KBHorizontal");
			keyboardVerticalAxis = (int)Input.GetAxisRaw ("P1KBVertical");
			abilityButton = (int)Input.GetAxisRaw ("P1KBSuper");
		} else {
			horizontalAxis = (int)Input.GetAxisRaw ("P2Horizontal");
			verticalAxis = (int)Input.GetAxisRaw ("P2Vertical");
			jumpButton = Input.GetButtonDown ("P2Jump");
			keyboardHorizontalAxis = (int)Input.GetAxisRaw ("P2KBHorizontal");
			keyboardVerticalAxis = (int)Input.GetAxisRaw ("P2KBVertical");
			abilityButton = (int)Input.GetAxisRaw ("P2KBSuper");
		}

		// The axis is read while held, not on press, so UseAbility runs on every frame the ability
		// axis stays positive; the cast throws if specialAbility isn't a SpecialAbility.
		if (abilityButton > 0 && specialAbility != null) {
			((SpecialAbility)specialAbility).UseAbility ();
		}

		// Left input sets a leftward speed, and any other input stops horizontal movement; the
		// right check runs after it, so pressing both directions moves right.
		if (horizontalAxis < 0 || keyboardHorizontalAxis < 0) {
			this.GetComponent<Rigidbody2D>().velocity = new Vector3 (-runSpeed * (sprinting ? sprintPower : 1), this.GetComponent<Rigidbody2D>().velocity.y, 0);
		} else {
			this.GetComponent<Rigidbody2D>().velocity = new Vector3 (0, this.GetComponent<Rigidbody2D>().velocity.y, 0);
		}

		if (horizontalAxis > 0 || keyboardHorizontalAxis > 0) {
			this.GetComponent<Rigidbody2D>().velocity = new Vector3 (runSpeed * (sprinting ? sprintPower : 1), this.GetComponent<Rigidbody2D>().velocity.y, 0);
		} 

		if (jumpButton && !jumping) {	//first checks to see if the jump button is being pressed, and the slime is not already jumping so that we don't have it double jump
			this.GetComponent<Rigidbody2D>().velocity = new Vector3 (this.GetComponent<Rigidbody2D>().velocity.x, jumpPower, 0);
		} 

		// The dust trail starts only while sprinting along the ground, that is, moving sideways
		// with exactly zero vertical velocity.
		if (sprinting && !dustTrail.isPlaying && this.GetComponent<Rigidbody2D> ().velocity.x != 0 && this.GetComponent<Rigidbody2D> ().velocity.y == 0) {
			dustTrail.Play ();
		}
	}

	private void handleSprinting() {
		var sprintAxis = 0;
		var keyboardSprintButton = false;

		if (isLeftSide) {
			sprintAxis = (int)Input.GetAxisRaw ("P1Ability");
			keyboardSprintButton = Input.GetButton ("P1KBAbility");
		} else {
			sprintAxis = (int)Input.GetAxisRaw ("P2Ability");
			keyboardSprintButton = Input.GetButton ("P2KBAbility");
		}

		if (sprintAxis > 0 || keyboardSprintButton) {
			// Sprinting needs stamina above zero; handleStamina then drains 2 per frame, so a full
			// 100 allows 50 frames of sprinting.
			if (stamina > 0) {
				sprinting = true;
			} else {
				sprinting = false;
				dustTrail.Stop ();
			}
		} else {
			sprinting = false;
			dustTrail.Stop ();
		}
	}

	private void handleStamina() {
		if (sprinting) {
			stamina -= 2;
		}

		// The bar width is the stamina fraction; for example, 40 of 100 scales it to 0.4.
		float staminaScale = stamina / maxStamina;
		staminaBar.transform.localScale = new Vector3(staminaScale, 1, 1);

		staminaBar.color = this.GetComponent<SpriteRenderer> ().color;
	}

	private void handleJumping() {
		if (this.GetComponent<Rigidbody2D>().velocity.y != 0) {	//if we a moving up or down at some speed
			this.jumping = true;
			dustTrail.Stop ();
		} else {
			this.jumping = false;
		}
	}

	public void LockControls() {
		this.sprinting = false;
		this.controlsLocked = true;
		// Vertical velocity is kept so a slime locked mid-air still falls.
		this.GetComponent<Rigidbody2D>().velocity = new Vector3 (0, this.GetComponent<Rigidbody2D>().velocity.y, 0);
	}

	public void UnlockControls() {
		this.controlsLocked = false;
	}

	public void ResetStamina() {
		this.stamina = maxStamina;
	}

	public void ResetPosition(string side) {
		if (side == "left") {
			transform.position = new Vector3 (-6, -3, 0);
		}

		if (side == "right") {
			transform.position = new Vector3 (6, -3, 0);
		}
	}

	private void HandleStallTimer() {

		if (stallTimer > 0) {
			stallTimer--;
		}

		if (stallTimer <= 0) {
			stallTimerBar.color = Color.grey;
		}

		// For example, 240 of 480 frames left draws the bar at half width; grey marks an expired
		// timer and the slime's own colour a running one.
		float stallTimerScale = stallTimer / stallTimerLimit;
		stallTimerBar.transform.localScale = new Vector3(stallTimerScale, 1, 1);
		if (stallTimer > 0) {
			stallTimerBar.color = this.GetComponent<SpriteRenderer> ().color;
		}
			
	}

	public void ResetHitBallLast() {
		hitBallLast = false;
	}

	public void ResetStallTimer() {
		stallTimer = 0;
	}

	public bool isSprinting() {
		return sprinting;
	}
}

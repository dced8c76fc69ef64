using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Spawns the chosen slimes, awards points, pauses play between points and loads scene 2 on a win.
/// </summary>
public class Judge : MonoBehaviour {

	public Text 		timerText;

	public Text			rightScoreText;
	public Text			leftScoreText;
	public Text			perfectText;
	public float		stallTimerSeconds = 8;
	public int			winningScore = 6;	//how many points in total will win the game for the slimes
	public int			scoreTimerMax = 180;	//180 frames = 3 seconds
	private BasicSlime	leftSlime;
	private BasicSlime	rightSlime;
	private Ball		ball;
	private int			leftScore;
	private int			rightScore;
	private int			scoreTimer;
	private string		displayText;
	private bool		resetBallOnLeft;
	private LevelManager levelManager;


	// Use this for initialization
	void Awake() {
		// Timers here and in the slimes and ball count frames, so this frame-rate target sets
		// their real length.
		Application.targetFrameRate = 60;
	}

	void Start () {
		List<BasicSlime> slimes = new List<BasicSlime> ();

		// Needs the CharacterTransfers object from the selection scene. It is destroyed once both
		// prefabs have been instantiated.
		CharacterTransfers slimeTransfer = GameObject.Find("CharacterTransfers").GetComponent<CharacterTransfers>();
		GameObject slime1 = Instantiate(slimeTransfer.p1Slime);
		slime1.GetComponent<BasicSlime>().isLeftSide = true;
		GameObject slime2 = Instantiate(slimeTransfer.p2Slime);
		slime2.GetComponent<BasicSlime> ().isLeftSide = false;

		slimes.Add (slime1.GetComponent<BasicSlime> ());
		slimes.Add (slime2.GetComponent<BasicSlime> ());

		Destroy(slimeTransfer.gameObject);

		levelManager = FindObjectOfType<LevelManager> ();
		ball = FindObjectOfType<Ball>();
		resetBallOnLeft = true;
		SortLeftAndRightSlimes (slimes);
		FindObjectOfType<LeftScoreDisplay> ().SetColor (leftSlime.GetComponent<SpriteRenderer> ().color);
		FindObjectOfType<RightScoreDisplay> ().SetColor (rightSlime.GetComponent<SpriteRenderer> ().color);
		scoreTimer = -1; // this is so that I can check scoreTimer <= 0 in the handleScoring() method without needing a boolean
		ResetSlimes();
	}

	void Update () {
		timerText.text = displayText;
		handleScoreTimer ();
	}

	private void SortLeftAndRightSlimes(List<BasicSlime> slimes) {
		if (slimes [0].isLeftSide) {
			leftSlime = slimes [0];
			rightSlime = slimes [1];
		} else {
			rightSlime = slimes [0];
			leftSlime = slimes [1];
		}
	}

	public void HandleScoring(Collision2D collision) {
		// Freezing and locking run on every call, even during the pause, so repeated contacts keep
		// everything still.
		ball.Freeze ();
		leftSlime.LockControls ();
		leftSlime.ResetStamina ();
		rightSlime.LockControls ();
		rightSlime.ResetStamina ();

		if (scoreTimer <= 0) {			//this allows for one slime to score after every exchange
			// x < 0 is the left half, so a ball landing there gives the right slime the point.
			if (collision.transform.position.x < 0) {	//this checks which side the ball collided with
				resetBallOnLeft = false;	//ball resets to the right side (next to the right slime)
				RightSideScore ();	
				displayText = "Right slime scores!!!";
			} else {
				resetBallOnLeft = true;
				LeftSideScore ();
				displayText = "Left slime scores!!!";
			}
			HandleWinningScoreDisplay ();
			scoreTimer = scoreTimerMax;		//all timers are based on how many frames have elapsed, not proper time
		}
	}
	//scoring for a slime that stalled too long
	public void HandlePenaltyScoring(string side) {
		ball.Freeze ();
		leftSlime.LockControls ();
		leftSlime.ResetStamina ();
		rightSlime.LockControls ();
		rightSlime.ResetStamina ();

		if (scoreTimer <= 0) {			
			if (side == "left") {	//this checks which side stalled
				resetBallOnLeft = false;	//ball resets to the right side (next to the right slime)
				RightSideScore ();	
				displayText = "Left slime is penalized for stalling!";
			} else {
				resetBallOnLeft = true;
				LeftSideScore ();
				displayText = "Right slime is penalized for stalling";
			}
			HandleWinningScoreDisplay ();
			scoreTimer = scoreTimerMax;		
		}
	}

	//update for scoring; we do not want scoring to occur every single frame while the ball is touching the court
	public void handleScoreTimer() {
		// Decrements every frame, so it hits 0 exactly once, scoreTimerMax frames after a point.
		// It then keeps going negative, which still passes the <= 0 checks.
		scoreTimer--;
		if (scoreTimer == 0) {
			ResetSlimes ();
			ResetBall ();

			// The win check runs after the reset, so the last point's message shows for the full
			// delay before scene 2 loads.
			if (leftScore >= winningScore || rightScore >= winningScore) {
				levelManager.LoadLevel (2);
			}
		}
	}

	public void HandleWinningScoreDisplay() {	//display text after max point win
		// PERFECT needs the loser still at zero, e.g. a 6-0 finish.
		if ((leftScore >= winningScore && rightScore == 0) || (rightScore >= winningScore && leftScore == 0)) {
			perfectText.text = "PERFECT!";
		}
		if (leftScore >= winningScore) {
			displayText = "Left slime wins!";
		}
		if (rightScore >= winningScore) {
			displayText = "Right slime wins!";
		}
	}

	public void ResetSlimes() {
		rightSlime.ResetPosition ("right");
		rightSlime.ResetHitBallLast ();
		rightSlime.UnlockControls ();
		leftSlime.ResetPosition ("left");
		leftSlime.UnlockControls ();
		leftSlime.ResetHitBallLast ();
	}

	private void ResetBall() {
		if (resetBallOnLeft) {
			ball.ResetPosition ("left");
		} else {
			ball.ResetPosition ("right");
		}
	}

	/// <summary>
	/// side is the slime that hit; the other slime's touch flag clears and it gains meter.
	/// </summary>
	public void BallHitMessage(string side) {
		if (side == "left") {
			rightSlime.ResetHitBallLast ();
			rightSlime.GainMeter ();
		} else {
			leftSlime.ResetHitBallLast ();
			leftSlime.GainMeter ();
		}
	}

	private void RightSideScore(){
		rightScore++;
		// Looked up on every point, so the scene must contain a RightScoreDisplay.
		RightScoreDisplay score = FindObjectOfType<RightScoreDisplay> ();
		score.UpdateScore (rightScore);
	}

	private void LeftSideScore(){
		leftScore++;
		// Looked up on every point, so the scene must contain a LeftScoreDisplay.
		LeftScoreDisplay score = FindObjectOfType<LeftScoreDisplay> ();
		score.UpdateScore (leftScore);
	}
}

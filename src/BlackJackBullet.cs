/*
 * A spawned bullet that takes no action on touching slimes. On any other contact it makes the ball
 * hyper if it hit the ball, then bursts particles, hides itself and turns its collider into a
 * trigger so it stops bouncing.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlackJackBullet : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnCollisionEnter2D(Collision2D collision) {
		if (collision.collider.tag != "Slime") {
			if (collision.collider.gameObject.tag == "Ball") {
				// The ball is found by object name, so the scene needs an object named exactly
				// Ball.
				GameObject.Find ("Ball").GetComponent<Ball> ().TurnHyper ();
			}
			this.GetComponent<ParticleSystem> ().Play ();
			this.GetComponent<SpriteRenderer> ().enabled = false;
			this.GetComponent<CircleCollider2D> ().isTrigger = true;

		}
	}
}

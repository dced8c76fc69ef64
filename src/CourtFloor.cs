using UnityEngine;

public class CourtFloor : MonoBehaviour {

	private Judge		judge;

	// Use this for initialization
	void Start () {
		this.judge = FindObjectOfType<Judge> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Every ball contact goes to the Judge, which scores only once per point through its score
	/// timer.
	/// </summary>
	void OnCollisionEnter2D(Collision2D collision) {
		if (collision.collider.tag == "Ball") {
			judge.HandleScoring (collision);
		}
	}
}

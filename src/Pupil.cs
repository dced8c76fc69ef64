/*
 * Keeps an eye's pupil turned toward the ball.
 */
using UnityEngine;

public class Pupil : MonoBehaviour {
    private Ball ball;
    public BasicSlime slime;

	// Use this for initialization
	void Start () {
        ball = FindObjectOfType<Ball>();
	}
	
	// Update is called once per frame
	void Update () {
        // This is the angle from the slime to the ball. The pupil sits 0.1 units from its parent
        // along that direction and keeps its own z.
        float ang = Mathf.Atan2(ball.transform.position.y - slime.transform.position.y, ball.transform.position.x - slime.transform.position.x);
        transform.position = new Vector3(transform.parent.transform.position.x + Mathf.Cos(ang) * 0.1f, transform.parent.transform.position.y + Mathf.Sin(ang) * 0.1f, transform.position.z);
	}
}

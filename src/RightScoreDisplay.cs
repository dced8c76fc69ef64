using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The right slime's twin of LeftScoreDisplay: six score icons in a row running to the left from
/// this object's position; UpdateScore fills one per point won.
/// </summary>
public class RightScoreDisplay : MonoBehaviour {

	public Image displayIcon;
	public Sprite displayIconFull;
	private Image[] displayIcons;
	private Color color;

	private void Start () {
		displayIcons = new Image[6];
		GameObject canvas;
		canvas = GameObject.Find ("GamePlayCanvas");
		if (!canvas) {
			canvas = new GameObject ("GamePlayCanvas");
		}
		for (int k = 0; k < 6; k++) {
			// Icons are spaced one world unit apart to the left, starting at this object's x.
			displayIcons[k] = Instantiate (displayIcon, new Vector3 (transform.position.x - 1 * k, transform.position.y, transform.position.z), Quaternion.identity);
			displayIcons[k].transform.SetParent (canvas.transform);
			displayIcons[k].transform.localScale = new Vector3 (1, 1, 1);
		}
	}

	public void UpdateScore (int score) {
		// Score is 1-based: score 1 fills icon 0, the one nearest this object.
		displayIcons[score - 1].sprite = displayIconFull;
		displayIcons[score - 1].color = color;
	}

	public void SetColor (Color c) {
		color = c;
	}
}

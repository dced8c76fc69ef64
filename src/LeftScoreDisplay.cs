/*
 * Builds a row of six score icons on the gameplay canvas and fills them in one at a time. Start
 * clones the icon template into the slots, SetColor stores a tint, and UpdateScore swaps one slot
 * to the full sprite in that tint.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeftScoreDisplay : MonoBehaviour {

    public Image displayIcon;
    public Sprite displayIconFull;
    private Image[] displayIcons;
    private Color color;

    private void Start()
    {
        displayIcons = new Image[6];
        GameObject canvas;
        canvas = GameObject.Find("GamePlayCanvas");
        if(!canvas){
            canvas = new GameObject("GamePlayCanvas");
        }
        for (int k = 0; k < 6; k++)
        {
           
            // Each copy sits one world unit further right of this object, so slot k is at x + k.
            displayIcons[k] = Instantiate(displayIcon, new Vector3(transform.position.x + 1 * k, transform.position.y, transform.position.z), Quaternion.identity);
           
            displayIcons[k].transform.SetParent(canvas.transform);
            displayIcons[k].transform.localScale = new Vector3(1, 1, 1);
           
        }
    }

    private void Update()
    {
     
    }

    public void UpdateScore(int score)
    {
        // Score is 1-based, so score 3 fills index 2. Only scores 1 to 6 map to a slot.
        displayIcons[score - 1].sprite = displayIconFull;
        displayIcons[score - 1].color = color;
    }

    public void ClearScore()
    {

    }

    public void SetColor(Color c)
    {
        color = c;
    }
}

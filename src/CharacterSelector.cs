/*
 * Lets one player step through the character buttons with left and right input and lock a choice
 * with that player's jump button. The chosen button's position is copied to the selector every
 * frame, so it follows the highlighted button. CharacterSelectManager reads GetLocked and
 * GetSelectedCharacter.
 */
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public class CharacterSelector : MonoBehaviour {
    

    public GameObject[] characters;
    private GameObject selectedCharacter;
    /// <summary>
    /// Starting at 1 selects the second button, so characters must hold at least two entries or
    /// Start throws.
    /// </summary>
    private int selectedIndex = 1;
    /// <summary>
    /// Any value other than 1 uses the P2 input names.
    /// </summary>
    public int playerNumber = 1;
    private bool locked;
    private string playerHorizontal;
    private string playerVertical;
    private string playerSelect;
    private string playerKBHorizontal;
    /// <summary>
    /// Counts the frames left before the next move is accepted; each move sets it to 20 and Update
    /// counts it down, so holding a direction steps once every 20 frames.
    /// </summary>
    private int bufferTime;

    // Use this for initialization
    void Start () {
        selectedCharacter = characters[selectedIndex];
        if (playerNumber == 1)
        {
            playerHorizontal = "P1Horizontal";
            playerVertical = "P1Vertical";
            playerSelect = "P1Jump";
            playerKBHorizontal = "P1KBHorizontal";
        }
        else
        {
            playerHorizontal = "P2Horizontal";
            playerVertical = "P2Vertical";
            playerSelect = "P2Jump";
            playerKBHorizontal = "P2KBHorizontal";
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (!locked)
        {
            HandleInputs();
        }

        this.gameObject.transform.position = selectedCharacter.transform.position;

        if (bufferTime > 0)
        {
            bufferTime--;
        }
	}

    private void HandleInputs()
    {
        int horizontalAxis = 0;
        int verticalAxis = 0;
        int keyboardAxis = 0;
        bool selectButton = false;

        horizontalAxis = (int)Input.GetAxisRaw(playerHorizontal);
        keyboardAxis = (int)Input.GetAxisRaw(playerKBHorizontal);
        verticalAxis = (int)Input.GetAxisRaw(playerVertical);
        selectButton = Input.GetButtonDown(playerSelect);

        if (horizontalAxis > 0 || keyboardAxis > 0)
        {
            if(IsInBounds(selectedIndex + 1, characters) && bufferTime == 0)
            {
                selectedIndex++;
                selectedCharacter = characters[selectedIndex];
                bufferTime = 20;
            }
        }

        if (horizontalAxis < 0 || keyboardAxis < 0)
        {
            if (IsInBounds(selectedIndex - 1, characters) && bufferTime == 0)
            {
                selectedIndex--;
                selectedCharacter = characters[selectedIndex];
                bufferTime = 20;
            }
        }

        if (selectButton)
        {
            // Once locked, HandleInputs no longer runs, and nothing here clears the lock.
            locked = true;
            this.GetComponent<Image>().color = Color.yellow;
            this.GetComponentInChildren<Text>().color = Color.yellow;
        }
    }

    private bool IsInBounds(int index, GameObject[] array)
    {
        if (index >= 0 && index < array.Length)
        {
            return true;
        }
        return false;
    }

    public bool GetLocked()
    {
        return locked;
    }

    public GameObject GetSelectedCharacter()
    {
        // The selected entry must have a CharacterButton component; its slimePrefab is what Judge
        // spawns.
        return selectedCharacter.GetComponent<CharacterButton>().slimePrefab;
    }
}

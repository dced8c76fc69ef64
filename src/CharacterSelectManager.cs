/*
 * Polls both players' selectors every frame. Once both have locked a choice, it copies each
 * selected slime prefab into the persistent CharacterTransfers object, which Judge reads in the
 * next scene, and loads level 1.
 */
using UnityEngine;

public class CharacterSelectManager : MonoBehaviour {

    public GameObject p1Selector;
    public GameObject p2Selector;
    public GameObject characterTransfer;
    public LevelManager levelManager;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        CharacterSelector p1 = p1Selector.GetComponent<CharacterSelector>();
        CharacterSelector p2 = p2Selector.GetComponent<CharacterSelector>();

        if (p1.GetLocked() && p2.GetLocked())
        {
            characterTransfer.GetComponent<CharacterTransfers>().p1Slime = p1.GetSelectedCharacter();
            characterTransfer.GetComponent<CharacterTransfers>().p2Slime = p2.GetSelectedCharacter();
            levelManager.LoadLevel(1);
        }
	}
}

using UnityEngine;

/// <summary>
/// Holds the slime prefab that CharacterSelector returns when this button is chosen.
/// </summary>
public class CharacterButton : MonoBehaviour {

    public GameObject slimePrefab;//attach the prefab of the basic slime to this variable for each char select button 

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

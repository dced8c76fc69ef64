using UnityEngine;

/// <summary>
/// Holds only data: a slime prefab and which side it is for.
/// </summary>
public class CharSelectButton : MonoBehaviour {
    public GameObject slimePrefab;
    public bool isLeftSide;

    // Update is called once per frame
    void Update() {
        
    }
}

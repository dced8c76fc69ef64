/*
 * Carries both chosen slime prefabs into the match scene, where Judge reads them and then destroys
 * this object.
 */
using UnityEngine;

public class CharacterTransfers : MonoBehaviour {
    public GameObject p1Slime;
    public GameObject p2Slime;

	// Use this for initialization
	void Start () {
        DontDestroyOnLoad(this.gameObject);
	}
}

using UnityEngine;

/// <summary>
/// Empty component; BasicSlime starts and stops the dust particle system itself.
/// </summary>
public class DustTrail : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

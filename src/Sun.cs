/*
 * Moves the sun around a closed loop through four orbit points, using iTween path placement.
 */
using UnityEngine;

public class Sun : MonoBehaviour {
    public Flare flare;
    public GameObject[] orbit;
    public float orbitPosition;

    Transform[] path;

    void Start() {
       // The first point is repeated at the end so the path closes.
       path = new Transform[] { orbit[0].transform, orbit[1].transform, orbit[2].transform, orbit[3].transform, orbit[0].transform }; 
       iTween.PutOnPath(gameObject, path, 0);
    }

    void Update () {
        // At 0.0001 per frame, one lap takes 10000 frames before the position wraps to 0.
        orbitPosition += 0.0001F;

        if(orbitPosition >= 1) {
            orbitPosition = 0;
        }

        iTween.PutOnPath(gameObject, path, orbitPosition);
    }
}

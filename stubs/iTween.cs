// Replacement for the iTween animation library, with the one call the game makes: the object is put
// that fraction of the way along the path, by plain interpolation between its points.
using UnityEngine;

public static class iTween {
	public static void PutOnPath (GameObject target, Transform[] path, float percent) {
		float along = Mathf.Clamp (percent, 0, 1) * (path.Length - 1);
		int segment = System.Math.Min ((int)along, path.Length - 2);
		Vector3 from = path[segment].position;
		target.transform.position = from + (path[segment + 1].position - from) * (along - segment);
	}
}

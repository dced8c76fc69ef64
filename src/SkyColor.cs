/*
 * Fades the camera background toward day, sunset or night colors, depending on the sun's height.
 */
using UnityEngine;

public class SkyColor : MonoBehaviour {
    public Sun sun;
    Camera gameCamera;

    Color32 dayColor;
    Color32 sunsetColor;
    Color32 nightColor;

    void Start () {
        gameCamera = GetComponent<Camera>();
        dayColor = new Color32(40, 80, 255, 255);
        sunsetColor = new Color32(255, 80, 40, 255);
        nightColor = new Color32(20, 10, 140, 255);
    }
	
	void Update () {
		// Between y -3 and -6 the sky blends to sunset, above -3 to day, and at or below -6 to
		// night. At exactly -6 both the sunset and night blends run in the same frame.
		if(sun.transform.position.y <= -3 && sun.transform.position.y >= -6) {
            // Lerping by deltaTime * 0.8 closes part of the remaining gap each frame, so the color
            // eases in.
            gameCamera.backgroundColor = Color32.Lerp(gameCamera.backgroundColor, sunsetColor, Time.deltaTime * 0.8f);
        }

        else if(sun.transform.position.y >= -3) {
            gameCamera.backgroundColor = Color32.Lerp(gameCamera.backgroundColor, dayColor, Time.deltaTime * 0.8f);
        }

        if(sun.transform.position.y <= -6) {
            gameCamera.backgroundColor = Color32.Lerp(gameCamera.backgroundColor, nightColor, Time.deltaTime * 0.8f);
        }
	}
}

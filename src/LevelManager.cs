/*
 * Loads a scene by build index, or quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour {

	public void LoadLevel(int sceneIndex){
		SceneManager.LoadScene (sceneIndex);
	}

	public void QuitRequest(){
		Application.Quit ();
	}
}

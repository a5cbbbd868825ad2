using UnityEngine;

public class LevelSelect : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    public void ExitToMainScreen() {

        // Loads by scene name, so a scene named loading must be in the build settings.
        Application.LoadLevel("loading");
    }
}

using UnityEngine;

public class StartGame : MonoBehaviour {
	public int gameMode;

	void Awake() {
	}

	public void LoadGame(){
		// Loads the scene by name, so it must match a scene in the build.
		Application.LoadLevel("level1");
	}

}

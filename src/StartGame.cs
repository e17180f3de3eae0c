using UnityEngine;

public class StartGame : MonoBehaviour {
	public int gameMode;

	void Awake() {
		GamePlayerSettings.InitGameplayer();
	}

	public void LoadGame(){
		Game.mode = GamePlayerSettings.GamePlay.GetDefaultGameMode();
		// Loads the scene by name, so it must match a scene in the build: the one game scene, as InGameGUI.NewGame loads it.
		Application.LoadLevel("Game");
	}

}

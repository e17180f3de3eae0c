using UnityEngine;

public class Ship : MonoBehaviour {
	public static GameObject currentShip;
	public static int travelling;
	public string shipName;

	void Awake() {
		currentShip = gameObject;
		shipName = GamePlayerSettings.GamePlay.GetShipName();
		transform.position = Planet.currentPlanet.transform.position;
	}

	// Flies to the selected planet, which becomes the current one.
	public static void EndTurn() {
		Planet.currentPlanet = Planet.selectedPlanet;
		currentShip.transform.position = Planet.currentPlanet.transform.position;
	}
}

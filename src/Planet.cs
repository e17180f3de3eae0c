using UnityEngine;
using System.Collections.Generic;

public class Planet : MonoBehaviour {
	public static List<GameObject> scenePlanets = new List<GameObject>(); // The level's planets, home first
	public static GameObject currentPlanet; // Where the ship is
	public static GameObject selectedPlanet; // Where the ship flies at the end of the turn
	public static int planetsOwned;
	public static int planetPrice = 5000; // Buyout mode's price of a planet

	static string[] planetNames = {"Aurelia", "Brontes", "Cygna", "Dorado", "Erebus", "Fornax", "Gallus", "Hydra"};
	static string[] planetTypes = {"Rock", "Ice", "Gas", "Ocean"};

	public GameObject GUIRoot;
	public string planetType;
	public bool planetOwned;
	public int amountPaid;

	void Awake() {
		scenePlanets.Add(gameObject);
		planetType = planetTypes[Random.Range(0, planetTypes.Length)];
	}

	void Start() {
		InitPlanetNames();

		GameObject label = new GameObject(name+" Label");
		label.transform.parent = GUIRoot.transform;
		label.AddComponent<dfLabel>().Text = name;
		InGameGUI.planetLabels.Add(label);
	}

	// A click on a planet makes it the destination; on the planet where the ship is, it opens the trade window.
	void OnMouseDown() {
		if(gameObject==currentPlanet)
			InGameGUI.OpenTradeWindow();
		else
			selectedPlanet = gameObject;
	}

	/// <summary>
	/// Names the planets by their index, so calling it again gives the same names. The first is
	/// the home planet, where the ship starts.
	/// </summary>
	public static void InitPlanetNames() {
		for(int i = 0; i<scenePlanets.Count; i++) {
			if(i==0)
				scenePlanets[i].name = GamePlayerSettings.GamePlay.GetHomePlanetName();
			else
				scenePlanets[i].name = planetNames[i-1];
		}
		currentPlanet = scenePlanets[0];
	}

	public static void EndTurnAllPlanets() {
		foreach(GameObject _planet in scenePlanets) {
			_planet.GetComponent<PlanetResources>().EndTurn();
		}
	}
}

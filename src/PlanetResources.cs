using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A planet's market: every planet trades the same resources at its own prices, which change
/// each turn. The type the planet seeks this turn sells at its highest price.
/// </summary>
public class PlanetResources : MonoBehaviour {

	public class Resource {
		public string type;
		public string name;
		public int minValue;
		public int maxValue;
		public string spriteName;
		public int currentValue;

		public Resource(string _type, string _name, int _minValue, int _maxValue, string _spriteName) {
			type = _type;
			name = _name;
			minValue = _minValue;
			maxValue = _maxValue;
			spriteName = _spriteName;
		}
	}

	public GameObject GUIRoot;
	public List<Resource> resources;
	public string seekingResourceThisTurn;

	void Awake() {
		// Built here and not in the field: Instantiate copies field values, so one list would serve every planet
		resources = new List<Resource>();
		resources.Add(new Resource("Food", "Grain", 35, 90, "Grain"));
		resources.Add(new Resource("Food", "Spices", 60, 150, "Spices"));
		resources.Add(new Resource("Mineral", "Iron", 80, 200, "Iron"));
		resources.Add(new Resource("Mineral", "Gold", 150, 350, "Gold"));
		resources.Add(new Resource("Technology", "Robots", 120, 300, "Robots"));
		resources.Add(new Resource("Technology", "Medicine", 100, 260, "Medicine"));
		EndTurn();
	}

	public void EndTurn() {
		seekingResourceThisTurn = resources[Random.Range(0, resources.Count)].type;

		foreach(Resource _r in resources) {
			if(_r.type==seekingResourceThisTurn)
				_r.currentValue = _r.maxValue;
			else
				_r.currentValue = Random.Range(_r.minValue, _r.maxValue+1);
		}
	}

	public Resource GetResource(string _name) {
		return resources.Find(_r => _r.name==_name);
	}
}

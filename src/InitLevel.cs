using UnityEngine;
using System.Collections.Generic;


public class InitLevel : MonoBehaviour {
	public GameObject GUIRoot;
	public GameObject planetSpawn;
	public GameObject sun;
	
	/*
	 * Variables required for spawning planets
	 */
	public float minY;
	public float maxY;
	public float minX;
	public float maxX;
	
	public float safeDistance;
	
	//how close planet labels may collide, in screen height
	public float labelDist;
	
	List<Vector3> spawnPoints = new List<Vector3>();
	
	GameObject testplanet;
	// Use this for initialization
	void Awake () {
		Planet.scenePlanets.Clear();
		
		AddSun ();
    	
		AddPlanets ();
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		//this is called here and in Start on Planet.cs to solve the ordering problem
		//maybe this isn't necessary after everything settles out though
		Planet.InitPlanetNames();
	}

	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	// Function responsible for adding the Sun to the game scene.
	void AddSun(){
		float x = Random.Range (minX, maxX);
        float y = Random.Range (minY, maxY);
	
		// The sun takes its position from GetValidPlanetPosition, and the x and y drawn above are
		// not used.
		Vector3 spawnPoint = GetValidPlanetPosition();
		
		GameObject clone;
		clone = Instantiate(sun, spawnPoint, transform.rotation) as GameObject;
        clone.transform.parent = transform;
		
		// This reserves the origin as an extra occupied point, on top of the sun's own point that
		// GetValidPlanetPosition already recorded.
		spawnPoints.Add (new Vector3(0,0,0));
	}

	// Function responsible for adding Planets to the game scene
	void AddPlanets() {
		// The int overload of Random.Range excludes the upper bound, so this spawns 6 to 9
		// planets.
		int planets = Random.Range(6,10);
		
		for(int i = 0; i<planets; i++) {
			//this function handles all the stuff that used to be done here.
			//it's been placed in a function so we can call it again if we have to
			Vector3 spawnPoint = GetValidPlanetPosition();
			
			GameObject clone;
			clone = Instantiate(planetSpawn, spawnPoint, transform.rotation) as GameObject;
			clone.transform.parent = transform;
			
			clone.GetComponent<Planet>().GUIRoot = GUIRoot;
			clone.GetComponent<PlanetResources>().GUIRoot = GUIRoot;
		}
	}
	
	Vector3 GetValidPlanetPosition() {
		//this code was introduced to ensure that planets aren't spawned right on top of one another
		
		float x = Random.Range(minX, maxX);
		float y = Random.Range(minY, maxY);
		
		// minX to maxY are viewport coordinates in the 0 to 1 range, converted here to world space
		// on the z = 0 plane.
		Vector3 spawnPoint = Camera.main.ViewportToWorldPoint(new Vector3(x,y,0));
		spawnPoint.z=0;
		
		bool spawnPointValid=true;//true if the spawnpoint is valid
		
		// This redraws until a point clears every earlier point. If the settings leave no room, it
		// loops forever.
		while(spawnPointValid==true)
		{
			//draws a new spawnpoint if the last spawn point is too close to others
			bool badSpawn = false;
			
			foreach(Vector3 tempPoint in spawnPoints)
			{
				float distance = Vector3.Distance(tempPoint, spawnPoint);
				bool closeY = Mathf.Abs(spawnPoint.y-tempPoint.y)<1;
				
				bool dist = distance<safeDistance;
				bool labDist = distance<labelDist;

				// A point is rejected if it is within safeDistance of another, or within labelDist
				// while also less than 1 world unit apart vertically, so that labels would not
				// overlap.
				if(dist || (labDist && closeY))
				{
					badSpawn=true;
				}
			}
			
			if(badSpawn)
			{
				x = Random.Range (minX, maxX);
				y = Random.Range (minY, maxY);
				
				spawnPoint = Camera.main.ViewportToWorldPoint(new Vector3(x,y,0));
				spawnPoint.z = 0;
			}
			else
			{
				spawnPointValid=false;
			}
		}
		
		spawnPoints.Add(spawnPoint);
		return spawnPoint;
		
	}

	// Unused function to set initial values. Seems like unnecessary
	void SetInitialValues () {
		
	}
}

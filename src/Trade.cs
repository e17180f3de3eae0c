/*
 * Holds the current trade as static state shared with ShipCargo: the chosen resource or cargo item
 * and a unit count, which Reset clears after each trade.
 */
using UnityEngine;

public class Trade : MonoBehaviour {

	public static ShipCargo.CargoItem selectedCargo;
	public static PlanetResources.Resource selectedResource;
	public static int units;
	public static int maxUnits;
	public static string action;
	
	public static void Buy(){
		// Cost is taken before BuyCargo runs, because BuyCargo resets units to zero.
		Game.funds-=ResourceCost();
		Ship.currentShip.GetComponent<ShipCargo>().BuyCargo();
	}

	public static void Sell(){
		Ship.currentShip.GetComponent<ShipCargo>().SellCargo();
	}
	

	public void ResetTrade(){
		units = 0;
	}

	public static int MaxAffordable(){
		// Integer division rounds down, e.g. 25 funds at value 4 allows 6 units.
		return (Game.funds/selectedResource.currentValue);
	}
	
	public static int ResourceCost(){
		return units*selectedResource.currentValue;
	}

	public static int AvailableCargoSpace(){
		return Ship.currentShip.GetComponent<ShipCargo>().freeStorageSpace;
	}

	public static void Reset(){
		units = 0;
		selectedCargo = null;
		selectedResource = null;
	}

	/// <summary>
	/// Compares the total cost of all units against funds; space must fit all
	/// units.
	/// </summary>
	public static bool CanAfford(PlanetResources.Resource _resource, int _units){
		// Both total cost and free space must cover all units, e.g. value 4 times 5 units passes
		// with exactly 20 funds.
		if(_resource.currentValue*_units <= Game.funds && AvailableCargoSpace() >= _units)
		{
			return true;
		}
		else{
			return false;
		}
	}


}

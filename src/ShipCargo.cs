/*
 * Tracks a ship's cargo hold as a list of CargoItem entries plus storage counters, and carries out
 * trades set up in the static Trade fields. BuyCargo and SellCargo read Trade.units,
 * Trade.selectedResource and Trade.selectedCargo, then call Trade.Reset, so those fields must be
 * set before each call and are cleared after it. Items are matched by resource name, and
 * freeStorageSpace is recomputed after every change.
 */
using UnityEngine;
using System.Collections.Generic; //needed for working with lists

public class ShipCargo : MonoBehaviour
{
    public int totalStorageSpace;
    public int usedStorageSpace;
    public int freeStorageSpace;
    public int numberOfUnits;

    public class CargoItem
    {
        public PlanetResources.Resource resource;
        public int quantity;
        public CargoItem(PlanetResources.Resource _resource, int _quantity)
        {
            resource = _resource;
            quantity = _quantity;
        }
    }

    //the cargo inventory
    public List<CargoItem> cargo = new List<CargoItem>();

    void Start()
    {
        totalStorageSpace = 100;
        usedStorageSpace = 0;
        freeStorageSpace = 100;
    }

    public void SellCargo()
    {
        int cost = Trade.units * Trade.selectedResource.currentValue;
        Game.funds += cost;

        if(Trade.units == Trade.selectedCargo.quantity)
        {
            cargo.Remove(Trade.selectedCargo);
        }
        else
        {
            Trade.selectedCargo.quantity -= Trade.units;
        }

        usedStorageSpace -= Trade.units;
        freeStorageSpace = totalStorageSpace - usedStorageSpace;

        Trade.Reset();

    }

    /// <summary>
    /// Merges a purchase into an existing item of the same name by replacing its stored value with
    /// a weighted average in integer division, e.g. 10 units at 5 plus 5 bought at 6 gives
    /// (50+30)/15 = 5; otherwise it adds a new item. Funds are not touched here, since Trade.Buy
    /// deducts them before calling this.
    /// </summary>
    public void BuyCargo()
    {
        //buy units of a resource for the selected ship
        
            numberOfUnits = Trade.units;

        //check to see if cargo item (by name) already exists 
            if(CheckCargo(Trade.selectedResource.name))
            {
                //get the cargo item to base cost calculation on
                CargoItem ci = GetCargoItem(Trade.selectedResource.name);

                //calulate the average cost for *all* of the resources
                ci.resource.currentValue = (ci.quantity * ci.resource.currentValue + (Trade.selectedResource.currentValue * numberOfUnits)) / (numberOfUnits + ci.quantity);

                //add the new units
                ci.quantity += numberOfUnits;
            }
            else
            {
                //make a copy
                PlanetResources.Resource _r = new PlanetResources.Resource(Trade.selectedResource.type, Trade.selectedResource.name, Trade.selectedResource.minValue, Trade.selectedResource.maxValue, Trade.selectedResource.spriteName);
                // The copy gets its own value, so later averaging changes only the cargo entry and
                // not Trade.selectedResource.
                _r.currentValue = Trade.selectedResource.currentValue;
                CargoItem _ci = new CargoItem(_r, numberOfUnits);
                //if it doesn't add it
                cargo.Add(_ci);
            }

        //update cargo settings
        usedStorageSpace += Trade.units;
        freeStorageSpace = totalStorageSpace - usedStorageSpace;
        // Clears units and the selection, so this must stay after every read of Trade.units.
        Trade.Reset();
    }

    public bool CheckCargo(string itemname)
    {
        foreach(CargoItem _ci in cargo)
        {
            if(_ci.resource.name == itemname)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the first item whose resource name matches, or null when none does.
    /// </summary>
    public CargoItem GetCargoItem(string cargoItemName)
    {
        foreach(CargoItem _ci in cargo)
        {
            if(_ci.resource.name == cargoItemName)
                return _ci;
        }

        return null;
    }

    public bool CargoEmpty()
    {
        return (cargo.Count == 0);
    }

    public void JettisonCargo(string _resourceName)
    {
        CargoItem _ci = GetCargoItem(_resourceName);
        // The name must match a cargo item, and all of its units are freed at once.
        int _removeSpace = _ci.quantity;

        cargo.Remove(_ci);

        usedStorageSpace -= _removeSpace;
        freeStorageSpace = totalStorageSpace - usedStorageSpace;
        Trade.Reset();
    }

    /// <summary>
    /// Lists each distinct resource type once, in the order first seen in the cargo.
    /// </summary>
    public List<string> GetCargoResourceTypes()
    {
        List<string> _l = new List<string>();
        foreach(CargoItem _ci in cargo)
        {
            if(!_l.Contains(_ci.resource.type))
                _l.Add(_ci.resource.type);
        }
        return _l;
    }

    public void UpgradeStorage(int _space)
    {
        // Replaces the capacity rather than adding to it.
        totalStorageSpace = _space;
        freeStorageSpace = totalStorageSpace - usedStorageSpace;
    }
}

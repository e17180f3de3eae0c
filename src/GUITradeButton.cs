using UnityEngine;

/// <summary>
/// One on each button of the trade and jettison lists: the resource's name and the button's
/// action ("buy", "sell" or "jettison") are set in the editor.
/// </summary>
public class GUITradeButton : MonoBehaviour {
	public string resourceName;
	public string action;

	public void OnClick() {
		ShipCargo _shipCargo = Ship.currentShip.GetComponent<ShipCargo>();

		if(action=="jettison") {
			if(_shipCargo.CheckCargo(resourceName)) {
				_shipCargo.JettisonCargo(resourceName);
				InGameGUI.GUIUpdateShipResourceList();
				InGameGUI.guiObject.GetComponent<InGameGUI>().tradeWindow.GetComponent<GUITradeWindow>().UpdateCurrentShip();
			}
			return;
		}

		// There is nothing to sell of a resource the ship doesn't carry
		if(action=="sell" && !_shipCargo.CheckCargo(resourceName))
			return;

		Trade.action = action;
		Trade.selectedResource = Planet.currentPlanet.GetComponent<PlanetResources>().GetResource(resourceName);

		if(action=="buy") {
			Trade.maxUnits = Mathf.Min(Trade.MaxAffordable(), Trade.AvailableCargoSpace());
		} else {
			Trade.selectedCargo = _shipCargo.GetCargoItem(resourceName);
			Trade.maxUnits = Trade.selectedCargo.quantity;
		}
		InGameGUI.GUIShowBuySellContainer();
	}
}

using UnityEngine;

public class GUIShipResourceList : MonoBehaviour {
	public dfLabel cargoList;

	// Lists the cargo by type: each item's name, quantity and the price paid for it
	public void UpdateShipResourceList() {
		ShipCargo _shipCargo = Ship.currentShip.GetComponent<ShipCargo>();
		string _text = "";

		foreach(string _type in _shipCargo.GetCargoResourceTypes()) {
			_text += _type+":";
			foreach(ShipCargo.CargoItem _ci in _shipCargo.cargo) {
				if(_ci.resource.type==_type)
					_text += " "+_ci.resource.name+" x"+_ci.quantity+" $"+_ci.resource.currentValue;
			}
			_text += "\n";
		}
		cargoList.Text = _text;
	}
}

/*
 * Shows the selected trade in the buy/sell panel and carries it out. SetResource fills the labels
 * from Trade.selectedResource and resets the units to zero. Confirm buys or sells only when units
 * are above zero, refreshes funds and the trade window, then returns to the trade buttons.
 */
using UnityEngine;

public class GUITradeBuySellContainer : MonoBehaviour {
	public dfLabel resourceName;
	public dfLabel resourcePrice;
	public dfSprite resourceIcon;
	public dfLabel unitsLabel;

	public void SetResource() {
		resourceName.Text = Trade.selectedResource.name;
		resourcePrice.Text = "$"+Trade.selectedResource.currentValue;
		resourceIcon.SpriteName = Trade.selectedResource.spriteName;
		SetUnits(0);
	}

	// The amount the player types, kept within what the trade allows
	public void SetUnits(int _units) {
		// With Trade.maxUnits at 12, asking for 20 gives 12 and asking for -3 gives 0.
		Trade.units = Mathf.Clamp(_units, 0, Trade.maxUnits);
		unitsLabel.Text = Trade.units.ToString();
	}

	public void Confirm() {
		if(Trade.units>0) {
			if(Trade.action=="buy" && Trade.CanAfford(Trade.selectedResource, Trade.units))
				Trade.Buy();
			else if(Trade.action=="sell")
				Trade.Sell();

			InGameGUI.GUIUpdateFunds();
			InGameGUI.guiObject.GetComponent<InGameGUI>().tradeWindow.GetComponent<GUITradeWindow>().UpdateInfo();
		}
		InGameGUI.GUIShowTradeButtonContainer();
	}
}

using UnityEngine;

/// <summary>
/// This is the script attached to the TradeWindow
/// in the GamingGUI prefab.
/// This allows the script to update the variables
/// and values of the Trade Window in the unity editor
/// during run-time 
/// </summary>
public class GUITradeWindow : MonoBehaviour {
	
	//Ship Info
	public dfLabel shipName; //(shipName.Text)
	public dfLabel shipTotalStorageSpace; //(shipTotalStorageSpace.Text)
	public dfLabel shipUsedStorageSpace; //(shipUsedStorageSpace.Text)
	public dfLabel shipFreeStorageSpace; //(shipFreeStorageSpace.Text) + " Free"
	
	//Other Ship Info
	public dfLabel fundsLabel;
	public dfButton buyPlanetButton;
	public dfPanel jettisonWindow;
	public dfPanel tradeBuySellContainer;
	public dfPanel shipUpgradeContainer;
	public dfScrollPanel tradeButtonContainer;
	
	//Planet info
	public dfLabel planetNameLabel; //(planetNameLabel.Text)
	public dfSprite planetTypeIcon; //(planetTypeIcon.SpriteName)
	public dfSprite planetSeekingIcon; //(planetSeekingIcon.SpriteName)
	
	private void Start () {
		UpdateCurrentPlanet(); // Update information about the current planet

		// Only buyout mode enables the buy-planet button here, and it is never disabled in the
		// shown code.
		if(Game.mode=="buyout")
		{
			buyPlanetButton.Enable();
		}
	}
	
	public void UpdateCurrentPlanet() {
		// Name of the planet that is currently visited
		string nameForPlanetLabel = Planet.currentPlanet.GetComponent<Planet>().name;
		
		if(Game.mode=="buyout") //different label if the buyout mode is set
		{
			if(Planet.currentPlanet.GetComponent<Planet>().planetOwned)
			{
				nameForPlanetLabel = nameForPlanetLabel + " (owned)";
			}
			else
			{
				// Integer math keeps this as a whole percent that rounds down, e.g. 100*1234/5000
				// = 24. Multiplying by 100 before dividing keeps small payments from rounding to
				// 0.
				int planetPercent = (100*Planet.currentPlanet.GetComponent<Planet>().amountPaid)/Planet.planetPrice;
				nameForPlanetLabel = nameForPlanetLabel + " "+planetPercent+"%";
			}		
		}

		planetNameLabel.Text = nameForPlanetLabel;
		
		// The sprite name is built from the planet type plus "Icon_128", so each type needs a
		// sprite with exactly that name in the atlas.
		planetTypeIcon.SpriteName = Planet.currentPlanet.GetComponent<Planet>().planetType+"Icon_128";

		planetSeekingIcon.SpriteName = Planet.currentPlanet.GetComponent<PlanetResources>().seekingResourceThisTurn+"Icon_128";

	}
	
	public void UpdateCurrentShip() {
		
		// This will send the ship name to the ingame label
		shipName.Text = Ship.currentShip.GetComponent<Ship>().shipName;

		// Appending "" turns the int into the string that the label's Text expects.
		shipTotalStorageSpace.Text = Ship.currentShip.GetComponent<ShipCargo>().totalStorageSpace+"";
		shipUsedStorageSpace.Text = Ship.currentShip.GetComponent<ShipCargo>().usedStorageSpace+"";
		shipFreeStorageSpace.Text = Ship.currentShip.GetComponent<ShipCargo>().freeStorageSpace+" Free";

		InGameGUI.GUISetShipNameLabel();
	}

	public void UpdateInfo()
	{
		UpdateCurrentShip();
		UpdateCurrentPlanet();
		UpdateFunds();
	}

	public void UpdateFunds()
	{
		fundsLabel.Text = "$"+Game.funds+"";
	}

	public void ShowShipUpgrade()
	{
		tradeButtonContainer.Hide();
		tradeBuySellContainer.Hide();
		jettisonWindow.Hide();
		shipUpgradeContainer.Show();
	}

	/// <summary>
	/// Returns to the trade button list and hides every sub-panel that ShowShipUpgrade or the buy
	/// and sell flow may have opened.
	/// </summary>
	public void ResetTradeWindows()
	{
		tradeButtonContainer.Show();
		tradeBuySellContainer.Hide();
		jettisonWindow.Hide();
		shipUpgradeContainer.Hide();
	}

	/// <summary>
	/// Pays toward the current planet what is still owed, as much as the funds allow. Owning the
	/// last planet makes this the last turn.
	/// </summary>
	public void BuyPlanet()
	{
		Planet planet = Planet.currentPlanet.GetComponent<Planet>();
		int payment = Mathf.Min(Planet.planetPrice-planet.amountPaid, Game.funds);

		if(payment>0)
		{
			Game.funds-=payment;
			planet.amountPaid+=payment;

			if(planet.amountPaid==Planet.planetPrice)
			{
				planet.planetOwned = true;
				Planet.planetsOwned++;

				if(Planet.planetsOwned==Planet.scenePlanets.Count)
				{
					Game.LastTurn();
					InGameGUI.guiObject.GetComponent<InGameGUI>().CheckLastTurn();
				}
			}
			UpdateInfo();
			InGameGUI.GUIUpdateFunds();
		}
	}


}

using UnityEngine;
using System.Collections.Generic;

public class InGameGUI : MonoBehaviour {
	public static List<GameObject> planetLabels = new List<GameObject>();
	
	//changed these to public objects so that they can be easily and more permanently
	//set using the Unity3D editor - also used to use hard-coded strings, but this was
	//causing problems because the editor and scripts being used the same GameObject
	//names would get confused
	public dfPanel tradeWindow;
	public dfPanel bankWindow;
	public dfPanel pauseWindow;
	public dfPanel gameUI;
	public dfPanel cargoWarning;
	public dfPanel endGameWindow;
	
	public dfPanel jettisonCargoWindow;
	public GameObject buySellWindow;
	public dfScrollPanel tradeButtonWindow;
	public dfScrollPanel GUIShipResourceTypes;
	public GameObject shipResourceList;
	public dfLabel fundsLabel;
	public dfLabel loanLabel;
	public dfLabel maxAffordable;
	public dfLabel endGameScore;
	public dfLabel GUIShipName;
	public dfButton endGameButton;
	public dfButton endTurnButton;
	public static GameObject guiObject;
	private bool windowOpen;
	// Code should run as soon as game starts
	//added in a function to wake up the GUI, which we need... sort of
	private void Awake(){
		// The list is static and outlives scene reloads, so it is cleared to drop labels from the
		// previous scene.
		planetLabels.Clear();
		windowOpen = false;
	}

	public static void OpenTradeWindow()
	{
		guiObject.GetComponent<InGameGUI>().OpenTrade();
	}

	private void Start () {
		fundsLabel.Text = Game.funds.ToString();
		//apparently it uses less CPU to set a reference to the main GUI than to find it every time somebody calls it?
		guiObject = this.gameObject;
		GUIUpdateLoan();
		GUISetShipNameLabel();
	}

	private void Update () {
		//input controls are getting worked out here; initially these were handled in
		//the scripts that determined the actual availability of the GUI elements,
		//but there were problems getting the ESC key controls to only open one window
		//at a time - so a float was introduced, and then windowOpen was made a bool

		if (Input.GetKeyDown(KeyCode.T))
		{
			if(tradeWindow.IsVisible == true)
				CloseTrade();
			else
				OpenTrade();
		}

		if (Input.GetKeyDown(KeyCode.B))
		{	
			
			if(bankWindow.IsVisible == true)
				CloseBank();
			else
				OpenBank();
		}

		// ESC button is used to close other windows too.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape first closes any open window. It opens the pause window only when nothing
			// else is open.
			if(windowOpen) {
				CloseBank();
				ClosePause();
				CloseTrade();
				CancelCargoWarning();
			} else if(pauseWindow.IsVisible == true)
				ClosePause();
			else
				OpenPause();
		}

		if (Input.GetKeyDown(KeyCode.E)) // This is a shortcut
		{
			EndTurn();
		}
		
	}

	public static void HidePlanetLabels(){
		foreach (GameObject planetLabel in planetLabels) {
			planetLabel.GetComponent<dfLabel>().Hide();
		}
	}
	
	public static void ShowPlanetLabels() {
		foreach (GameObject planetLabel in planetLabels) {
			planetLabel.GetComponent<dfLabel>().Show();
		}
	}
	
	public static void SendPlanetLabelsToBack() {
		foreach (GameObject planetLabel in planetLabels) {
			planetLabel.GetComponent<dfLabel>().ZOrder=0;
		}
		// Planet labels go to order 0 and the trade window to 100, which keeps the window drawn
		// above them.
		guiObject.GetComponent<InGameGUI>().tradeWindow.ZOrder=100;
	}
	
	public static void GUIUpdateFunds() {
		guiObject.GetComponent<InGameGUI>().fundsLabel.Text = Game.funds.ToString();
	}
	
	public static void GUIUpdateLoan(){
		guiObject.GetComponent<InGameGUI>().loanLabel.Text = Game.loan.ToString();
	}

	/*
	 * Changing window functions
	 */

	public void ShowGameUI(){
		gameUI.Show();
	}

	public void HideGameUI(){
		gameUI.Hide();
	}
	
	public void OpenBank() {
		bankWindow.Show();
		HidePlanetLabels();
		HideGameUI();
		windowOpen=true;
	}
	
	public void CloseBank() {
		bankWindow.Hide();
		ShowPlanetLabels();
		ShowGameUI();
		windowOpen=false;
	}
	
	public void OpenTrade() {
		windowOpen=true;
		tradeWindow.GetComponent<GUITradeWindow>().UpdateInfo();
		tradeWindow.Show();
		HidePlanetLabels();
		HideGameUI();
	}
	
	public void CloseTrade() {
		windowOpen=false;
		tradeWindow.Hide();
		ShowPlanetLabels();
		ShowGameUI();
	}
	
	public void OpenPause() {
		windowOpen=true;
		pauseWindow.Show();
		HidePlanetLabels();
		Game.Pause();
		HideGameUI();
	}
	
	public void ClosePause() {
		windowOpen = false;
		pauseWindow.Hide();
		ShowPlanetLabels();
		Game.Resume();
		ShowGameUI();
	}
	
	public void OpenEndGame() {
		endGameScore.Text = Game.finalScore.ToString();
		windowOpen = true;
		endGameWindow.Show();
		HidePlanetLabels();
		HideGameUI();
	}

	public void ShowEndGameButton()
	{
		endGameButton.Show();
		endTurnButton.Hide();
	}
	
	public void ExitToMainMenu(){
		Game.Resume();
		Application.LoadLevel("StartMenu");
	}
	
	public void QuitGame() {
		Application.Quit();
	}
	
	public void EndTurn() {
		if(Game.lastTurn==false) {
			//this is a lot nicer, the player now has a way to check the cargo when ending the turn	
			if(CheckCargoEmpty() && Game.funds<35) { //if cargo is empty, end the game immediately
				Game.LastTurn();
				GUICargoWarningWindow gGUICargoWarning = cargoWarning.GetComponent<GUICargoWarningWindow>();
				gGUICargoWarning.SetMessage("You have no cargo to sell and not enough money to buy any more resources! Game Over!");
				gGUICargoWarning.SetButtonText("End Game");
				DisplayNoCargoWarning();
			} else if(GamePlayerSettings.GamePlay.GetCargoWarning() && CheckCargoEmpty() && Planet.currentPlanet!=Planet.selectedPlanet) {
				DisplayNoCargoWarning();
			} else {
				Game.EndTurn();
				GUIUpdateLoan();
				CheckLastTurn();
			}
		} else {
			// On the last turn, leftover cargo asks for confirmation, because unsold cargo is not
			// counted in funds minus loan.
			if(Game.lastTurn==true && !CheckCargoEmpty())
			{
				// If The game is finished you need to sell all cargo to get a better score
				GUICargoWarningWindow gGUICargoWarning = cargoWarning.GetComponent<GUICargoWarningWindow>();
				gGUICargoWarning.SetMessage("Your ship still has some cargo. Are you sure you want to end the game?");
				gGUICargoWarning.SetButtonText("End Game");
				DisplayNoCargoWarning();
			} else {
				Game.EndGame();
				OpenEndGame();
			}
		}
	}
	
	public void CheckLastTurn() {
		if(Game.lastTurn==true)
		{
			ShowEndGameButton();
		}
	}
	
	
	
	public void DisplayNoCargoWarning() {
		windowOpen=true;
		HidePlanetLabels();
		cargoWarning.Show();
		HideGameUI();
	}
	
	public void CancelCargoWarning() {
		windowOpen = false;
		ShowPlanetLabels();
		cargoWarning.Hide();
		ShowGameUI();
	}
	
	/// <summary>
	/// This is the warning's confirm action. The flag is cleared before Game.EndTurn, whose
	/// turn-ending branch requires cargoWarning to be false.
	/// </summary>
	public void ForceEndTurn(){
		if(Game.lastTurn==true) {
			Game.cargoWarning=false;
			Game.EndGame();
			CancelCargoWarning();
			OpenEndGame();
		} else {
			Game.cargoWarning=false;
			Game.EndTurn();
			GUIUpdateLoan();
			CancelCargoWarning();
			CheckLastTurn();
		}
	}
	
	public void NewGame() {
		Game.Resume();
		Application.LoadLevel("Game");
	}

	public bool CheckCargoEmpty() {
		return Ship.currentShip.GetComponent<ShipCargo>().CargoEmpty();
	}
	
	
	public static void GUIShowTradeButtonContainer() {
		// This goes back from the buy and sell panel to the button list, then refreshes the ship's
		// cargo list.
		guiObject.GetComponent<InGameGUI>().buySellWindow.GetComponent<dfPanel>().Hide();
		guiObject.GetComponent<InGameGUI>().tradeButtonWindow.Show();
		GUIUpdateShipResourceList();
		HidePlanetLabels();
	}
	
	public static void GUIShowBuySellContainer() {
		guiObject.GetComponent<InGameGUI>().tradeButtonWindow.Hide();
		guiObject.GetComponent<InGameGUI>().buySellWindow.GetComponent<dfPanel>().Show();
		// maxAffordable is filled in before SetResource, from the value Trade.maxUnits holds at
		// that moment.
		guiObject.GetComponent<InGameGUI>().maxAffordable.Text = Trade.maxUnits.ToString();
		guiObject.GetComponent<InGameGUI>().buySellWindow.GetComponent<GUITradeBuySellContainer>().SetResource();
		HidePlanetLabels();
	}

	public static void GUIShowJettisonContainer() {
		guiObject.GetComponent<InGameGUI>().tradeButtonWindow.Hide();
		guiObject.GetComponent<InGameGUI>().jettisonCargoWindow.Show();
		HidePlanetLabels();
	}
	
	// Pooling this function seems silly. Because of parallel changes it would be a trouble to fetch info from Ship class directly 
	public static void GUIUpdateShipResourceList() {
		guiObject.GetComponent<InGameGUI>().shipResourceList.GetComponent<GUIShipResourceList>().UpdateShipResourceList();
	}

	public static void GUISetShipNameLabel(){
		guiObject.GetComponent<InGameGUI>().GUIShipName.Text = Ship.currentShip.GetComponent<Ship>().shipName;
	}
}

using UnityEngine;

public class Game : MonoBehaviour {
	public static int funds;
	public static int loan;
	
	public static int turns; // A number of turns left
	public static int finalScore; // Score to be rendered in the end game scene

	public static string mode; // standard,short,extended,buyout
	public static bool cargoWarning; // Flag if the game is currently waiting for player input
	
	public static bool endGame;
	public static bool lastTurn; // Flag to tell the game if we're on the last turn

	private void Start () {
		finalScore = 0;
		lastTurn = false;

		funds = 4000;
		loan = 4000;

		// With no mode chosen before the scene loads, the game falls back to standard. A mode
		// outside the four cases leaves turns at its previous value.
		if(mode==null)
			mode = "standard";

		switch(mode)
		{
			case "short":
				turns = 15;
				break;
			case "standard":
				turns = 30;
				break;
			case "extended":
				turns = 60;
				break;
			case "buyout":
				// Buyout counts turns upward from zero instead of counting down.
				turns = 0;
				break;
		}
		cargoWarning = false;
		Planet.planetsOwned = 0;
		Planet.selectedPlanet = null;
	}

	public static void LastTurn()
	{
		lastTurn = true;
	}

	public static void EndGame()
	{
		//this just does the stuff that must be done when the player ends the game - at least
		//at the moment, it just adds the player's score to his or her high scores
		switch(mode)
		{
			case "short":
				finalScore = funds-loan;
				PlayerHighScores.AddScore("ShortHighScores", finalScore);
				break;
			case "standard":
				finalScore = funds-loan;
				PlayerHighScores.AddScore("HighScores", finalScore);
				break;
			case "extended":
				finalScore = funds-loan;
				PlayerHighScores.AddScore("ExtendedHighScores", finalScore);
				break;
			case "buyout":
				// Buyout records a time only when every spawned planet is owned, so ending early
				// adds no entry.
				if(Planet.planetsOwned>=Planet.scenePlanets.Count)
				{	
					//planet buyout mode has no high scores per se, but it does have best times in turns

					finalScore=turns;
					PlayerHighScores.AddScore("BuyoutHighScores", turns); // In buyout mode the highest score = least turns played
				}
				break;
		}
	}

	public static void EndTurn()
	{
		// While a cargo warning is pending, neither branch runs, so the turn does not end until
		// the warning is cleared.
		if(lastTurn && !cargoWarning)
		{
			//here we check if it's the last "turn" - if so, we end the game instead of ending the turn
			EndGame();
		}
		else if(Ship.travelling==0 && !cargoWarning && Planet.selectedPlanet!=null && Planet.currentPlanet!=Planet.selectedPlanet)
		{
			//if the game isn't over, this ends the turn and updates inflation levels

			Planet.EndTurnAllPlanets();
			Ship.EndTurn();
			
			//the next two bits handle turn counter stuff, which are disabled in buyout mode
			if(mode=="standard" || mode=="extended" || mode=="short")
			{
				// Reaching 0 marks the last turn. The game itself ends on the next EndTurn call.
				turns--;
				
				//check if turns=0, and if so, set this turn to be the last turn
				if(turns==0)
				{
					lastTurn=true;
					LastTurn();
				}
			}
			else //if we're in buyout mode, we'll keep track of how many turns we've played
			{
				turns++;
			}

			//every end turn, the debt of the player increases by 10%
			UpdateLoan();

			cargoWarning = false;
		}
	}

	/*
	 * Changing Game Form
	 */

	public static void Pause()
	{
		Time.timeScale = 0;
	}

	public static void Resume()
	{
		Time.timeScale = 1;
	}

	public static void UpdateLoan()
	{
		float tempLoan = loan; //then we turn loan into a float to multiply it
		// Adds 10% and truncates toward zero, e.g. 4000 becomes 4400, then 4840, then 5324 (5324.0
		// after 4840*1.1). A loan under 10 never grows because the added part truncates away.
		loan = (int)(tempLoan + (tempLoan* 0.10f)); //and then turn it back into an int
	}


	public int GetFunds()
	{
		return funds;
	}

	public int GetLoan()
	{
		return loan;
	}
	
	public int GetTurn()
	{
		return turns;
	}
}

/*
 * Drives the game host through text commands (clicks, keys, planet picks, drags, taps, typed
 * units) and checks both the screen text each command returns and the static game state behind it.
 * Static state such as Game.funds, Planet.scenePlanets and the prefs is shared, so the assembly
 * attribute runs tests one at a time. The static constructor sets the prefs file path once. Each
 * instance then clears the prefs, resets the time scale and starts the host. Run then feeds
 * commands in order and keeps only the latest reply in screen.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the host as `dotnet run --project host` does, with its own empty prefs file,
// and plays through its commands.
public class GameTests {
	/// <summary>
	/// Holds the reply to the most recent command; every Run overwrites it, so assertions always
	/// see the last screen only.
	/// </summary>
	string screen;

	static GameTests() {
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.GetTempFileName());
	}

	/// <summary>
	/// Prefs are cleared and the time scale reset before Start, so names, scores or a pause (time
	/// 0) left by the previous test cannot carry into this one.
	/// </summary>
	public GameTests() {
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		screen = Program.Start();
	}

	/// <summary>
	/// Only the final reply survives; Run("planet 1", "click End Turn") returns the End Turn
	/// screen, not the planet pick.
	/// </summary>
	string Run(params string[] _commands) {
		foreach (string c in _commands) screen = Program.Run(c);
		return screen;
	}

	/// <summary>
	/// The warning flag is written before "click Play", so the game that starts sees it. Most tests
	/// pass false so that a turn ending with an empty hold does not stop at the warning.
	/// </summary>
	void Play(string _mode, bool _cargoWarning = false) {
		GamePlayerSettings.GamePlay.SetCargoWarning(_cargoWarning);
		Run("click " + _mode, "click Play");
	}

	/// <summary>
	/// Looks the ship up on every read, so it follows the current ship after a new game replaces
	/// it.
	/// </summary>
	static ShipCargo Cargo { get { return Ship.currentShip.GetComponent<ShipCargo>(); } }

	static Vector3 Position(int _planet) { return Planet.scenePlanets[_planet].transform.position; }

	[Theory]
	[InlineData("Short", 15, "ShortHighScores")]
	[InlineData("Standard", 30, "HighScores")]
	[InlineData("Extended", 60, "ExtendedHighScores")]
	public void EachModeStartsItsLevelAndEndsWithAHighScore(string _mode, int _turns, string _key) {
		GamePlayerSettings.GamePlay.SetHomePlanetName("Terra");
		Play(_mode);

		// The sun's position joins the planets', and every pair of bodies must lie at least 1.5
		// apart.
		Assert.InRange(Planet.scenePlanets.Count, 6, 9);
		Vector3[] bodies = Planet.scenePlanets.Select(_p => _p.transform.position).Append(Object.FindObjectsOfType<Sun>().Single().transform.position).ToArray();
		foreach (Vector3 a in bodies)
			Assert.All(bodies.Where(_b => !_b.Equals(a)), _b => Assert.True(Vector3.Distance(a, _b) >= 1.5f));
		Assert.Equal("Terra", Planet.scenePlanets[0].name);
		Assert.Equal(Position(0), Ship.currentShip.transform.position);
		Assert.Contains("mode " + _mode.ToLower() + " | turns " + _turns + " | funds 4000 | loan 4000", screen);

		// Alternates the destination between planets 1 and 2 so each End Turn is a real flight;
		// after the last turn, End Game replaces End Turn.
		for (int i = 0; i < _turns; i++) Run("planet " + (1 + i % 2), "click End Turn");
		Assert.Contains("button End Game", screen);
		Assert.DoesNotContain("button End Turn", screen);

		// Score is funds minus loan and is read before End Game, which then shows it and stores it
		// first under the mode's key.
		int score = Game.funds - Game.loan;
		Run("click End Game");
		Assert.Contains("panel End Game Window", screen);
		Assert.Contains("label Score: " + score, screen);
		Assert.Equal(score, PlayerHighScores.GetScores(_key)[0]);
	}

	[Fact]
	public void EndTurnFliesToTheDestinationAndMovesTurnsLoanAndPrices() {
		Play("Standard");
		// End Turn with no destination picked changes nothing: turns stay at 30 and the loan stays
		// at 4000.
		Run("key E");
		Assert.Contains("turns 30 | funds 4000 | loan 4000", screen);

		Run("planet 1", "key E");
		Assert.Equal(Planet.scenePlanets[1], Planet.currentPlanet);
		Assert.Equal(Position(1), Ship.currentShip.transform.position);
		// Each flight adds 10% to the loan: 4000 becomes 4400, then 4840.
		Assert.Contains("turns 29 | funds 4000 | loan 4400", screen);
		// On each planet, the resource it seeks this turn must be at its maximum; the next check
		// keeps every price within its min and max.
		foreach (PlanetResources market in Planet.scenePlanets.Select(_p => _p.GetComponent<PlanetResources>()))
			Assert.All(market.resources, _r => Assert.Equal(_r.type == market.seekingResourceThisTurn ? _r.maxValue : _r.currentValue, _r.currentValue));
		Assert.All(Planet.scenePlanets.SelectMany(_p => _p.GetComponent<PlanetResources>().resources), _r => Assert.InRange(_r.currentValue, _r.minValue, _r.maxValue));

		Run("key E");
		Assert.Contains("turns 29 | funds 4000 | loan 4400", screen);
		Run("planet 2", "key E", "key B");
		Assert.Contains("turns 28 | funds 4000 | loan 4840", screen);
		Assert.Contains("label Loan: 4840", screen);
	}

	[Fact]
	public void HighScoresKeepTheBestTenBestFirst() {
		// HighScores keeps the ten highest in descending order, dropping 1 and -3.
		// BuyoutHighScores keeps the ten lowest in ascending order, dropping 60 and 90.
		foreach (int s in new[] { 5, 40, -3, 12, 7, 90, 1, 33, 8, 2, 60, 4 }) {
			PlayerHighScores.AddScore("HighScores", s);
			PlayerHighScores.AddScore("BuyoutHighScores", s);
		}
		Assert.Equal(new[] { 90, 60, 40, 33, 12, 8, 7, 5, 4, 2 }, PlayerHighScores.GetScores("HighScores"));
		Assert.Equal(new[] { -3, 1, 2, 4, 5, 7, 8, 12, 33, 40 }, PlayerHighScores.GetScores("BuyoutHighScores"));
	}

	[Fact]
	public void BuySellAndJettisonThroughTheTradeWindow() {
		Play("Standard");
		int homePrice = Planet.currentPlanet.GetComponent<PlanetResources>().GetResource("Grain").currentValue;
		// Asking for 5000 units is clamped by both funds and the 100 free slots; at a price of 30,
		// min(133, 100) gives 100.
		Run("key T", "click Buy Grain", "units 5000");
		Assert.Contains("label Units: " + Math.Min(4000 / homePrice, 100), screen);
		Run("units 10", "click Confirm");
		Assert.Contains("funds " + (4000 - 10 * homePrice), screen);
		Assert.Contains("label Free: 90 Free", screen);
		Assert.Contains("Cargo List: Food: Grain x10 $" + homePrice, screen);

		Run("click Close", "planet 1", "click End Turn", "key T");
		Assert.Contains("label Planet: " + Planet.scenePlanets[1].name, screen);
		// Selling a good that is not held must not open the Buy Sell panel.
		Run("click Sell Gold");
		Assert.DoesNotContain("panel Buy Sell", screen);
		PlanetResources.Resource grain = Planet.currentPlanet.GetComponent<PlanetResources>().GetResource("Grain");
		int funds = Game.funds;
		Run("click Buy Grain", "units 10", "click Confirm");
		Assert.Equal(20, Cargo.GetCargoItem("Grain").quantity);
		// Buying more of a held good averages its unit price with integer division: 10 at 20 plus
		// 10 at 30 gives 500 / 20 = 25.
		Assert.Equal((10 * homePrice + 10 * grain.currentValue) / 20, Cargo.GetCargoItem("Grain").resource.currentValue);
		Assert.Equal(funds - 10 * grain.currentValue, Game.funds);

		Run("click Sell Grain", "units 5", "click Confirm");
		Assert.Equal(15, Cargo.GetCargoItem("Grain").quantity);
		// Five units sold back at the price just paid leave funds at the pre-buy amount minus 5
		// units' cost.
		Assert.Equal(funds - 5 * grain.currentValue, Game.funds);
		Assert.Contains("label Free: 85 Free", screen);

		// Jettisoned iron is removed with no refund, so the used space falls back to the 15 grain.
		Run("click Buy Iron", "units 3", "click Confirm", "click Jettison", "click Jettison Iron", "click Back");
		Assert.False(Cargo.CheckCargo("Iron"));
		Assert.Contains("label Used: 15", screen);
		Run("click Sell Grain", "units 15", "click Confirm");
		Assert.True(Cargo.CargoEmpty());
		Assert.Equal(100, Cargo.freeStorageSpace);
	}

	[Fact]
	public void FirstLaunchWritesDefaultsAndNamesFallBack() {
		// With empty prefs, the first launch reads these defaults. The checks below show that an
		// empty home or ship name reads back as its default, while a real name survives a restart.
		Assert.Equal("Exitprize", GamePlayerSettings.GamePlay.GetShipName());
		Assert.Equal("Home", GamePlayerSettings.GamePlay.GetHomePlanetName());
		Assert.True(GamePlayerSettings.GamePlay.GetCargoWarning());
		Assert.Equal("standard", GamePlayerSettings.GamePlay.GetDefaultGameMode());
		Assert.Equal(0.5f, GamePlayerSettings.Audio.GetAudioMaster());
		Assert.False(GamePlayerSettings.Audio.GetAudioMute());

		GamePlayerSettings.GamePlay.SetShipName("Nomad");
		GamePlayerSettings.GamePlay.SetHomePlanetName("");
		Program.Start();
		Assert.Equal("Nomad", GamePlayerSettings.GamePlay.GetShipName());
		Assert.Equal("Home", GamePlayerSettings.GamePlay.GetHomePlanetName());
		PlayerPrefs.SetString("ShipName", "");
		Assert.Equal("Exitprize", GamePlayerSettings.GamePlay.GetShipName());
	}

	[Fact]
	public void KeysOpenAndCloseTheWindowsAndPause() {
		Play("Standard");
		Assert.Contains("panel Trade Window", Run("key T"));
		Assert.DoesNotContain("label Home Label", screen);
		Assert.DoesNotContain("panel Trade Window", Run("key T"));
		Assert.Contains("label Home Label", screen);
		Assert.Contains("panel Bank Window", Run("key B"));
		Assert.Contains("label Loan: 4000", screen);
		Assert.DoesNotContain("panel Bank Window", Run("key Escape"));
		// The first Escape only closes the bank; the next opens Pause and sets time to 0, and End
		// Turn is refused while paused.
		Assert.Contains("panel Pause Window", Run("key Escape"));
		Assert.Contains("time 0", screen);
		Assert.Contains("can't click End Turn", Run("click End Turn"));
		Assert.Contains("time 1", Run("key Escape"));
		Assert.DoesNotContain("panel Pause Window", screen);
		Assert.Contains("can't: no planet 12", Run("planet 12"));

		Assert.Contains("on-screen button: tap x 1180-1280, y 0-100", screen);
		// The tap at (1200, 50) lies inside the advertised button box (x 1180-1280, y 0-100) and
		// pauses the game.
		Assert.Contains("time 0", Run("tap 1200 50"));
		Assert.True(GlobalVariables.paused);
	}

	[Fact]
	public void CargoWarningAsksBeforeAnEmptyTurnAndEndsAPennilessGame() {
		// With the warning on, an empty hold stops End Turn at the warning. Cancel keeps turns at
		// 30, and Confirm Warning completes the turn.
		Play("Standard", true);
		Run("planet 1", "click End Turn");
		Assert.Contains("label Warning: Your ship has no cargo", screen);
		Run("click Cancel");
		Assert.Contains("turns 30", screen);
		Run("click End Turn", "click Confirm Warning");
		Assert.Contains("turns 29", screen);
		Assert.DoesNotContain("panel Cargo Warning", screen);
		Assert.Equal("4400", Object.FindObjectsOfType<InGameGUI>()[0].loanLabel.Text);

		// With only 20 in funds, the next End Turn ends the game. Its score is 20 - 4400 = -4380,
		// which becomes the top HighScores entry.
		Game.funds = 20;
		Run("click End Turn");
		Assert.Contains("Game Over!", screen);
		Assert.Contains("button Confirm Warning: End Game", screen);
		Run("click Confirm Warning");
		Assert.Contains("label Score: " + (20 - 4400), screen);
		Assert.Equal(20 - 4400, PlayerHighScores.GetScores("HighScores")[0]);
	}

	[Fact]
	public void MusicChangesOnMAndMuteSilencesMusicAndSounds() {
		Play("Standard");
		string track = Object.FindObjectsOfType<MusicPlayer>()[0].musicSource.clip.name;
		// M switches to a different track at the default master volume of 0.50.
		Assert.Contains("vol 0.50", Run("key M"));
		Assert.DoesNotContain("music " + track, screen);

		GamePlayerSettings.Audio.SetAudioMute(true);
		// Mute is set and a fresh game is started, so both the music and the EndTurn sound report
		// volume 0.00.
		Run("key Escape", "click Main Menu", "click Play", "planet 1", "click End Turn");
		Assert.Contains("music Track", screen);
		Assert.Contains("vol 0.00 | sound EndTurn vol 0.00", screen);
	}

	[Fact]
	public void PlanetsDragWithinTheirBoundsAndTheSunGlows() {
		Play("Standard");
		// Drag targets 720, 0 and 360 give y = 3.5, -3.5 and about 0, the two bounds and the
		// centre.
		Run("drag 1 720");
		Assert.Equal(3.5f, Position(1).y);
		Run("drag 1 0");
		Assert.Equal(-3.5f, Position(1).y);
		Run("drag 1 360");
		Assert.Equal(0, Position(1).y, 3);

		// Six empty commands sample the halo strength; it must stay within 4.2-4.6 and change at
		// least once.
		float[] halo = Enumerable.Range(0, 6).Select(_i => { Run(""); return RenderSettings.haloStrength; }).ToArray();
		Assert.All(halo, _h => Assert.InRange(_h, 4.2f, 4.6f));
		Assert.True(halo.Distinct().Count() > 1);
	}

	[Fact]
	public void BuyoutPaysForPlanetsAndEndsWhenAllAreOwned() {
		Play("Buyout");
		// The first Buy Planet spends all 4000 in funds and shows Home 80%; a second attempt with
		// funds at 0 leaves it unchanged.
		Run("key T", "click Buy Planet");
		Assert.Contains("label Planet: Home 80%", screen);
		Assert.Contains("funds 0", screen);
		Run("click Buy Planet");
		Assert.Contains("label Planet: Home 80%", screen);

		Game.funds = 100000;
		Run("click Buy Planet");
		Assert.Contains("label Planet: Home (owned)", screen);
		Run("click Buy Planet");
		Assert.Equal(99000, Game.funds);
		// Each pass flies to the next planet and buys it, one turn per planet after Home, so the
		// Buyout score is count - 1.
		for (int i = 1; i < Planet.scenePlanets.Count; i++)
			Run("click Close", "planet " + i, "click End Turn", "key T", "click Buy Planet");
		Assert.Equal(Planet.scenePlanets.Count, Planet.planetsOwned);

		int turns = Planet.scenePlanets.Count - 1;
		Run("click Close", "click End Game");
		Assert.Contains("label Score: " + turns, screen);
		Assert.Equal(turns, PlayerHighScores.GetScores("BuyoutHighScores")[0]);
		// New Game must reset the count of owned planets and clear the selected planet.
		Run("planet 1", "click New Game");
		Assert.Equal(0, Planet.planetsOwned);
		Assert.Null(Planet.selectedPlanet);

		// Grain picked while funds covered 10 units, then a planet bought before Confirm
		int price = Planet.currentPlanet.GetComponent<PlanetResources>().GetResource("Grain").currentValue;
		// After the planet is bought, 2 * price is left, too little for 10 units, so Confirm buys
		// nothing and the hold stays empty.
		Game.funds = Planet.planetPrice + 2 * price;
		Run("key T", "click Buy Grain", "units 10", "click Buy Planet", "click Confirm");
		Assert.Equal(2 * price, Game.funds);
		Assert.True(Cargo.CargoEmpty());
	}
}

// The start: plays the engine's part. It builds the two scenes in code (their objects, inspector values
// and button bindings are the scene files' data), reads one command a line, runs a frame for each and
// prints the screen. All game rules stay in src/.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Keeps the host's state between commands in static fields; Start must run before Run, since it
/// registers the scene builders and loads the start menu.
/// </summary>
public static class Program {
	/// <summary>
	/// Set by BuildGame to the GUI root's sound player and cleared by BuildStartMenu; button clicks
	/// and Screen read it when they run, so on the start menu they skip sound rather than use the
	/// previous scene's player.
	/// </summary>
	static SoundEffectsPlayer sounds;
	// The trade buttons' resource names, as the scene's inspector holds them.
	static string[] market = { "Grain", "Spices", "Iron", "Gold", "Robots", "Medicine" };

	public static void Main() {
		Console.Write(Start());
		string line;
		// Engine.quit is checked before the next line is read, so a Quit button stops the loop
		// right after the command that pressed it; end of input or a line reading quit also ends
		// it.
		while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
			Console.Write(Run(line));
	}

	public static string Start() {
		// Builders go in before LoadLevel because Engine.Load only queues names found in builders
		// and otherwise just prints a message.
		Engine.builders["StartMenu"] = BuildStartMenu;
		Engine.builders["Game"] = BuildGame;
		// Reset so that calling Start again after a quit gives a running host.
		Engine.quit = false;
		Application.LoadLevel("StartMenu");
		// An empty command applies nothing; the frames it runs build the start menu, then Start
		// its components, and the first screen is returned.
		return Run("");
	}

	// One command, then its frame (and one more after a scene load, so the new scene starts).
	public static string Run(string _command) {
		// Splits into the command word and the whole rest as one argument: "drag 2 150" gives
		// ["drag", "2 150"], and an empty line gives [""].
		string said = Apply(_command.Trim().Split(' ', 2));
		// Frame returns true only when it loaded a scene, so this keeps running frames until one
		// asks for no load; a scene that loads another on its first frame is followed through too.
		while (Engine.Frame()) { }
		return (said == null ? "" : said + "\n") + Screen();
	}

	static string Apply(string[] _words) {
		string arg = _words.Length > 1 ? _words[1] : "";
		// Each space-separated word of the argument as a number, -1 where it isn't one; there is
		// always at least one entry, so "tap" alone reads x as -1, and "drag 3" leaves y to
		// default to 0.
		int[] numbers = arg.Split(' ').Select(_w => int.TryParse(_w, out int n) ? n : -1).ToArray();
		switch (_words[0]) {
			case "":
				return null;
			case "key":
				// This TryParse overload is case-sensitive, so "key escape" fails; the key stays
				// in Input.keys until Frame clears it, so GetKeyDown sees it for this one frame.
				if (!Enum.TryParse(arg, out KeyCode key)) return "no key " + arg;
				Input.keys.Add(key);
				return null;
			case "click":
				// Several buttons share a name (New Game, Main Menu, Quit, Close); FirstOrDefault
				// takes the first visible, enabled match in scene creation order.
				dfButton button = Object.FindObjectsOfType<dfButton>().FirstOrDefault(_b => _b.name == arg && _b.IsVisible && _b.IsEnabled);
				if (button == null) return "can't click " + arg + ": no visible, enabled button of that name";
				// Runs the button's handlers now; what they change, including any scene load,
				// takes effect in the frames Run executes next.
				button.Click();
				return null;
			case "planet":
			case "drag":
				// A word that isn't a number became -1 above, so it fails this range check as
				// well.
				if (numbers[0] < 0 || numbers[0] >= Planet.scenePlanets.Count) return "can't: no planet " + arg.Split(' ')[0];
				GameObject planet = Planet.scenePlanets[numbers[0]];
				if (_words[0] == "planet") {
					// Goes to every component of the planet that has the method; Planet's handler
					// opens trade if the ship is there, else makes this planet the destination.
					planet.SendMessage("OnMouseDown");
				} else {
					// Only y is set, in screen pixels counted from the bottom, and x stays 0; the
					// drag and its release come in the same command, so one frame follows both.
					Input.mousePosition = new Vector3(0, numbers.Length > 1 ? numbers[1] : 0, 0);
					planet.SendMessage("OnMouseDrag");
					planet.SendMessage("OnMouseUp");
				}
				return null;
			case "tap":
				// The click lasts one frame: GUI.Button tests it during this command's OnGUI and
				// Frame clears it after; y counts from the bottom, as the on-screen button list
				// prints it.
				Input.mousePosition = new Vector3(numbers[0], numbers.Length > 1 ? numbers[1] : 0, 0);
				Input.clicked = true;
				return null;
			case "units":
				// The container sits on the Buy Sell panel itself, so its own dfPanel tells
				// whether the panel is shown.
				GUITradeBuySellContainer panel = Object.FindObjectsOfType<GUITradeBuySellContainer>().FirstOrDefault(_p => _p.GetComponent<dfPanel>().IsVisible);
				if (panel == null) return "can't: the buy/sell panel is not open";
				// SetUnits clamps to 0..Trade.maxUnits, so asking for more than allowed sets the
				// maximum.
				panel.SetUnits(numbers[0]);
				return null;
		}
		// Any unknown command word ends up here and gets the list of commands.
		return "commands: key T|B|E|M|Escape, click NAME, planet N, drag N Y, tap X Y, units N, an empty line, quit";
	}

	static string Screen() {
		StringBuilder s = new StringBuilder("== " + Engine.sceneName + " ==\n");
		// A Game exists only in the Game scene, so its absence marks the start menu, where the
		// default mode is shown instead of turns and funds.
		Game game = Object.FindObjectsOfType<Game>().FirstOrDefault();
		MusicPlayer music = Object.FindObjectsOfType<MusicPlayer>().FirstOrDefault();
		if (game != null)
			s.Append("mode " + Game.mode + " | turns " + game.GetTurn() + " | funds " + game.GetFunds() + " | loan " + game.GetLoan() + " | ");
		else
			s.Append("default mode " + GamePlayerSettings.GamePlay.GetDefaultGameMode() + " | ");
		// InvariantCulture keeps the decimal point a dot whatever the machine's locale.
		s.Append(string.Format(CultureInfo.InvariantCulture, "time {0} | halo {1:0.00}", Time.timeScale, RenderSettings.haloStrength));
		if (music != null)
			s.Append(string.Format(CultureInfo.InvariantCulture, " | music {0} vol {1:0.00}", music.musicSource.clip, music.musicSource.volume));
		if (sounds != null && sounds.audioSource.clip != null)
			s.Append(string.Format(CultureInfo.InvariantCulture, " | sound {0} vol {1:0.00}", sounds.audioSource.clip, sounds.audioSource.volume));
		s.Append("\n");
		// Planets are listed only while a Game is in the scene, since scenePlanets is static and
		// not tied to the current scene.
		for (int i = 0; i < Planet.scenePlanets.Count && game != null; i++) {
			Planet p = Planet.scenePlanets[i].GetComponent<Planet>();
			s.Append("planet " + i + " " + p.name + " (" + p.planetType + ") at " + p.transform.position
				+ (p.gameObject == Planet.currentPlanet ? " [ship]" : "") + (p.gameObject == Planet.selectedPlanet ? " [destination]" : "")
				+ (p.planetOwned ? " [owned]" : "") + "\n");
		}
		// Every visible control, indented two spaces per transform ancestor: Ship Name sits under
		// Game UI under GUI Root, so its depth is 2.
		foreach (dfControl c in Object.FindObjectsOfType<dfControl>().Where(_c => _c.IsVisible)) {
			int depth = 0;
			for (Transform t = c.transform.parent; t != null; t = t.parent) depth++;
			string text = c is dfLabel ? ((dfLabel)c).Text : c is dfButton ? ((dfButton)c).Text : c is dfSprite ? ((dfSprite)c).SpriteName : "";
			// The type name loses its first two letters and is lowercased (dfScrollPanel gives
			// scrollpanel); text shows only if non-empty and unlike the name, with newlines
			// printed as " / ".
			s.Append(new string(' ', 2 * depth) + c.GetType().Name.Substring(2).ToLower() + " " + c.name
				+ (text != "" && text != c.name ? ": " + text.TrimEnd().Replace("\n", " / ") : "") + (c.IsEnabled ? "" : " (disabled)") + "\n");
		}
		foreach (Rect r in GUI.drawn)
			s.Append(string.Format("on-screen button: tap x {0}-{1}, y {2}-{3}\n", r.x, r.x + r.width, UnityEngine.Screen.height - r.y - r.height, UnityEngine.Screen.height - r.y));
		return s.ToString();
	}

	/*
	 * The scenes
	 */

	static void AddCamera() {
		new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
	}

	static void AddMusic() {
		// The music player gets its own AudioSource and three blank named clips, whose names
		// Screen prints.
		MusicPlayer music = new GameObject("Music").AddComponent<MusicPlayer>();
		music.musicSource = music.gameObject.AddComponent<AudioSource>();
		music.music = new[] { new AudioClip { name = "Track1" }, new AudioClip { name = "Track2" }, new AudioClip { name = "Track3" } };
	}

	/// <summary>
	/// Makes a control on its own GameObject, parented under _parent or at the top; labels and
	/// buttons start with their name as text.
	/// </summary>
	static T Control<T>(string _name, GameObject _parent, bool _shown = true) where T : dfControl, new() {
		T c = new GameObject(_name).AddComponent<T>();
		c.transform.parent = _parent == null ? null : _parent.transform;
		c.IsVisible = _shown;
		if (c is dfLabel) ((dfLabel)(dfControl)c).Text = _name;
		if (c is dfButton) ((dfButton)(dfControl)c).Text = _name;
		return c;
	}

	// A button that plays the GUI click sound, then does its actions.
	static dfButton Button(string _name, dfControl _parent, params Action[] _actions) {
		dfButton b = Control<dfButton>(_name, _parent == null ? null : _parent.gameObject);
		// Assigning replaces any earlier handler; the sound player is looked up at click time, and
		// the click sound plays before the actions, which run in the order passed.
		b.Click = () => {
			if (sounds != null) sounds.PlayGUISound(0);
			foreach (Action a in _actions) a();
		};
		return b;
	}

	static void BuildStartMenu() {
		AddCamera();
		new GameObject("Start Game").AddComponent<StartGame>();
		AddMusic();
		// The start menu has no sound player, so clearing this keeps clicks and the screen off the
		// last game's one.
		sounds = null;
		foreach (string mode in new[] { "Short", "Standard", "Extended", "Buyout" })
			Button(mode, null, () => GamePlayerSettings.GamePlay.SetDefaultGameMode(mode.ToLower()));
		// The StartGame component is looked up when Play is clicked, not when the button is built.
		Button("Play", null, () => Object.FindObjectsOfType<StartGame>()[0].LoadGame());
	}

	static void BuildGame() {
		AddCamera();
		// No Awake runs while a builder works: Frame calls Awake on every component after this
		// returns, in the order the objects are made here, so the fields set below are in place
		// first and Ship wakes after Level.
		new GameObject("Game").AddComponent<Game>();

		GameObject root = new GameObject("GUI Root");
		InGameGUI gui = root.AddComponent<InGameGUI>();
		sounds = root.AddComponent<SoundEffectsPlayer>();
		sounds.audioSource = root.GetComponent<AudioSource>();
		sounds.soundEffects = new[] { new AudioClip { name = "Click" }, new AudioClip { name = "EndTurn" } };
		InGameControlsGUI controls = root.AddComponent<InGameControlsGUI>();
		controls.menuIcon = new Texture2D { name = "MenuIcon" };
		controls.nextIcon = new Texture2D { name = "NextIcon" };
		controls.buttonPercent = 8;

		gui.gameUI = Control<dfPanel>("Game UI", root);
		gui.GUIShipName = Control<dfLabel>("Ship Name", gui.gameUI.gameObject);
		// End Turn plays the click sound, runs EndTurn, then plays clip 1.
		gui.endTurnButton = Button("End Turn", gui.gameUI, gui.EndTurn, () => sounds.PlaySound(1));
		gui.endGameButton = Button("End Game", gui.gameUI, gui.EndTurn);
		gui.endGameButton.Hide();
		Button("Trade", gui.gameUI, gui.OpenTrade);
		Button("Bank", gui.gameUI, gui.OpenBank);

		gui.bankWindow = Control<dfPanel>("Bank Window", root, false);
		gui.fundsLabel = Control<dfLabel>("Funds", gui.bankWindow.gameObject);
		gui.loanLabel = Control<dfLabel>("Loan", gui.bankWindow.gameObject);
		Button("Close", gui.bankWindow, gui.CloseBank);

		gui.pauseWindow = Control<dfPanel>("Pause Window", root, false);
		Button("Resume", gui.pauseWindow, gui.ClosePause);
		Button("New Game", gui.pauseWindow, gui.NewGame);
		Button("Main Menu", gui.pauseWindow, gui.ExitToMainMenu);
		Button("Quit", gui.pauseWindow, gui.QuitGame);

		gui.cargoWarning = Control<dfPanel>("Cargo Warning", root, false);
		GUICargoWarningWindow warning = gui.cargoWarning.gameObject.AddComponent<GUICargoWarningWindow>();
		warning.message = Control<dfLabel>("Warning", gui.cargoWarning.gameObject);
		// Control set the text to the object's name, and these lines replace it; the confirm
		// button keeps the name Confirm Warning for the click command, which matches names, while
		// it shows End Turn.
		warning.message.Text = "Your ship has no cargo. End the turn anyway?";
		warning.confirmButton = Button("Confirm Warning", gui.cargoWarning, gui.ForceEndTurn);
		warning.confirmButton.Text = "End Turn";
		Button("Cancel", gui.cargoWarning, gui.CancelCargoWarning);

		gui.endGameWindow = Control<dfPanel>("End Game Window", root, false);
		gui.endGameScore = Control<dfLabel>("Score", gui.endGameWindow.gameObject);
		Button("New Game", gui.endGameWindow, gui.NewGame);
		Button("Main Menu", gui.endGameWindow, gui.ExitToMainMenu);
		Button("Quit", gui.endGameWindow, gui.QuitGame);

		BuildTradeWindow(gui, root);

		InitLevel level = new GameObject("Level").AddComponent<InitLevel>();
		level.GUIRoot = root;
		// The spawn template is kept out of the scene, so components added to it get no Awake,
		// Start or Update; only copies made from it with Instantiate run.
		level.planetSpawn = Engine.Prefab("Planet");
		level.planetSpawn.AddComponent<Planet>();
		level.planetSpawn.AddComponent<PlanetResources>();
		MouseDragGameObject drag = level.planetSpawn.AddComponent<MouseDragGameObject>();
		drag.minY = -3.5f;
		drag.maxY = 3.5f;
		level.sun = Engine.Prefab("Sun");
		level.sun.AddComponent<Sun>();
		level.minX = 0.1f;
		level.maxX = 0.9f;
		level.minY = 0.15f;
		level.maxY = 0.85f;
		level.safeDistance = 1.5f;
		level.labelDist = 2.5f;

		GameObject ship = new GameObject("Ship");
		ship.AddComponent<Ship>();
		ship.AddComponent<ShipCargo>();
		AddMusic();
	}

	static void BuildTradeWindow(InGameGUI _gui, GameObject _root) {
		_gui.tradeWindow = Control<dfPanel>("Trade Window", _root, false);
		GameObject window = _gui.tradeWindow.gameObject;
		GUITradeWindow trade = window.AddComponent<GUITradeWindow>();
		trade.shipName = Control<dfLabel>("Ship", window);
		trade.shipTotalStorageSpace = Control<dfLabel>("Hold", window);
		trade.shipUsedStorageSpace = Control<dfLabel>("Used", window);
		trade.shipFreeStorageSpace = Control<dfLabel>("Free", window);
		trade.fundsLabel = Control<dfLabel>("Trade Funds", window);
		trade.planetNameLabel = Control<dfLabel>("Planet", window);
		trade.planetTypeIcon = Control<dfSprite>("Planet Type", window);
		trade.planetSeekingIcon = Control<dfSprite>("Seeking", window);
		trade.buyPlanetButton = Button("Buy Planet", _gui.tradeWindow, trade.BuyPlanet);
		trade.buyPlanetButton.IsEnabled = false;

		trade.tradeButtonContainer = _gui.tradeButtonWindow = Control<dfScrollPanel>("Trade Buttons", window);
		// Twelve trade buttons, buy then sell for each resource in market order, named like Buy
		// Grain and Sell Grain.
		foreach (string resource in market)
			foreach (string action in new[] { "buy", "sell" })
				TradeButton(action, resource, _gui.tradeButtonWindow);

		dfPanel cargo = Control<dfPanel>("Cargo", window);
		_gui.shipResourceList = cargo.gameObject;
		cargo.gameObject.AddComponent<GUIShipResourceList>().cargoList = Control<dfLabel>("Cargo List", cargo.gameObject);
		// Emptied because Control put the object's name there.
		cargo.GetComponent<GUIShipResourceList>().cargoList.Text = "";

		// Built hidden; the units command works only once it is shown.
		trade.tradeBuySellContainer = Control<dfPanel>("Buy Sell", window, false);
		_gui.buySellWindow = trade.tradeBuySellContainer.gameObject;
		GUITradeBuySellContainer buySell = _gui.buySellWindow.AddComponent<GUITradeBuySellContainer>();
		buySell.resourceName = Control<dfLabel>("Resource", _gui.buySellWindow);
		buySell.resourcePrice = Control<dfLabel>("Price", _gui.buySellWindow);
		buySell.resourceIcon = Control<dfSprite>("Resource Icon", _gui.buySellWindow);
		buySell.unitsLabel = Control<dfLabel>("Units", _gui.buySellWindow);
		_gui.maxAffordable = Control<dfLabel>("Max Units", _gui.buySellWindow);
		Button("Confirm", trade.tradeBuySellContainer, buySell.Confirm);

		trade.jettisonWindow = _gui.jettisonCargoWindow = Control<dfPanel>("Jettison Window", window, false);
		// One jettison button per resource, named like Jettison Grain.
		foreach (string resource in market)
			TradeButton("jettison", resource, trade.jettisonWindow);

		trade.shipUpgradeContainer = Control<dfPanel>("Ship Upgrade", window, false);
		// Adds 200 to the ship's hold, then refreshes the ship figures in the trade window.
		Button("Upgrade Hold 200", trade.shipUpgradeContainer, () => Ship.currentShip.GetComponent<ShipCargo>().UpgradeStorage(200), trade.UpdateCurrentShip);

		Button("Jettison", _gui.tradeWindow, InGameGUI.GUIShowJettisonContainer);
		Button("Upgrade", _gui.tradeWindow, trade.ShowShipUpgrade);
		Button("Back", _gui.tradeWindow, trade.ResetTradeWindows);
		Button("Close", _gui.tradeWindow, _gui.CloseTrade);
	}

	static void TradeButton(string _action, string _resource, dfControl _parent) {
		// The name capitalises the action's first letter: sell and Iron give Sell Iron, the name
		// the click command matches.
		dfButton button = Button(char.ToUpper(_action[0]) + _action.Substring(1) + " " + _resource, _parent);
		GUITradeButton b = button.gameObject.AddComponent<GUITradeButton>();
		b.action = _action;
		b.resourceName = _resource;
		// Added with += so Button's own handler, with the click sound, still runs first, then
		// OnClick.
		button.Click += b.OnClick;
	}
}

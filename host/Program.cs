// The Unity player's part and scene 0's: makes and wires the scene's objects, then turns typed lines
// into clicks, waits and contacts, and prints what changed on the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	/// <summary>
	/// Messages that a three-word contact command may start with. OnTrigger ones are sent with a
	/// Collider of the other object, and the rest with a Collision.
	/// </summary>
	static readonly string[] contacts = { "OnTriggerEnter", "OnTriggerStay", "OnTriggerExit", "OnCollisionEnter", "OnCollisionStay", "OnCollisionExit" };
	/// <summary>
	/// Maps a button object's name to its click action. Scene0 clears it before rebuilding, so
	/// after a reload no entry runs a script of the destroyed scene.
	/// </summary>
	static readonly Dictionary<string, Action> buttons = new ();
	/// <summary>
	/// Holds what Show last printed for each object name, so the next Show prints only the
	/// differences.
	/// </summary>
	static Dictionary<string, string[]> screen = new ();

	/// <summary>
	/// Reads one command per line until the input ends (ReadLine gives null) or until Engine.quit
	/// is set, as Application.Quit does.
	/// </summary>
	public static void Main ()
	{
		Start ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			Do (line);
		}
	}

	public static void Start ()
	{
		// Registered under index 0, Scene0 is built now by Engine.Load(0) and built anew by any
		// later load of index 0.
		Engine.scenes [0] = Scene0;
		// Starting from an empty screen makes the first Show print every object's whole state.
		screen = new ();
		Engine.Load (0);
		Show ();
	}

	/// <summary>
	/// Gives null when no object has the name. Destroyed objects leave Engine.objects, so they are
	/// never found.
	/// </summary>
	public static GameObject Find (string name) => Engine.objects.FirstOrDefault (o => o.name == name);

	public static void Do (string line)
	{
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		var target = words.Length > 1 ? Find (words [1]) : null;
		var other = words.Length > 2 ? Find (words [2]) : null;
		if (words.Length == 2 && words [0] == "click" && buttons.ContainsKey (words [1])) {
			// An object that is off, or under a parent that is off, takes no click, so FORWARD
			// before START is refused.
			if (target.activeInHierarchy) {
				buttons [words [1]] ();
			} else {
				Console.WriteLine (words [1] + " is off: no click");
			}
		} else if (words.Length == 2 && words [0] == "wait" && float.TryParse (words [1], out var seconds)) {
			// Game time moves only in 0.02 s frames, so the seconds become a rounded frame count.
			// "wait 1.1" runs 55 frames, while "wait 0.01" gives 0.5, which Math.Round takes to
			// the even 0, so no frame runs.
			for (var i = 0; i < Math.Round (seconds / Engine.frame); i++) {
				Engine.Frame ();
			}
		} else if (words.Length == 3 && contacts.Contains (words [0]) && target != null && other != null) {
			if (!target.activeInHierarchy || !other.activeInHierarchy) {
				Console.WriteLine ("no contact: an object that is off touches nothing");
			} else if (words [0].StartsWith ("OnTrigger")) {
				// A Collider added here on first use stays on the other object, so later triggers
				// pass the same one.
				Engine.Send (target, words [0], other.GetComponent<Collider> () ?? other.AddComponent<Collider> ());
			} else {
				Engine.Send (target, words [0], new Collision { gameObject = other });
			}
		} else {
			// A click on a name that is not a button, a wait without a number and a contact naming
			// a missing object all land here. Returning skips Show, so nothing about the screen is
			// printed.
			Console.WriteLine ("unknown command or name: " + line);
			return;
		}
		Show ();
	}

	// prints each object that came on, went off, or whose text, colour or position changed
	static void Show ()
	{
		// Keyed by name, so object names must be unique; a duplicate makes ToDictionary throw.
		var now = Engine.objects.ToDictionary (o => o.name, State);
		foreach (var (name, state) in now) {
			// Except keeps only the entries missing from the old state. When FuelText goes from
			// "FUEL: 100%" to "FUEL: 99%", just the new text entry prints, and a name not seen
			// before prints all its entries.
			var changed = state.Except (screen.GetValueOrDefault (name, [])).ToArray ();
			if (changed.Length > 0) {
				Console.WriteLine (name + ": " + string.Join (", ", changed));
			}
		}
		// A name printed before but gone from Engine.objects was destroyed, as the tests expect of
		// Sparks.
		foreach (var name in screen.Keys.Except (now.Keys)) {
			Console.WriteLine (name + ": removed");
		}
		screen = now;
	}

	/// <summary>
	/// Text entries appear only for an object with Text, and the image entry only for one with
	/// Image. Positions print to two decimals, so smaller moves show as no change.
	/// </summary>
	static string[] State (GameObject o)
	{
		var text = o.GetComponent<Text> ();
		var image = o.GetComponent<Image> ();
		return new [] {
			o.activeInHierarchy ? "on" : "off",
			text == null ? null : "text \"" + text.text + "\"",
			text == null ? null : "color " + text.color,
			image == null ? null : "image " + image.color,
			"at " + o.transform.position,
		}.Where (s => s != null).ToArray ();
	}

	/// <summary>
	/// The parent is set before any position, so later position sets are stored relative to it.
	/// </summary>
	static GameObject Make (string name, string tag = "Untagged", GameObject parent = null)
	{
		var o = new GameObject (name) { tag = tag };
		o.transform.parent = parent?.transform;
		return o;
	}

	static Text Label (string name, string text, GameObject parent = null)
	{
		var label = Make (name, parent: parent).AddComponent<Text> ();
		label.text = text;
		return label;
	}

	/// <summary>
	/// The label shows the button's own name, and the click is registered under that name. A second
	/// Button of the same name would replace the first action.
	/// </summary>
	static GameObject Button (string name, Action click, GameObject parent = null)
	{
		var button = Label (name, name, parent).gameObject;
		button.AddComponent<Image> ();
		buttons [name] = click;
		return button;
	}

	static Image[] Images (params GameObject[] objects) => objects.Select (o => o.GetComponent<Image> ()).ToArray ();

	// scene 0: every script of the game on its object, wired as the game's scene has it
	static void Scene0 ()
	{
		buttons.Clear ();
		var cameraManager = Make ("CameraManager").AddComponent<CameraManager> ();
		// The order is Main, Cockpit, Rear, and cameras[0] is also handed to StartManager as its
		// main camera.
		cameraManager.cameras = new [] { "MainCamera", "CockpitCamera", "RearCamera" }.Select (n => Make (n).AddComponent<Camera> ()).ToArray ();
		var stationshuttleCamera = Make ("StationShuttleCamera");
		stationshuttleCamera.AddComponent<Camera> ();

		var earth = Make ("Earth");
		earth.transform.position = new Vector3 (0, -400, 0);
		var station = Make ("Spacestation", "Spacestation");
		var stationdock = Make ("StationDock", parent: station);
		stationdock.transform.position = new Vector3 (0, 0, 30);
		var shuttle = Make ("Shuttle", "Shuttle");
		// The shuttle starts 100 units from StationDock, at z 130 against the dock's z 30.
		shuttle.transform.position = new Vector3 (0, 0, 130);
		var shuttleplayerdock = Make ("ShuttlePlayerDock", parent: shuttle);
		// With Shuttle as parent this stores the offset (0, 1, 0), so the dock rides along as the
		// shuttle moves.
		shuttleplayerdock.transform.position = shuttle.transform.position + Vector3.up;
		shuttle.AddComponent<Shuttle> ().stationdock = stationdock.transform;
		shuttle.AddComponent<ShuttleEarth> ().earth = earth.transform;
		Make ("DockFollower").AddComponent<MoveToUpdate> ().shuttledock = shuttleplayerdock.transform;
		Make ("Sparks").AddComponent<DestroyTimer> ();

		var player = Make ("Player", "Player");
		player.AddComponent<PlayerCollide> ();
		var playerMove = player.AddComponent<PlayerMove> ();
		player.AddComponent<MovePlayerStart> ().shuttleplayerdock = shuttleplayerdock.transform;
		// As a child of Player the tool moves with it and is off whenever Player is off.
		var tool = Make ("Tool", "Tool", player);
		// Ten sites, RepairArea1 to RepairArea10, each with its own tool model, particles and
		// RepairPoint, all sharing the one Tool.
		for (var i = 1; i <= 10; i++) {
			var area = Make ("RepairArea" + i);
			var repairArea = area.AddComponent<TriggerRepairArea> ();
			repairArea.tool = tool;
			repairArea.repairtool = Make ("RepairTool" + i, parent: area);
			repairArea.repairparticles = Make ("RepairParticles" + i, parent: area);
			var repair = Make ("RepairPoint" + i, parent: area).AddComponent<TriggerRepair> ();
			repair.repairTool = repairArea.repairtool;
			repair.tool = tool;
			repair.triggerRepairArea = area;
			repair.repair = repair.gameObject;
		}

		var gameManager = Make ("GameManager").AddComponent<GameManager> ();
		var soundManager = Make ("SoundManager").AddComponent<SoundManager> ();
		var startUI = Make ("StartUI").AddComponent<StartUI> ();
		var startManager = Make ("StartManager").AddComponent<StartManager> ();
		var textManager = Make ("TextManager").AddComponent<TextManager> ();
		var colorManager = Make ("ColorManager").AddComponent<ColorManager> ();
		soundManager.start = Make ("StartSound").AddComponent<AudioSource> ();
		soundManager.move = Make ("MoveSound").AddComponent<AudioSource> ();
		soundManager.repair = Make ("RepairSound").AddComponent<AudioSource> ();

		gameManager.fuelText = Label ("FuelText", "FUEL: 100%");
		gameManager.healthText = Label ("HealthText", "HEALTH: 100%");
		gameManager.repairscoreText = Label ("RepairsText", "REPAIRS: 0/10");
		gameManager.fuelRefillText = Label ("FuelRefillText", "FUEL: 100%");
		gameManager.healthRefillText = Label ("HealthRefillText", "HEALTH: 100%");
		gameManager.docktimerText = Label ("DockTimerText", "refuel / rehealth: 10");
		textManager.textRepairSuccessful = Label ("RepairSuccessfulText", "repair successful").gameObject;
		textManager.textAllRepairsCompleted = Label ("AllRepairsCompletedText", "all repairs completed").gameObject;
		textManager.textPlayerCollision = Label ("PlayerCollisionText", "collision: health -10%").gameObject;
		startUI.instructionsWindow = startManager.instructionsWindow = Label ("InstructionsWindow", "fly the MMU, dock at the airlock to refuel, make ten repairs").gameObject;
		startUI.pauseImage = Make ("PauseImage");
		gameManager.refillAdvert = Label ("RefillAdvert", "low fuel: watch an advert to refill fuel and health?").gameObject;
		gameManager.refillAdvertSuccess = Label ("RefillAdvertSuccess", "fuel and health refilled").gameObject;
		// YES and NO are children of the advert window, so they are off whenever it is.
		var yes = Button ("YES", gameManager.ShowRewardedAd, gameManager.refillAdvert);
		var no = Button ("NO", gameManager.AdWindowClose, gameManager.refillAdvert);
		var dockMenu = Make ("DockMenu");
		Make ("AirLock", parent: station).AddComponent<TriggerAirLock> ().playerdockButton = dockMenu;
		var dock = Button ("DOCK", gameManager.Dock, dockMenu);
		var undock = Button ("UNDOCK", gameManager.UnDock, dockMenu);
		gameManager.dockbuttons = new [] { dock };

		startManager.mainCamera = cameraManager.cameras [0].gameObject;
		startManager.stationshuttleCamera = stationshuttleCamera;
		startManager.player = player;
		startManager.shuttleplayerdock = shuttleplayerdock.transform;
		startManager.startgame = Button ("START", () => { startManager.StartGame (); soundManager.StartGame (); });
		startManager.rateStartButton = Button ("RATE", startUI.rate);
		startManager.instructionsButton = Button ("INSTRUCTIONS", startUI.Instructions);
		startUI.instructionsbuttonText = startManager.instructionsButton.GetComponent<Text> ();
		var quit = Button ("QUIT", startUI.Quit);
		startManager.retryButton = Button ("RETRY", startUI.Play);
		var moves = new [] {
			Button ("FORWARD", playerMove.Forward), Button ("BACK", playerMove.Back), Button ("UP", playerMove.Up),
			Button ("DOWN", playerMove.Down), Button ("LEFT", playerMove.Left), Button ("RIGHT", playerMove.Right),
		};
		var pause = Button ("PAUSE", startUI.Pause);
		startUI.pausebuttonText = pause.GetComponent<Text> ();
		var mute = Button ("MUTE", soundManager.MuteSound);
		soundManager.mutebuttonText = mute.GetComponent<Text> ();
		var hud = new [] { gameManager.fuelText.gameObject, gameManager.healthText.gameObject, gameManager.repairscoreText.gameObject, pause, mute, Button ("CAMERA", cameraManager.ChooseCamera) };
		// The HUD and the six move buttons go over as one array, which the tests expect to come on
		// at START.
		startManager.textandbuttons = hud.Concat (moves).ToArray ();

		colorManager.textgreens = new [] { gameManager.fuelText, gameManager.healthText };
		colorManager.textreds = new [] { gameManager.fuelRefillText, gameManager.healthRefillText, textManager.textPlayerCollision.GetComponent<Text> () };
		colorManager.textyellows = new [] { gameManager.repairscoreText, gameManager.docktimerText, textManager.textRepairSuccessful.GetComponent<Text> (), textManager.textAllRepairsCompleted.GetComponent<Text> () };
		colorManager.movebuttons = Images (moves);
		colorManager.redbuttons = Images (no, undock, quit);
		colorManager.greenbuttons = Images (yes, dock, startManager.startgame);
	}
}

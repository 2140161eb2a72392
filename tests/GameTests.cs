/*
 * Game time moves only on wait commands, at 0.02 s a frame scaled by Time.timeScale, so every
 * timing below counts game seconds. Statics such as Time.timeScale, AudioListener.pause,
 * GameManager.repairscore and Advertisement.result outlive a scene load and are shared by all
 * tests. For that reason the constructor resets them and parallel runs are turned off. Console
 * output is captured so that tests can check the printed lines.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts the game as the host does and drives scene 0 by the host's commands.
public class GameTests {

	readonly StringWriter output = new ();

	/// <summary>
	/// Console is redirected before Program.Start, so the scene's first full printout also goes to
	/// output.
	/// </summary>
	public GameTests ()
	{
		Time.timeScale = 1;
		AudioListener.pause = false;
		GameManager.repairscore = 0;
		Advertisement.result = ShowResult.Finished;
		Engine.quit = false;
		System.Console.SetOut (output);
		Program.Start ();
	}

	static bool On (string name) => Program.Find (name).activeInHierarchy;

	static Text Text (string name) => Program.Find (name).GetComponent<Text> ();

	static Vector3 Position (string name) => Program.Find (name).transform.position;

	string Do (params string[] lines)
	{
		output.GetStringBuilder ().Clear ();
		foreach (var line in lines) {
			Program.Do (line);
		}
		return output.ToString ();
	}

	[Fact]
	public void StartScreenFliesTheShuttleInWithThePlayerInItsDock ()
	{
		Assert.True (On ("StationShuttleCamera") && On ("RATE") && On ("START"));
		Assert.False (On ("MainCamera") || On ("FuelText") || On ("FORWARD") || On ("RETRY"));
		Do ("wait 5");
		// The shuttle should fly in from z 130. At Shuttle's 10 per second, 5 s covers 50 units to
		// z 80, short of the dock at z 30, and 11 s in all is past the 10 s that the 100 units
		// take.
		Assert.True (Position ("Shuttle").z < 130 && Position ("Shuttle") != Position ("StationDock"));
		Assert.Equal (Position ("ShuttlePlayerDock"), Position ("Player"));
		Do ("wait 6");
		Assert.Equal (Position ("StationDock"), Position ("Shuttle"));
		Assert.Equal (Position ("ShuttlePlayerDock"), Position ("Player"));
	}

	[Fact]
	public void StartGameShowsTheHudAndPlaysTheStartSound ()
	{
		Assert.Contains ("FORWARD is off: no click", Do ("click INSTRUCTIONS", "click FORWARD"));
		Assert.Equal ("FUEL: 100%", Text ("FuelText").text);
		Assert.Contains ("sound StartSound plays", Do ("wait 2", "click START"));
		Assert.True (On ("MainCamera") && On ("FuelText") && On ("HealthText") && On ("RepairsText") && On ("FORWARD") && On ("CAMERA"));
		Assert.False (On ("StationShuttleCamera") || On ("START") || On ("RATE") || On ("INSTRUCTIONS") || On ("InstructionsWindow"));
		var shuttle = Position ("Shuttle");
		Do ("wait 1");
		// The shuttle should stop where it was when START was clicked, while the player stays on
		// its dock.
		Assert.Equal (shuttle, Position ("Shuttle"));
		Assert.Equal (Position ("ShuttlePlayerDock"), Position ("Player"));
	}

	[Fact]
	public void AMovePressMovesOneStepWithItsSoundAndBurnsFuel ()
	{
		Do ("click START");
		var start = Position ("Player");
		// 1.1 s is 55 frames, more than the roughly 50 frames that one unit takes at speed 1 with
		// 0.02 s frames.
		var sounds = Do ("click UP", "wait 1.1");
		Assert.Equal (start + Vector3.up, Position ("Player"));
		Assert.True (sounds.IndexOf ("sound MoveSound plays") < sounds.IndexOf ("sound MoveSound stops"));
		Assert.Equal ("FUEL: 99%", Text ("FuelText").text);
		sounds = Do ("click LEFT", "click UP", "wait 1.1");
		Assert.Equal (start + Vector3.left + Vector3.up * 2, Position ("Player"));
		Assert.Equal (2, sounds.Split ("sound MoveSound stops").Length - 1);
	}

	[Fact]
	public void FuelOpensTheAdvertAt50And25And10AndEndsTheGameAt0 ()
	{
		Do ("click START");
		for (var burnt = 1; burnt <= 100; burnt++) {
			Do ("click FORWARD");
			// The advert should open after 50, 75 and 90 presses (fuel at 50%, 25% and 10%) and
			// hold the game at timeScale 0 until NO closes it.
			var advert = burnt == 50 || burnt == 75 || burnt == 90;
			Assert.Equal (advert, On ("RefillAdvert"));
			Assert.Equal (advert ? 0 : 1, Time.timeScale);
			Assert.Equal (burnt > 50 ? Color.red : Color.green, Text ("FuelText").color);
			Do ("click NO");
		}
		Assert.Equal ("NO FUEL", Text ("FuelText").text);
		Assert.True (On ("RETRY"));
		Assert.Contains ("FORWARD is off: no click", Do ("click FORWARD"));
	}

	[Fact]
	public void CollidingWithStationOrShuttleCostsHealthAndOtherContactsDoNothing ()
	{
		// Collisions with Earth or Tool, and a Tool trigger at the airlock, should change nothing.
		Do ("click START", "OnCollisionEnter Player Earth", "OnCollisionEnter Player Tool", "OnTriggerEnter AirLock Tool");
		Assert.Equal ("HEALTH: 100%", Text ("HealthText").text);
		Assert.False (On ("PlayerCollisionText") || On ("DockMenu"));
		// Waiting 4.9 s and then 5.1 s brackets the collision message's expected display of about
		// 5 s.
		Do ("OnCollisionEnter Player Spacestation", "wait 4.9");
		Assert.Equal ("HEALTH: 90%", Text ("HealthText").text);
		Assert.True (On ("PlayerCollisionText"));
		Do ("wait 0.2");
		Assert.False (On ("PlayerCollisionText"));
		for (var hits = 2; hits <= 10; hits++) {
			Do ("OnCollisionEnter Player Shuttle");
			// The health text should be red from the sixth hit on, at 40%; after five hits, at
			// 50%, it is still green.
			Assert.Equal (hits > 5 ? Color.red : Color.green, Text ("HealthText").color);
		}
		Assert.Equal ("NO HEALTH", Text ("HealthText").text);
		Assert.True (On ("RETRY") && !On ("FuelText"));
	}

	[Fact]
	public void ARepairCountsAndTakesItsSiteAway ()
	{
		Do ("click START", "OnTriggerEnter RepairArea1 Player");
		// Entering a repair area should turn on the player's tool with that site's tool model and
		// particles, and leaving should turn them off.
		Assert.True (On ("Tool") && On ("RepairTool1") && On ("RepairParticles1"));
		Do ("OnTriggerExit RepairArea1 Player");
		Assert.False (On ("Tool") || On ("RepairTool1") || On ("RepairParticles1"));
		Assert.Contains ("no contact", Do ("OnTriggerEnter RepairPoint1 Tool"));
		Assert.Contains ("sound RepairSound plays", Do ("OnTriggerEnter RepairArea1 Player", "OnTriggerEnter RepairPoint1 Tool", "wait 4.9"));
		Assert.Equal ("REPAIRS: 1/10", Text ("RepairsText").text);
		Assert.True (On ("RepairSuccessfulText"));
		Assert.False (On ("RepairArea1") || On ("RepairPoint1") || On ("Tool"));
		// The site is gone, so a second contact with RepairPoint1 is refused and the count stays
		// at 1.
		Do ("wait 0.2", "OnTriggerEnter RepairPoint1 Tool");
		Assert.False (On ("RepairSuccessfulText"));
		Assert.Equal (1, GameManager.repairscore);
	}

	[Fact]
	public void TheTenthRepairSendsTheShuttleHome ()
	{
		GameManager.repairscore = 9;
		Do ("click START", "click FORWARD", "OnTriggerEnter RepairArea4 Player", "OnTriggerEnter RepairPoint4 Tool");
		Assert.Equal ("REPAIRS: 10/10", Text ("RepairsText").text);
		Assert.Equal (Color.green, Text ("RepairsText").color);
		Assert.True (On ("AllRepairsCompletedText") && On ("StationShuttleCamera"));
		Assert.False (On ("Player") || On ("FuelText") || On ("MainCamera"));
		var distance = (Position ("Earth") - Position ("Shuttle")).magnitude;
		// No move-stop sound should come in the next 2 s, even though a FORWARD move was clicked
		// before the tenth repair.
		Assert.DoesNotContain ("MoveSound stops", Do ("wait 2"));
		Assert.True ((Position ("Earth") - Position ("Shuttle")).magnitude < distance);
	}

	[Fact]
	public void DockingAtTheAirlockRefillsAfterTenSeconds ()
	{
		Do ("click START", "click FORWARD", "click BACK", "OnCollisionEnter Player Spacestation", "OnTriggerEnter AirLock Player");
		Assert.True (On ("DOCK"));
		// Docking starts a 10 s countdown. At 10.9 s fuel is still 98% after two presses, and one
		// point should be back by 11.1 s.
		Do ("click DOCK", "wait 10.9");
		Assert.False (On ("DOCK"));
		Assert.Equal ("refuel / rehealth: 0", Text ("DockTimerText").text);
		Assert.Equal ("FUEL: 98%", Text ("FuelText").text);
		Do ("wait 0.2");
		Assert.Equal ("FUEL: 99%", Text ("FuelText").text);
		Assert.Equal (Color.red, Text ("FuelRefillText").color);
		// Ten more seconds should bring fuel and health to 100% and turn the refill texts from red
		// to green.
		Do ("wait 10");
		Assert.Equal ("FUEL: 100%", Text ("FuelText").text);
		Assert.Equal ("HEALTH: 100%", Text ("HealthText").text);
		Assert.Equal (Color.green, Text ("FuelRefillText").color);
		Assert.Equal (Color.green, Text ("HealthRefillText").color);
		Do ("OnTriggerExit AirLock Player");
		Assert.False (On ("DockMenu"));
	}

	[Fact]
	public void UnDockDuringTheCountdownStopsTheRefill ()
	{
		// UNDOCK 5 s into the countdown should cancel it, so 20 s later fuel is still at 99%.
		Do ("click START", "click FORWARD", "OnTriggerEnter AirLock Player", "click DOCK", "wait 5", "click UNDOCK", "wait 20");
		Assert.Equal ("FUEL: 99%", Text ("FuelText").text);
		Assert.True (On ("DOCK"));
		Assert.False (On ("DockTimerText") || On ("FuelRefillText"));
	}

	[Fact]
	public void AWatchedAdvertRefillsAndResumes ()
	{
		Do ("click START", "OnCollisionEnter Player Shuttle");
		for (var burnt = 1; burnt <= 50; burnt++) {
			Do ("click LEFT");
		}
		Do ("click YES");
		Assert.Equal ("FUEL: 100%", Text ("FuelText").text);
		Assert.Equal ("HEALTH: 100%", Text ("HealthText").text);
		Assert.Equal (1, Time.timeScale);
		Assert.False (On ("RefillAdvert"));
		// The success message should show from the click until about 2 s later.
		Do ("wait 1.9");
		Assert.True (On ("RefillAdvertSuccess"));
		Do ("wait 0.2");
		Assert.False (On ("RefillAdvertSuccess"));
	}

	[Theory]
	[InlineData (ShowResult.Skipped)]
	[InlineData (ShowResult.Failed)]
	public void ASkippedOrFailedAdvertClosesAndResumesWithoutRefill (ShowResult result)
	{
		Advertisement.result = result;
		Do ("click START");
		for (var burnt = 1; burnt <= 50; burnt++) {
			Do ("click RIGHT");
		}
		Do ("click YES");
		Assert.Equal ("FUEL: 50%", Text ("FuelText").text);
		Assert.Equal (1, Time.timeScale);
		Assert.False (On ("RefillAdvert") || On ("RefillAdvertSuccess"));
	}

	[Fact]
	public void TheCameraButtonTakesEachCameraInTurn ()
	{
		Do ("click START");
		foreach (var camera in new [] { "CockpitCamera", "RearCamera", "MainCamera", "CockpitCamera" }) {
			Do ("click CAMERA");
			// Exactly one of the three cameras should be on after each click, taken in their scene
			// order and wrapping round.
			Assert.Equal (new [] { camera }, new [] { "MainCamera", "CockpitCamera", "RearCamera" }.Where (On));
		}
	}

	[Fact]
	public void ColorManagerColoursItsTextsAndButtons ()
	{
		Assert.Equal (Color.green, Text ("HealthText").color);
		Assert.Equal (Color.red, Text ("HealthRefillText").color);
		Assert.Equal (Color.yellow, Text ("RepairsText").color);
		// Color32 converts implicitly to Color, so Color values are compared, each byte divided by
		// 255: alpha 200 becomes 200/255f.
		Assert.Equal (new Color32 (0, 0, 0, 200), Program.Find ("DOWN").GetComponent<Image> ().color);
		Assert.Equal (new Color32 (255, 0, 0, 200), Program.Find ("NO").GetComponent<Image> ().color);
		Assert.Equal (new Color32 (0, 255, 0, 200), Program.Find ("START").GetComponent<Image> ().color);
	}

	[Fact]
	public void MuteTogglesAllSoundAtHalfVolume ()
	{
		Assert.Equal (0.5f, AudioListener.volume);
		Do ("click START", "click MUTE");
		Assert.True (AudioListener.pause);
		Assert.Equal (Color.red, Text ("MUTE").color);
		Assert.DoesNotContain ("sound MoveSound plays", Do ("click FORWARD"));
		Assert.Contains ("sound MoveSound plays", Do ("click MUTE", "click FORWARD"));
		Assert.False (AudioListener.pause);
		Assert.Equal (Color.white, Text ("MUTE").color);
	}

	[Fact]
	public void StartUIButtonsOpenInstructionsPauseRateAndQuit ()
	{
		Do ("click INSTRUCTIONS");
		Assert.True (On ("InstructionsWindow"));
		Assert.Equal (Color.red, Text ("INSTRUCTIONS").color);
		Do ("click INSTRUCTIONS");
		Assert.False (On ("InstructionsWindow"));
		Assert.Equal (Color.white, Text ("INSTRUCTIONS").color);
		Assert.Contains ("open market://details?id=com.example.spaceshuttlemmusimulator", Do ("click RATE"));
		Do ("click START", "click PAUSE");
		Assert.Equal (0, Time.timeScale);
		Assert.True (On ("PauseImage"));
		Assert.Equal (Color.red, Text ("PAUSE").color);
		Do ("click PAUSE");
		Assert.Equal (1, Time.timeScale);
		Assert.False (On ("PauseImage"));
		Do ("click QUIT");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void PauseHoldsCoroutinesAndInvokes ()
	{
		// With timeScale 0 each frame has deltaTime 0. A 10 s wait runs 500 frames, yet game time
		// stands still, so the collision message and the DOWN move both hold.
		Do ("click START", "OnCollisionEnter Player Shuttle", "click DOWN", "click PAUSE", "wait 10");
		Assert.True (On ("PlayerCollisionText"));
		Assert.NotEqual (Position ("ShuttlePlayerDock") + Vector3.down, Position ("Player"));
		// 5.1 s after resuming covers both: about 5 s for the message and 1 s for the move.
		Do ("click PAUSE", "wait 5.1");
		Assert.False (On ("PlayerCollisionText"));
		Assert.Equal (Position ("ShuttlePlayerDock") + Vector3.down, Position ("Player"));
	}

	[Fact]
	public void RetryLoadsSceneZeroAnewAndKeepsTheRepairCount ()
	{
		GameManager.repairscore = 3;
		// The old GameManager is kept to check that the reload destroys it, which makes it compare
		// equal to null.
		var gameManager = GameManager.instance;
		Do ("click START", "click PAUSE");
		for (var hits = 1; hits <= 10; hits++) {
			Do ("OnCollisionEnter Player Spacestation");
		}
		Do ("click RETRY");
		Assert.Equal (1, Time.timeScale);
		Assert.True (gameManager == null && GameManager.instance != null && StartManager.instance != null);
		Assert.Equal ("REPAIRS: 3/10", Text ("RepairsText").text);
		Assert.Equal ("HEALTH: 100%", Text ("HealthText").text);
		Assert.True (On ("START") && !On ("RETRY"));
		Do ("click START", "OnTriggerEnter RepairArea2 Player", "OnTriggerEnter RepairPoint2 Tool");
		Assert.Equal ("REPAIRS: 4/10", Text ("RepairsText").text);
	}

	[Fact]
	public void MoveToUpdateKeepsItsObjectOnTheShuttleDock ()
	{
		Do ("wait 3");
		Assert.True (Position ("DockFollower").z < 125);
		Do ("wait 8");
		Assert.Equal (Position ("ShuttlePlayerDock"), Position ("DockFollower"));
	}

	[Fact]
	public void DestroyTimerRemovesItsEffectAfterOneAndAHalfSeconds ()
	{
		// The 3 paused seconds count for nothing, so Sparks should last 1.4 s of game time but not
		// 1.6 s.
		Do ("click START", "click PAUSE", "wait 3", "click PAUSE", "wait 1.4");
		Assert.NotNull (Program.Find ("Sparks"));
		Assert.Contains ("Sparks: removed", Do ("wait 0.2"));
		Assert.Null (Program.Find ("Sparks"));
	}
}

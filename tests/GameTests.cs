using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts the game as the host does and drives scene 0 by the host's commands.
public class GameTests {

	readonly StringWriter output = new ();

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
		Assert.True (Position ("Shuttle").z < 130 && Position ("Shuttle") != Position ("StationDock"));
		Assert.Equal (Position ("ShuttlePlayerDock"), Position ("Player"));
		Do ("wait 6");
		Assert.Equal (Position ("StationDock"), Position ("Shuttle"));
		Assert.Equal (Position ("ShuttlePlayerDock"), Position ("Player"));
	}
}

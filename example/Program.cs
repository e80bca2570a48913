// The start: loads the scene and runs the game from typed commands, one a line (the host's part
// that the Unity player would do).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Printed as the usage line at startup, for an unknown command, and when a command's numbers
	/// are missing or unparsable.
	/// </summary>
	const string COMMANDS = "commands: wait SECONDS | tap X Y | swipe X1 Y1 X2 Y2 | touch NAME | ok | cancel | show | quit";

	public static void Main()
	{
		Run(Console.In, Console.Out);
	}

	/// <summary>
	/// Sets up the game, then feeds each input line to Execute until the input ends or a quit
	/// command returns false; Host.Quit runs in both cases.
	/// </summary>
	public static void Run(TextReader input, TextWriter output)
	{
		Start(output);
		string line;
		while ((line = input.ReadLine()) != null && Execute(line)) { }
		Host.Quit();
	}

	public static void Start(TextWriter output)
	{
		// Host.Out is set first because Execute reads its writer back from it rather than taking
		// one as an argument.
		Host.Out = output;
		Host.LoadScene(Scene.Build);
		Host.Frame();
		output.WriteLine("Game loaded. " + COMMANDS);
	}

	/// <summary>
	/// Parses with the invariant culture, so "1.5" reads the same under any locale; bad text throws
	/// FormatException, which Execute catches.
	/// </summary>
	static float F(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	// Runs one typed command; false for quit.
	public static bool Execute(string line)
	{
		TextWriter output = Host.Out;
		// Empty entries are dropped, so repeated spaces are harmless and a blank line does nothing
		// but keep the loop running.
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		try {
			switch (w[0]) {
				case "wait": Host.Wait(F(w[1])); break;
				case "tap": Host.Tap(F(w[1]), F(w[2])); break;
				case "swipe": Host.Swipe(F(w[1]), F(w[2]), F(w[3]), F(w[4])); break;
				case "touch":
					if (!Host.TouchObject(w[1])) output.WriteLine("no active object named " + w[1]);
					break;
				case "ok":
				case "cancel":
					if (DialogManager.Instance.Current == null) output.WriteLine("no dialog is open");
					else DialogManager.Instance.Answer(w[0] == "ok");
					break;
				case "show": Show(output); break;
				case "quit": return false;
				default: output.WriteLine(COMMANDS); break;
			}
		} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException) {
			output.WriteLine(COMMANDS);
		}
		return true;
	}

	static void Show(TextWriter output)
	{
		GameObject engine = GameObject.Find("GameEngine");
		output.WriteLine("mode: " + string.Join(", ", engine.GetComponentsInChildren<GameMode>().Where(m => m.enabled).Select(m => m.GetType().Name)));
		output.WriteLine(Host.Describe());
		if (DialogManager.Instance.Current != null) output.WriteLine("dialog: " + DialogManager.Instance.Current);
		output.WriteLine("player " + GameObject.Find("Player").transform.position);
		output.WriteLine("goal " + GameObject.Find("Goal").transform.position);
		foreach (GameObject asteroid in GameObject.FindGameObjectsWithTag("Asteroid"))
			output.WriteLine("asteroid " + asteroid.name + " " + asteroid.transform.position);
		foreach (GameObject token in GameObject.FindGameObjectsWithTag("PowerUpToken"))
			output.WriteLine("token " + token.name + " " + token.transform.position);
	}
}

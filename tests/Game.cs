// Runs a test's body in a fresh load of the game, so that each run has its own statics (the store
// products, trophies and pools bind the first scene of a load) and its own PlayerPrefs file, as one
// run of the example program.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	sealed class GameLoad : AssemblyLoadContext
	{
		readonly string folder = Path.GetDirectoryName(typeof(Game).Assembly.Location);

		public GameLoad() : base(true) { }

		protected override Assembly Load(AssemblyName name)
		{
			string path = Path.Combine(folder, name.Name + ".dll");
			return name.Name == "Stubs" || name.Name == "Assembly-CSharp" || name.Name == "Example" || name.Name == "Tests"
				? LoadFromAssemblyPath(path) : null;
		}
	}

	// Calls the named static method of the type inside a fresh load.
	public static object Isolated(Type type, string method, params object[] args)
	{
		GameLoad load = new GameLoad();
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", NewPrefs());
		try {
			Type inside = load.LoadFromAssemblyPath(typeof(Game).Assembly.Location).GetType(type.FullName);
			return inside.GetMethod(method, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, args);
		} catch (TargetInvocationException e) {
			ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			throw;
		} finally {
			load.Unload();
		}
	}

	public static string NewPrefs()
	{
		return Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N") + ".prefs");
	}

	static StringWriter output;

	// Starts the example program, with the given PlayerPrefs file or the run's own, and a fixed seed
	// so that a run plays the same each time.
	public static void Start(string prefs = null)
	{
		if (prefs != null) Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefs);
		UnityEngine.Random.seed = 1;
		output = new StringWriter();
		Program.Start(output);
	}

	// Types the commands, one a line; returns what they printed. No script may throw.
	public static string Do(string commands)
	{
		output.GetStringBuilder().Clear();
		foreach (string line in commands.Split('\n')) Program.Execute(line);
		Assert.Empty(Host.Errors);
		return output.ToString();
	}

	public static T Get<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }

	// Puts an object on the planet the given degrees ahead of the player, on its heading (a test's
	// own shortcut for steering).
	public static GameObject Near(GameObject go, float degrees)
	{
		go.transform.parent.rotation = GameObject.Find("Player").transform.parent.rotation * Quaternion.AngleAxis(degrees, Vector3.right);
		go.GetComponent<PlanetaryGravity>().UpdateCrossProduct();
		return go;
	}

	public static GameObject NewAsteroid(float degrees)
	{
		return Near(Get<AsteroidGenerator>("GameEngine").Generate().gameObject, degrees);
	}
}

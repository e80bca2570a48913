// Stand-in for the Unity 4 engine (not rebuilt): time, screen, input, logging, preferences and the
// social platform the scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return (float)Engine.time; } }
		/// <summary>
		/// Fixed at one frame of targetFrameRate (1/30 s when that is 30 or not positive) and not
		/// scaled by timeScale, unlike Unity, which measures each frame.
		/// </summary>
		public static float deltaTime { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); } }
		public static float timeScale = 1;
	}

	/// <summary>
	/// Fixed at 1024 by 576 pixels, unlike Unity, which reports the real window size.
	/// </summary>
	public static class Screen
	{
		public static int width { get { return 1024; } }
		public static int height { get { return 576; } }
	}

	public static class Application
	{
		public static int targetFrameRate = 30;
	}

	public static class Debug
	{
		/// <summary>
		/// Always false here, unlike Unity, which reports true in a development build.
		/// </summary>
		public static bool isDebugBuild { get { return false; } }
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { UpArrow, RightArrow, LeftArrow }

	public struct Touch
	{
		public Vector2 position { get; internal set; }
		public Vector2 deltaPosition { get; internal set; }
		public float deltaTime { get; internal set; }
		public TouchPhase phase { get; internal set; }
		internal bool tap;
	}

	// Touches come from the host's taps and swipes, one finger, a phase a frame; positions are
	// screen pixels from the bottom left.
	public static class Input
	{
		internal static readonly Queue<Touch?> pending = new Queue<Touch?>();
		internal static Touch? current;

		internal static void NextFrame() { current = pending.Count > 0 ? pending.Dequeue() : null; }

		public static int touchCount { get { return current.HasValue ? 1 : 0; } }
		public static Touch[] touches { get { return current.HasValue ? new[] { current.Value } : new Touch[0]; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		/// <summary>
		/// No key ever counts as held in this stub, unlike Unity, which reads the keyboard.
		/// </summary>
		public static bool GetKey(KeyCode key) { return false; }
	}

	// Kept in the file the UNITY_PLAYERPREFS environment variable names (default PlayerPrefs.txt in
	// the working folder): read at start, written by Save().
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string Path { get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "PlayerPrefs.txt"; } }

		static Dictionary<string, object> Values {
			get {
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(Path))
					foreach (string line in File.ReadAllLines(Path)) {
						string[] parts = line.Split('\t');
						if (parts.Length != 3) continue;
						string key = Uri.UnescapeDataString(parts[1]), text = Uri.UnescapeDataString(parts[2]);
						values[key] = parts[0] == "i" ? int.Parse(text, CultureInfo.InvariantCulture)
							: parts[0] == "f" ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
					}
				return values;
			}
		}

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }

		public static void Save()
		{
			File.WriteAllLines(Path, Values.Select(p =>
				(p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(p.Key) + "\t" +
				Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
		}
	}

	// The sign-in service (not rebuilt): sign-in succeeds, unless a test's own call turns
	// AcceptsSignIn off; scores and leaderboard requests are recorded and printed.
	public static class Social
	{
		public static bool AcceptsSignIn = true; // for tests only: off refuses sign-in
		public static readonly List<string> Requests = new List<string>();

		public static LocalUser localUser { get; } = new LocalUser();
		public static SocialPlatform Active { get; } = new SocialPlatform();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Record("reported score " + score + " to " + board);
			callback(localUser.authenticated);
		}

		internal static void Record(string request)
		{
			Requests.Add(request);
			Host.Out.WriteLine("Social: " + request);
		}

		public sealed class LocalUser
		{
			public bool authenticated { get; private set; }
			public void Authenticate(Action<bool> callback)
			{
				authenticated = AcceptsSignIn;
				callback(authenticated);
			}
		}

		public sealed class SocialPlatform
		{
			public void ShowLeaderboardUI() { Record("leaderboard shown"); }
		}
	}
}

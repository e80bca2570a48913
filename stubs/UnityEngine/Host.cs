// The stand-in's own host API (not Unity's): what the example program and the tests use in place
// of the Unity player to load a scene, run frames, hand in touches and print the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		public static TextWriter Out = Console.Out;
		public static readonly List<Exception> Errors = new List<Exception>();
		const int SWIPE_MOVES = 5;

		// Creates the scene's objects with build, then wakes them object by object in order.
		public static void LoadScene(Action build) { Engine.Load(build); }

		public static void Frame() { Engine.Frame(); }

		public static void Wait(float seconds)
		{
			double end = Engine.time + seconds - 1e-6;
			while (Engine.time < end) Engine.Frame();
		}

		// Runs frames until the queued touches are used up.
		static void Play()
		{
			while (Input.pending.Count > 0) Engine.Frame();
		}

		static Vector2 ScreenPoint(float x, float y) { return new Vector2(x, Screen.height - y); }

		// x, y in GUI pixels from the top left: a touch that begins one frame and ends the next.
		public static void Tap(float x, float y)
		{
			Vector2 p = ScreenPoint(x, y);
			Input.pending.Enqueue(new Touch { position = p, phase = TouchPhase.Began, tap = true });
			Input.pending.Enqueue(new Touch { position = p, phase = TouchPhase.Ended, deltaTime = Time.deltaTime });
			Play();
		}

		// A finger that begins at the first point, moves in even steps a frame and ends at the second.
		public static void Swipe(float x1, float y1, float x2, float y2)
		{
			Vector2 from = ScreenPoint(x1, y1), to = ScreenPoint(x2, y2);
			Vector2 step = (to - from) / SWIPE_MOVES;
			Input.pending.Enqueue(new Touch { position = from, phase = TouchPhase.Began });
			for (int i = 1; i <= SWIPE_MOVES; i++)
				Input.pending.Enqueue(new Touch { position = from + step * i, deltaPosition = step, phase = TouchPhase.Moved, deltaTime = Time.deltaTime });
			Input.pending.Enqueue(new Touch { position = to, phase = TouchPhase.Ended, deltaTime = Time.deltaTime });
			Play();
		}

		// Sends OnMouseDown to the first active object of that name, then runs a frame.
		public static bool TouchObject(string name)
		{
			GameObject go = GameObject.Find(name);
			if (go == null) return false;
			Engine.MouseDown(go);
			Engine.Frame();
			return true;
		}

		// The last frame's GUI draws, then the shown GUITexts and GUITextures.
		public static string Describe()
		{
			List<string> lines = new List<string>(GUI.Draws);
			foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy)) {
				GUIText text = go.GetComponent<GUIText>();
				if (text != null && text.enabled && text.text.Length > 0) lines.Add("text " + go.name + " " + text.pixelOffset + " \"" + text.text + "\"");
				GUITexture texture = go.GetComponent<GUITexture>();
				if (texture != null && texture.enabled) lines.Add("guitexture " + go.name + " " + texture.pixelInset + (texture.texture != null ? " <" + texture.texture.name + ">" : ""));
			}
			return string.Join(Environment.NewLine, lines);
		}

		// What Unity does when the application quits: preferences are written out.
		public static void Quit() { PlayerPrefs.Save(); }
	}
}

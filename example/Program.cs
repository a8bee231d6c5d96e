/*
 * The example host: registers the scenes and prefabs, starts the game at scene_start and plays the
 * engine's part, one command a line from the input (see DESIGN.md, "Example commands").
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static int Main(string[] args)
	{
		Run(Console.In, Console.Out, Console.Error);
		return 0;
	}

	public static void Run(TextReader input, TextWriter output, TextWriter error)
	{
		EngineHost.Reset();
		EngineHost.Out = output;
		EngineHost.Err = error;
		EngineHost.RegisterScene("scene_start", SceneStart.Build);
		EngineHost.RegisterScene("scene_main", SceneMain.Build);
		EngineHost.RegisterScene("scene_game", SceneGame.Build);
		EngineHost.RegisterScene("scene_settings", SceneSettings.Build);
		Prefabs.Register();
		EngineHost.LoadFirstScene("scene_start");

		string line;
		while ((line = input.ReadLine()) != null)
		{
			string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0)
				continue;
			if (!Command(w, output))
				return;
		}
		EngineHost.Quit();
	}

	/// <summary>Runs one command; false once the program is to end (quit, or the game asked to quit).</summary>
	static bool Command(string[] w, TextWriter output)
	{
		string c = w[0];
		float[] n = Nums(w);
		if (c == "wait" && n != null && n.Length == 1)
		{
			int frames = (int)Math.Round(n[0] * 30);
			for (int i = 0; i < frames; i++)
				if (!Frame())
					return false;
			return true;
		}
		if (c == "tap" && n != null && n.Length == 2)
		{
			Vector2 p = new Vector2(n[0], n[1]);
			return Touch(p, TouchPhase.Began) && Touch(p, TouchPhase.Ended) && Release();
		}
		if (c == "drag" && n != null && n.Length == 4)
		{
			Vector2 a = new Vector2(n[0], n[1]);
			Vector2 b = new Vector2(n[2], n[3]);
			if (!Touch(a, TouchPhase.Began))
				return false;
			for (int i = 1; i <= 12; i++)
				if (!Touch(a + (b - a) * (i / 12f), TouchPhase.Moved))
					return false;
			return Touch(b, TouchPhase.Ended) && Release();
		}
		if (c == "click" && w.Length == 2)
		{
			Button b = Clickable(w[1]);
			if (b == null)
				output.WriteLine("cannot click " + w[1] + ": no active object of that name with an enabled Button on the screen");
			else
				b.onClick.Invoke();
			return true;
		}
		if (c == "key" && w.Length == 2 && w[1] == "escape")
		{
			EngineHost.PressKey(KeyCode.Escape);
			return Frame();
		}
		if (c == "pause" && w.Length == 1)
		{
			EngineHost.Pause();
			return true;
		}
		if (c == "quit" && w.Length == 1)
		{
			EngineHost.Quit();
			return false;
		}
		if (c == "screen" && w.Length == 1)
		{
			ScreenPrinter.Print(output);
			return true;
		}
		output.WriteLine("unknown command: " + string.Join(" ", w));
		return true;
	}

	/// <summary>One frame; when the game asked to quit, quits and returns false.</summary>
	static bool Frame()
	{
		EngineHost.Frame();
		if (!EngineHost.QuitRequested)
			return true;
		EngineHost.Quit();
		return false;
	}

	static bool Touch(Vector2 p, TouchPhase phase)
	{
		EngineHost.SetTouch(p, phase, 1);
		return Frame();
	}

	static bool Release()
	{
		EngineHost.ClearTouch();
		return true;
	}

	/// <summary>The enabled Button of the first active object named name on the screen, or null.</summary>
	public static Button Clickable(string name)
	{
		foreach (GameObject go in EngineHost.AllObjects)
		{
			Button b = go.name == name ? ScreenPrinter.OnScreenButton(go) : null;
			if (b != null)
				return b;
		}
		return null;
	}

	/// <summary>The command's arguments as numbers, or null when one is not a number.</summary>
	static float[] Nums(string[] w)
	{
		float[] n = new float[w.Length - 1];
		for (int i = 1; i < w.Length; i++)
			if (!float.TryParse(w[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i - 1]))
				return null;
		return n;
	}
}

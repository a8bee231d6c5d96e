/*
 * The `screen` command: the 320 x 568 screen as text. Each visible sprite is the first character of
 * its sprite's name in an 8 x 12 pixel cell (40 columns, 48 rows, bottom row at screen y 0..12):
 * with that size each of the board's 72 slots (rings at radius 50 + 20k, columns every 30 degrees)
 * has a cell of its own, wherever the board's centre lies. Then the visible texts and the clickable
 * buttons on the screen.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class ScreenPrinter
{
	const int CellW = 8, CellH = 12, Cols = 320 / CellW, Rows = (568 + CellH - 1) / CellH;

	public static void Print(TextWriter output)
	{
		output.WriteLine("== " + EngineHost.ActiveSceneName + " ==");

		char[,] cells = new char[Cols, Rows];
		float[,] depth = new float[Cols, Rows];
		foreach (GameObject go in EngineHost.AllObjects)
		{
			if (!go.activeInHierarchy)
				continue;
			SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
			if (sr != null && sr.enabled)
				Put(cells, depth, go, sr.sprite, sr.color.a);
			Image im = go.GetComponent<Image>();
			if (im != null && im.enabled)
				Put(cells, depth, go, im.sprite, im.color.a);
		}
		string border = "+" + new string('-', Cols) + "+";
		output.WriteLine(border);
		for (int row = Rows - 1; row >= 0; row--)
		{
			char[] line = new char[Cols];
			for (int col = 0; col < Cols; col++)
				line[col] = cells[col, row] == '\0' ? ' ' : cells[col, row];
			output.WriteLine("|" + new string(line) + "|");
		}
		output.WriteLine(border);

		foreach (GameObject go in EngineHost.AllObjects)
		{
			Text t = go.GetComponent<Text>();
			if (t != null && t.enabled && go.activeInHierarchy && !string.IsNullOrEmpty(t.text)
				&& Alpha(go, t.color.a) > 0f && Scaled(go) && Cell(go, out _, out _))
				output.WriteLine("text " + go.name + ": " + t.text.Replace("\r", "").Replace('\n', ' '));
		}
		foreach (GameObject go in EngineHost.AllObjects)
			if (OnScreenButton(go) != null)
				output.WriteLine("button " + go.name);
	}

	/// <summary>go's enabled Button when go is active and on the screen, else null: what is listed and clicked.</summary>
	public static Button OnScreenButton(GameObject go)
	{
		Button b = go.GetComponent<Button>();
		return b != null && b.enabled && go.activeInHierarchy && Cell(go, out _, out _) ? b : null;
	}

	/// <summary>Draws the sprite's first character in go's cell unless a nearer sprite holds it.</summary>
	static void Put(char[,] cells, float[,] depth, GameObject go, Sprite sprite, float alpha)
	{
		int col, row;
		if (sprite == null || Alpha(go, alpha) <= 0f || !Scaled(go) || !Cell(go, out col, out row))
			return;
		float z = go.transform.position.z;
		if (cells[col, row] != '\0' && depth[col, row] < z)
			return;
		cells[col, row] = string.IsNullOrEmpty(sprite.name) ? '?' : sprite.name[0];
		depth[col, row] = z;
	}

	/// <summary>alpha times the alpha of every CanvasGroup on go and above it.</summary>
	static float Alpha(GameObject go, float alpha)
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			CanvasGroup g = t.GetComponent<CanvasGroup>();
			if (g != null)
				alpha *= g.alpha;
		}
		return alpha;
	}

	static bool Scaled(GameObject go)
	{
		Vector3 s = go.transform.lossyScale;
		return Mathf.Abs(s.x) > 1e-6f && Mathf.Abs(s.y) > 1e-6f;
	}

	/// <summary>The cell under go's position (world (0,0) is screen (160,284)); false when off the screen.</summary>
	static bool Cell(GameObject go, out int col, out int row)
	{
		Vector3 p = go.transform.position;
		float x = p.x + 160f, y = p.y + 284f;
		col = (int)System.Math.Floor(x / CellW);
		row = (int)System.Math.Floor(y / CellH);
		return x >= 0f && x < 320f && y >= 0f && y < 568f;
	}
}

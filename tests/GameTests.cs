// scene_game's jobs (J14..J26) and the board rules under them, played through the example host. Each game starts
// from a saved game written under GameManager's own keys, so no random piece decides a test.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
	const string ToGame = "wait 1;click Button_play;wait 1.5;";
	static readonly int[] FirstOfType = { 0, 4, 8, 10, 14, 15, 19, 21, 23, 24, 26, 28 };

	// A Play whose saved game (GameManager.SaveData's keys) holds these pieces (indexes), filled slots and the rest.
	static Play Game(int piece, int next, string filled, int points = 0, int rings = 0, float rotation = 0f)
	{
		Play p = new Play();
		string[] names = filled.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		PlayerPrefsX.SetBool("data_game_running", true);
		PlayerPrefs.SetInt("data_type_piece", Array.FindLastIndex(FirstOfType, f => f <= piece));
		PlayerPrefs.SetInt("data_index_piece", piece);
		PlayerPrefs.SetInt("data_type_next", Array.FindLastIndex(FirstOfType, f => f <= next));
		PlayerPrefs.SetInt("data_index_next", next);
		PlayerPrefsX.SetStringArray("data_filled_names", names);
		PlayerPrefsX.SetColorArray("data_filled_colors", names.Select(n => Color.white).ToArray());
		SecurePlayerPrefs.SetInt("data_points", points, "DATA_POINTS_KEY_PLACEHOLDER");
		SecurePlayerPrefs.SetInt("data_rings", rings, "DATA_RINGS_KEY_PLACEHOLDER");
		PlayerPrefsX.SetVector3("data_gridRotation", new Vector3(0f, 0f, rotation));
		PlayerPrefs.Save();
		return p;
	}

	static string AllBut(string holes) => string.Join(" ", Enumerable.Range(0, 72).Select(s => "" + s / 12 + s % 12).Where(s => !holes.Split(' ').Contains(s)));

	// The rings, each full but for column 0.
	static string FullBut0(string rings) => string.Join(" ", rings.Split(' ').SelectMany(r => Enumerable.Range(1, 11).Select(i => r + i)));

	// Drags the piece up from the centre until its element 0 lies over ring r.
	static string Drop(int r) => "drag 160 284 160 " + (294 + 20 * r) + ";wait 1.5;";

	static string Last(string output) => output.Substring(output.LastIndexOf("== "));

	static string[] Screens(string output) => output.Split("== ").Skip(1).Select(x => "== " + x).ToArray();

	// The last screen's cell (col, row), row 0 at the bottom.
	static char Cell(string output, int col, int row) => Last(output).Split('\n')[49 - row][1 + col];

	// The piece ('p') at the centre, or the next one ('n') above the board: 'x' where element i (row i/3, column i%3) shows.
	static string Cells(string output, char sprite, int row, params int[] cols) =>
		string.Concat(Enumerable.Range(0, 9).Select(i => Cell(output, cols[i % 3], row + i / 3) == sprite ? 'x' : '.'));

	static string Shape(string output) => Cells(output, 'p', 22, 18, 20, 21);

	static string Next(string output) => Cells(output, 'n', 40, 19, 20, 21);

	static string Layout(int index) => string.Concat(Enumerable.Range(0, 9).Select(e => Constants.list_list_indexActive[index].Contains(e) ? 'x' : '.'));

	// The slots the last screen shows filled ('#'), "<ring><col>" each, placed as Row.CreateRow does and turned with the grid.
	static string Filled(string output, float rotation = 0f)
	{
		float c = (float)Math.Cos(rotation * Mathf.Deg2Rad), sn = (float)Math.Sin(rotation * Mathf.Deg2Rad);
		return string.Join(" ", Enumerable.Range(0, 72).Where(s =>
		{
			float r = 50 + 20 * (s / 12), a = 30 * (s % 12), y = r * Mathf.Sin((90 - a) * Mathf.PI / 180), x = r * Mathf.Sin(a * Mathf.PI / 180);
			return Cell(output, (int)Math.Floor((x * c - y * sn + 160f) / 8), (int)Math.Floor((x * sn + y * c + 284f) / 12)) == '#';
		}).Select(s => "" + s / 12 + s % 12));
	}

	static string Text(string output, string name) =>
		Last(output).Split('\n').Where(l => l.StartsWith("text " + name + ": ")).Select(l => l.Substring(name.Length + 7).TrimEnd('\r')).FirstOrDefault();

	[Theory]
	[InlineData(0, 4), InlineData(4, 4), InlineData(8, 2), InlineData(10, 4), InlineData(14, 1), InlineData(15, 4)]
	[InlineData(19, 2), InlineData(21, 2), InlineData(23, 1), InlineData(24, 2), InlineData(26, 2)]
	public void J14_Tapping_the_piece_turns_it_through_its_types_orientations(int first, int count)
	{
		using Play p = Game(first, 14, "");
		string[] s = Screens(p.Run(ToGame + string.Concat(Enumerable.Repeat("tap 160 284;wait 0.3;screen;", count + 1))));
		for (int t = 1; t <= count + 1; t++)
			Assert.Equal(Layout(first + t % count), Shape(s[t - 1]));
	}

	// The fit rule (NineXNineGrid): a drop fills the slots under the active elements, or none when one is filled and
	// the piece goes back to the centre. Element 0 over ring `ring`, the grid turned by rotation.
	[Theory]
	[InlineData(0, 0f, "", 0, "01 011 10 20", 4)] // matrix at column 11: wraps to 0 and 1
	[InlineData(0, 330f, "", 0, "00 010 111 211", 4)] // matrix at column 10: wraps to 0
	[InlineData(8, 0f, "", 3, "40 41 411", 3)] // ring 4 matrix (6 slots)
	[InlineData(8, 0f, "", 4, "50 51 511", 3)] // ring 5 matrix (3 slots)
	[InlineData(14, 0f, "", 4, "50", 1)]
	[InlineData(26, 0f, "", 4, "51 511", 2)]
	[InlineData(0, 0f, "10", 0, "10", 0)] // a filled slot refuses
	[InlineData(8, 0f, "51", 4, "51", 0)]
	public void J15_Dropping_the_piece_fills_the_slots_under_it_or_returns_it(int piece, float rotation, string filled, int ring, string after, int points)
	{
		using Play p = Game(piece, 14, filled, 0, 0, rotation);
		string o = p.Run(ToGame + Drop(ring) + "screen");
		Assert.Equal(after, Filled(o, rotation));
		Assert.Equal(points.ToString(), Text(o, "Text_points"));
		Assert.Equal(Layout(points > 0 ? 14 : piece), Shape(o));
	}

	// Two drops of the vertical 3 (piece 9, rings r..r+2 of column 0), on rings 0 and 3, the given rings full but for column 0.
	[Theory]
	[InlineData("0", 1, "", 18, "10 20 30 40 50")] // +3 +12, then +3
	[InlineData("0 1", 2, "Text_combo", 54, "20 30 40 50")] // +3 +24 +24, then +3
	[InlineData("0 1 2", 3, "Text_superCombo", 114, "30 40 50")] // +3 +36 +72, then +3
	[InlineData("0 1 3 4", 4, "Text_combo", 102, "20 50")] // a combo each time
	public void J16_Full_rings_clear_and_combos_score(string rings, int cleared, string combo, int points, string left)
	{
		using Play p = Game(9, 9, FullBut0(rings));
		string o = p.Run(ToGame + "drag 160 284 160 294;wait 0.2;screen;wait 1.5;" + Drop(3) + "screen");
		Assert.Equal(combo, string.Concat(new[] { "Text_combo", "Text_superCombo" }.Where(t => Text(Screens(o)[0], t) != null)));
		Assert.Equal(points.ToString(), Text(o, "Text_points"));
		Assert.Equal(left, Filled(o));
		// The game's ring count shows only at game over: read it from the Rings.
		Assert.Equal(cleared, GameObject.Find("Rings").GetComponent<Rings>().Rings_current);
	}

	[Fact]
	public void J17_Dragging_on_the_grid_turns_it_to_a_30_degree_step()
	{
		using Play p = Game(0, 14, "53");
		// From 0 to 40 degrees around the centre, then a drop: the top column is now 1.
		string o = p.Run(ToGame + "drag 260 284 236.6 348.3;wait 1;screen;" + Drop(0) + "screen");
		Assert.Equal("53", Filled(Screens(o)[0], 30f));
		Assert.Equal("00 02 11 21 53", Filled(o, 30f));
	}

	[Fact]
	public void J18_The_next_piece_shows_and_fits_while_the_level_helps()
	{
		// Holes: 10 for the single (14); 33 and 53 for the next (27); the rest lone, so only the single fits them.
		using Play p = Game(14, 27, AllBut("03 10 16 29 33 46 53"));
		string o = p.Run(ToGame + "screen;" + Drop(0) + "screen");
		Assert.Equal(Layout(27), Next(Screens(o)[0]));
		Assert.Equal(Layout(27), Shape(o));
		Assert.Equal(Layout(14), Next(o));
	}

	[Fact]
	public void J19_Swap_shows_the_alternatives_that_fit_and_costs_250()
	{
		// Holes 00 10 20 take the vertical 3 (9), 27 and 14, the others only 14.
		using Play p = Game(9, 14, AllBut("00 10 20 36 43 59"));
		SecurePlayerPrefs.SetInt("startCoins", 1, "START_COINS_KEY_PLACEHOLDER");
		SecurePlayerPrefs.SetInt("money", 260, "MONEY_KEY_PLACEHOLDER");
		PlayerPrefs.Save();
		// Alternative k at screen (64 + 64 (k % 4), 364 - 80 (k / 4)): a tap on 0 (does not fit) is refused, on 4 (14) taken.
		string[] s = Screens(p.Run(ToGame + "click Button_trash;wait 0.5;screen;tap 64 364;wait 0.5;screen;tap 64 284;wait 1;screen;click Button_trash;wait 0.5;screen"));
		Assert.Equal('a', Cell(s[0], 8, 23));
		Assert.Equal('a', Cell(s[1], 8, 23));
		Assert.Equal("260", Text(s[1], "Text_coins"));
		Assert.NotEqual('a', Cell(s[2], 8, 23));
		Assert.Equal(Layout(14), Shape(s[2]));
		Assert.Equal("10", Text(s[2], "Text_coins"));
		Assert.Equal("STORE", Text(s[3], "Text_dialogStore_title"));
	}

	[Fact]
	public void J20_Finder_bounces_the_slots_that_fit_and_a_hand_points_to_it()
	{
		using Play p = Game(0, 14, "");
		PlayerPrefs.SetInt("handFinderTimes", 2);
		PlayerPrefs.Save();
		string o = p.Run(ToGame + "click Button_finder;wait 0.5;screen;wait 9;screen");
		Assert.Equal("975", Text(Screens(o)[0], "Text_coins"));
		Assert.Equal('h', Cell(o, 35, 3));
		// The bounce is a scale tween, which the text screen does not draw: read the slots' state.
		Assert.Equal("00 02 11 21", string.Join(" ", GameObject.Find("Grid").GetComponent<Grid>().List_grid.Where(g => g.GetComponent<Slot>().isBouncing).Select(g => g.name).OrderBy(n => n)));
		// The third hand was the last.
		Assert.NotEqual('h', Cell(p.Run(ToGame + "wait 11;screen"), 35, 3));
		// With fewer than 25 coins the finder neither bounces nor charges: the store opens, as for the swap.
		using Play q = Game(0, 14, "");
		SecurePlayerPrefs.SetInt("startCoins", 1, "START_COINS_KEY_PLACEHOLDER");
		SecurePlayerPrefs.SetInt("money", 10, "MONEY_KEY_PLACEHOLDER");
		PlayerPrefs.Save();
		o = q.Run(ToGame + "click Button_finder;wait 0.5;screen");
		Assert.Equal("STORE", Text(o, "Text_dialogStore_title"));
		Assert.Equal(10, SecurePlayerPrefs.GetInt("money", "MONEY_KEY_PLACEHOLDER"));
		Assert.DoesNotContain(GameObject.Find("Grid").GetComponent<Grid>().List_grid, g => g.GetComponent<Slot>().isBouncing);
	}

	// A drop is a move: the hand waits 10 s from it (Piece.GenerateAllElements sets timerSamePiece back to 0).
	[Fact]
	public void Finder_hand_waits_10_s_from_the_last_move()
	{
		using Play p = Game(0, 14, "");
		Assert.NotEqual('h', Cell(p.Run(ToGame + "wait 5;" + Drop(0) + "wait 3;screen"), 35, 3));
	}

	// The single (14) drops into 10; then the next (27) fits nowhere, in neither orientation.
	static Play GameOverBoard()
	{
		Play p = Game(14, 27, AllBut("06 10 13 29 36 40 59"), 40, 2);
		SecurePlayerPrefs.SetInt("totalRings", 9, "TOTAL_RINGS_KEY_PLACEHOLDER");
		PlayerPrefs.Save();
		return p;
	}

	[Fact]
	public void J21_Game_over_shows_the_summary_and_saves_the_results()
	{
		using Play p = GameOverBoard();
		string o = p.Run(ToGame + "drag 160 284 160 294;wait 1;screen;wait 3.5;click Button_pause;wait 0.5;screen");
		// The board fades out first, the summary comes in after it.
		Assert.Equal("41", Text(Screens(o)[0], "Text_points"));
		Assert.Null(Text(Screens(o)[0], "Text_gameOver"));
		Assert.Equal("NEW BEST SCORE!", Text(o, "Text_gameOver"));
		// The gameplay buttons have slid off the screen: not listed, not clickable.
		Assert.Contains("cannot click Button_pause", o);
		Assert.DoesNotContain("button Button_pause", Last(o));
		Assert.Equal("41", Text(o, "Text_score"));
		Assert.Equal("2", Text(o, "Text_rings"));
		Assert.Equal("20", Text(o, "Text_coinsEarned"));
		Assert.Equal("+250", Text(o, "Text_levelCoins"));   // 9 + 2 rings reach level 2 (10)
		// What the game saved, and the board's fading (alpha the text screen does not show).
		Assert.Equal(41, SecurePlayerPrefs.GetInt("topScore", "TOP_SCORE_KEY_PLACEHOLDER"));
		Assert.Equal(11, SecurePlayerPrefs.GetInt("totalRings", "TOTAL_RINGS_KEY_PLACEHOLDER"));
		Assert.Equal(1270, SecurePlayerPrefs.GetInt("money", "MONEY_KEY_PLACEHOLDER"));
		Assert.True(GameObject.Find("Grid").GetComponent<SpriteRenderer>().color.a < 1f);
	}

	[Theory]
	[InlineData("Button_newGame", "scene_game", "Text_points", "0")]
	[InlineData("Button_mainMenu", "scene_main", "Text_coins", "1570")]
	public void J22_Game_over_buttons(string button, string scene, string text, string value)
	{
		using Play p = GameOverBoard();
		string o = p.Run(ToGame + Drop(0) + "wait 3;click Button_doubleCoins;wait 1;screen;click Button_closeLevelUp;wait 1;"
			+ "click Button_rewarded50;wait 1;screen;click Button_share;click Button_leaderboard;click Button_achievements;click " + button + ";wait 1.5;screen");
		string[] s = Screens(o);
		Assert.Equal("+500", Text(s[0], "Text_levelCoins"));
		Assert.Equal("Coins doubled!", Text(s[0], "Text_rewardDouble"));
		Assert.Equal("570", Text(s[1], "Text_coinsEarned"));   // 2 rings, 500 for the level, 50 for the video
		Assert.Contains("share: #dropa! 41 points http://share.example/dropa", o);
		Assert.Matches("leaderboard: .* 41", o);
		Assert.Contains("achievements: ", o);
		Assert.StartsWith("== " + scene + " ==", s[2]);
		Assert.Equal(value, Text(s[2], text));
	}

	[Theory]
	[InlineData("key escape", "Button_continue", "scene_game", "10 20")]
	[InlineData("click Button_pause", "Button_newGame_pause", "scene_game", "")]
	[InlineData("key escape", "Button_mainMenu_pause", "scene_main", null)]
	public void J23_Pause_dialog_continues_starts_anew_or_leaves(string open, string button, string scene, string left)
	{
		using Play p = Game(0, 14, "10 20");
		string o = p.Run(ToGame + open + ";wait 0.5;screen;click " + button + ";wait 1.5;screen");
		Assert.Equal("PAUSE", Text(Screens(o)[0], "Text_dialogPause_title"));
		Assert.StartsWith("== " + scene + " ==", Last(o));
		Assert.Null(Text(o, "Text_dialogPause_title"));
		if (left != null)
			Assert.Equal(left, Filled(o));
	}

	[Fact]
	public void J24_Leaving_mid_game_saves_it_and_the_next_play_resumes_it()
	{
		using Play p = Game(0, 9, "00 02 03 04 05 06 07 08 09 010", 5);
		// Piece 0 completes ring 0 (+4 +12); then the grid turns to 30 degrees and the app leaves the screen.
		string o = p.Run(ToGame + Drop(0) + "drag 260 284 236.6 348.3;wait 1;screen;pause");
		Assert.Equal("10 20", Filled(o, 30f));
		Assert.Equal("21", Text(o, "Text_points"));
		string r = p.Run(ToGame + "screen");
		Assert.Equal("10 20", Filled(r, 30f));
		Assert.Equal("21", Text(r, "Text_points"));
		Assert.Equal(Layout(9), Shape(r));
		Assert.Equal(Next(o), Next(r));
		// The game's ring count shows only at game over: read it from the Rings.
		Assert.Equal(1, GameObject.Find("Rings").GetComponent<Rings>().Rings_current);
	}

	[Fact]
	public void A_finished_game_is_not_resumed()
	{
		using Play p = GameOverBoard();
		// quit passes through pause, as on Android.
		p.Run(ToGame + Drop(0) + "wait 3;quit");
		string o = p.Run(ToGame + "screen");
		Assert.Equal("", Filled(o));
		Assert.Equal("0", Text(o, "Text_points"));
	}

	// At the start the piece (27) does not fit: the game ends only when its other orientation (26) fits nowhere either.
	[Theory]
	[InlineData("06 13 29 36 40 59", "GAME OVER")]
	[InlineData("06 08 13 29 36 40 59", null)]
	public void Game_over_only_when_no_orientation_fits(string holes, string label)
	{
		using Play p = Game(27, 14, AllBut(holes));
		Assert.Equal(label, Text(p.Run(ToGame + "wait 3;screen"), "Text_gameOver"));
	}

	[Fact]
	public void J25_Tutorial_steps_to_the_completion_dialog_then_the_menu()
	{
		using Play p = new Play(false);
		// Tap the piece, drop it, turn the grid, drop the next, open the swap, choose the single (alternative 4).
		string[] s = Screens(p.Run("wait 2;screen;tap 160 284;wait 1;screen;" + Drop(0) + "screen;drag 260 284 236.6 348.3;wait 1.5;screen;" + Drop(0)
			+ "screen;click Button_trash;wait 1;screen;tap 64 284;wait 1.9;screen;wait 0.3;screen;wait 1.5;screen;click Button_gotIt;wait 1;screen"));
		string[] messages = { "Tap the piece to rotate it", "Drag the piece onto the grid", "Drag on the grid to rotate it",
			"Drop the piece to complete the ring", "Tap the trash to swap the piece", "Choose a new piece" };
		for (int i = 0; i < 6; i++)
		{
			Assert.Equal(messages[i], Text(s[i], "Text_tutorial"));
			Assert.Equal('h', i < 5 ? Cell(s[i], 23, 21) : Cell(s[i], 26, 22));
		}
		string done = "Well done! You are ready to play.";
		Assert.StartsWith(Text(s[6], "title"), done);
		Assert.NotEqual(done, Text(s[6], "title"));
		Assert.Equal(done, Text(s[7], "title"));
		Assert.Contains("button Button_gotIt", s[8]);
		Assert.StartsWith("== scene_main ==", s[9]);
		Assert.StartsWith("== scene_main ==", p.Run("wait 1;screen"));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void J26_Game_events_sound_unless_sound_is_off(bool mute)
	{
		using Play p = Game(9, 14, FullBut0("0"));
		PlayerPrefsX.SetBool("isMute", mute);
		PlayerPrefs.Save();
		p.Run(ToGame + "tap 160 284;wait 0.3;tap 160 284;wait 0.3;" + Drop(0) + "click Button_pause;wait 1");
		foreach (string clip in new[] { "sfx_rotatePiece", "sfx_piece_dropped", "sfx_ringCleared", "sfx_button" })
			Assert.Equal(!mute, p.Log.Contains("audio: " + clip));
		Assert.Equal(!mute, p.Log.Contains("audio: sfx_"));
	}
}

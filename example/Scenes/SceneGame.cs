/*
 * scene_game: the board in the middle (the grid of six rings that turns, the piece at its centre that
 * is dragged up onto it), score, coins and the next piece above, the trash, finder and pause buttons
 * below; the swap dialog over the board, the game-over summary that slides in, and the pause, store,
 * level-up and tutorial dialogs. Geometry as DESIGN.md's "The board": ring k at radius 50 + 20k.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class SceneGame
{
	public static void Build()
	{
		// First, so that its Awake (ObjectsHandler.objects) comes before every other script's.
		ObjectsHandler oh = Make.Obj("ObjectsHandler").AddComponent<ObjectsHandler>();

		Camera camera = Make.Camera();
		GameObject cam = camera.gameObject;

		// The grid: Row.Start makes each ring's 12 slots; then NineXNineGrids anchors the matrices.
		GameObject grid = Make.Spr("Grid", null, "+board").gameObject;
		AudioSource bounce = grid.AddComponent<AudioSource>();
		bounce.clip = Resources.Load<AudioClip>("Sounds/sfx_tool_finder_loop");
		bounce.loop = true;
		bounce.playOnAwake = false;
		Grid g = grid.AddComponent<Grid>();
		g.rows = new GameObject[6];
		g.sprites_rings = new Sprite[6];
		for (int r = 0; r < 6; r++)
		{
			g.rows[r] = Make.Obj("Row_" + r, grid);
			g.rows[r].AddComponent<Row>().rowNumber = r;
			g.sprites_rings[r] = Make.Sprite("-arc_ring" + r);
		}
		grid.AddComponent<RotateGrid>().myCam = camera;
		grid.AddComponent<NineXNineGrids>();
		CircleCollider2D gridCollider = Make.Circle(grid, 160f);

		GameObject columns = Make.Obj("Columns");
		for (int i = 0; i < 12; i++)
			Make.Obj("col_ (" + i + ")", columns).AddComponent<Column>().colNumber = i;

		// The top column, where the piece drops: the slots of column 0 (radius 50 to 150 on x = 0) lie within
		// 50 of (0, 100), those of columns 1 and 11 farther than 50.1, so 46.06 + a slot's 4 takes just column 0.
		GameObject zone = Make.Obj("SlotsPlacebleZone", null, 0f, 100f);
		zone.AddComponent<SlotsPlacebleZoneHandler>();
		CircleCollider2D zoneCollider = Make.Circle(zone, 46.06f, true);

		// At the grid's top edge: the outer ring's top slot passes it at each 30-degree step.
		GameObject tic = Make.Obj("TicCollider", null, 0f, 150f);
		tic.AddComponent<TicCollider>();
		Make.Circle(tic, 3f, true);

		// The piece: tapped at the centre (its collider is nearer than the grid's), dragged up. Its trigger
		// follows the element that leads the drop (Piece.UpgradeColliderPosition).
		GameObject piece = Make.Obj("Piece", null, 0f, 0f, -1f);
		Piece p = piece.AddComponent<Piece>();
		CircleCollider2D pieceCollider = Make.Circle(piece, 30f);
		GameObject elements = Make.Obj("elements", piece, 0f, 0f, -1f);
		elements.AddComponent<AnimationElement>();
		GameObject pieceTrigger = Make.Obj("collider", elements, 0f, 0f, -1f);
		pieceTrigger.AddComponent<PieceColliderHandler>().piece = piece;
		Make.Circle(pieceTrigger, 2f, true).enabled = false;
		p.grid = grid;
		p.elements = elements;
		p.boundY = 110f;

		GameObject canvas = Make.Obj("Canvas");
		canvas.AddComponent<Canvas>();
		canvas.AddComponent<CanvasGroup>().alpha = 1f;

		GameObject bgGO = Make.RectObj("Background", canvas, 0f, 0f, 50f);
		bgGO.AddComponent<Image>().sprite = Make.Sprite("background");
		bgGO.AddComponent<BGResizer>();

		// What slides in at the start and out at game over: score, coins, next piece, buttons.
		GameObject play = Make.Obj("Container_GamePlay", canvas);
		Anim_Canvas_GamePlay acp = play.AddComponent<Anim_Canvas_GamePlay>();
		acp.time_anim = 0.5f;
		acp.board = grid;
		acp.piece = piece;

		GameObject points = Make.Obj("Points", play, -60f, 262f);
		points.AddComponent<Points>();
		Text pointsTxt = Make.Txt("Text_points", points, "0", -60f, 262f);

		Image ringsImg = Make.Img("Rings", play, "coin", 80f, 262f);
		GameObject rings = ringsImg.gameObject;
		Make.Anim(rings, 0.5f, "DeactiveAnimator");
		rings.AddComponent<Rings>();
		Text coinsTxt = Make.Txt("Text_coins", rings, string.Empty, 110f, 262f);

		// The next piece: element i in row i/3 from the bottom, column i%3 from the left, one screen cell
		// each. Made before NextPiece1, so that their Start (which empties them) comes before its first piece.
		GameObject[] nextElements = new GameObject[9];
		for (int i = 0; i < 9; i++)
		{
			Image im = Make.Img("next_" + i, null, "next", -4f + 8f * (i % 3), 204f + 12f * (i / 3));
			im.gameObject.AddComponent<NewPieceSingleElement>()._image = im;
			nextElements[i] = im.gameObject;
		}
		GameObject next = Make.Obj("NextPiece", play, 4f, 216f);
		foreach (GameObject e in nextElements)
			e.transform.SetParent(next.transform, true);
		Image beam = Make.Img("ufoBeam", next, "beam", 4f, 188f);
		beam.gameObject.AddComponent<UfoBeam>().nextPieceGO = next;
		NextPiece1 np = next.AddComponent<NextPiece1>();
		np.list_elements.AddRange(nextElements);
		np.ufoBeam = beam;
		p.NextPiece = next;
		acp.placeHolders = next;

		GameObject combo = Make.Obj("Combo", play);
		combo.AddComponent<Combo_Handler>();
		ComboText("Text_combo", combo, "COMBO +24");
		ComboText("Text_superCombo", combo, "SUPER COMBO +72");

		Button pauseBt = Make.Btn("Button_pause", play, "pause", -135f, 262f, null);
		pauseBt.gameObject.AddComponent<HideHandler>();
		Button trash = Make.Btn("Button_trash", play, "trash", -100f, -215f, null);
		Button finder = Make.Btn("Button_finder", play, "finder", 100f, -215f, g.StartBounce);
		finder.gameObject.AddComponent<HideHandler>();
		GameObject handFind = Make.Img("handFind", play, "hand", 120f, -240f).gameObject;
		handFind.SetActive(false);

		// The swap dialog: the 11 alternatives over the board, nearer than the piece so a tap picks one.
		// Built at scale one, then shrunk to nothing (ChangeContainer scales it in).
		GameObject swap = Make.Obj("ChangeContainer", canvas, 0f, 0f, -3f);
		ChangeContainer cc = swap.AddComponent<ChangeContainer>();
		cc.canvas = swap.AddComponent<Canvas>();
		cc.bt = trash;
		trash.onClick.AddListener(cc.ClickButton);
		cc.panel = Make.Img("Panel_swap", swap, "window", 0f, 0f, -2.5f).gameObject;
		cc.panel.SetActive(false);
		for (int k = 0; k < 11; k++)
		{
			float x = -96f + 64f * (k % 4), y = 80f - 80f * (k / 4);
			GameObject alt = Make.Obj("ChangePiece_" + k, swap, x, y, -3f);
			ChangePiece chp = alt.AddComponent<ChangePiece>();
			chp.element_index = k;
			Make.Circle(alt, 28f);
			for (int i = 0; i < 9; i++)
			{
				GameObject e = Make.Img("alt_" + i, alt, "alt", x - 8f + 8f * (i % 3), y - 12f + 12f * (i / 3), -3f).gameObject;
				e.SetActive(false);
				chp.elements.Add(e);
			}
			cc.piecesAlternative.Add(alt);
		}
		cc.hand = Make.Img("hand_swap", swap, "hand", 50f, -20f, -3f).gameObject;
		cc.hand.SetActive(false);
		GameObject closeSwap = Make.Img("closeSwap", swap, "x_close", 120f, 150f, -3f).gameObject;
		closeSwap.AddComponent<closeSwapDialog>();
		Make.Circle(closeSwap, 15f);
		swap.transform.localScale = Vector3.zero;

		// After ChangeContainer, whose Update enables the trash whenever the piece can change: in the
		// tutorial this one's Update, later in the frame, keeps it off until its step.
		GameObject handlers = Make.Obj("Buttons_Handler_game");
		Buttons_Handler_game bh = handlers.AddComponent<Buttons_Handler_game>();
		bh.pause = pauseBt;
		bh.garbage = trash;
		bh.finder = finder;
		pauseBt.onClick.AddListener(bh.Click_Pause);

		// The game-over summary: off the screen (Anim_Canvas_GameOver moves it out) until the game ends.
		GameObject over = Make.Obj("Container_GameOver", canvas);
		Anim_Canvas_GameOver aco = over.AddComponent<Anim_Canvas_GameOver>();
		aco.panel = Make.Img("Panel_gameOver", over, "window", 0f, 0f).gameObject;
		Make.Txt("Text_gameOver", over, string.Empty, 0f, 230f).gameObject.AddComponent<Text_GameOver>();
		GameOver_score gs = Make.Obj("GameOver_score", over, 0f, 195f).AddComponent<GameOver_score>();
		gs.label = Make.Txt("Text_scoreLabel", gs.gameObject, string.Empty, -60f, 195f);
		gs.txt_value = Make.Txt("Text_score", gs.gameObject, "0", 60f, 195f);
		GameOver_rings gr = Make.Obj("GameOver_rings", over, 0f, 165f).AddComponent<GameOver_rings>();
		gr.label = Make.Txt("Text_ringsLabel", gr.gameObject, string.Empty, -60f, 165f);
		gr.txt_value = Make.Txt("Text_rings", gr.gameObject, "0", 60f, 165f);

		GameObject level = Make.Level(over, 90f).gameObject;
		level.GetComponent<Level>().canUpdateLevel = true;
		level.SetActive(false);
		acp.level = level;
		aco.level = level;

		GameObject coins = Make.Obj("Container_Coins", over, 0f, 135f);
		Make.Anim(coins, 0.5f, "StopAnimation", false);
		GameOver_coins gc = coins.AddComponent<GameOver_coins>();
		gc.label = Make.Txt("Text_coinsLabel", coins, string.Empty, -60f, 135f);
		gc.txt_value = Make.Txt("Text_coinsEarned", coins, "0", 60f, 135f);
		gc.level = level;

		Button ach = Make.Btn("Button_achievements", over, "achievements", 45f, -160f, bh.Click_ach);
		aco.buttons = new Button[] {
			Make.Btn("Button_newGame", over, "new_game", 0f, -40f, aco.Click_NewGame),
			Make.Btn("Button_mainMenu", over, "main_menu", -90f, -100f, bh.BackToMain),
			Make.Btn("Button_share", over, "share", 0f, -100f, bh.Click_SHARE),
			Make.Btn("Button_shop", over, "shop", 90f, -100f, bh.Click_shop),
			Make.Btn("Button_leaderboard", over, "leaderboard", -45f, -160f, bh.Click_gameCenter),
			ach
		};
		for (int i = 0; i < aco.buttons.Length; i++)
			aco.buttons[i].gameObject.AddComponent<Scale>().time_delay = 0.1f * i;
		GameObject rewarded50 = Make.Btn("Button_rewarded50", over, "video_50", 0f, -220f, bh.Click_RWD50).gameObject;
		rewarded50.SetActive(false);
		aco.piece = piece;
		aco.placeHolders = next;
		Make.SetZ(over.transform, -2f);

		// The dialogs, over everything: each comes in from below (Dialog_Animation moves it to (0, 0, -1)).
		GameObject dialogs = Make.Obj("Canvas_dialogs");
		dialogs.AddComponent<Canvas>();

		Dialog_Animation pause = Dialog("dialogPause", dialogs, "PAUSE");
		pause.buttons.Add(Make.Btn("Button_continue", pause.gameObject, "continue", 0f, 60f, pause.Click_Close));
		pause.buttons.Add(Make.Btn("Button_newGame_pause", pause.gameObject, "new_game", 0f, 0f, bh.Click_NewGame));
		pause.buttons.Add(Make.Btn("Button_mainMenu_pause", pause.gameObject, "main_menu", 0f, -60f, bh.Click_Main));
		Hide(pause);

		Dialog_Animation store = Dialog("dialogStore", dialogs, "STORE");
		for (int i = 0; i < 6; i++)
		{
			float y = 150f - 60f * i;
			Button b = Make.Btn("Button_item_" + (i + 1), store.gameObject, "coins", -60f, y, null);
			Text_Store_item item = Make.Txt("Text_price_" + (i + 1), b.gameObject, string.Empty, 60f, y).gameObject.AddComponent<Text_Store_item>();
			item.item_index = i;
			b.onClick.AddListener(item.Cliked);
			store.buttons.Add(b);
		}
		store.buttons.Add(Make.Btn("Button_closeStore", store.gameObject, "close", 130f, 220f, store.Click_Close));
		Hide(store);

		// Opened by Level at game over; on closing, Container_Coins adds the level's coins.
		Dialog_Animation levelUp = Dialog("dialogLevelup", dialogs, "LEVEL UP");
		GameObject lu = levelUp.gameObject;
		Make.Txt("Text_newLevel", lu, string.Empty, 0f, 160f).gameObject.AddComponent<NewLevelTextHandler>().level = level;
		Make.Txt("Text_levelCoins", lu, string.Empty, 0f, 120f).gameObject.AddComponent<NewLevelsCoins>().level = level;
		// MoveShip's end (localPosition zero) is its dock.
		GameObject ship = Make.Img("ship", Make.Obj("ship_dock", lu, 0f, 40f), "ship", -100f, 40f).gameObject;
		Make.Anim(ship, 1f, "SetFinalPos");
		ship.AddComponent<MoveShip>();
		GameObject doubleGO = Make.Obj("Reward_double", lu, 0f, -80f);
		Reward_DoubleEarned rw = doubleGO.AddComponent<Reward_DoubleEarned>();
		Button doubleBt = Make.Btn("Button_doubleCoins", doubleGO, "video", 0f, -80f, rw.clickButton);
		rw.buttonRW = doubleBt.gameObject;
		rw.bt_Text = Make.Txt("Text_doubleCoins", doubleBt.gameObject, string.Empty, 0f, -100f);
		rw.text_earned = Make.Txt("Text_rewardDouble", doubleGO, string.Empty, 0f, -130f);
		rw.textGO = rw.text_earned.gameObject;
		rw.textGO.transform.localScale = Vector3.zero;
		rw.level = level;
		levelUp.buttons.Add(Make.Btn("Button_closeLevelUp", lu, "close", 130f, 220f, levelUp.Click_Close));
		Hide(levelUp);

		// The tutorial's end: the video plays, then the typed title, then the button back to the menu.
		Dialog_Animation tutEnd = Dialog("dialogTut", dialogs, null);
		GameObject title = Make.Txt("title", tutEnd.gameObject, string.Empty, 0f, 120f).gameObject;
		title.AddComponent<TypeWriter>().charsPerUpdate = 3;
		title.SetActive(false);
		GameObject video = Make.Img("video", tutEnd.gameObject, "video", 0f, 20f).gameObject;
		Make.Anim(video, 1.5f, "AnimationFinish");
		video.AddComponent<VideoAnimatorHandler>().txtGO = title;
		Button gotIt = Make.Btn("Button_gotIt", tutEnd.gameObject, "ok", 0f, -120f, tutEnd.CloseTutorial);
		gotIt.gameObject.SetActive(false);
		tutEnd.buttons.Add(gotIt);
		Hide(tutEnd);

		// Made after Points and Rings, so that it hides their texts after their Start.
		GameObject tut = Make.Obj("Tutorial", canvas);
		TutorialHandler th = tut.AddComponent<TutorialHandler>();
		th.messageTXT = Make.Txt("Text_tutorial", tut, string.Empty, 0f, -255f);
		th.hide_texts = new Text[] { pointsTxt, coinsTxt };
		th.hide_images = new Image[] { ringsImg };
		th.dialog_tutorial = tutEnd.gameObject;
		GameObject hand = Make.Img("tutorialHand_OUT", tut, "hand", 25f, -25f, -2f).gameObject;
		Make.Anim(hand);
		hand.AddComponent<HandOut_Handler>();
		hand.SetActive(false);
		tut.AddComponent<AnimationHandStatus>().hand = hand;

		oh.Camera_main = cam;
		oh.ChangeContainer = swap;
		oh.Grid = grid;
		oh.Piece = piece;
		oh.Points = points;
		oh.Rings = rings;
		oh.comboGO = combo;
		oh.dialogStore = store.gameObject;
		oh.dialogTut = tutEnd.gameObject;
		oh.dialog_LevelUP = levelUp.gameObject;
		oh.dialog_Pause = pause.gameObject;
		oh.google_Ach = ach.gameObject;
		oh.handFind = handFind;
		oh.nextPieceGO = next;
		oh.rewarded50 = rewarded50;
		oh.tutorialHand_OUT = hand;
		oh.tutorial_dialogBT = gotIt.gameObject;
		oh.collider_grid = gridCollider;
		oh.collider_piece = pieceCollider;
		oh.collider_grid_space = zoneCollider;
		oh.sprite_dot = Make.Sprite("#_filled");
	}

	/// <summary>A combo text: Combo_Handler hides it at start and shows it for one clip (Anim_Combo ends it).</summary>
	static void ComboText(string name, GameObject parent, string text)
	{
		GameObject go = Make.Txt(name, parent, text, 0f, -175f).gameObject;
		Make.Anim(go, 1f, "Finish", false);
		go.AddComponent<Anim_Combo>().enabled = false;
	}

	/// <summary>A dialog built at the screen's centre with its panel (hidden until the dialog shows).</summary>
	static Dialog_Animation Dialog(string name, GameObject parent, string title)
	{
		GameObject d = Make.Obj(name, parent, 0f, 0f, -1f);
		Dialog_Animation da = d.AddComponent<Dialog_Animation>();
		da.panel = Make.Img("Panel_" + name, d, "window", 0f, 0f).gameObject;
		da.panel.SetActive(false);
		if (title != null)
			Make.Txt("Text_" + name + "_title", d, title, 0f, 200f);
		return da;
	}

	/// <summary>Puts the dialog's content in front of the board and the dialog itself below the screen, inactive.</summary>
	static void Hide(Dialog_Animation da)
	{
		foreach (Transform c in da.transform)
			Make.SetZ(c, -4f);
		da.transform.position = new Vector3(0f, -600f, -1f);
		da.gameObject.SetActive(false);
	}
}

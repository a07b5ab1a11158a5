using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BoardTests : SceneTest
{
	private static Color Grey(float v)
	{
		return new Color(v, v, v, 1f);
	}

	/// <summary>
	/// opaque 0.7 becomes the icon's alpha. A disabled collider makes the item's button take no
	/// clicks, which NGUI's UpdateColor shows with disabledColor.
	/// </summary>
	private static ColorItem Item(bool opponent, bool clickable)
	{
		ColorItem item = Add<ColorItem>();
		item.opponent = opponent;
		item.lable = Add<UILabel>();
		// A null string throws here, where the SDK's MiniJSON returns null.
		item.icon = Add<UISprite>();
		item.opaque = 0.7f;
		item.vignetting = new UISprite[0];
		item.background_master = item.gameObject.AddComponent<UISprite>();
		item.gameObject.AddComponent<UIButton>();
		item.gameObject.AddComponent<Collider>().enabled = clickable;
		return item;
	}

	[Fact]
	public void Colours_ItemWakesInItsSideAndSchemeColours_WithButtonStates()
	{
		ColorManager colors = Add<ColorManager>();
		colors.gameObject.tag = "_System";
		colors.white_lable = colors.white_lable_outline = colors.white_icon = colors.white_background_master = new[] { Grey(0.9f), Grey(0.8f) };
		colors.black_lable = colors.black_lable_outline = colors.black_icon = colors.black_background_master = new[] { Grey(0.2f), Grey(0.1f) };
		ColorItem mine = Item(false, true);
		ColorItem theirs = Item(true, false);
		Engine.RunFrame();

		// Scheme 0 takes the second slot; the opponent's item takes the other side's colours.
		Color w = Grey(0.8f);
		Assert.Equal(w, mine.lable.color);
		Assert.Equal(w, mine.lable.effectColor);
		Assert.Equal(new Color(w.r, w.g, w.b, 0.7f), mine.icon.color);

		UIButton button = mine.GetComponent<UIButton>();
		Assert.Equal(w, button.defaultColor);
		Assert.Equal(new Color(w.r, w.g, w.b, 0.5f), button.disabledColor);
		// Hover is the colour scaled by 0.9 and pressed by 0.8, with alpha kept at 1. Disabled
		// keeps the colour but with alpha 0.5.
		Assert.Equal(new Color(w.r * 0.9f, w.g * 0.9f, w.b * 0.9f, 1f), button.hover);
		Assert.Equal(new Color(w.r * 0.8f, w.g * 0.8f, w.b * 0.8f, 1f), button.pressed);
		// A button that takes no clicks shows the other side's colour, half transparent.
		Assert.Equal(new Color(0.1f, 0.1f, 0.1f, 0.5f), theirs.background_master.color);

		// Scheme 1 takes the first slot, and the black side's player gets black.
		PlayerPrefs.SetInt("game_set_colors", 1);
		// A player_side of -1 puts the player on the black side. ColoriseItem is called directly
		// to recolour without a new frame.
		SessionManager.player_side = -1;
		colors.ColoriseItem(mine);
		Assert.Equal(Grey(0.2f), mine.lable.color);

		Assert.Equal("453828", colors.getLableBBC(1));
		Assert.Equal("D6BD92", colors.getLableBBC(0));
		Assert.Equal("D6BD92", colors.getLableBBC(-1));
	}

	[Fact]
	public void Board_SquaresFromA1_SideSlotsFlipWithTheSide_GizmosDrawThem()
	{
		BoardPrefab board = Add<BoardPrefab>();
		board.marker_sq_master_A1 = NewObject().transform;
		board.marker_sq_master_A1.position = new Vector3(-3.5f, 0f, -3.5f);
		board.marker_sq_side_A1 = NewObject().transform;
		board.marker_sq_side_A1.position = new Vector3(3f, 0f, -2.5f);
		board.marker_sq_offset = 1f;

		// Square 9 is file b, rank 2, one offset step right and forward of A1: (-3.5 + 1, 0.01,
		// -3.5 + 1). Every square is lifted to y = 0.01.
		Vector3[] squares = board.GetSqCoord();
		Assert.Equal(new Vector3(-3.5f, 0.01f, -3.5f), squares[0]);
		Assert.Equal(new Vector3(-2.5f, 0.01f, -2.5f), squares[9]);
		Assert.Equal(new Vector3(3.5f, 0.01f, 3.5f), squares[63]);

		Vector3[] white = board.GetSqCoordSide(1);
		Assert.Equal(new Vector3(5f, 0.01f, -2.5f), white[0]);
		Assert.Equal(new Vector3(4f, 0.01f, -1.5f), white[7]);
		Assert.Equal(new Vector3(3f, 0.01f, 2.5f), white[17]);
		Assert.Equal(new Vector3(-5f, 0.01f, -1.5f), board.GetSqCoordSide(-1)[1]);

		// Turning the player to black mirrors the side slots' z: slot 1 moves from z = -1.5 to z =
		// 1.5 on both sides.
		SessionManager.player_side = -1;
		Assert.Equal(new Vector3(5f, 0.01f, 1.5f), board.GetSqCoordSide(1)[1]);
		Assert.Equal(new Vector3(-5f, 0.01f, 1.5f), board.GetSqCoordSide(-1)[1]);

		// With debug off nothing is drawn. With debug on, 64 squares are drawn first, each a 1 ×
		// 0.1 × 1 cube scaled by 0.9, then 18 slots for each side; the first slot of each side is
		// red.
		board.OnDrawGizmos();
		Assert.Empty(Gizmos.cubes);
		board.debug = true;
		board.OnDrawGizmos();
		Assert.Equal(64 + 18 + 18, Gizmos.cubes.Count);
		Assert.Equal(squares[9], Gizmos.cubes[9].center);
		Assert.Equal(new Vector3(1f, 0.1f, 1f) * 0.9f, Gizmos.cubes[9].size);
		Assert.Equal(Color.red, Gizmos.cubes[64].color);
		Assert.Equal(Color.red, Gizmos.cubes[82].color);
	}

	[Fact]
	public void RecordedGames_AreFound_AndWalkedMoveByMoveWithComments()
	{
		ChessUtils utils = Add<ChessUtils>();
		utils.pgn_data = Data("pgn_data.txt");
		utils.chessManager = Add<ChessManager>();
		Engine.RunFrame();

		// Game 0 has four annotated half-moves. notes[3] belongs to the fourth half-move, d6.
		utils.GetPgnGame(0);
		List<string> notes;
		Assert.Equal("e4 e5 Nf3 d6 d4 Bg4 dxe5 Bxf3 Qxf3 dxe5 Bc4 Nf6 Qb3 Qe7 Nc3 c6 Bg5 b5 Nxb5 cxb5 Bxb5+ Nbd7 O-O-O Rd8 Rxd7 Rxd7 Rd1 Qe6 Bxd7+ Nxd7 Qb8+ Nxb8 Rd8# END", Walk(utils, out notes));
		Assert.Equal("Philidor's Defence.", notes[3]);
		Assert.Equal("The pin costs Black time.", notes[5]);
		Assert.Equal("White wins a pawn.", notes[6]);
		Assert.Equal("White gives a knight to open lines.", notes[18]);
		Assert.Equal(4, notes.FindAll(n => n != null).Count);

		utils.GetPgnGame(1);
		Assert.Equal("e4 e5 Nf3 d6 Bc4 Bg4 Nc3 g6 Nxe5 Bxd1 Bxf7+ Ke7 Nd5# END", Walk(utils, out notes));
		Assert.All(notes, Assert.Null);
	}

	private static string Walk(ChessUtils utils, out List<string> notes)
	{
		List<string> moves = new List<string>();
		notes = new List<string>();
		// moves.Count == 0 lets the first pass run before moves[i - 1] exists. The walk stops
		// right after "END" is collected, so END is always the last entry.
		for (int i = 0; moves.Count == 0 || moves[i - 1] != "END"; i++)
		{
			utils.GetNextMove(i);
			moves.Add(utils.chessManager.pgn_move);
			notes.Add(utils.chessManager.pgn_annotation);
		}
		return string.Join(" ", moves);
	}
}
